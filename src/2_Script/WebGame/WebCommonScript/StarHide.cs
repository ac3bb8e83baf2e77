/*
 * After each enable, grows the object from scale 1 toward maxSize while the CanvasGroup alpha
 * falls to 0, then deactivates it.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(CanvasGroup))]
public class StarHide : MonoBehaviour
{
    public float delayTime = 5f;

    public float maxSize = 5f;

    float onceChange;
    float onceUVchange;

    CanvasGroup cg;

    void OnEnable()
    {
        cg = GetComponent<CanvasGroup>();
        transform.localScale = Vector3.one;
        // Steps assume 50 frames a second: delayTime 5 and maxSize 5 give 0.016 scale and 0.004
        // alpha per frame, fading in 250 frames.
        onceChange = (maxSize - 1) / delayTime / 50;
        onceUVchange = 1 / (delayTime * 50);
    }

    void Update()
    {
        if (cg.alpha > 0)
        {
            transform.localScale += new Vector3(onceChange,onceChange);
            cg.alpha -= onceUVchange;
        }else{
            gameObject.SetActive(false);
        }
    }
}

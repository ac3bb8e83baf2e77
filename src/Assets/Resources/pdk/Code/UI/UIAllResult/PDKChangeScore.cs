/*
 * Fades a CanvasGroup out and then deactivates its GameObject. SetDelay makes it fully opaque and
 * starts a coroutine that waits the given seconds, then lowers alpha by uvChange on every
 * fixed-update step.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class PDKChangeScore : MonoBehaviour
{
    public float uvChange = 0.01f;
    CanvasGroup cg;
    float delayChange = 4f;

    //倍率的透明度
    public void SetDelay(float delay)
    {
        delayChange = delay;
        cg = GetComponent<CanvasGroup>();
        cg.alpha = 1;
        StartCoroutine(Do());
        return;
    }

    IEnumerator Do()
    {
        yield return new WaitForSeconds(delayChange);
        while (cg.alpha > 0)
        {
            yield return new WaitForFixedUpdate();
            cg.alpha -= uvChange;
        }
        gameObject.SetActive(false);
    }
}

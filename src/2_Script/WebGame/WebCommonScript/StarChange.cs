/*
 * Flashes an object in and out. Each enable resets it to half scale and alpha starUV. Update then
 * grows scale and alpha by sizeChange and uvChange per frame until scale x reaches 1. After that
 * it shrinks and fades at a tenth of those steps and deactivates once scale x drops below 0.
 */
using UnityEngine;
using UnityEngine.UI;


public class StarChange : MonoBehaviour
{
    public float starUV = 0.75f;
    public float starSize = 0.75f;

    bool up = true;

    CanvasGroup cg;

    public float sizeChange = 0.01f;
    public float uvChange = 0.01f;

    void OnEnable()
    {
        cg = GetComponent<CanvasGroup>();
        cg.alpha = starUV;
        transform.localScale = new Vector3(0.5f,0.5f);
        up = true;
    }

    void Update()
    {
        if (up)
        {
            if (transform.localScale.x < 1)
            {
                transform.localScale += new Vector3(sizeChange,sizeChange);
                cg.alpha += uvChange;
            }
            else
            {
                up = false;
            }
        }
        else
        {
            if (transform.localScale.x >= 0)
            {
                // With sizeChange 0.01 each frame removes 0.001, so shrinking from 1 takes about a
                // thousand frames, against fifty to grow from 0.5.
                transform.localScale -= new Vector3(sizeChange/10,sizeChange/10);
                cg.alpha -= uvChange/10;
            }else{
                gameObject.SetActive(false);
            }
        }
    }
}

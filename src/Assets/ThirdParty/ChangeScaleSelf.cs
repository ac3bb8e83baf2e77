/*
 * Animates a uniform scale from startScale toward endScale each time the object is enabled, then
 * optionally hides it. While IsChange holds, every Update starts a coroutine that waits for the
 * next fixed update and adds changeScale to the x and y scale. Once x reaches or passes endScale,
 * the scale is clamped and stepping stops.
 */
using UnityEngine;
using System.Collections;

public class ChangeScaleSelf : MonoBehaviour {

    public float startScale = 1;
    public float endScale = 1;
    public float changeScale;
    public bool IsActiveSelf;
    public float falsetime;

    /// <summary>
    /// Set on enable and cleared on arrival; it gates the stepping coroutines.
    /// </summary>
    bool IsChange;

    public void OnEnable() {
        transform.localScale = new Vector2(startScale,startScale);
        IsChange = true;
    }

    void Update() {
        if (startScale > endScale)
        {
            // changeScale must be negative when shrinking and positive when growing, otherwise
            // endScale is never reached.
            if (startScale > endScale && IsChange)
            {
                StartCoroutine(ChangeSelf());
            }

            // Equal start and end values take the else branch and finish at once, since x >=
            // endScale already holds.
            if (transform.localScale.x <= endScale)
            {
                transform.localScale = new Vector2(endScale, endScale);
                IsChange = false;
                // Unless IsActiveSelf is set, the object is deactivated falsetime seconds after
                // arrival.
                if (!IsActiveSelf)
                {
                    StartCoroutine(HideView());
                }

            }
        }
        else
        {
            if (startScale < endScale && IsChange)
            {
                StartCoroutine(ChangeSelf());
            }
            if (transform.localScale.x >= endScale)
            {
                transform.localScale = new Vector2(endScale, endScale);
                IsChange = false;
                if (!IsActiveSelf)
                {
                    StartCoroutine(HideView());                    
                }
            }
        }
    }

    IEnumerator ChangeSelf() {
        yield return new WaitForFixedUpdate();
        transform.localScale = transform.localScale + new Vector3(changeScale,changeScale);
    }

    IEnumerator HideView() {
        yield return new WaitForSeconds(falsetime);
        gameObject.SetActive(false);
    }

}

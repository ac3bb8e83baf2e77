/*
 * Pulses a CanvasGroup's alpha between 0 and 1 in FixedUpdate steps, and SetUpAlpha can force the
 * direction. With startAlpha 0.1 and a step of 0.05, the first climb to 1 takes 18 steps.
 */
using UnityEngine;

/// <summary>
/// 图片闪烁：开着的时候CanvasGroup的透明度从startAlpha每帧加upChange到1，再减到0，来回循环；关掉时恢复不透明
/// </summary>
public class SpriteChange : MonoBehaviour
{
    public float startAlpha = 0.1f;
    public float upChange = 0.05f;
    bool up = true;
    CanvasGroup cg;

    void OnEnable()
    {
        cg = GetComponent<CanvasGroup>();
        cg.alpha = startAlpha;
        up = true;
    }

    public void SetUpAlpha(bool up)
    {
        this.up = up;
    }

    void FixedUpdate()
    {
        // Clamp01 makes alpha land exactly on 1 or 0, so the checks that reverse direction always
        // trigger.
        cg.alpha = Mathf.Clamp01(cg.alpha + (up ? upChange : -upChange));
        if (cg.alpha >= 1) up = false;
        else if (cg.alpha <= 0) up = true;
    }

    void OnDisable()
    {
        cg.alpha = 1;
    }
}

/*
 * Countdown slider. SetDelsySlider stores both times and sets the value to leftTime/allTime, so 5
 * of 10 gives 0.5. Update then lowers leftTime by frame time, never below 0.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 头像上的倒计时条：SetDelsySlider(剩余时间, 总时间) 后每帧减少；
/// hide为true时时间到（或剩余为0）就隐藏自己
/// </summary>
public class HeadTanCore : MonoBehaviour
{
    float leftTime;
    float allTime = 1;
    bool hide;

    public void SetDelsySlider(float leftTime, float allTime, bool hide = true)
    {
        this.leftTime = leftTime;
        // A non-positive total falls back to 1, so the value never divides by zero.
        this.allTime = allTime > 0 ? allTime : 1;
        this.hide = hide;
        if (hide) gameObject.SetActive(leftTime > 0);
        GetComponent<Slider>().value = leftTime / this.allTime;
    }

    void Update()
    {
        if (leftTime <= 0) return;
        leftTime = Mathf.Max(0, leftTime - Time.deltaTime);
        GetComponent<Slider>().value = leftTime / allTime;
        if (leftTime == 0 && hide) gameObject.SetActive(false);
    }
}

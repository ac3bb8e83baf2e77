/*
 * Shows a whole-second countdown on a text label: Set starts it, Update subtracts one per elapsed
 * second of game time, and ShowTime clamps the value at zero before display.
 */
using UnityEngine;
using UnityEngine.UI;

public class ClockTime : MonoBehaviour
{
    public Text showtext;
    public string soundPath;
    private int delay;
    private float nowTime;

    public void Set(int delay)
    {
        // A negative delay hides the clock.
        gameObject.SetActive(delay >= 0);
        this.delay = delay;
        nowTime = Time.time;
        ShowTime();
    }

    private void Update()
    {
        if (Time.time - nowTime >= 1)
        {
            nowTime = Time.time;
            delay -= 1;
            ShowTime();
        }
    }

    private void ShowTime()
    {
        if (delay < 0)
        {
            delay = 0;
        }
        showtext.text = delay.ToString();
    }
}

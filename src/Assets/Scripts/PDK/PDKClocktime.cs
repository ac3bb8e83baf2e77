/*
 * Counts down from the time given to StartTimeKeep, showing whole seconds and turning red below 3.
 */
using UnityEngine;
using UnityEngine.UI;
public class PDKClocktime : MonoBehaviour {

    public Text clocktime;
    float nowtime;

    private void Update()
    {
       SurplusTime();
    }

    public void SurplusTime()
    {
        // Counting stops once nowtime drops below 0; that last frame shows 0 because the cast
        // truncates toward zero.
        if (nowtime>=0)
        {
            nowtime -= Time.deltaTime;
            clocktime.text = ((int)nowtime).ToString();
            if (nowtime < 3)
            {
                clocktime.color = Color.red;
            }
            else
            {
                clocktime.color = Color.black;
            }
        }
    }

    public void StartTimeKeep(float time)
    {
        nowtime = time;
    }
}

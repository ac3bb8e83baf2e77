/*
 * Turn countdown shown in leftText. Set starts the count. Update then lowers leftTime by one about
 * once a second and calls SoundManager.Shake once for the local player as the count reaches
 * limitTime + 1. From then on it shows the remaining seconds.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class LeftTimeNum : MonoBehaviour
{
    public Text leftText;
    private int leftTime;
    /// <summary>
    /// Threshold below which the label is visible. Once the count is inside it, Update lowers it on
    /// each tick, and Set does not reset it.
    /// </summary>
    private int limitTime = 120;
    private long uid;
    private float now;
    public void Set(int leftTime,long uid)
    {
        if (leftTime <= 0 )
        {
            leftText.transform.parent.gameObject.SetActive(false);
            gameObject.SetActive(false);
        }
        else
        {
            gameObject.SetActive(true);
            this.uid = uid;
            this.leftTime = leftTime;
            if (this.leftTime < limitTime)
            {
                leftText.transform.parent.gameObject.SetActive(true);
                leftText.text = "超时\n<size=30>"+ this.leftTime + "</size>";
            }
            else
            {
                leftText.transform.parent.gameObject.SetActive(false);
            }
        }
        now = Time.time;
    }

    public int LeftTime
    {
        get
        {
            return limitTime;
        }
    }

    void Update()
    {
        if (leftTime <= 0)
        {
            return;
        }
        if (Time.time - now > 1)
        {
            now = Time.time;
            leftTime--;
            // Trace for Set(125, own uid): ticks 124 to 122 return early, 121 triggers the shake,
            // and 120 shows the label and lowers limitTime to 119. After that, limitTime stays one
            // below the count.
            if (leftTime == limitTime + 1)
            {
                if (uid == GameManager.user.uid)
                {
                    SoundManager.Shake();
                }
            }
            if (leftTime > limitTime)
            {
                return;
            }
            if (leftTime <= limitTime)
            {
                leftText.transform.parent.gameObject.SetActive(true);
                leftText.text = "超时\n<size=30>"+leftTime +" </size>";
            }
            limitTime--;
        }
    }

}

/*
 * Plays an opening effect each time the object is enabled. The hat and the packet start 400 units
 * above and below center and close in while start shrinks and guangxiao grows, then quan expands.
 */
using UnityEngine;

public class RedStartEffert : MonoBehaviour
{
    float needTime = 0.3f;
    float mzs = 400f;
    public Transform start;
    public Transform red;
    public Transform guangxiao;
    public Transform maozi;
    public Transform quan;
    float time = 1f;
    float onceChange;
    float oncemzspeed;

    void Awake()
    {
        FindGetChild();
    }

    void FindGetChild()
    {
        start = transform.Find("start").GetComponent<Transform>();
        red = transform.Find("red").GetComponent<Transform>();
        guangxiao = transform.Find("guangxiao").GetComponent<Transform>();
        maozi = transform.Find("maozi").GetComponent<Transform>();
        quan = transform.Find("quan").GetComponent<Transform>();
    }

    /// <summary>
    /// Step sizes assume 50 fixed steps per second, so needTime 0.3 gives 15 steps: a scale step of
    /// 1/15 and a move step of 400/15, about 26.7 units.
    /// </summary>
    void OnEnable()
    {
        onceChange = 1 / (needTime * 50);
        oncemzspeed = mzs / (needTime * 50);

        maozi.transform.localPosition = new Vector3(0, mzs);
        red.transform.localPosition = new Vector3(0, -mzs);

        maozi.transform.localScale = new Vector3(4, 4);
        red.transform.localScale = new Vector3(4, 4);
        start.transform.localScale = new Vector3(7, 7);
        guangxiao.transform.localScale = new Vector3(0, 0);
       quan.transform.localScale = new Vector3(0.2f, 0.2f);

    }

    /// <summary>
    /// Each step shrinks start by 0.4 (7 to 1 in 15 steps) and maozi and red by 0.2 (4 to 1), and
    /// grows guangxiao from 0 to 1. When red passes -10, on the fifteenth step, every part snaps to
    /// its final value. From then on quan grows by 0.2 each step for as long as red stays there.
    /// </summary>
    void FixedUpdate()
    {
        time -= Time.fixedDeltaTime;

        if (red.transform.localPosition.y < 0)
        {
            maozi.localPosition = maozi.localPosition + new Vector3(0, -oncemzspeed);
            red.localPosition = red.localPosition + new Vector3(0, oncemzspeed);

            start.localScale = start.localScale + new Vector3(-onceChange * 6, -onceChange * 6);
            maozi.localScale = maozi.localScale + new Vector3(-onceChange * 3, -onceChange * 3);
            red.localScale = red.localScale + new Vector3(-onceChange * 3, -onceChange * 3);
            guangxiao.localScale = guangxiao.localScale + new Vector3(onceChange, onceChange);
        }

        if (red.transform.localPosition.y > -10)
        {
            quan.gameObject.SetActive(true);
            quan.localScale = quan.localScale + new Vector3(3 * onceChange, 3 * onceChange);

            maozi.transform.localPosition = Vector3.zero;
            red.transform.localPosition = Vector2.zero;
            start.transform.localScale = Vector3.one;
            maozi.transform.localScale = Vector3.one;
            red.transform.localScale = Vector3.one;
            guangxiao.localScale = Vector3.one;
        }
    }
}

/*
 * Shows one message string in a UI Text inside a parent RectTransform and animates it every frame.
 * After a start delay, text wider than the parent scrolls left until its right edge reaches the
 * parent's right edge. After an end delay it rises until its y reaches the parent's height, then
 * restarts from the parent's left edge. Get caches the RectTransforms that Update reads, so it has
 * to run before Update. After round cycles the object deactivates itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class StockChatMessage : MonoBehaviour
{
    /// <summary>
    /// 循环次数
    /// </summary>
    public int round = 1;
    /// <summary>
    /// Movement per frame is speed/50 and does not use deltaTime. The default -100 moves the text 2
    /// units left per frame when scrolling and, negated, 2 units up per frame when rising.
    /// </summary>
    public float speed = -100;
    private float parx;
    private RectTransform parentRect, selfRect;
    /// <summary>
    /// True while the message is still scrolling or rising. False marks a finished rise, which the
    /// next frame handles as the end of one round.
    /// </summary>
    private bool up = true;
    private int nowRound = 0;
    /// <summary>
    /// Countdowns in seconds, reduced by Time.deltaTime. startDelay gates all movement and endDelay
    /// the pause before rising; SetText sets both again.
    /// </summary>
    private float startDelay = 3, endDelay;

    void FindGetChild()
    {
        parentRect = transform.parent.GetComponent<RectTransform>();
        selfRect = transform.GetComponent<RectTransform>();
        parx = transform.parent.GetComponent<RectTransform>().sizeDelta.x;
    }


    public void Get(string str)
    {
        // The RectTransforms are looked up only on the first call.
        if (parentRect == null)
        {
            FindGetChild();
        }
        // Null or empty text only logs and leaves the current animation state as it is.
        if (string.IsNullOrEmpty(str))
        {
            Debug.Log("没有消息了");
            return;
        }
        nowRound = 0;
        SetText(str);
        up = true;
    }

    void Update()
    {
        startDelay -= Time.deltaTime;
        if (startDelay > 0)
        {
            return;
        }
        if (selfRect.sizeDelta.x > parentRect.sizeDelta.x)
        {
            // With the left pivot from SetText, the text's right edge is x plus its width, and
            // scrolling stops when that edge reaches half the parent width. Example: parent 400,
            // text 1000, start x = -200, stop at x = -800, which is 600 units or 300 frames at the
            // default speed.
            if (transform.localPosition.x > -selfRect.sizeDelta.x + parentRect.sizeDelta.x / 2)
            {
                transform.localPosition += new Vector3(speed, 0) / 50;
            }
            else
            {
                if (up)
                {
                    endDelay -= Time.deltaTime;
                    if (endDelay > 0)
                    {
                        return;
                    }
                    // Rises until localPosition.y reaches the parent's full height, then flags the
                    // round as done.
                    if(transform.localPosition.y < parentRect.sizeDelta.y)
                    {
                        transform.localPosition += new Vector3(0, -speed) / 50;
                    }
                    else
                    {
                        up = false;
                    }
                }
                else
                {
                    // startDelay and endDelay are not set again here, so later rounds start
                    // scrolling and rising without pausing.
                    nowRound++;
                    up = true;
                    transform.localPosition = new Vector3(-transform.parent.GetComponent<RectTransform>().sizeDelta.x / 2, 0);
                    if (nowRound >= round)
                    {
                        selfRect.gameObject.SetActive(false);
                    }
                }
            }
        }
        else
        {
            // Text that fits keeps its centred position and only rises once the start delay has
            // passed.
            if (up)
            {
                endDelay -= Time.deltaTime;
                if (endDelay > 0)
                {
                    return;
                }
                if (transform.localPosition.y < parentRect.sizeDelta.y)
                {
                    transform.localPosition += new Vector3(0, -speed) / 50;
                }
                else
                {
                    up = false;
                }
            }
            else
            {
                nowRound++;
                up = true;
                transform.localPosition = new Vector3(-transform.parent.GetComponent<RectTransform>().sizeDelta.x / 2, 0);
                if (nowRound >= round)
                {
                    selfRect.gameObject.SetActive(false);
                }
            }
        }
    }

    void SetText(string str)
    {
        gameObject.SetActive(true);
        GetComponent<Text>().text = str;
        // Refreshing the canvas and running the fitter's layout pass updates sizeDelta for the new
        // text before it is compared with the parent's width.
        Canvas.ForceUpdateCanvases();
        GetComponent<ContentSizeFitter>().SetLayoutVertical();
        if (selfRect.sizeDelta.x > parentRect.sizeDelta.x)
        {
            startDelay = 1.5f;
            endDelay = 1.5f;
            // A left pivot makes localPosition.x the text's left edge, and that edge is placed on
            // the parent's left edge.
            selfRect.pivot = new Vector2(0, 0.5f);
            Canvas.ForceUpdateCanvases();
            transform.localPosition = new Vector3(-transform.parent.GetComponent<RectTransform>().sizeDelta.x / 2, 0);
        }
        else
        {
            startDelay = 3;
            endDelay = 0;
            selfRect.pivot = new Vector2(0.5f, 0.5f);
            Canvas.ForceUpdateCanvases();
            transform.localPosition = Vector3.zero;
        }
    }



}

/*
 * Scrolls a notice Text inside its parent mask and reports back to the owning Broad. Get stores
 * the Broad and calls SetText, which sizes the text and picks a pivot, start position and delays.
 * Update waits out startDelay, slides text wider than the mask to the left until its right end
 * reaches the mask's right edge, waits endDelay, then lifts the text until y reaches the mask
 * height. After that it counts a round and calls Broad.OnFinish once nowRound reaches round.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 广播消息滚动条的脚本
/// 加在text上
/// 仅处理文本左右滚动，移动
/// </summary>
public class BroadNoticeText : MonoBehaviour
{
    /// <summary>
    /// 来回允许的范围，被字符串撑长后，左右拉伸的偏移范围
    /// </summary>
    float parx;

    /// <summary>
    /// 父级控件，就是遮罩控件
    /// </summary>
    RectTransform parentRect;

    /// <summary>
    /// 自身
    /// </summary>
    RectTransform selfRect;

    //来回移动的次数
    public int round = 1;

    //滚动速率
    public float speed = -100;

    /// <summary>
    /// Receives OnFinish when the round count is reached; Get sets it even when the message is
    /// empty.
    /// </summary>
    Broad baseui;

    //当前已滚过几次
    int nowRound;

    private void Awake()
    {
        //获取文本范围框
        parentRect = transform.parent.GetComponent<RectTransform>();
        selfRect = transform.GetComponent<RectTransform>();
        //获取文本范围框宽度
        parx = transform.parent.GetComponent<RectTransform>().sizeDelta.x;
    }

    /// <summary>
    /// 设置要滚动的文本
    /// </summary>
    public void Get(string str, Broad baseui)
    {
        this.baseui = baseui;
        if (string.IsNullOrEmpty(str))
        {
            Debug.Log("没有消息了");
            return;
        }
        nowRound = 0;
        SetText(str);
        up = true;
    }

    //是否处于上滚状态
    bool up = true;

    float startDelay = 3f;

    float endDelay = 3f;

    //滚动方法
    private void Update()
    {
        //文章未开始滚动等待
        startDelay -= Time.deltaTime;
        if (startDelay > 0)
        {
            return;
        }
        if (selfRect.sizeDelta.x > parentRect.sizeDelta.x)
        {
            // SetText gives long text a left pivot, so x is its left edge; e.g. a 400 mask and
            // 1000 text start at -200 and stop at -800, with the right end at 200, after 300
            // frames at the default 2 units per frame.
            if (transform.localPosition.x > -selfRect.sizeDelta.x + parentRect.sizeDelta.x / 2)
            {
                transform.localPosition += new Vector3(speed, 0) / 50;
                return;
            }
        }

        if (up)
        {
            endDelay -= Time.deltaTime;
            if (endDelay > 0)
            {
                return;
            }
            // Rises 2 units per frame with the default speed of -100.
            if (transform.localPosition.y < parentRect.sizeDelta.y)
            {
                transform.localPosition += new Vector3(0, -speed) / 50;
                return;
            }
            else
            {
                //赋值，等待上滚一条短文本
                up = false;
            }
            return;
        }

        nowRound++;
        transform.localPosition = new Vector3(-transform.parent.GetComponent<RectTransform>().sizeDelta.x / 2, 0);
        //滚动次数达到后通知结束
        if (nowRound >= round)
        {
            baseui.OnFinish();
        }
        return;
    }

    private void SetText(string str)
    {
        gameObject.SetActive(true);
        GetComponent<Text>().text = str;
        // Forcing the layout first makes sizeDelta reflect the new string, so the width check
        // below picks the right mode: long text scrolls sideways with 1.5 s delays, and short text
        // is centred and rises after 3 s.
        Canvas.ForceUpdateCanvases();
        GetComponent<ContentSizeFitter>().SetLayoutVertical();
        if (selfRect.sizeDelta.x > parentRect.sizeDelta.x)
        {
            startDelay = 1.5f;
            endDelay = 1.5f;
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
            transform.localPosition = new Vector3(0, 0);
        }
    }
}

/*
 * Drives a shared UI layer: Awake finds the child panels by name and wires the popup buttons, and
 * Update hides the speech bubble once its delay has passed, hides the log after 10 seconds unless
 * it is pinned, and passes queued global notices to the notice text. Pop-ups hold one sure/close
 * callback pair at a time, and floating number texts are pooled in a list.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CommonUI : MonoBehaviour {


#region 组件
    //log框
    public Transform showlog;
    public Transform showspeak;
    //弹窗
    public Transform popUp;
    //静态弹窗，只有一个按钮
    public Transform popNotice;

    public NoticeText notice;

    public Text speak;
    public Text swanpItem;
    public Text popContinue;
    public Text popNoticeText;

    public Button surebt;
    public Button quxiaobt;
    public Button quitbt;

    public DelegatePopUpChose sure;

    public DelegatePopUpChose close;
#endregion


    float nowLog;

    float now;

    float delay;
    List<Text> texts = new List<Text>();

    bool allways;
    bool OpenDebug;


    string url;

    void Awake()
    {
        FindGetChild();
    }

    void Start()
    {
    }

    void Update()
    {

        // Before any ShowMessage, now and delay are both 0, so the bubble is hidden from the first
        // frame.
        if (Time.time - now >=  delay)
        {
            speak.gameObject.SetActive(false);
            showspeak.gameObject.SetActive(false);
        }

        if (Time.time - nowLog > 10)
        {
            ShowLog(false);
        }
        // Only one notice is dequeued per frame, and only while the notice text is not running.
        if (MyQueue.golbalNotice.Count != 0)
        {
            ClickQueue();
        }
    }

    void FindGetChild()
    {
        showlog = transform.Find("Log");
        showspeak = transform.Find("speak");
        popUp = transform.Find("popUP");
        popNotice = transform.Find("popNotice");
        notice = transform.Find("notice").Find("Image").Find("Text").GetComponent<NoticeText>();

        speak = showspeak.Find("speak").GetComponent<Text>();
        swanpItem = transform.Find("swanp").GetComponent<Text>();

        Transform popButtom = popUp.Find("button");
        popContinue = popButtom.Find("Text").GetComponent<Text>();
        surebt = popButtom.Find("sure").GetComponent<Button>();
        surebt.onClick.AddListener(OnClickDelegateSure);
        quxiaobt = popButtom.Find("quxiao").GetComponent<Button>();
        quxiaobt.onClick.AddListener(OnClickDelegateClose);

        Transform popNoticeBt = popNotice.Find("button");
        popNoticeText = popNoticeBt.Find("Text").GetComponent<Text>();
        quitbt = popNoticeBt.Find("quit").GetComponent<Button>();
        quitbt.onClick.AddListener(OnClickDelegateQuit);
    }
    public void Swanp(int x, Vector3 pos)
    {
        Text t = Find();
        // Only positive values get a "+" and green; zero and negatives are red, e.g. 0 shows "0"
        // and -3 shows "-3".
        if (x > 0)
        {
            t.text = "+" + x;
            t.color = Color.green;
        }
        else
        {
            t.text = x.ToString();
            t.color = Color.red;
        }
        t.transform.position = pos;
        t.gameObject.SetActive(true);
    }
    Text Find()
    {
        // Inactive texts are reused. The list only grows, so its size is the largest number of
        // texts shown at once.
        Text text = texts.Find((Text go) => { return !go.gameObject.activeSelf; });
        if (text == null)
        {
            Text go = Instantiate(swanpItem);
            // SetParent keeps the world transform, which can change the local scale, so the scale
            // is reset to one.
            go.transform.SetParent(transform);
            go.transform.localScale = Vector3.one;
            texts.Add(go);
            text = go;
        }
        return text;
    }
    public void ShowMessage(string str, float delay)
    {
        showspeak.gameObject.SetActive(true);
        speak.gameObject.SetActive(true);
        speak.text = str;
        now = Time.time;
        this.delay = delay;
    }
    public void ClickQueue()
    {
        transform.SetAsLastSibling();
        if (!notice.isRun)
        {
            notice.Get(MyQueue.golbalNotice.Dequeue());
        }
    }
    public void ShowLog(bool show,bool allways=false)
    {
        // After a call with allways true, every later call returns here, so the log can no longer
        // be hidden or re-timed.
        if (this.allways)
        {
            return;
        }
        this.allways = allways;
        nowLog = Time.time;
        if (allways)
        {
            // This pushes nowLog far ahead so Update's 10-second check stays false. For example,
            // at Time.time 5 the check would not pass until after 10014.
            nowLog = Time.time + 9999;
        }
        showlog.gameObject.SetActive(show);
    }

    public void ShowUrl(string url)
    {
        this.url = url.Contains("://") ? url : "http://" + url;
        Debug.Log(this.url);
        ShowPopUp("       发现新版本，请点确定立\n即下载更新，点取消退出游戏。", SureUrl, Quit);
    }

    #region 弹窗回调

    public void ShowPopUp(string str,DelegatePopUpChose sure, DelegatePopUpChose close)
    {

        // Moving the layer to the last sibling draws it above the other UI under the same parent.
        transform.SetAsLastSibling();
        popContinue.text = str;
        popUp.gameObject.SetActive(true);
        // These replace any earlier pair. Either may be null, and the popup still closes.
        this.sure = sure;
        this.close = close;
    }

    public void OnClickDelegateSure()
    {

        if (sure != null)
        {
            sure();
        }
        popUp.gameObject.SetActive(false);
    }

    public void OnClickDelegateClose()
    {
        if (close != null)
        {
            close();
        }
        popUp.gameObject.SetActive(false);
    }

    public void ShowPopNotice(string str)
    {
        transform.SetAsLastSibling();
        popNoticeText.text = str;
        popNotice.gameObject.SetActive(true);
    }

    public void OnClickDelegateQuit()
    {
        popNotice.gameObject.SetActive(false);
    }

    #endregion

    public void SureUrl()
    {
        Application.OpenURL(url);
    }

    public void Quit()
    {
        Application.Quit();
    }

    CallBack0 delaydo;
    /// <summary>
    /// Only one callback is held. A second call before the first wait ends replaces it, and
    /// whichever wait finishes first runs the newest callback and clears it.
    /// </summary>
    public void DelayDo(float delayTime, CallBack0 delaydo)
    {
        this.delaydo = delaydo;

        StartCoroutine(WaitDo(delayTime));
    }

    IEnumerator WaitDo(float delay)
    {
        yield return new WaitForSeconds(delay);
        if (delaydo != null)
        {
            delaydo();
            delaydo = null;
        }
    }
}

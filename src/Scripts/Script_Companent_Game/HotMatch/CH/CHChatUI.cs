/*
 * Drives the chat panel. It builds the message list and the face picker from child objects, sends
 * chat, broadcast and face messages to the server under a shared cooldown, and turns received
 * messages into pooled CHChatItem rows. Awake requests the speak cost and wires the UI;
 * UpdateBroadCost then sets the cost and cooldown that SendChat and OnClickFace check. Rows are
 * reused from items once hidden, with the list capped at 51, and after each addition the grid is
 * moved so the newest rows stay in view. The static ins points at the live instance and is cleared
 * in OnDestroy.
 */
using MY; 
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 聊天界面
/// </summary>
public class CHChatUI : MonoBehaviour
{
    public static CHChatUI ins;
    // 发送聊天的按钮
    private Transform send_t;
    //选择哪一个Toogle
    private MyToggle uptoggle_t;

    private Text broadText_t;
    private Text sendText_t;
    //广播的标题
    public Transform title_t;
    //聊天输入框
    private InputField chatInputField_t;

    //滚动视图控件
    public RectTransform gridRect;
    public RectTransform scrollRect;
    //滚动视图的物体
    public Transform itemGrid;
    //滚动视图的单体
    public Transform item;
    //记录最后的行数
    private int nowCount;

    // 0 聊天  1 广播
    int isBroad;

    //广播的金币
    public long broadCost = 100000;
    //发送聊天的时间
    public long trumpetLimit = 1;
    //每条的时间
    private float lastTime;


    /// <summary>
    /// Every row ever created, active or hidden; index 0 is the next one recycled once the cap is
    /// passed.
    /// </summary>
    public List<CHChatItem> items = new List<CHChatItem>();

    //表情
    public MyToggle face;
    private Transform faceGrid;
    private Transform faceItem;

    void Awake()
    {
        // Requests the speak cost from the server before the UI is wired.
        MyClient.ins.Send(MsgEnum.GetSpeakCost, null);
        FindChild();
    }

    /// <summary>
    /// Sets ins on every call but does the lookups only once: after the first run itemGrid is set,
    /// so later calls from SetShow return at once.
    /// </summary>
    private void FindChild()
    {
        ins = this;
        if (itemGrid != null)
        {
            return;
        }
        FaceFindchild();
        itemGrid = Tool.FindFormat(transform, "chatScroll/grid");
        item = itemGrid.GetChild(0);
        scrollRect = Tool.FindFormatLocal(transform, "chatScroll").GetComponent<RectTransform>();
        gridRect = itemGrid.GetComponent<RectTransform>();
        
        // The first grid child is kept as a hidden template and moved out of the grid so the grid
        // layout ignores it.
        item.gameObject.SetActive(false);
        item.transform.SetParent(transform);

        title_t = Tool.FindFormatLocal(transform, "title");

        Tool.AddOnClick(Tool.FindFormatLocal(transform, "send/uptoggle/chatupbg/chatchat"), OnClickChat);
        Tool.AddOnClick(Tool.FindFormatLocal(transform, "send/uptoggle/chatupbg/chatbroad"), OnClickBroad);

        chatInputField_t = Tool.FindFormatLocal(transform, "chatInputField").GetComponent<InputField>();
        send_t = Tool.FindFormatLocal(transform, "send");
        Tool.AddOnClick(send_t, SendChat);
        broadText_t = Tool.FindFormatLocal(transform, "send/uptoggle/chatupbg/chatbroad/broadText").GetComponent<Text>();
        sendText_t = Tool.FindFormatLocal(transform, "send/sendText").GetComponent<Text>();
        uptoggle_t = Tool.FindFormatLocal(transform, "send/uptoggle").GetComponent<MyToggle>();
    }


    private void OnDestroy()
    {
        ins = null;
    }


    /// <summary>
    ///  全部的显示与隐藏
    /// </summary>
    public void SetShow(bool show)
    {
        FindChild();
        // Hiding the list only zeroes its CanvasGroup alpha, so the scroll view stays active while
        // the input controls are deactivated.
        scrollRect.GetComponent<CanvasGroup>().alpha = show ? 1 : 0;
        send_t.gameObject.SetActive(show);
        chatInputField_t.gameObject.SetActive(show);
        face.gameObject.SetActive(show);

    }

    //点击聊天
    public void OnClickChat()
    {
        // isBroad is sent as the message type. A value of 1 also triggers the gold check in
        // SendChat and the charge in CHChatItem.UpdateUI.
        isBroad = 0;
        sendText_t.text = "发送\n聊天";
        uptoggle_t.OnClick();
    }

    //点击广播
    public void OnClickBroad()
    {
        isBroad = 1;
        sendText_t.text = "发送\n广播";
        uptoggle_t.OnClick();
    }


    /// <summary>
    /// 更新广播消耗
    /// </summary>
    /// <param name="data"></param>
    public void UpdateBroadCost(JSONObject data)
    {
        // broadCost is in gold; chatLimit becomes trumpetLimit, the minimum number of seconds
        // between sends.
        broadCost = data.GetInt64("broadCost");
        trumpetLimit = data.GetInt("chatLimit");
        broadText_t.text = "广播(" + broadCost + "金币)";
    }

    public void UpdateBroadCost(long broadCost, long trumpetLimit)
    {
        this.broadCost = broadCost;
        this.trumpetLimit = trumpetLimit;
        broadText_t.text = "广播(" + broadCost + "金币)";
    }

    /// <summary>
    /// Called when input editing ends. Empty text sends nothing, and non-empty text still goes
    /// through every check in SendChat.
    /// </summary>
    public void EndEditor(string str)
    {
        //按下enter键进行发送聊天信息
        if (!string.IsNullOrEmpty(str))
        {
            SendSpeak();
        }
    }

    //发送消息
    public void SendSpeak()
    {
        SendChat();
    }

    /// <summary>
    /// 请求记录返回
    /// </summary>
    public void ResSpeakInfo(JSONObject data)
    {
        foreach (var info in data.ToArrayJson())
        {
           
            AddSpeakInfo(info);
        }
    }

    //添加广播信息
    public void AddSpeakInfo(JSONObject tempinfo)
    {
        // With more than 50 rows the oldest, items[0], is moved to the end of the list and hidden,
        // so GetItem reuses it. The check runs before adding, so the list holds at most 51 rows.
        // E.g. the 52nd message reuses the row of the 1st.
        if (items.Count > 50)
        {
            //第一个应该是最下面的一个
            var preItem = items[0];
            items.Remove(preItem);
            items.Add(preItem);
            preItem.Hide();
        }
        CHChatItem item = GetItem();
        item.UpdateUI(tempinfo);
        // The grid layout must be recomputed before its height is compared with the scroll view.
        itemGrid.GetComponent<MyGrideUpdate>().RePostion();

        if (gridRect.sizeDelta.y > scrollRect.sizeDelta.y)
        {
            // When the content overflows, the grid is placed at y = grid height minus half the
            // parent height; e.g. a grid of 800 under a parent of 400 gets y 600.
            itemGrid.transform.localPosition = new Vector3(0, itemGrid.GetComponent<RectTransform>().sizeDelta.y - itemGrid.parent.GetComponent<RectTransform>().sizeDelta.y / 2);
        }
        nowCount += tempinfo.Count;
    }


    private CHChatItem GetItem()
    {
        // Reuses the first inactive row; otherwise it clones the template under the grid and calls
        // Init on the clone. Either way the row becomes the last sibling, so it lays out at the
        // bottom.
        CHChatItem go = items.Find((CHChatItem _go) => { return !_go.gameObject.activeSelf; });
        if (go == null)
        {
            Transform newtr = Instantiate(item);
            newtr.SetParent(itemGrid);
            newtr.localScale = Vector3.one;
            go = newtr.GetComponent<CHChatItem>();
            go.Init(this);
            items.Add(go);
        }
        go.transform.SetAsLastSibling();
        return go;

    }

    /// <summary>
    /// 长宽变化后需要对齐文本
    /// </summary>
    public void OnEnable()
    {
        // Re-runs the layout and scroll placement of AddSpeakInfo whenever the panel is enabled
        // again.
        itemGrid.GetComponent<MyGrideUpdate>().RePostion();
        if (gridRect.sizeDelta.y > scrollRect.sizeDelta.y)
        {
            Debug.Log("移动位置");
            itemGrid.transform.localPosition = new Vector3(0, itemGrid.GetComponent<RectTransform>().sizeDelta.y - itemGrid.parent.GetComponent<RectTransform>().sizeDelta.y / 2);
        }
    }

    public void SendChat()
    {
        // The cooldown uses Time.time since the last accepted send. E.g. with trumpetLimit 5 and
        // 2.3 s elapsed, the notice reports (int)2.7 = 2 seconds. Checks run in order (cooldown,
        // empty input, gold), and lastTime is updated only after all of them pass.
        float timeOff = (Time.time - lastTime);
        if (timeOff < trumpetLimit)
        {
            CommonController.ShowMessage("还需等待：" + ((int)(trumpetLimit - timeOff)) + "秒后可再次发送", 2);
            return;
        }
        if (string.IsNullOrEmpty(chatInputField_t.text))
        {
            CommonController.ShowMessage("请输入聊天内容", 2);
            return;
        }
        if (isBroad == 1)
        {
            // Gold is only checked here; it is deducted when the broadcast comes back to
            // CHChatItem.UpdateUI.
            if (Manager.user.gold < broadCost)
            {
                CommonController.ShowMessage("金币不足，发送广播需要："+ broadCost + "金币", 2);
                return;
            }
        }
        lastTime = Time.time;
        SpeakInfo info = new SpeakInfo();
        info.content = chatInputField_t.text;
        // uid comes from GameManager.user, while nickName comes from Manager.user.
        info.uid = GameManager.user.uid;
        info.nickName = Manager.user.nickName;
        info.type = isBroad;
        MyClient.ins.Send(MsgEnum.World_Chat, info);
        chatInputField_t.text = "";
    }


    private void FaceFindchild()
    {
        face = Tool.FindFormatLocal(transform, "face").GetComponent<MyToggle>();
        faceGrid = face.transform.GetChild(0);
        faceItem = faceGrid.GetChild(0);

        // One picker button is cloned from the hidden template for each sprite under Resources
        // face/Face1, and each click passes its sprite to OnClickFace.
        Sprite[] sp = Resources.LoadAll<Sprite>("face/Face1");

        faceItem.gameObject.SetActive(false);
        faceItem.transform.SetParent(transform);
        foreach (var item in sp)
        {
            Transform newtr = Instantiate(faceItem);
            newtr.SetParent(faceGrid);
            newtr.localScale = Vector3.one;
            newtr.GetComponent<Image>().sprite = item;
            Tool.AddOnClick(newtr, OnClickFace, item);
            newtr.gameObject.SetActive(true);
        }
        faceGrid.GetComponent<MyGrideUpdate>().RePostion();
    }


    /// <summary>
    /// Sends the sprite name as a [face&lt;name&gt;] tag, which CHChatItem turns into a
    /// myFace/&lt;name&gt; object. It shares lastTime and trumpetLimit with SendChat and always
    /// sends type 0, so no gold check applies, then calls the face toggle's OnClick.
    /// </summary>
    public void OnClickFace(Sprite sprite)
    {
        float timeOff = (Time.time - lastTime);
        if (timeOff < trumpetLimit)
        {
            CommonController.ShowMessage("还需等待：" + ((int)(trumpetLimit - timeOff)) + "秒后可再次发送", 2);
            return;
        }
        lastTime = Time.time;
        SpeakInfo info = new SpeakInfo();
        info.content = "[face" + sprite.name + "]";
        info.uid = GameManager.user.uid;
        info.nickName = Manager.user.nickName;
        info.type = 0;
        MyClient.ins.Send(MsgEnum.World_Chat, info);
        face.OnClick();
    }


}

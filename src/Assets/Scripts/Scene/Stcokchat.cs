/*
 * Runs a chat panel with a collapsed ticker strip (small) and an expanded message list (big).
 * ResSpeak appends each incoming message to the static infos list, which every instance shares.
 * When the panel is expanded, the message also becomes a pooled row if it passes the filter (0
 * world, 1 system, 2 all); when collapsed, it goes to the ticker text. Init must run first because
 * it finds the child objects and wires every button and toggle. Sending either posts at once or,
 * for the horn type, goes through a confirm popup and then deducts ingot.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using MY;

public class StockChat : MonoBehaviour
{
    //0世界,1系统,2全部
    public int messageType = 2;
    //0收起1全部
    public Transform small, big;
    public StockChatItem items;
    public Transform textgrid;
    public InputField content;
    public Text chatText;
    public MyToggle all, system, world;
    public List<StockChatItem> chatTexts = new List<StockChatItem>();
    /// <summary>
    /// Messages are only appended in this code, and the list is static, so history outlives a
    /// single panel instance.
    /// </summary>
    public static List<SpeakInfo> infos = new List<SpeakInfo>();
    public Button open, back, worldsend, labasend, send;
    /// <summary>
    /// Ingot cost of a horn message, checked in Send and deducted in OnClickSendChat.
    /// </summary>
    public int ingotlaba = 50;
    /// <summary>
    /// 0 collapsed, 1 expanded; set by Show, and read by ResSpeak to choose between the list and
    /// the ticker.
    /// </summary>
    public int showType = 0;
    /// <summary>
    /// Stored because OnClickSendChat may run later as a popup callback and reads it for isTrumpet
    /// and for charging.
    /// </summary>
    public int sendType = 0;

    public void Init()
    {
        // A null small means the children have not been looked up yet, so repeated Init calls do
        // not add duplicate listeners.
        if (small == null)
        {
            FindGetChild();
            // The ticker stays hidden until ResSpeak receives a message while the panel is
            // collapsed.
            chatText.gameObject.SetActive(false);
        }
    }

    void FindGetChild()
    {

        small = transform.Find("small");
        big = transform.Find("big");
        textgrid = big.transform.Find("scroll").Find("grid");
        // The grid's existing item is the template that CreateChat clones.
        items = textgrid.Find("item").GetComponent<StockChatItem>();
        content = big.transform.Find("InputField").GetComponent<InputField>();
        chatText = small.Find("Image").Find("Image").Find("Text").GetComponent<Text>();
        all = big.transform.Find("toggle").Find("all").GetComponent<MyToggle>();
        // Each toggle passes its filter code: all 2, system 1, world 0.
        all.AddOnChooseListener<int>(OnClickChooseMessage, 2);
        system = big.transform.Find("toggle").Find("system").GetComponent<MyToggle>();
        system.AddOnChooseListener<int>(OnClickChooseMessage, 1);
        world = big.transform.Find("toggle").Find("world").GetComponent<MyToggle>();
        world.AddOnChooseListener<int>(OnClickChooseMessage, 0);

        open = small.Find("Image").GetComponent<Button>();
        // open passes 1 to expand the panel; back passes 0 to collapse it.
        CommonController.AddOnClickListener<int>(open, Show, 1);
        back = big.transform.Find("bg").Find("back").GetComponent<Button>();
        CommonController.AddOnClickListener<int>(back, Show, 0);
        Transform but = big.Find("button");
        send = but.Find("send").GetComponent<Button>();
        send.onClick.AddListener(OnClickSend);

        worldsend = but.Find("world").GetComponent<Button>();
        // The world button sends with type 0 and the horn button with type 1.
        CommonController.AddOnClickListener<int>(worldsend, Send, 0);

        labasend = but.Find("laba").GetComponent<Button>();
        CommonController.AddOnClickListener<int>(labasend, Send, 1);

    }

    /// <summary>
    /// Both directions hide every row, but only expanding (type 1) rebuilds rows from infos with
    /// the current filter.
    /// </summary>
    void Show(int type = 0)
    {
        small.gameObject.SetActive(type == 0);
        big.gameObject.SetActive(type == 1);

        ClearMessage();
        showType = type;
        if (showType == 1)
        {
            foreach (var item in infos)
            {
                // With messageType 1, only type 1 entries pass; with 2, every entry passes.
                if ((messageType == 0 && item.type == 0) || (messageType == 1 && item.type == 1) || messageType == 2)
                {
                    StockChatItem chat = CreateChat();
                    chat.UpdateUI(item);
                    // The grid is repositioned after each row so that sizeDelta holds the new
                    // height before the overflow check.
                    textgrid.GetComponent<MyGrideUpdate>().RePostion(true);
                    Vector2 delta = textgrid.GetComponent<RectTransform>().sizeDelta;
                    Vector2 deltaself = textgrid.parent.GetComponent<RectTransform>().sizeDelta;
                    // Only when the scaled grid height exceeds the viewport is y set to that
                    // height minus half the viewport; for example, height 800, scale 1 and
                    // viewport 400 give y = 600, with x fixed at 5.
                    if (delta.y * textgrid.localScale.y > deltaself.y)
                    {
                        textgrid.transform.localPosition = new Vector3(5, delta.y * textgrid.localScale.y - deltaself.y / 2);
                    }
                }
            }
        }
    }

    /// <summary>
    /// 选择聊天的类型
    /// </summary>
    public void OnClickChooseMessage(int type)
    {
        // Choosing the filter that is already active returns early, so no rebuild happens.
        if (messageType == type)
        {
            return;
        }

        ClearMessage();
        messageType = type;
        foreach (var item in infos)
        {
            if ((messageType == 0 && item.type == 0) || (messageType == 1 && item.type == 1) || messageType == 2)
            {
                StockChatItem chat = CreateChat();
                chat.UpdateUI(item);
                textgrid.GetComponent<MyGrideUpdate>().RePostion(true);
                Vector2 delta = textgrid.GetComponent<RectTransform>().sizeDelta;
                Vector2 deltaself = textgrid.parent.GetComponent<RectTransform>().sizeDelta;
                if (delta.y * textgrid.localScale.y > deltaself.y)
                {
                    textgrid.transform.localPosition = new Vector3(5, delta.y * textgrid.localScale.y - deltaself.y / 2);
                }
            }
        }
    }

    /// <summary>
    /// Toggles the two send-option buttons together, based on the world button's state.
    /// </summary>
    public void OnClickSend()
    {
        if (!worldsend.gameObject.activeSelf)
        {
            worldsend.gameObject.SetActive(true);
            labasend.gameObject.SetActive(true);
        }
        else
        {
            worldsend.gameObject.SetActive(false);
            labasend.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 0发送，1发送小喇叭
    /// </summary>
    void Send(int type)
    {
        sendType = type;
        if (sendType == 0)
        {
            OnClickSendChat();
        }
        if (sendType == 1)
        {
            // With ingotlaba 50 and 49 ingot, the popup offers ToShop; otherwise the popup's
            // confirm callback sends the message.
            if (GameManager.user.ingot < ingotlaba)
            {
                CommonController.ShowPopUp("元宝不足" + ingotlaba + "，无法使用小喇叭！\n点击确认充值！", ToShop, null);
            }
            else
            {
                CommonController.ShowPopUp("发送小喇叭消息，需要 " + ingotlaba + "元宝，点击确认发送！", OnClickSendChat, null);
            }
        }
        // The option buttons hide after either choice, even while a popup is still pending.
        worldsend.gameObject.SetActive(false);
        labasend.gameObject.SetActive(false);
    }
    void ToShop()
    {
        ShopController.ShowView(true);
        ShopController.UI.UpdateGold();
    }

    void OnClickSendChat()
    {
        // An empty input returns before anything is sent or charged, showing a 2-second message.
        if (string.IsNullOrEmpty(content.text))
        {
            CommonController.ShowMessage("发送内容不能为空,请出入聊天内容！", 2f);
            return;
        }

        SpeakInfo speakInfo = new SpeakInfo();
        speakInfo.uid = GameManager.user.uid;
        speakInfo.gameType = 7;
        speakInfo.content = content.text;
        speakInfo.nickName = GameManager.user.nickName;
        // Carries sendType, so a 1 makes StockChatItem show the horn tag.
        speakInfo.isTrumpet = sendType;
        MyClient.ins.Send(MsgEnum.StockSpeak, speakInfo);
        content.text = "";
        if (sendType == 1)
        {
            // Ingot is deducted locally right after the send, without waiting for a reply, and
            // then the selection scene's gold display is refreshed.
            GameManager.user.ingot -= ingotlaba;
            StockScenarioSelectionController.UI.UpdateGold();
        }
    }

    /// <summary>
    /// Rows are only deactivated, which returns them to the pool used by CreateChat.
    /// </summary>
    void ClearMessage()
    {
        foreach (var item in chatTexts)
        {
            item.gameObject.SetActive(false);
        }
    }

    public void ResSpeak(JSONObject data)
    {
        SpeakInfo speak = data.DeserializeObject<SpeakInfo>();
        infos.Add(speak);
        if (showType == 1)
        {
            if ((messageType == 0 && speak.type == 0) || (messageType == 1 && speak.type == 1) || messageType == 2)
            {
                StockChatItem chat = CreateChat();
                chat.UpdateUI(speak);
                textgrid.GetComponent<MyGrideUpdate>().RePostion(true);
                Vector2 delta = textgrid.GetComponent<RectTransform>().sizeDelta;
                Vector2 deltaself = textgrid.parent.GetComponent<RectTransform>().sizeDelta;
                if (delta.y * textgrid.localScale.y > deltaself.y)
                {
                    textgrid.transform.localPosition = new Vector3(5, delta.y * textgrid.localScale.y - deltaself.y / 2);
                }
            }
        }

        // In the ticker, world messages (type 0) are prefixed with the nickname; other types show
        // only their content.
        if (showType == 0)
        {
            if (!chatText.gameObject.activeSelf)
            {
                chatText.gameObject.SetActive(true);
            }
            if (speak.type == 0)
            {
                chatText.GetComponent<StockChatMessage>().Get(speak.nickName + "：" + speak.content);
            }
            else
            {
                chatText.GetComponent<StockChatMessage>().Get(speak.content);
            }

        }


    }

    /// <summary>
    /// Reuses the first inactive row, or clones the template into the grid when none is free, so
    /// the pool grows to the largest number of rows shown at once.
    /// </summary>
    StockChatItem CreateChat()
    {
        StockChatItem chat = chatTexts.Find(go => !go.gameObject.activeSelf);
        if (chat == null)
        {
            chat = Instantiate(items);
            chat.transform.SetParent(textgrid);
            // SetParent keeps world scale by default, which can change local scale, so it is reset
            // to match the grid.
            chat.transform.localScale = Vector3.one;
            chatTexts.Add(chat);
        }
        chat.gameObject.SetActive(true);
        return chat;
    }



}

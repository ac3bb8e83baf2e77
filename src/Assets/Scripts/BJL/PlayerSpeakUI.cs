/*
 * Shows another player's profile card and lets the local player throw one of six preset faces at
 * that player. Awake wires the six grid buttons to Send with indices 1 to 6. UpdateUI must run
 * before Send, because Send reads the target uid from the deserialized info. Send routes the face
 * through the current game's UI object, chosen by RoomInfo.type, and keeps a ten-second cooldown
 * in sendFaceTime across calls.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerSpeakUI : WindowBase
{
    public Transform grid;
    public RawImage head;
    public Text nickname;
    public Text id;
    public Text ip;
    public Button speak1;
    public Button speak2;
    public Button speak3;
    public Button speak4;
    public Button speak5;
    public Button speak6;

    private UserInfo info;

    void Awake()
    {
        // Setting the time back by the full cooldown lets the first face be sent as soon as the
        // window is created.
        sendFaceTime = Time.time - 10;
        FindGetChild();
    }

    private void FindGetChild()
    {
        grid = transform.Find("Image1").Find("grid");
        head = transform.Find("Image").Find("head").GetComponent<RawImage>();
        nickname = transform.Find("Image").Find("nickname").GetComponent<Text>();
        id = transform.Find("Image").Find("id").GetComponent<Text>();
        ip = transform.Find("Image").Find("ip").GetComponent<Text>();
        transform.Find("bgs").Find("back").GetComponent<Button>().onClick.AddListener(HideWindow);
        speak1 = grid.Find("bg").GetComponent<Button>();
        // The third argument is the index Send receives, so bg maps to 1 and bg5 to 6; reordering
        // these calls changes which face each button sends.
        CommonController.AddOnClickListener(speak1, Send, 1);
        speak2 = grid.Find("bg1").GetComponent<Button>();
        CommonController.AddOnClickListener(speak2, Send, 2);
        speak3 = grid.Find("bg2").GetComponent<Button>();
        CommonController.AddOnClickListener(speak3, Send, 3);
        speak4 = grid.Find("bg3").GetComponent<Button>();
        CommonController.AddOnClickListener(speak4, Send, 4);
        speak5 = grid.Find("bg4").GetComponent<Button>();
        CommonController.AddOnClickListener(speak5, Send, 5);
        speak6 = grid.Find("bg5").GetComponent<Button>();
        CommonController.AddOnClickListener(speak6, Send, 6);
    }
    float sendFaceTime;
    public void UpdateUI(JSONObject data)
    {
        info = data.DeserializeObject<UserInfo>();
        ip.text = "IP：" + info.ip;
        nickname.text = info.nickName;
        id.text = "ID：" + info.uid;
        // A headUrl of five or more characters is treated as a remote image with its quotes
        // stripped; anything shorter is a local resource suffix, so "3" loads heads/head3. A null
        // headUrl throws here.
        if (info.headUrl.Length >= 5)
        {
            info.headUrl = info.headUrl.Replace("\"", "");
            HeadManager.ins.GetHead(head, info.headUrl);
        }
        else
        {
            head.texture = Resources.Load<Texture>("heads/head" + info.headUrl);
        }
    }

    public void Send(int type)
    {
        var str = "";
        switch (type)
        {
            case 1:
                str = "pijiu";
                break;
            case 2:
                str = "xianhua";
                break;
            case 3:
                str = "xihongshi";
                break;
            case 4:
                str = "yan";
                break;
            case 5:
                str = "jidan";
                break;
            case 6:
                str = "zhadan";
                break;
            default:
                break;
        }
        // The chat ban is checked before the cooldown, so a blocked attempt closes the window and
        // does not start the cooldown.
        if (RoomInfo.canSpeak == 0)
        {
            CommonController.ShowMessage("本房间已禁止聊天和表情",2);
            HideWindow();
            return;
        }
        if (Time.time - sendFaceTime < 10f)
        {
            // The remaining seconds are truncated: a face sent at 3.0 and a click at 5.4 give 10 -
            // 2.4 = 7.6, shown as 7.
            var time = (int)(10 - (Time.time - sendFaceTime));
            CommonController.ShowMessage(time + "秒后可再次发送", 2);
            return;
        }
        // The cooldown starts before dispatch, even for a room type that matches no case below.
        sendFaceTime = Time.time;
        // Only room types 5, 6 and 7 send anything; the payload is the face key prefixed with
        // face@: and addressed to the profiled player.
        switch (RoomInfo.type)
        {
            case 5:
                PDKGameController.UI.SendSpeak("face@:" + str, info.uid);
                break;
            case 6:
                DZGameController.UI.SendSpeak("face@:" + str, info.uid);
                break;
            case 7:
                StockGameController.UI.SendSpeak("face@:" + str, info.uid);
                break;
            default:
                break;
        }
        HideWindow();
    }
}

/*
 * Runs the main window of the packet room. Awake binds children and buttons, clears
 * RoomInfo.status, and asks the server for the big-prize record and the remaining packet count.
 * Server replies come back through the public handlers, which pass room data, open results and end
 * results to the award list, the packet creator and the message panel. RoomInfo.status is the
 * shared flag: StartOpenRed sets it to 1 and EndHongBao returns it to 0. While it is 1, leaving is
 * refused and the count panel shows one packet as already used.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class RedSnatchUI : WindowBase
{
    public GameObject RedLeftCount;
    public Text leftCantext;
    public Text goldText;
    public Text ingotText;
    public Text redText;

    public AwardList awardlist;
    public CreateRed createred;
    public RedMessage redmessage;
    public Button redcountButton;
    public Button hidecountButton;
    public Button rankButton;
    public Button helpButton;
    public Button setButton;
    public Button reButton;

    void Awake()
    {
        FindGetChild();
        SoundManager.PlaySound("click", 5f);
        RoomInfo.status = 0;

        MyClient.ins.Send(MsgEnum.RedGetBigPrizeRecord, null);

        ReqRedCount();
    }

    void FindGetChild()
    {
        RedLeftCount = transform.Find("RedLeftCount").gameObject;
        leftCantext = transform.Find("bg").Find("leftcan").Find("Text").GetComponent<Text>();

        goldText = RedLeftCount.transform.Find("Text").GetComponent<Text>();
        ingotText = RedLeftCount.transform.Find("Text1").GetComponent<Text>();
        redText = RedLeftCount.transform.Find("Text2").GetComponent<Text>();

        awardlist = transform.Find("award").GetComponent<AwardList>();
        createred = transform.Find("createred").GetComponent<CreateRed>();
        redmessage = transform.Find("onmessage").GetComponent<RedMessage>();

        redcountButton = leftCantext.GetComponent<Button>();
        redcountButton.onClick.AddListener(ShowLeftCanCount);
        hidecountButton = RedLeftCount.GetComponent<Button>();
        hidecountButton.onClick.AddListener(HideLeftCanCount);

        rankButton = transform.Find("bg").Find("button").Find("rank").GetComponent<Button>();
        CommonController.AddOnClickListener<int>(rankButton, OnClick, (int)ButtonType.toRankUI);
        helpButton = transform.Find("bg").Find("button").Find("help").GetComponent<Button>();
        CommonController.AddOnClickListener<int>(helpButton, OnClick, (int)ButtonType.toHelpUI);
        setButton = transform.Find("bg").Find("button").Find("set").GetComponent<Button>();
        reButton = transform.Find("bg").Find("button").Find("return").GetComponent<Button>();
        CommonController.AddOnClickListener<int>(reButton, OnClick, (int)ButtonType.quit);
    }


    /// <summary>
    /// type is the ButtonType value bound to each button in FindGetChild.
    /// </summary>
    public void OnClick(int type)
    {
        switch (type)
        {
            case (int)ButtonType.toHelpUI:
                {
                    HelpController.ShowView(true);
                    HelpController.UI.OnClickGame(RoomInfo.type);
                    break;
                }
            case (int)ButtonType.toRankUI:
                {
                    RedRankController.ShowView(true);
                    RedRankController.UI.Init();
                    break;
                }
            case (int)ButtonType.quit:
                {
                    // Status 1 means a packet is being opened, so a notice is shown and no leave
                    // request is sent.
                    if (RoomInfo.status == 1)
                    {
                        CommonController.ShowMessage("当前正在开红包，请结束后再离开", 2);
                        return;
                    }

                    JSONObject j = new JSONObject();
                    j.AddField("gameType", (int)GameType.Red);
                    MyClient.ins.Send(MsgEnum.LeaveRoom, j);
                    break;
                }
        }
    }

    public void GetRedRoomInfo(JSONObject data)
    {
        RedRoomInfo info = data.DeserializeObject<RedRoomInfo>();

        awardlist.ShowAllAward(info);

        createred.GetBigReds(info);

        redmessage.ShowAllMessage(info);
    }

    public void OpenRed(JSONObject data)
    {
        RedOpenRedInfo info = data.DeserializeObject<RedOpenRedInfo>();

        redmessage.ShowAwardMessage(info);

        // The creator animates only a result whose isBroad is 0; other results are only listed as
        // messages.
        if (info.isBroad == 0)
        {
            createred.OpenRed(info);
        }
    }

    public void StartOpenRed(JSONObject data)
    {
        RedStartOpenRedInfo info = data.DeserializeObject<RedStartOpenRedInfo>();

        createred.CreateHongBao(info);

        // Shows one fewer without changing nowRedCount, so a count of 3 displays 2. The stored
        // count is refreshed by the next ResRedCount.
        leftCantext.text = (nowRedCount - 1).ToString();
        RoomInfo.status = 1;
    }

    public void EndHongBao(JSONObject data)
    {
        // Status ends at 0 before the prize check, which allows the quit button again.
        RoomInfo.status = 3;
        SoundManager.PlayMusic("RedSound/1111");
        RoomInfo.status = 0;
        RedEndInfo info = data.DeserializeObject<RedEndInfo>();

        // The first prize with a positive count opens the prize window with the whole list. If no
        // prize has a positive count, including an empty list, the creator checks for awards
        // instead.
        foreach (PrizeInfo v in info.prizes)
        {
            if (v.count > 0)
            {
                GetPrizeController.ShowView(true);
                GetPrizeController.UI.SetShow(info.prizes);
                return;
            }
        }
        RedSnatchController.UI.createred.IsHaveAward();
    }

    public void ReqRedCount()
    {
        SoundManager.PlayMusic("RedSound/ingameBGMMono11111");

        CommonController.ShowLog(true, false);

        MyClient.ins.Send(MsgEnum.RedGetLeftCan, null);
    }

    int nowRedCount;
    RedGetLeftCanInfo info;
    /// <summary>
    /// Keeps the reply in info, which ShowLeftCanCount reads, so this reply must arrive before the
    /// panel is opened.
    /// </summary>
    public void ResRedCount(JSONObject data)
    {
        CommonController.ShowLog(false, false);

        info = data.DeserializeObject<RedGetLeftCanInfo>();
        nowRedCount = info.allCan;
        leftCantext.text = nowRedCount.ToString();
        createred.IsHaveRed(nowRedCount);//有次数才显示开始按钮，没有则显示“您当前没有红包”
    }

    /// <summary>
    /// Toggles the panel. When status is not 0, a packet is being opened, so the display takes one
    /// from the first non-zero source in the order gold, ingot, shop. Example: goldCan 0, ingotCan
    /// 2 and payCan 1 display 0, 1 and 1.
    /// </summary>
    public void ShowLeftCanCount()
    {
        RedLeftCount.SetActive(!RedLeftCount.activeSelf);

        // Falls back to a lookup when the text fields are not yet bound.
        if (goldText == null)
        {
            goldText = transform.Find("RedLeftCount").Find("Text").GetComponent<Text>();
            ingotText = transform.Find("RedLeftCount").Find("Text1").GetComponent<Text>();
            redText = transform.Find("RedLeftCount").Find("Text2").GetComponent<Text>();
        }

        //开的时候不会领取 消耗次数
        if (RoomInfo.status == 0)
        {
            goldText.text = "金币场赢3场获赠：" + info.goldCan;
            ingotText.text = "元宝场玩5场获赠：" + info.ingotCan;
            redText.text = "商城兑换：" + info.payCan;
        }
        else
        {
            if (info.goldCan > 0)
            {
                goldText.text = "金币场赢3场获赠：" + (info.goldCan - 1);
                ingotText.text = "元宝场玩5场获赠：" + info.ingotCan;
                redText.text = "商城兑换：" + info.payCan;
                return;
            }
            if (info.ingotCan > 0)
            {
                goldText.text = "金币场赢3场获赠：" + info.goldCan;
                ingotText.text = "元宝场玩5场获赠：" + (info.ingotCan - 1);
                redText.text = "商城兑换：" + info.payCan;
                return;
            }

            goldText.text = "金币场赢3场获赠：" + info.goldCan;
            ingotText.text = "元宝场玩5场获赠：" + info.ingotCan;
            redText.text = "商城兑换：" + (info.payCan - 1);
        }
    }

    public void ResBigPrizeRecord(JSONObject data)
    {
        List<RedOpenRedInfo> infos = data.DeserializeObject<List<RedOpenRedInfo>>();

        redmessage.ShowBigPrizeRecord(infos);
    }

    public void HideLeftCanCount()
    {
        RedLeftCount.SetActive(false);
    }
}

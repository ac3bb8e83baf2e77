/*
 * Seven-day sign-in window. The first ResSignInfo call sets it up: it finds its children, hides
 * the first child of the hall's sign button, and stores today's day string in PlayerPrefs under
 * lastSignDay. It also collects and initialises one SignItem per grid child. Each ResSignInfo then
 * shows either the sign button or the text and redraws every tile; ReqSign sends the sign request
 * and ResSign shows the prize popup.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SignUI : WindowBase
{
    public Transform grid;//7个框
    public Text content;//签到后显示 明天签到

    public Button signButton;//签到按钮
    public Button backButton;//后退按钮

    private int canSign;
    private void FindGetChild()
    {
        grid = transform.Find("grid").GetComponent<Transform>();
        content = transform.Find("Text").GetComponent<Text>();
        signButton = transform.Find("sign").GetComponent<Button>();
        signButton.onClick.AddListener(ReqSign);
        backButton = transform.Find("Image").Find("back").GetComponent<Button>();
        backButton.onClick.AddListener(HideWindow);

    }
    List<SignItem> items = new List<SignItem>();

    public void ResSignInfo(JSONObject data)
    {
        // grid doubles as the first-call flag, so the setup and the day-string save happen once
        // per window instance.
        if (grid == null)
        {
            FindGetChild();

            HallController.UI.sign.transform.GetChild(0).gameObject.SetActive(false);
            PlayerPrefs.SetString("lastSignDay", SignController.GetDayTime());
            for (int i = 0; i < grid.transform.childCount; i++)
            {
                items.Add(grid.GetChild(i).GetComponent<SignItem>());
            }
            for (int i = 0; i < items.Count; i++)
            {
                items[i].Init(this, i);
            }
        }

        CommonController.ShowLog(false);
        // A value of 1 shows the sign button; any other value hides it and shows the text instead.
        canSign = data.GetInt("canSign");//是否可以签到       控制签到按钮的显示
        if (canSign == 1)
        {
            signButton.gameObject.SetActive(true);
            content.gameObject.SetActive(false);
        }
        else
        {
            signButton.gameObject.SetActive(false);
            content.gameObject.SetActive(true);
        }

        //7天签到奖励的数量
        List<int> datas = new List<int>();
        datas.Add(data.GetInt("signPrize1"));
        datas.Add(data.GetInt("signPrize2"));
        datas.Add(data.GetInt("signPrize3"));
        datas.Add(data.GetInt("signPrize4"));
        datas.Add(data.GetInt("signPrize5"));
        datas.Add(data.GetInt("signPrize6"));
        datas.Add(data.GetInt("signPrize7"));
        int continuousSignCount = data.GetInt("continuousSignCount");//已经签到次数
        for (int i = 0; i < items.Count; i++)
        {
            items[i].UpdateInfo(i, continuousSignCount, datas[i], canSign == 1);
        }
    }

    /// <summary>
    /// 发送签到请求
    /// </summary>
    public void ReqSign()
    {
        CommonController.ShowLog(true);
        JSONObject json = new JSONObject();
        MyClient.ins.Send(MsgEnum.Sign, json);
    }
    /// <summary>
    /// 收到签到的响应
    /// 奖励弹出
    /// </summary>
    public void ResSign(JSONObject data)
    {
        CommonController.ShowLog(false);
        GetPrizeController.ShowView(true);
        PrizeInfo Info = new PrizeInfo();
        Info.count = data.GetInt("prize");
        Info.type = 0;
        GetPrizeController.UI.SetShow(Info);
    }
}

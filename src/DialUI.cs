/*
 * Prize wheel that costs gold per spin. OnClickRoll charges gold locally, starts the spin and asks
 * the server for the result. ResRunDial stores the prize and sets get two seconds later. Update,
 * called each frame, speeds the wheel up to a cruising speed, waits for get, then slows down so it
 * stops on the prize cell and credits it through Print. Speeds are in degrees per frame, and the
 * timing assumes 50 frames per second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DialUI : WindowBase
{
    public Text content;

    /// <summary>
    /// 初始速度
    /// </summary>
    float startSpeed = -720f / 50f;
    /// <summary>
    /// 定义的匀速时间
    /// </summary>
    float needT = 4;
    /// <summary>
    /// 格子数量
    /// </summary>
    int count = 8;
    /// <summary>
    /// Braking distance in degrees, 1440, or four full turns.
    /// </summary>
    float all = 20 * 360 / 5f;
    List<DialRecord> dialRecords = new List<DialRecord>();
    List<string> recordStrs = new List<string>();
    private float reduceA;
    private float nowSpeed;
    bool get;
    bool roll;
    public Transform gridPrize;
    int use;
    bool startReduce;
    int index;
    public Transform rollTarget;

    DialPrize nowPrize;
    /// <summary>
    /// Fills one label per child of gridPrize, so the server list needs at least as many entries as
    /// there are children; prize types other than 0 and 1 leave the label unchanged.
    /// </summary>
    public void ResGetDialPrizes(JSONObject data)
    {
        CommonController.ShowLog(false);
        DialiPrizeS info = data.DeserializeObject<DialiPrizeS>();
        use = info.use;
        List<DialPrize> infos = info.dialprizes;
        print(infos.Count + "    " + gridPrize.childCount);
        for (int i = 0; i < gridPrize.childCount; i++)
        {
            if (infos[i].prizeType == 0)
            {
                gridPrize.GetChild(i).GetComponent<Text>().text = infos[i].count.ToString() + "红包";
            }
            else if (infos[i].prizeType == 1)
            {
                gridPrize.GetChild(i).GetComponent<Text>().text = infos[i].count.ToString() + "金币";
            }
        }

        var record = info.record;
    }

    public void OnClickRoll()
    {
        if (GameManager.user.gold < use)
        {
            CommonController.ShowMessage("金币不足  " + MyText.SetBlue(use.ToString()), 2);
            return;
        }
        string s;

        // While spinning, a click only adds a wait line to the log and does not refresh the text.
        if (roll)
        {
            s = "正在获取奖励,请等待。。。。\n";
            recordStrs.Add(s);
            return;
        }
        else
        {
            s = "消耗 " + use.ToString() + "金币，开始抽奖。。\n";
            GameManager.user.gold -= use;
            HallController.UI.UpdateSelf();
        }
        recordStrs.Add(s);
        ShowText();
        roll = true;
        startReduce = false;
        // The spin starts at -4.8 and accelerates in Update to -14.4, which takes about 67 frames
        // at 0.144 per frame.
        nowSpeed = startSpeed / 3f;
        Core();
        ReqRunDial();
    }
    /// <summary>
    /// 等待
    /// </summary>
    /// <returns></returns>
    IEnumerator WaitRoll()
    {
        print("1秒后将进行下一次抽奖，点击取消暂停");
        yield return new WaitForSeconds(1);
        OnClickRoll();
    }

    void Core()
    {
        // Chosen so that braking from full speed covers all. 2 × 1440 / (200 × 200) gives 0.072
        // per frame, and from -14.4 that takes 200 frames. Those frames average 7.2 degrees, which
        // makes 1440 degrees.
        reduceA = 2 * all / (needT * 50 * needT * 50);//加速度
        print("路程   " + all + " 减速度  " + reduceA + "  需要速度  " + reduceA * needT * 50);

    }
    /// <summary>
    /// 获得指针偏移量
    /// </summary>
    float GetC(int index)
    {
        float part = 360f / count;
        // Simplifies to 45 × (index + 1) with 8 cells. For example, GetC(2) returns 135, the angle
        // at which braking begins for prize index 3.
        float c = part / 2 + part * index + 360f / count / 2;
        return c;
    }
    private void Update()
    {
        if (roll)
        {
            rollTarget.eulerAngles += new Vector3(0, 0, nowSpeed);
            if (get)
            {
                // 360 / count / 3 is integer division, giving a 15-degree window. Once braking
                // starts it continues until the speed reaches zero, even after leaving the window.
                if (Mathf.Abs(rollTarget.eulerAngles.z - GetC(index - 1)) < 360 / count / 3)
                {
                    startReduce = true;
                }

                if (startReduce)
                {
                    nowSpeed += reduceA;
                }
            }
            else
            {
                if (nowSpeed <= startSpeed)
                {
                    // At cruising speed the early return also skips the stop check below, so the
                    // wheel spins steadily until get is set.
                    return;
                }
                nowSpeed -= 2 * reduceA;
            }
            if (nowSpeed >= 0)
            {
                roll = false;
                get = false;
                Print();
            }
        }
    }
    void Print()
    {
        // The count is added to gold whatever the prize type.
        GameManager.user.gold += nowPrize.count;
        HallController.UI.UpdateSelf();
        string s = "恭喜您抽中" + (index + 1).ToString() + "等奖，获得" + (nowPrize.prizeType == 0 ? "红包：" : "金币：") + nowPrize.count.ToString() + "\n";
        recordStrs.Add(s);
        ShowText();
    }
    void ShowText()
    {
        // Called after each new line, so the log keeps the latest 15 lines.
        if (recordStrs.Count > 15)
        {
            recordStrs.RemoveAt(0);
        }
        string s0 = "";
        foreach (var item in recordStrs)
        {
            s0 += item;
        }
        content.text = s0;
    }
    void ShowPrizesRecord()
    {
        string s = "";
        foreach (var item in dialRecords)
        {
            string o = "恭喜 ";
            // Names longer than five characters are cut to their first four followed by "**";
            // names of five or fewer are shown in full.
            if (item.name.Length > 5)
            {
                o = o + item.name.Remove(4) + "** ";
            }
            else
            {
                o += item.name;
            }
            o = o + " 抽中：" + item.count;
            if (item.prizeType == 0)
            {
                o += " 元红包";
            }
            else if (item.prizeType == 1)
            {
                o += " 金币+\n";
            }
            s += o;
        }
    }
    private void OnEnable()
    {
        ReqDialPrizeInfo();
    }

    /// <summary>
    /// 请求数据
    /// </summary>
    void ReqDialPrizeInfo()
    {
        CommonController.ShowLog(true);
        JSONObject sendata = new JSONObject();
        MyClient.ins.Send(MsgEnum.DialInfos, sendata);
    }
    public void ReqRunDial()
    {
        CommonController.ShowLog(true);
        MyClient.ins.Send(MsgEnum.RunDial, (JSONObject)null);
    }

    public void ResRunDial(JSONObject data)
    {
        CommonController.ShowLog(false);
        nowPrize = data.DeserializeObject<DialPrize>();
        index = nowPrize.index;
        // Braking only starts two seconds after the server replies.
        StartCoroutine(WaitGet());
    }
    IEnumerator WaitGet()
    {
        yield return new WaitForSeconds(2);
        get = true;
        print("中奖   " + index);
    }
}

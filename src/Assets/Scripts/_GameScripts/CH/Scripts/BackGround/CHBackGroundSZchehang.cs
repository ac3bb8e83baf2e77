/*
 * Shows and saves one group of game settings through a panel of input fields. Enabling the panel
 * sends a ReadCHSet request. ResReadSet deserializes a CHSetInfo from the JSONObject it receives
 * and writes each value into its field, joining list values with commas. SendSave goes the other
 * way: it checks the two bet-list fields, parses them through ReadXiazhu and ReadXiazhuXianzhi,
 * parses the scalar fields, and sends the filled CHSetInfo as ChangeCHSet. Five of the fields are
 * private and are found by child path in Awake, which Unity runs before OnEnable.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CHBackGroundSZchehang : MonoBehaviour
{
    public InputField addUserCount;
    public InputField oneMaxBet;
    public InputField leastOutBanker;
    public InputField robotbanker;
    public InputField robotplayer;
    public InputField maxhold;
    public InputField leastbebanker;
    public InputField revenue;
    public InputField nowpoolgold;
    public InputField allMaxBet;
    public InputField systemGoldPool;
    public InputField xiazhu;
    public InputField xiazhuxianzhi;

    public InputField trumpetLimit;
    public InputField broadCost;
    private InputField maxpool_t;
    private InputField minpool_t;
    private InputField poolPercent_t;
    private InputField robotBetProb_t;
    private InputField robotBetSpeed_t;

    /// <summary>
    /// Each lookup is followed directly by GetComponent, so these exact child paths must exist
    /// under this transform. ResReadSet and SendSave both depend on these five fields being set.
    /// </summary>
    private void Awake()
    {
        poolPercent_t = Tool.FindFormatLocal(transform, "scroll/grid/poolPercent/image/poolPercent").GetComponent<InputField>();
        maxpool_t = Tool.FindFormatLocal(transform, "scroll/grid/maxpool/image/maxpool").GetComponent<InputField>();
        minpool_t = Tool.FindFormatLocal(transform, "scroll/grid/minpool/image/minpool").GetComponent<InputField>();
        robotBetProb_t = Tool.FindFormatLocal(transform, "scroll/grid/robotBetProb/robotBetProb/robotBetProb").GetComponent<InputField>();
        robotBetSpeed_t = Tool.FindFormatLocal(transform, "scroll/grid/robotBetSpeed/robotBetSpeed/robotBetSpeed").GetComponent<InputField>();
    }
    /// <summary>
    /// Sends the read request again every time the panel is activated, so a reopened panel asks for
    /// the current values.
    /// </summary>
    private void OnEnable() {
        ReqReadSet();
    }

    public void ReqReadSet()
    {
        MyClient.ins.Send(MsgEnum.ReadCHSet, null);
    }

    public void ResReadSet(JSONObject data)
    {
        CHSetInfo Source = data.DeserializeObject<CHSetInfo>();
        maxpool_t.text = Source.maxPool.ToString();
        minpool_t.text = Source.minPool.ToString();
        trumpetLimit.text = Source.trumpetLimit.ToString();
        broadCost.text = Source.broadCost.ToString();
        robotbanker.text = Source.robotBanker;
        robotplayer.text = Source.robotPlayer;
        leastbebanker.text = Source.leastBeBanker.ToString();
        nowpoolgold.text = Source.nowSystemBankerPoolGold.ToString();
        maxhold.text = Source.maxHold.ToString();
        revenue.text = Source.revenue.ToString();
        addUserCount.text = Source.addUserCount.ToString();
        oneMaxBet.text = Source.oneMaxBet.ToString();
        allMaxBet.text = Source.allMaxBet.ToString();
        systemGoldPool.text = Source.systemGoldPool.ToString();
        leastOutBanker.text = Source.leastOutBanker.ToString();
        poolPercent_t.text = Source.poolPercent.ToString();

        // Joins the list with no trailing separator. The loop writes every element except the
        // last, each followed by a comma, and then the last one is appended, so [10, 50, 100]
        // becomes "10,50,100".
        string str = "";
        for (int i = 0; i < Source.betListConfiger.Count - 1; i++) {
            str += Source.betListConfiger[i].ToString();
            str += ",";
        }
        str += Source.betListConfiger[Source.betListConfiger.Count - 1].ToString();
        xiazhu.text = str;

        string str2 = "";
        for (int i = 0; i < Source.betLimits.Count - 1; i++) {
            str2 += Source.betLimits[i].ToString();
            str2 += ",";
        }
        str2 += Source.betLimits[Source.betLimits.Count - 1].ToString();
        xiazhuxianzhi.text = str2;
        robotBetProb_t.text = Tool.ToListString(Source.robotBetProb);
        robotBetSpeed_t.text = Source.robotBetSpeed.ToString();
    }

    /// <summary>
    /// Validation stops at the first problem: it shows a two-second message and returns without
    /// sending. A field that int.Parse, long.Parse or float.Parse cannot read throws out of the
    /// method, so nothing is sent in that case either.
    /// </summary>
    public void SendSave()
    {
        CHSetInfo info = new CHSetInfo();
        if (string.IsNullOrEmpty(xiazhu.text)) {
            CommonController.ShowMessage("下注金额设置为空", 2f);
            return;
        }
        if (string.IsNullOrEmpty(xiazhuxianzhi.text)) {
            CommonController.ShowMessage("下注金额限制设置为空", 2f);
            return;
        }
        info.betListConfiger = ReadXiazhu();
        info.betLimits = ReadXiazhuXianzhi();
        // Only the bet amount list must hold exactly six entries. The limit list is sent with
        // whatever count it parsed to.
        if (info.betListConfiger.Count != 6) {
            CommonController.ShowMessage("设置下注金额数量不对", 2f);
            return;
        }
        info.robotBanker = robotbanker.text;
        info.robotPlayer = robotplayer.text;
        info.poolPercent = int.Parse(poolPercent_t.text);
        info.leastBeBanker = long.Parse(leastbebanker.text);
        info.nowSystemBankerPoolGold = long.Parse(nowpoolgold.text);
        info.maxHold = int.Parse(maxhold.text);
        info.minPool = long.Parse(minpool_t.text);
        info.maxPool = long.Parse(maxpool_t.text);
        info.revenue = int.Parse(revenue.text);
        info.allMaxBet = long.Parse(allMaxBet.text);
        info.oneMaxBet =long.Parse(oneMaxBet.text);
        info.systemGoldPool = long.Parse(systemGoldPool.text);
        info.leastOutBanker = long.Parse(leastOutBanker.text);
        info.addUserCount = int.Parse(addUserCount.text);
        info.broadCost = long.Parse(broadCost.text);
        info.trumpetLimit = long.Parse(trumpetLimit.text);
        info.robotBetSpeed = float.Parse(robotBetSpeed_t.text);
        // A null result from Tool.StringToList is reported as a format error. A non-null list must
        // also contain exactly six values before the message is sent.
        info.robotBetProb = Tool.StringToList(robotBetProb_t.text);
        if (info.robotBetProb == null)
        {
            CommonController.ShowMessage("请输入正确格式的机器人下注币值", 2f);
            return;
        }
        if (info.robotBetProb.Count != 6)
        {
            CommonController.ShowMessage("请输入6个机器人下注币值", 2f);
            return;
        }

        MyClient.ins.Send<CHSetInfo>(MsgEnum.ChangeCHSet, info);
    }

    //解析下注位置
    private List<long> ReadXiazhu() {
        // Full-width commas are turned into ASCII commas before splitting, so "10，50,100" gives
        // [10, 50, 100]. Any empty piece, such as one left by a trailing comma, reaches long.Parse
        // and throws.
        List<string> listStr = new List<string>();
        List<long> listLong = new List<long>();
        string xiazhuText = xiazhu.text;
        xiazhuText = xiazhuText.Replace("，", ",");
        listStr.AddRange(xiazhuText.Split(','));
        for (int i = 0; i < listStr.Count; i++) {
            listLong.Add(long.Parse(listStr[i]));
        }
        return listLong;
    }
    //解析下注限制
    private List<long> ReadXiazhuXianzhi() {
        // Parses the limit field the same way ReadXiazhu parses the bet amounts, with the same
        // comma handling and the same behaviour on empty pieces.
        List<string> listStr = new List<string>();
        List<long> listLong = new List<long>();
        string xiazhuText = xiazhuxianzhi.text;
        xiazhuText = xiazhuText.Replace("，", ",");
        listStr.AddRange(xiazhuText.Split(','));
        for (int i = 0; i < listStr.Count; i++) {
            listLong.Add(long.Parse(listStr[i]));
        }
        return listLong;
    }
}

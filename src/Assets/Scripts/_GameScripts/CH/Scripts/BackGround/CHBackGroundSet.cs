/*
 * Two Unity panels that load game settings from the server into input fields and turn edited
 * fields back into values. CHBackGroundSZPpc sends PPC_ReadSet each time it is enabled. ResReadSet
 * then fills its fields from a PPC_SetInfo, and SendSave parses them back and sends PPC_ChangeSet.
 * CHBackGroundSet sends a register message when enabled, and ResInfo fills its fields and a
 * reusable list of robot rows under grid. OnClickSet checks its fields one at a time and stops at
 * the first bad value.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CHBackGroundSZPpc : MonoBehaviour {
    public InputField robotbanker;
    public InputField robotplayer;
    public InputField maxhold;
    public InputField leastbebanker;
    public InputField poolpercent;
    public InputField revenue;
    public InputField nowpoolgold;
    public InputField winrate;
    public InputField targetpool;
    public InputField allMaxBet;
    public InputField xiazhuanggold;
    public InputField shangzhuanggold;
    public InputField systemGoldPool;
    public InputField xiazhu;
    public InputField xiazhuxianzhi;

    /// <summary>
    /// Requesting on every enable, not just once, means reopening the panel refreshes the fields
    /// with current server values.
    /// </summary>
    private void OnEnable() {
        ReqReadSet();
    }

    public void ReqReadSet()
    {
        print("sendReq");
        MyClient.ins.Send(MsgEnum.PPC_ReadSet, null);
    }

    /// <summary>
    /// Numeric settings are shown with ToString, while robotBanker and robotPlayer are copied as
    /// strings, so the text can be parsed back by SendSave.
    /// </summary>
    public void ResReadSet(JSONObject data)
    {
        print(data);
        PPC_SetInfo dataSourcePpc = data.DeserializeObject<PPC_SetInfo>();
        robotbanker.text = dataSourcePpc.robotBanker;
        robotplayer.text = dataSourcePpc.robotPlayer;
        leastbebanker.text = dataSourcePpc.leastBeBanker.ToString();
        nowpoolgold.text = dataSourcePpc.nowSystemBankerPoolGold.ToString();
        allMaxBet.text = dataSourcePpc.allMaxBet.ToString();
        xiazhuanggold.text = dataSourcePpc.leastRobotBankerGold.ToString();
        shangzhuanggold.text = dataSourcePpc.anticipatedRobotBankerGold.ToString();
        systemGoldPool.text = dataSourcePpc.systemGoldPool.ToString();
        maxhold.text = dataSourcePpc.maxHold.ToString();
        revenue.text = dataSourcePpc.revenue.ToString();
        poolpercent.text = dataSourcePpc.poolPercent.ToString();
        // The loop adds every element except the last with a trailing comma, then the last is
        // appended alone, so [10,50,100] becomes "10,50,100" with no trailing comma; ReadXiazhu
        // splits this same format.
        string str = "";
        for (int i = 0; i < dataSourcePpc.betListConfiger.Count - 1; i++) {
            str += dataSourcePpc.betListConfiger[i].ToString();
            str += ",";
        }
        str += dataSourcePpc.betListConfiger[dataSourcePpc.betListConfiger.Count - 1].ToString();
        xiazhu.text = str;
        string str2 = "";
        for (int i = 0; i < dataSourcePpc.betLimits.Count - 1; i++) {
            str2 += dataSourcePpc.betLimits[i].ToString();
            str2 += ",";
        }
        str2 += dataSourcePpc.betLimits[dataSourcePpc.betLimits.Count - 1].ToString();
        xiazhuxianzhi.text = str2;
    }

    /// <summary>
    /// Checks run in order and stop at the first failure: empty list fields, then list parsing,
    /// then the count of betListConfiger. The scalar fields are parsed with long.Parse or
    /// int.Parse, which throw on non-numeric text, and nothing here catches that.
    /// </summary>
    public void SendSave() {
        PPC_SetInfo info = new PPC_SetInfo();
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
        // Only betListConfiger must have exactly six entries; betLimits is sent with whatever
        // count was typed. A non-numeric entry throws during ReadXiazhu, before this count message
        // can appear.
        if (info.betListConfiger.Count != 6) {
            CommonController.ShowMessage("设置下注金额数量不对", 2f);
            return;
        }
        info.robotBanker = robotbanker.text;
        info.robotPlayer = robotplayer.text;
        info.leastBeBanker = long.Parse(leastbebanker.text);
        info.nowSystemBankerPoolGold = long.Parse(nowpoolgold.text);
        info.maxHold = int.Parse(maxhold.text);
        info.revenue = int.Parse(revenue.text);
        info.allMaxBet = long.Parse(allMaxBet.text);
        info.systemGoldPool = long.Parse(systemGoldPool.text);
        info.leastRobotBankerGold = long.Parse(xiazhuanggold.text);
        info.anticipatedRobotBankerGold = long.Parse(shangzhuanggold.text);
        info.poolPercent = int.Parse(poolpercent.text);

        MyClient.ins.Send<PPC_SetInfo>(MsgEnum.PPC_ChangeSet, info);
    }

    //解析下注位置
    private List<long> ReadXiazhu() {
        List<string> listStr = new List<string>();
        List<long> listLong = new List<long>();
        string xiazhuText = xiazhu.text;
        // Full-width commas are turned into ASCII commas so both separators split, for example
        // "10，20,30" becomes [10,20,30]. Split keeps empty pieces, so "10,,20" yields an empty
        // string that long.Parse rejects.
        xiazhuText = xiazhuText.Replace("，", ",");
        listStr.AddRange(xiazhuText.Split(','));
        for (int i = 0; i < listStr.Count; i++) {
            listLong.Add(long.Parse(listStr[i]));
        }
        return listLong;
    }
    //解析下注限制
    private List<long> ReadXiazhuXianzhi() {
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

/// <summary>
/// The robot rows under grid are reused between responses and are never destroyed. Rows left over
/// from an earlier response are only hidden.
/// </summary>
public class CHBackGroundSet : MonoBehaviour {
    public InputField robotBankerid;
    public InputField robotPlayerid;
    public InputField maxHold;
    public InputField leastBeBanker;
    public InputField poolPercent;
    public InputField revenue;
    public InputField systemGoldPool;
    public InputField nowSystemBankerPoolGold;
    public InputField onceGetFreeGold;
    public CHBackGroundSetItem item;
    public Transform grid;
    private JSONObject data;

    /// <summary>
    /// Each scalar field is read by key as a string and shown unchanged, and the whole response is
    /// kept in data.
    /// </summary>
    public void ResInfo(JSONObject data) {
        this.data = data;
        robotBankerid.text = data.GetString("robotBankerid");
        robotPlayerid.text = data.GetString("robotPlayerid");
        maxHold.text = data.GetString("maxHold");
        leastBeBanker.text = data.GetString("leastBeBanker");
        poolPercent.text = data.GetString("poolPercent");
        revenue.text = data.GetString("revenue");
        systemGoldPool.text = data.GetString("systemGoldPool");
        nowSystemBankerPoolGold.text = data.GetString("nowSystemBankerPoolGold");
        onceGetFreeGold.text = data.GetString("onceGetFreeGold");
        List<JSONObject> robots = data.GetField("robots").ToArrayJson();
        // The pool only grows. With 5 robots and 3 children, missing is 2 and two items are
        // created. With 2 robots and 5 children, missing is -3, the loop does not run, and
        // children 2 to 4 are deactivated below.
        int missing = robots.Count - grid.childCount;
        for (int i = 0; i < missing; i++) {
            Instantiate(item).transform.SetParent(grid);
        }
        // Every child of grid must carry CHBackGroundSetItem, since both instantiated and existing
        // rows are updated through GetComponent.
        for (int i = 0; i < grid.childCount; i++) {
            if (i < robots.Count) {
                grid.GetChild(i).gameObject.SetActive(true);
                grid.GetChild(i).GetComponent<CHBackGroundSetItem>().UpdateUI(robots[i]);
            } else {
                grid.GetChild(i).gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// An empty JSONObject goes with the register message each time the panel becomes active.
    /// </summary>
    private void OnEnable() {
        JSONObject json = new JSONObject();
        MyClient.ins.Send(MsgEnum.register, json);
    }

    /// <summary>
    /// Any parse failure, whether non-numeric text or a value outside the long range, lands in the
    /// catch and shows one generic message. Range failures show a message for that field and
    /// return. maxHold is parsed only for its check and is not kept.
    /// </summary>
    public void OnClickSet() {
        try {
            if (long.Parse(maxHold.text) <= 0) {
                CommonController.ShowMessage("当庄局数应该为正数", 3f);
                return;
            }
            long leastBeBankerGold = long.Parse(leastBeBanker.text);
            if (leastBeBankerGold <= 0) {
                CommonController.ShowMessage("最小上庄金币应该为正数", 3f);
                return;
            }
            long poolPercentValue = long.Parse(poolPercent.text);
            // Both bounds are inclusive on the top only, so 0 is rejected and 100 is accepted; the
            // revenue check below uses the same range.
            if (poolPercentValue <= 0 || poolPercentValue > 100) {
                CommonController.ShowMessage("出奖比例应该为0-100之间", 3f);
                return;
            }
            long revenueValue = long.Parse(revenue.text);
            if (revenueValue <= 0 || revenueValue > 100) {
                CommonController.ShowMessage("抽水比例应该为0-100之间", 3f);
                return;
            }
            long systemGoldPoolValue = long.Parse(systemGoldPool.text);
            if (systemGoldPoolValue <= 0) {
                CommonController.ShowMessage("机器人奖金池应该为正数", 3f);
                return;
            }
            long nowPoolGold = long.Parse(nowSystemBankerPoolGold.text);
            if (nowPoolGold <= 0) {
                CommonController.ShowMessage("玩家奖金池应该为正数", 3f);
                return;
            }
            long freeGold = long.Parse(onceGetFreeGold.text);
            if (freeGold <= 0) {
                CommonController.ShowMessage("玩家首次进入游戏获得金币应该为正数", 3f);
                return;
            }
            print("finish");
            // Only leastBeBanker, systemGoldPool, nowSystemBankerPoolGold, onceGetFreeGold and the
            // current roomType are added, after every check above has passed.
            JSONObject json = new JSONObject();
            json.AddField("leastBeBanker", leastBeBankerGold);
            json.AddField("systemGoldPool", systemGoldPoolValue);
            json.AddField("nowSystemBankerPoolGold", nowPoolGold);
            json.AddField("onceGetFreeGold", freeGold);
            json.AddField("roomType", CHGameController.UI.roomType);
        } catch (Exception) {
            CommonController.ShowMessage("格式错误，恢复初始状态", 3f);
        }
    }
}

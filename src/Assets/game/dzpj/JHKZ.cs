/*
 * Builds a control panel of 18 slot cells showing, for each bet passed in, running bet totals and
 * each slot's player bets minus payout, once for all bets and once for bets from the uids typed in
 * the input field. Init must run first: it fills items from the children of itemsGrid and resets
 * them. Each ShowInfo call stores a bet, adds it into the all CoreInfo and rewrites the all
 * columns. ShowSpecific then rebuilds the filtered subset from the stored bets. ChooseIndex sends
 * a chosen slot to the server, and ResKZ highlights the slot named in the reply.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class JHKZ : MonoBehaviour
{

    /// <summary>
    /// Every bet received since the last Init, in arrival order; ShowSpecific filters this list, so
    /// it feeds both column sets.
    /// </summary>
    List<JHBetInfo> allbetInfos = new List<JHBetInfo>();
    /// <summary>
    /// Rebuilt on each ShowSpecific call; holds only bets whose uid is in uids.
    /// </summary>
    List<JHBetInfo> specificbetInfos = new List<JHBetInfo>();
    /// <summary>
    /// Set by OnClickUIDS, replaced as a whole rather than appended to, and kept across Init.
    /// </summary>
    List<long> uids = new List<long>();
    /// <summary>
    /// Filled once from itemsGrid children by Init; position i is slot i, so the grid needs at
    /// least 18 children for the display loops.
    /// </summary>
    List<JHKZItem> items= new List<JHKZItem>();
    public Transform itemsGrid;
    public InputField input;

    /// <summary>
    /// Parses the input as comma-separated account ids, e.g. "1001,1002" gives [1001, 1002]. An
    /// empty field or a trailing comma leaves an empty piece, so long.Parse throws. The error
    /// message is then shown, the exception is rethrown, and uids stays as it was.
    /// </summary>
    public void OnClickUIDS()
    {
        try
        {
            string[] strs=input.text.Split(',');
            List<long > longs= new List<long>();
            foreach (var item in strs)
            {
                longs.Add(long.Parse(item));
            }
            uids = longs;
            CommonController.ShowMessage("设置特殊查询成功", 2);
            // Refreshes the specific columns at once, so the new filter also applies to bets
            // already received.
            ShowSpecific();
        }
        catch (System.Exception)
        {
            CommonController.ShowMessage("输入账号格式错误 ", 2);
            throw;
        }
    }

    /// <summary>
    /// Starts a new round by dropping stored bets and the all totals. uids is kept, and
    /// ShowSpecific rebuilds the subset from the now empty list on the next bet.
    /// </summary>
    public void Init()
    {
        print("init");
        allbetInfos.Clear();
        all = new CoreInfo();
        // Only on the first call; later calls reuse the cached components.
        if (items.Count==0)
        {
            for (int i = 0; i < itemsGrid.childCount; i++)
            {
                items.Add(itemsGrid.GetChild(i).GetComponent<JHKZItem>());
            }
        }
        foreach (var item in items)
        {
            item.Init(this);
        }
    }
    /// <summary>
    /// Sums bet amounts per slot for the bet-total column. Keys 0–7 feed their own slot and also
    /// slot key+10, keys 8 and 9 feed only themselves, and slots 10–17 get nothing of their own.
    /// Example: a bet {2: 5000, 8: 300} gives slot 2 = 5000, slot 12 = 5000 and slot 8 = 300.
    /// </summary>
    private Dictionary<int, long> GetAllBetDic()
    {
        Dictionary<int, long> keyValues = new Dictionary<int, long>();
        // Callers walk this dictionary with a counter i and write into items[i], so they rely on
        // keys coming back in the 0–17 order inserted here.
        for (int i = 0; i < 18; i++)
        {
            keyValues[i] = 0;
        }
        foreach (JHBetInfo item in allbetInfos)
        {
            foreach (KeyValuePair<int, long> item2 in item.betinfo)
            {
                if(item2.Key < 8)
                {
                    keyValues[item2.Key] += item2.Value;
                    keyValues[item2.Key + 10] += item2.Value;
                }
                else if (item2.Key < 10)
                {
                    keyValues[item2.Key] += item2.Value;
                }
                else if (item2.Key > 9)
                {
                    break;
                }
            }
        }
        return keyValues; 
    }

    /// <summary>
    /// Same per-slot summing as GetAllBetDic, applied to specificbetInfos.
    /// </summary>
    private Dictionary<int, long> GetSpecificDic()
    {
        Dictionary<int, long> keyValues = new Dictionary<int, long>();
        for (int i = 0; i < 18; i++)
        {
            keyValues[i] = 0;
        }
        foreach (JHBetInfo item in specificbetInfos)
        {
            foreach (KeyValuePair<int, long> item2 in item.betinfo)
            {
                if (item2.Key < 8)
                {
                    keyValues[item2.Key] += item2.Value;
                    keyValues[item2.Key + 10] += item2.Value;
                }
                else if (item2.Key < 10)
                {
                    keyValues[item2.Key] += item2.Value;
                }
                else if (item2.Key > 9)
                {
                    break;
                }
            }
        }
        return keyValues;
    }

    /// <summary>
    /// Called once per bet. The bet columns are recomputed from every stored bet each time, while
    /// the all CoreInfo is updated incrementally. Passing the same bet twice counts it twice in
    /// both.
    /// </summary>
    public void ShowInfo(JHBetInfo betInfo)
    {
        allbetInfos.Add(betInfo);
        ChangeAllBet(all, betInfo.betinfo);
        Dictionary<int, long> keyValuePairs = all.CoreGetByPlayer();
        int i = 0;
        foreach (KeyValuePair<int, long> item in GetAllBetDic())
        {
            // Amounts are shown in units of 10,000 using integer division, which truncates toward
            // zero: 25,000 shows as 2万 and -15,000 as -1万.
            items[i].allBet.text =  ( item.Value / 10000 ).ToString()+"万";
            i++;
        }
        i = 0;
        foreach (KeyValuePair<int, long> item in keyValuePairs)
        {
            string str = "";
            // Zero or above means player bets cover the payout for that slot and is shown blue;
            // negative is shown red. Example: player bets of 1,200 and a payout of 4,500 give
            // -3,300, shown red as 0万.
            if (item.Value>=0)
            {
                str = MyText.SetBlue(( item.Value / 10000 ).ToString() + "万");
            }
            else
            {
                str = MyText.SetRed(( item.Value / 10000 ).ToString() + "万");
            }
            items[i].allwinlose.text = str ;
            i++;
        }
        ShowSpecific();
    }
     
    /// <summary>
    /// Recomputes the filtered columns from scratch rather than incrementally, so a new uid list
    /// takes effect on past bets too.
    /// </summary>
    public void ShowSpecific()
    {
        specificbetInfos.Clear();
        foreach (JHBetInfo item in allbetInfos)
        {
            if (uids.Contains(item.uid))
            {
                specificbetInfos.Add(item);
            }
        }
        // A fresh CoreInfo is needed because ChangeAllBet only adds.
        specific = new CoreInfo();
        foreach (JHBetInfo item in specificbetInfos)
        {
            ChangeAllBet(specific, item.betinfo);
        }
        Dictionary<int, long> keyValuePairs = specific.CoreGetByPlayer();
        int i = 0;
        foreach (KeyValuePair<int, long> item in GetSpecificDic())
        {
            items[i].specificbet.text = (item.Value / 10000).ToString() + "万";
            i++;
        }
        i = 0;
        foreach (KeyValuePair<int, long> item in keyValuePairs)
        {
            string str = "";
            if (item.Value >= 0)
            {
                str = MyText.SetBlue((item.Value / 10000).ToString() + "万");
            }
            else
            {
                str = MyText.SetRed((item.Value / 10000).ToString() + "万");
            }
            items[i].specifiwinclose.text = str;
            i++;
        }

    }

    /// <summary>
    /// Adds one bet into a CoreInfo's player fields; the parameter named all shadows the field, so
    /// the target is whichever CoreInfo is passed. The indexer needs keys 0–10, 12, 14 and 16
    /// present, or it throws KeyNotFoundException. Keys 11, 13, 15 and 17 are not read, and robot
    /// fields are not touched.
    /// </summary>
    void ChangeAllBet(CoreInfo all, Dictionary<int, long> betinfo)
    {
        all.zero += betinfo[0];
        all.one += betinfo[1];
        all.two += betinfo[2];
        all.three += betinfo[3];
        all.four += betinfo[4];
        all.five += betinfo[5];
        all.six += betinfo[6];
        all.seven += betinfo[7];
        all.eight += betinfo[8];
        all.nine += betinfo[9];
        all.lingyi += betinfo[10];
        all.ersan += betinfo[12];
        all.siwu += betinfo[14];
        all.liuqi += betinfo[16];
    }


    /// <summary>
    /// Running totals for every bet since Init; reset there.
    /// </summary>
    private CoreInfo all= new CoreInfo();
    /// <summary>
    /// Replaced on every ShowSpecific call.
    /// </summary>
    private CoreInfo specific = new CoreInfo();


    /// <summary>
    /// Per-slot bet totals split into player and robot fields, with payout formulas. Slots 0–9 have
    /// their own fields, while slots 10–17 reuse zero…seven. Each of lingyi, ersan, siwu and liuqi
    /// is paid on a pair of slots (0/1, 2/3, 4/5, 6/7).
    /// </summary>
    public class CoreInfo
    {
        public long lingyi;
        public long ersan;
        public long siwu;
        public long liuqi;
        public long robotlingyi;
        public long robotersan;
        public long robotsiwu;
        public long robotliuqi;
        public long zero=0;
        public long one=0;
        public long two = 0;
        public long three = 0;
        public long four= 0;
        public long five= 0;
        public long six= 0;
        public long seven= 0;
        public long eight= 0;
        public long nine = 0;
        public long robotzero=0;
        public long robotone=0;
        public long robottwo = 0;
        public long robotthree = 0;
        public long robotfour = 0;
        public long robotfive = 0;
        public long robotsix = 0;
        public long robotseven = 0;
        public long roboteight = 0;
        public long robotnine = 0;

        /// <summary>
        /// Sum of the 14 player fields; GetPlayerResult subtracts this from each slot's payout.
        /// </summary>
        public long GetPlayerBet()
        {
            return zero + one + two + three + four + five + six + seven + eight + nine + lingyi + ersan + siwu + liuqi ;
        }

        public long GetRobotBet()
        {
            return  robotzero + robotone + robottwo + robotthree + robotfour + robotfive + robotsix + robotseven + roboteight + robotnine + robotlingyi + robotersan + robotsiwu + robotliuqi;
        }
        public long GetAllBet()
        {
            return GetPlayerBet()+ GetRobotBet();
        }

        /// <summary>
        /// Payout if slot index wins, counting player and robot fields. It is that slot's amount
        /// times a fixed multiplier, plus its paired field times a fractional multiplier truncated
        /// to long. Indexes 8 and 9 add all four paired fields at 1×, and indexes outside 0–9 give
        /// 0. Example for 4: four = 1000 and siwu = 200 with no robots give 20,000 + 500 = 20,500.
        /// </summary>
        public long GetAllWin(int index)
        {
            long co1 = 0;
            long co2 = 0;
            switch (index)
            {
                case 0:
                    co1 = (zero + robotzero) * 10 ;
                    co2 =(long)((lingyi + robotlingyi) *2.2f);
                    break;
                case 1:
                    co1 = (one + robotone) *25;
                    co2 = (long)((lingyi + robotlingyi) * 2.2f);
                    break;
                case 2:
                    co1 = (two + robottwo) * 15;
                    co2 = (long)((ersan + robotersan) * 2.2f);
                    break;
                case 3:
                    co1 = (three + robotthree) * 25;
                    co2 = (long)((ersan + robotersan) * 2.2f);
                    break;
                case 4:
                    co1 = (four + robotfour) * 20;
                    co2 = (long)((siwu + robotsiwu) * 2.5f);
                    break;
                case 5:
                    co1 = (five + robotfive) * 20;
                    co2 = (long)((siwu + robotsiwu) * 2.5f);
                    break;
                case 6:
                    co1 = (six + robotsix) * 10;
                    co2 = (long)((liuqi + robotliuqi) * 2.8f);
                    break;
                case 7:
                    co1 = (seven + robotseven) * 30;
                    co2 = (long)((liuqi + robotliuqi) * 2.8f);
                    break;
                case 8:
                    co1 = (eight + roboteight) * 50;
                    co2 = (lingyi + ersan + siwu + liuqi + robotlingyi + robotersan + robotsiwu + robotliuqi);
                    break;
                case 9:
                    co1 = (nine + robotnine) * 40;
                    co2 = (lingyi + ersan + siwu + liuqi + robotlingyi + robotersan + robotsiwu + robotliuqi);
                    break;
            }
            co1 += co2;
            return co1;
        }
        /// <summary>
        /// Total of all bets minus that payout; positive when bets exceed it.
        /// </summary>
        public long GetAllResult(int index)
        {
            return GetAllBet() - GetAllWin(index);
        }
        /// <summary>
        /// Same scheme for player fields only, extended to 0–17. Indexes 10–17 pay on zero…seven at
        /// lower multipliers (2, 5, 3, 5, 4, 4, 2, 6) with the same paired terms, and any other
        /// index gives 0. Example for 14: four = 1000 and siwu = 200 give 4,000 + 500 = 4,500.
        /// </summary>
        public long GetPlayerWin(int index)
        {
            long co1 = 0;
            long co2 = 0;
            switch (index)
            {
                case 0:
                    co1 = zero * 10;
                    co2 = (long)(lingyi * 2.2f);
                    break;
                case 1:
                    co1 = one * 25;
                    co2 = (long)(lingyi * 2.2f);
                    break;
                case 2:
                    co1 = two * 15;
                    co2 = (long)(ersan * 2.2f);
                    break;
                case 3:
                    co1 = three * 25;
                    co2 = (long)(ersan * 2.2f);
                    break;
                case 4:
                    co1 = four * 20;
                    co2 = (long)(siwu * 2.5f);
                    break;
                case 5:
                    co1 = five * 20;
                    co2 = (long)(siwu * 2.5f);
                    break;
                case 6:
                    co1 = six * 10;
                    co2 = (long)(liuqi * 2.8f);
                    break;
                case 7:
                    co1 = seven * 30;
                    co2 = (long)(liuqi * 2.8f);
                    break;
                case 8:
                    co1 = eight * 50;
                    co2 = lingyi + ersan + siwu + liuqi;
                    break;
                case 9:
                    co1 = nine * 40;
                    co2 = lingyi + ersan + siwu + liuqi;
                    break;
                case 10:
                    co1 = zero * 2;
                    co2 = (long)(lingyi * 2.2f);
                    break;
                case 11:
                    co1 = one * 5;
                    co2 = (long)(lingyi * 2.2f);
                    break;
                case 12:
                    co1 = two * 3;
                    co2 = (long)(ersan * 2.2f);
                    break;
                case 13:
                    co1 = three * 5;
                    co2 = (long)(ersan * 2.2f);
                    break;
                case 14:
                    co1 = four * 4;
                    co2 = (long)(siwu * 2.5f);
                    break;
                case 15:
                    co1 = five * 4;
                    co2 = (long)(siwu * 2.5f);
                    break;
                case 16:
                    co1 = six * 2;
                    co2 = (long)(liuqi * 2.8f);
                    break;
                case 17:
                    co1 = seven * 6;
                    co2 = (long)(liuqi * 2.8f);
                    break;
            }
            co1 += co2;
            return co1;
        }
        /// <summary>
        /// Example: player bets of 1,200 and a payout of 4,500 give 3,300.
        /// </summary>
        public long GetPlayerResult(int index)
        {
            return GetPlayerWin(index) - GetPlayerBet();
        }

        /// <summary>
        /// CoreGetByPlayer uses only the keys 0–17 of this map, in that order; it does not read the
        /// values.
        /// </summary>
        public Dictionary<int,long> ChangeAllXiazhu()
        {
            Dictionary<int, long> pairs = new Dictionary<int, long> {
            { 0, zero },
            { 1, one },
            { 2, two },
            { 3, three },
            { 4, four },
            { 5, five },
            { 6, six },
            { 7, seven },
            { 8, eight },
            { 9, nine },
            { 10, zero },
            { 11, one },
            { 12, two },
            { 13, three },
            { 14, four },
            { 15, five },
            { 16, six },
            { 17, seven },
            };
            return pairs;
        }

        /// <summary>
        /// Negated player result per slot, i.e. player bets minus payout. It is keyed 0–17 in order
        /// so it lines up with items[i] in ShowInfo and ShowSpecific.
        /// </summary>
        public Dictionary<int,long > CoreGetByPlayer()
        {
            Dictionary<int, long> pairs = new Dictionary<int, long>();
            foreach (KeyValuePair<int, long> item in ChangeAllXiazhu())
            {
                pairs[item.Key] = -GetPlayerResult(item.Key);
            }
            return pairs;
        }


    }

    /// <summary>
    /// Sends the chosen slot only when the user's isManager is at least 6 and isJHKongzhi is set;
    /// otherwise the click does nothing. The highlight waits for the server reply handled in ResKZ.
    /// </summary>
    public void ChooseIndex(int index)
    {
        if (GameManager.user.isManager >= 6&&GameManager.ins.isJHKongzhi)
        {
            JSONObject data = new JSONObject();
            data.AddField("index", index);
            MyClient.ins.Send(MsgEnum.JHKZ, data);
        }
    }

    /// <summary>
    /// Clears every highlight, then sets the one named by the reply. An index outside items throws
    /// after the clearing, leaving nothing highlighted.
    /// </summary>
    public void ResKZ(JSONObject data)
    {
        int index=data.GetInt("index");
        foreach (JHKZItem item in items)
        {
            item.SetChoose(false);
        }
        items[index].SetChoose(true);
    }

}

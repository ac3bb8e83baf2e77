/*
 * Drives the round cycle of the game screen from server messages. StartBet reads room and banker
 * data, sets state 1, starts the betting countdown and enables chips, while bet messages arrive
 * through SumBodyXiazhu and are broken into chip denominations by IconFen. EndBet stops all
 * coroutines, stores the round result into PpcGameController.info, sets state 2 and, if betting
 * was seen, starts the roll. FinishRoll leads to WaitShowResult, which applies the result to the
 * user, banker and score totals. The state field is shared by all the countdown coroutines, whose
 * loops end as soon as it changes, and WaitEndTime returns it to 0 and resets the board.
 */
using Newtonsoft.Json;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class PpcGameUI : WindowBase
{
    public Transform num;
    public RawImage selfHead;
    public Text startNotice;

    public Text userName;
    public Text userCoin;
    public Text userChengji;
    public Text userxiazhu;

    public Text bankerName;
    public Text bankerGold;
    public Text bankerCount;
    public Text bankerXiazhu;

    public PpcGameChat gamechat;
    public PpcResultUI result;
    public PpcBankerListUI bankerList;
    public PpcWait wait;
    public PpcRecord record;
    public PpcChoose ppcChoose;
    public PpcWhileCore core;
    public PpcChouma choumas;
    public PpcXiazhus xiazhus;
    public PpcBankerListUI banker;
    public PpcBankerListItem item;
    public Button ReXiazhu;
    public Button close;

    /// <summary>
    /// Set from the server in StartBet and EndBet. WaitShowResult credits gold when it is 0 and
    /// ingot when it is 2, and UpdateUserGold shows ingot only for 2.
    /// </summary>
    public long roomType = 0;
    /// <summary>
    /// Reset to 0 by StartBet. LeaveRoom refuses to send while it is positive.
    /// </summary>
    public long userxiazhucount;
    public long allxiazhucount;

    /// <summary>
    /// StartBet sets 1, EndBet sets 2, and WaitEndTime, ResReturn and OnContent set 0.
    /// WaitStartTime loops only while it is 1, WaitEndTime only while it is 2 and then 0, and
    /// TestZDBet only while it is 1.
    /// </summary>
    public int state = 0;
    /// <summary>
    /// Stored by MaxWinner. WaitShowResult calls ToArrayJson on it without a check, so MaxWinner
    /// must arrive before a result is shown.
    /// </summary>
    JSONObject maxWinnerData;

    /// <summary>
    /// prizeR is the 1-based winning item from EndBet, and OnClickRoll copies it into ranR before
    /// the roll starts.
    /// </summary>
    int prizeR;
    int ranR;
    /// <summary>
    /// 0 shows the banker's name and 1 shows the system-banker label. Any other value leaves
    /// bankerName unchanged.
    /// </summary>
    int bankerisRobot;
    float delayTime;
    /// <summary>
    /// Running score added to in WaitShowResult. Init does not clear it, so it carries across
    /// rounds.
    /// </summary>
    long selfchengji;
    float lefttime;
    private void Awake()
    {
        close.onClick.AddListener(LeaveRoom);
    }

    public void OnEnable()
    {
        record.Init();

        SoundManager.PlayMusic("ppc/BACK_GROUND");

        delayTime = Time.time;

        UpdateUserGold();
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// With true, it also stops every coroutine on this component and hides the result window.
    /// WaitEndTime calls it with false from inside a coroutine, where stopping all coroutines would
    /// end WaitEndTime itself.
    /// </summary>
    public void Init(bool clearRecordAndStopAllContinue = false)
    {
        UpdateUserGold();
        choumas.SetCanXiazhu(false);
        xiazhus.Init();
        PpcCore.ins.Init();
        if (clearRecordAndStopAllContinue)
        {
            StopAllCoroutines();
            if (result != null)
            {
                result.HideWindow();
            }
        }
    }

    /// <summary>
    /// Picks a random item 0..7 and clicks it once per fixed step for as long as state stays 1.
    /// </summary>
    IEnumerator TestZDBet()
    {
        while (state == 1)
        {
            int xiazhuType = Random.Range(0, 8);
            ppcChoose.items[xiazhuType].OnPointerClick(null);
            yield return new WaitForFixedUpdate();
        }
    }

    public void FinishRoll()
    {
        SoundManager.PlaySound("ppc/END_DRAW", 5f);

        // Maps the 1-based prize to 0..7, e.g. 8 becomes 7. Values above 8 wrap, so 9 becomes 0.
        record.AddRecord((ranR - 1) % 8);

        ppcChoose.ShowChoose(prizeR - 1);

        WaitShowResult();
    }

    private void WaitShowResult()
    {
        long selfGet = 0;
        PpcResultInfo info = PpcGameController.info;
        // A positive SelfWin plays the win sound and a negative one the loss sound; 0 plays
        // neither.
        selfGet = info.SelfWin;
        if (selfGet > 0)
        {
            SoundManager.PlaySound("ppc/END_WIN", 5f);
        }
        else if (selfGet < 0)
        {
            SoundManager.PlaySound("ppc/END_LOST", 5f);
        }

        // When the user is the banker, their score takes bankerWin. Otherwise it takes SelfWin
        // minus selfBet, e.g. a bet of 100000 with SelfWin 300000 adds 200000.
        if (RoomInfo.nowBankerUID == GameManager.user.uid)
        {
            selfchengji += info.bankerWin;
        }
        else
        {
            selfchengji += info.SelfWin-info.selfBet;
        }

        // Room types other than 0 and 2 change neither gold nor ingot here.
        if (roomType == 0)
        {
            GameManager.user.gold += selfGet;
        }

        if (roomType == 2)
        {
            GameManager.user.ingot += selfGet;
        }

        result.gameObject.SetActive(true);
        //庄家钱数增加
        RoomInfo.bankerMoney += info.bankerWin;
        RoomInfo.nowBankerchengji += info.bankerWin;
        UpdateBanker();
        if (RoomInfo.nowBankerUID == GameManager.user.uid)
        {
            GameManager.user.gold += info.bankerWin;
            UpdateUserGold();
        }

        result.ShowResult(info.selfBet, info.SelfWin, info.bankerBet, info.bankerWin);

        if (BackController.UI != null && BackController.UI.gameObject != null && BackController.UI.gameObject.activeSelf)
        {
            BackController.ShowView(false);
        }

        UpdateUserGold();
        xiazhus.ShowWin();

        // Builds a winners message from the MaxWinner entries, leaving out entries whose
        // TotalWinnerMoney is 0.
        List<JSONObject> useList = maxWinnerData.ToArrayJson();
        string str = "恭喜 ";
        foreach (JSONObject item in useList)
        {
            long uid = item.GetInt("uid");
            long gold = item.GetInt64("TotalWinnerMoney");
            string name = item.GetString("NickName") + "(" + uid + ")";

            if (gold != 0)
            {
                str += " " + MyText.SetBlue(name) + " 赢取：" + MyText.SetRed(gold.ToString()) + "金币";
            }
        }
    }

    public void UpdateUserGold()
    {
        userName.text = "玩家:" + GameManager.user.nickName;
        if (roomType == 2)
        {
            userCoin.text = "银子:" + GameManager.user.ingot;
            
            userChengji.text = "成绩:" + selfchengji;
        }
        else
        {
            // Gold at or above 1000000000000 is shown divided by 10000 with a w suffix, e.g.
            // 2500000000000 shows 250000000w.
            if (GameManager.user.gold >= 1000000000000)
            {
                userCoin.text = "银子:" + (GameManager.user.gold / 10000.0) + "w";
            }
            else
            {
                userCoin.text = "银子:" + GameManager.user.gold;
            }

            if (selfchengji >= 1000000000000)
            {
                userChengji.text = "成绩:" + selfchengji;
            }
            else
            {
                userChengji.text = "成绩:" + selfchengji;
            }

            userxiazhu.text = "下注:" + userxiazhucount;
        }
    }

    public void UpdateBanker()
    {
        if (bankerisRobot == 0)
        {
            bankerName.text = "庄家:" + RoomInfo.bankerName;
        }
        else if (bankerisRobot == 1)
        {
            bankerName.text = "庄家:系统坐庄";
        }
        bankerCount.text = "局数:" + RoomInfo.bankerCount;

        // A banker balance at or above 10000000000000000 is shown divided by 10000 with a w
        // suffix, e.g. 20000000000000000 shows 2000000000000w.
        if (RoomInfo.bankerMoney >= 10000000000000000)
        {
            bankerGold.text = "银子:" + (RoomInfo.bankerMoney / 10000) + "w";
        }
        else
        {
            bankerGold.text = "银子:" + RoomInfo.bankerMoney;
        }
        bankerXiazhu.text = "成绩:" + RoomInfo.nowBankerchengji;
    }

    public void StartBet(JSONObject data)
    {
        // Clears the previous round's coroutines and result window before the new round's data is
        // applied.
        Init(true);

        userxiazhucount = 0;

        SoundManager.PlaySound("ppc/CHEER1", 5f);

        // The server's values replace the local gold and ingot, so the local arithmetic done in
        // WaitShowResult is overwritten every round.
        GameManager.user.gold = data.GetInt64("UserCurrentMoney");
        GameManager.user.ingot = data.GetInt64("ingot");
        RoomInfo.nowRound = data.GetInt("nowAllRound");

        RoomInfo.bankerMoney = data.GetInt64("BankerMoney");
        RoomInfo.nowBankerUID = data.GetInt("nowBankerUID");
        RoomInfo.bankerName = data.GetString("BankerName");

        RoomInfo.bankerCount = data.GetInt("nowBankerRound");
        RoomInfo.nowBankerchengji = data.GetInt64("nowBankerAllWin");
        roomType = data.GetInt("roomType");

        string winLogs = data.GetString("WinnerLog");

        bankerisRobot = data.GetInt("isRobot");

        record.SetRecord(ChangeRecord(winLogs));

        UpdateBanker();
        UpdateUserGold();
        int LeftTime = data.GetInt("LeftTime");

        // state must be 1 before WaitStartTime starts, because its loop runs only while state is 1
        // and would otherwise exit at once.
        state = 1;
        wait.ChangeState(state, LeftTime);
        StartCoroutine(WaitStartTime(LeftTime));
        SetCanXiazhu(true);
        core.ReStart();

        banker.IsBanker();
    }

    float ranTime = 10;
    public void SetCanXiazhu(bool can)
    {
        choumas.SetCanXiazhu(can);
    }

    public void OnClickReXiazhu()
    {
        ppcChoose.OnClickReRecordLast();
    }

    public void SumBodyXiazhu(JSONObject data)
    {
        // Bets with isRobot 1 are laid out chip by chip over time through a coroutine. All others
        // are placed at once.
        if (data.GetInt("isRobot") == 1)
        {
            StartCoroutine(RobotXiazhu(data));
        }
        else
        {
            Xiazhu(data);
        }
    }

    IEnumerator RobotXiazhu(JSONObject xiazhuData)
    {
        long x1 = xiazhuData.GetInt("1");
        long x2 = xiazhuData.GetInt("2");
        long x3 = xiazhuData.GetInt("3");
        long x4 = xiazhuData.GetInt("4");
        long x5 = xiazhuData.GetInt("5");
        long x6 = xiazhuData.GetInt("6");
        long x7 = xiazhuData.GetInt("7");
        long x8 = xiazhuData.GetInt("8");
        long uid = xiazhuData.GetInt("uid");
        // Visits items 1..8 in random order, pausing 0.05 to 0.35 s after each one so the chips
        // appear staggered. An item with a zero amount places nothing but still takes a pause.
        List<int> rans = GetRangList();
        foreach (int item in rans)
        {
            if (x1 !=0 && item == 1)
            {
                IconFen(uid, x1, 1);
            }
            if (x2 !=0 && item == 2)
            {
                IconFen(uid, x2, 2);
            }
            if (x3 !=0 && item == 3)
            {
                IconFen(uid, x3, 3);
            }
            if (x4 !=0 && item == 4)
            {
                IconFen(uid, x4, 4);
            }
            if (x5 !=0 && item == 5)
            {
                IconFen(uid, x5, 5);
            }
            if (x6 !=0 && item == 6)
            {
                IconFen(uid, x6, 6);
            }
            if (x7 !=0 && item == 7)
            {
                IconFen(uid, x7, 7);
            }
            if (x8 !=0 && item == 8)
            {
                IconFen(uid, x8, 8);
            }

            float nextTime = Random.Range(0.05f, 0.35f);
            yield return new WaitForSeconds(nextTime);
        }
    }

    /// <summary>
    /// Builds a random permutation of 1..8 by drawing without replacement. Removing by value is
    /// exact here because every value is unique.
    /// </summary>
    private List<int> GetRangList()
    {
        List<int> olist = new List<int>()
        {
         1,2,3,4,5,6,7,8
        };

        List<int> nlist = new List<int>();
        for (int i = 0; i < 8; i++)
        {
            var ran = Random.Range(0, olist.Count);
            nlist.Add(olist[ran]);
            olist.Remove(olist[ran]);
        }
        return nlist;
    }

    /// <summary>
    /// Turns a comma list of 1-based items into 0-based ones, e.g. "3,8,1" becomes [2,7,0]. Input
    /// with fewer than two parts, such as a single value or an empty string, yields an empty list,
    /// and a non-numeric part makes int.Parse throw.
    /// </summary>
    private List<int> ChangeRecord(string str)
    {
        List<int> records = new List<int>();
        string[] temps = str.Split(',');
        if (temps.Length < 2)
        {
            return records;
        }
        foreach (string item in temps)
        {
            records.Add(int.Parse(item) - 1);
        }
        return records;
    }

    private void Xiazhu(JSONObject xiazhuData)
    {
        long x1 = xiazhuData.GetInt64("1");
        long x2 = xiazhuData.GetInt64("2");
        long x3 = xiazhuData.GetInt64("3");
        long x4 = xiazhuData.GetInt64("4");
        long x5 = xiazhuData.GetInt64("5");
        long x6 = xiazhuData.GetInt64("6");
        long x7 = xiazhuData.GetInt64("7");
        long x8 = xiazhuData.GetInt64("8");
        long uid = xiazhuData.GetInt("uid");

        if (x1 != 0)
        {
            IconFen(uid, x1, 1);
        }
        if (x2 != 0)
        {
            IconFen(uid, x2, 2);
        }
        if (x3 != 0)
        {
            IconFen(uid, x3, 3);
        }
        if (x4 != 0)
        {
            IconFen(uid, x4, 4);
        }
        if (x5 != 0)
        {
            IconFen(uid, x5, 5);
        }
        if (x6 != 0)
        {
            IconFen(uid, x6, 6);
        }
        if (x7 != 0)
        {
            IconFen(uid, x7, 7);
        }
        if (x8 != 0)
        {
            IconFen(uid, x8, 8);
        }
    }

    /// <summary>
    /// Breaks an amount greedily into chips of 50000000, 10000000, 1000000, 500000, 100000 and
    /// 10000, and any remainder below 10000 places no chip. For example, 61620000 gives one chip
    /// each of 50000000, 10000000, 1000000, 500000 and 100000, plus two of 10000.
    /// </summary>
    public void IconFen(long uid, long icon, int index)
    {
        int iconN1 = (int)(icon / 50000000);
        int iconJ1 = (int)(icon % 50000000);
        int iconN2 = iconJ1 / 10000000;
        int iconJ2 = iconJ1 % 10000000;
        int iconN3 = iconJ2 / 1000000;
        int iconJ3 = iconJ2 % 1000000;
        int iconN4 = iconJ3 / 500000;
        int iconJ4 = iconJ3 % 500000;
        int iconN5 = iconJ4 / 100000;
        int iconJ5 = iconJ4 % 100000;
        int iconN6 = iconJ5 / 10000;

        for (int i = 0; i < iconN1; i++)
        {
            ppcChoose.ResXiazhu(uid, 50000000, index);
        }
        for (int i = 0; i < iconN2; i++)
        {
            ppcChoose.ResXiazhu(uid, 10000000, index);
        }
        for (int i = 0; i < iconN3; i++)
        {
            ppcChoose.ResXiazhu(uid, 1000000, index);
        }
        for (int i = 0; i < iconN4; i++)
        {
            ppcChoose.ResXiazhu(uid, 500000, index);
        }
        for (int i = 0; i < iconN5; i++)
        {
            ppcChoose.ResXiazhu(uid, 100000, index);
        }
        for (int i = 0; i < iconN6; i++)
        {
            ppcChoose.ResXiazhu(uid, 10000, index);
        }
    }

    public void EndBet(JSONObject data)
    {
        SoundManager.PlaySound("ppc/CHEER1", 5f);

        // Ends the betting countdown and any robot chip animation still running before the result
        // is applied.
        StopAllCoroutines();

        SetCanXiazhu(false);

        int index = data.GetInt("WinnerItem");
        this.prizeR = index;

        PpcResultInfo info = PpcGameController.info;
        info.bankerBet = 0;
        info.bankerWin = data.GetInt64("BankerWinnerMoney");
        info.selfBet = data.GetInt64("TotalCathecticMoney");
        info.SelfWin = data.GetInt64("TotalWinnerMoney");
        info.reallyWin = data.GetInt64("reallyWin");
        roomType = data.GetInt("roomType");

        // Only a client that saw the betting phase (state 1) starts the roll. Otherwise it shows
        // the wait view and reloads banker and record data from this message instead.
        if (this.state == 1)
        {
            OnClickRoll();
        }
        else
        {
            wait.gameObject.SetActive(value: true);

            RoomInfo.bankerMoney = data.GetInt64("BankerMoney");
            RoomInfo.nowBankerUID = data.GetInt("nowBankerUID");
            RoomInfo.bankerName = data.GetString("BankerName");

            RoomInfo.bankerCount = data.GetInt("nowBankerRound");
            RoomInfo.nowBankerchengji = data.GetInt64("nowBankerAllWin");

            string winLogs = data.GetString("WinnerLog");
            bankerisRobot = data.GetInt("isRobot");

            record.SetRecord(ChangeRecord(winLogs));

            UpdateBanker();
        }
        int leftTime = data.GetInt("LeftTime");

        state = 2;
        wait.ChangeState(state, leftTime);
        // WaitEndTime gets three seconds less because its own idle countdown fills the last three.
        // PpcWait.ChangeState subtracts the same three for state 2.
        StartCoroutine(WaitEndTime(leftTime - 3));

        banker.IsBanker();
        core.ReStart();
    }

    public void MaxWinner(JSONObject data)
    {
        this.maxWinnerData = data;
    }

    public void ResPlayerList(JSONObject data)
    {
        gamechat.ResPlayerList(data);
    }

    public void ResSpeak(JSONObject data)
    {
        gamechat.ResSpeak(data);
    }

    public void ResPlayerJoinOrLeave(JSONObject data)
    {
        gamechat.ResPlayerJoinOrLeave(data);
    }
    
    public void LeaveRoom()
    {
        // Uses userxiazhucount, while OnClickReturn checks ppcChoose.nowSelfAllXiazhu for the same
        // purpose.
        if (userxiazhucount > 0)
        {
            CommonController.ShowMessage("您本轮有下注，请等待出奖后再返回", 2f);
            return;
        }

        JSONObject data = new JSONObject();
        data.AddField("roomType", roomType);
        data.AddField("gameType", 11);

        MyClient.ins.Send(MsgEnum.LeaveRoom, data);
    }

    public IEnumerator WaitStartTime(int leftTime)
    {
        CommonController.ShowMessage("请下注", 2f);

        SoundManager.PlaySound("ppc/GAME_START", 5f);

        if (result != null)
        {
            result.HideWindow();
        }
        // The test comes before the decrement, so the shown values run from leftTime-1 down to 0,
        // e.g. 15 shows 14 to 0. The loop stops early if state leaves 1.
        while (leftTime-- > 0 && state == 1)
        {
            startNotice.text = "下注时间 " + leftTime;
            yield return new WaitForSeconds(1);

            // Replays the start sound when three seconds remain after a wait.
            if (leftTime == 3)
            {
                SoundManager.PlaySound("ppc/GAME_START", 5f);
            }
        }
    }

    public IEnumerator WaitEndTime(int leftTime)
    {
        while (leftTime-- > 0 && state == 2)
        {
            startNotice.text = "开奖时间 " + leftTime;
            yield return new WaitForSeconds(1);
        }

        // Logs an error if the wheel is still rolling once the draw time has run out.
        if (core.roll)
        {
            Debug.LogError("未得到结果一直转");
        }

        // Goes idle only if no new StartBet has changed state meanwhile. The idle countdown shows
        // 2, 1 and 0.
        if (state == 2)
        {
            state = 0;
            Init();
            leftTime = 3;
            while (leftTime-- > 0 && state == 0)
            {
                startNotice.text = "空闲时间 " + leftTime;
                yield return new WaitForSeconds(1);
            }
        }
    }

    public void OnClickRoll()
    {
        ranR = prizeR;
        core.SRoll(prizeR);
    }

    public void OnClickBankerList()
    {
        ReqBankerList();
    }

    /// <summary>
    /// 请求坐庄列表
    /// </summary>
    private void ReqBankerList()
    {
        JSONObject data = new JSONObject();
        data.AddField("roomType", roomType);

        MyClient.ins.Send(MsgEnum.CH_PPC_GetBankerList, data);
    }

    /// <summary>
    /// 返回坐庄列表
    /// </summary>
    /// <param name="data"></param>
    public void ResBankerList(JSONObject data)
    {
        int maxHold = data.GetInt("maxHold");
        long leastBeBanker = data.GetInt64("leastBeBanker");

        // A Bankers field holding the string "null" is replaced with an empty JSON array.
        if (data.GetString("Bankers") == "null")
        {
            data.SetField("Bankers", new JSONObject("[]"));
        }
    }

    public void OnClickReturn()
    {
        if (ppcChoose.nowSelfAllXiazhu > 0)
        {
            CommonController.ShowMessage("您本轮有下注，请等待出奖后再返回", 2f);
            return;
        }
        JSONObject data = new JSONObject();
        data.AddField("roomType", roomType);
        MyClient.ins.Send(MsgEnum.leaveCH, data);
    }

    /// <summary>
    /// Code 1 resets the round state and goes to the hall. Any other code is only shown as a
    /// message.
    /// </summary>
    public void ResReturn(JSONObject data)
    {
        int code = data.GetInt("code");
        if (code == 1)
        {
            RoomInfo.type = 0;
            state = 0;
            Init(true);
            WindowsManager.ToHall();
        }
        else
        {
            CommonController.ShowMessage("code" + code, 2f);
        }
    }

    /// <summary>
    /// Resets the round state and clears coroutines and the result window, as ResReturn does, then
    /// hides the log view.
    /// </summary>
    public void OnContent()
    {
        RoomInfo.type = 0;
        state = 0;
        Init(true);

        LogController.ShowView(false);
        CommonController.ShowMessage("网络重连接成功，请重新登陆", 2f);
    }

    /// <summary>
    /// The server's 1-based prize is shown on the chooser as a 0-based index.
    /// </summary>
    public void ResKongzhi(JSONObject data)
    {
        int r1 = data.GetInt("prize");
        ppcChoose.ShowChoose(r1 - 1);
    }
}

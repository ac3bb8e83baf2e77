/*
 * Runs one betting table through repeating rounds, driven by server messages: StartBet opens
 * betting (state 1), SumBodyXiazhu draws other players' bets as chips, EndBet stores the
 * settlement and spins the wheel (state 2), and FinishRoll settles once the spin ends. The field
 * state holds the phase, and the countdown coroutines WaitStartTime and WaitEndTime stop once it
 * changes. WaitEndTime then moves to an idle countdown (state 0) that lasts until the next
 * StartBet. Settlement reads the shared GzchGameController.info filled by EndBet and the winner
 * list stored earlier by MaxWinner. The user and banker panels are redrawn from GameManager.user
 * and RoomInfo.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GzchGameUI : WindowBase
{

    public Transform num;

    public RawImage selfHead;
    public Text startNotice;

    public Text useruid;
    public Text userName;
    public Text userCoin;
    public Text userChengji;

    public Text bankerUid;
    public Text bankerName;
    public Text bankerGold;
    public Text bankerCount;

    public Text allzichan;
    public Text allround;

    public GzchGameChat gamechat;

    public GzchResultUI result;

    public GzchWait wait;

    public GzchRecord record;

    public GzchChoose gzchChoose;

    public GzchWhileCore core;

    public GzchChouma choumas;

    public GzchXiazhus xiazhus;

    public GzchBankerListUI banker;

    public GzchBankerListItem item;

    public GameObject soundkai;
    public GameObject soundguan;

    public Button ReXiazhu;
    public Button close;

    /// <summary>
    /// Decides which balance settlement changes: 0 credits gold and 2 credits ingot. StartBet and
    /// EndBet overwrite it, and it is sent with the leave and banker-list requests.
    /// </summary>
    public long roomType=0;


    /// <summary>
    /// Reset to 0 in StartBet; LeaveRoom refuses to leave while this is above zero.
    /// </summary>
    public long userxiazhucount = 0;
    public long allxiazhucount = 0;

    /// <summary>
    /// 1 = betting, 2 = drawing, 0 = idle after the draw; the countdown and test coroutines poll it
    /// to know when to stop.
    /// </summary>
    public int state;

    /// <summary>
    /// Set by MaxWinner and read in WaitShowResult as an array of objects carrying uid, NickName
    /// and TotalWinnerMoney.
    /// </summary>
    JSONObject maxWinnerData;

    void Awake()
    {
        close.onClick.AddListener(LeaveRoom);
    }

    /// <summary>
    /// Mirrors whether sound is on, so OpenSound knows which way to toggle.
    /// </summary>
    bool issound;

    private float ranTime = 10;

    public void OnEnable()
    {

        record.Init();
        SoundManager.PlayMusic("ppc/BACK_GROUND");

        delayTime = Time.time;
        
        UpdateUserGold();
    }

    public void Start()
    {
        SetSound();
    }



    void Update()
    { 
    }

    /// <summary>
    /// Resets the betting widgets between rounds. With the flag set it also stops every coroutine
    /// on this component (timers and robot bet animations) and hides the result window. WaitEndTime
    /// calls it without the flag, because stopping all coroutines would also end the countdown that
    /// is running.
    /// </summary>
    public void Init(bool clearRecordAndStopAllContinue = false)
    {
        UpdateUserGold();
        choumas.SetCanXiazhu(false);
        xiazhus.Init();
        if (clearRecordAndStopAllContinue)
        {
            StopAllCoroutines();
            if (result!=null)
            {
                result.HideWindow();
            }
        }
    }

    #region test



    /// <summary>
    /// While betting is open, clicks a random one of the first eight choice items on every fixed
    /// update; Range(0, 8) on ints yields 0 to 7.
    /// </summary>
    IEnumerator TestZDBet()
    {
        while (state == 1)
        {
            int x = UnityEngine.Random.Range(0, 8);

            gzchChoose.items[x].OnPointerClick(null);

            yield return new WaitForFixedUpdate();
        }

    }


    #endregion

    /// <summary>
    /// prizeR holds the 1-based winning item from EndBet; ranR is copied from it when the spin
    /// starts, so FinishRoll records the index that was actually spun.
    /// </summary>
    int prizeR = 0;
    int ranR = 0;

    public void FinishRoll()
    {
        SoundManager.PlaySound("ppc/END_DRAW", 5f);
        // Converts the 1-based index to a 0-based slot, e.g. ranR 8 gives 7.
        record.AddRecord((ranR - 1) % 8);
        gzchChoose.ShowChoose(prizeR - 1);
        //开始结算动画
        WaitShowResult();
       

    }

    /// <summary>
    /// Settles the round. It plays a win or loss sound, computes the last-round score, credits the
    /// user's balance according to roomType, adds the banker's win to RoomInfo, then shows the
    /// result window and the winner list.
    /// </summary>
    private void WaitShowResult()
    {
        Int64 selfGet = 0;
       
        GzchResultInfo rinfo = GzchGameController.info;

        selfGet = rinfo.SelfWin;
       

        if (selfGet > 0)
        {
            SoundManager.PlaySound("ppc/END_WIN", 5f);
        }
        else if (selfGet < 0)
        {
            SoundManager.PlaySound("ppc/END_LOST", 5f);
        }

        // For a non-banker, the score is the winnings minus the stake: a bet of 10,000,000 that
        // returns 25,000,000 scores 15,000,000. For the banker, the score is the banker's win.
        if (RoomInfo.nowBankerUID != GameManager.user.uid)
        {
            selfchengji = rinfo.SelfWin-rinfo.selfBet;
        }
        else
        {
            selfchengji = rinfo.bankerWin;

        }

       

        // Only room types 0 and 2 change a balance here; any other type leaves both untouched.
        if (roomType == 0)
        {
            GameManager.user.gold += selfGet;
        }


        if (roomType == 2)
        {
            GameManager.user.ingot += selfGet;
        }
       

        //结算
        result.gameObject.SetActive(true);

        RoomInfo.bankerMoney += rinfo.bankerWin;
        RoomInfo.nowBankerchengji += rinfo.bankerWin;

        UpdateBanker();

        // When the user is the banker, bankerWin is added to gold whatever the roomType, on top of
        // any selfGet credited above.
        if (RoomInfo.nowBankerUID == GameManager.user.uid)
        {
           
            GameManager.user.gold += rinfo.bankerWin;
            UpdateUserGold();
        }


        List<JSONObject> winers = maxWinnerData.ToArrayJson();

        result.ShowResult(winers,rinfo.SelfWin,rinfo.bankerWin);

        if (BackController.UI != null && BackController.UI.gameObject != null && BackController.UI.gameObject.activeSelf)
        {
            BackController.ShowView(false);
        }
        UpdateUserGold();
        xiazhus.ShowWin();

        // Builds a congratulation line listing every winner whose amount is nonzero, with the name
        // in blue and the amount in red.
        string notifi = "恭喜 ";

        foreach (JSONObject inf in winers)
        {
            long uid = inf.GetInt("uid");
                long sigalGet = inf.GetInt64("TotalWinnerMoney");
                string nameunid = inf.GetString("NickName") + "(" + uid + ")";
                if (sigalGet != 0)
                {
                    notifi = notifi + " " + MyText.SetBlue(nameunid) + " 赢取：" + MyText.SetRed(sigalGet.ToString()) + "金币";
                }
          
        }
    }

    #region user
    /// <summary>
    /// Shows gold of 1,000,000,000,000 or more divided by 10000 as a double with a "w" suffix, e.g.
    /// 1,500,000,000,000 becomes "150000000w"; smaller amounts are shown as they are.
    /// </summary>
    public void UpdateUserGold()
    {

        useruid.text = "账号:" + GameManager.user.uid;
        userName.text = "昵称:" + GameManager.user.nickName;
        if(GameManager.user.gold >= 1000000000000L)
        {
            userCoin.text = "金币:" + (GameManager.user.gold / 10000d) + "w";

        }
        else
        {
            userCoin.text = "金币:" + GameManager.user.gold;
        }


        if (selfchengji >= 1000000000000L)
        {
            userChengji.text = "上把成绩:" + selfchengji;
        }
        else
        {
            userChengji.text = "上把成绩:" + selfchengji;
        }
    }


    #endregion

    #region banker
    /// <summary>
    /// The banker name comes from RoomInfo when bankerisRobot is 0 and is a fixed system label when
    /// it is 1; any other value leaves the old text in place.
    /// </summary>
    public void UpdateBanker()
    {
        bankerUid.text = RoomInfo.nowBankerUID+"";

        if (bankerisRobot == 0)
        {
            bankerName.text = RoomInfo.bankerName;
        }
        else if (bankerisRobot == 1)
        {
            bankerName.text = "系统";
        }
        bankerCount.text = RoomInfo.bankerCount + "";
        // From 10^16 upward the money is integer-divided by 10000, so 12,345,678,901,234,567 shows
        // as "1234567890123w".
        if (RoomInfo.bankerMoney >= 10000000000000000L)
        {
            bankerGold.text = (RoomInfo.bankerMoney / 10000) + "w";
            allzichan.text = (RoomInfo.bankerMoney / 10000) + "w";
        }
        else
        {
            bankerGold.text = RoomInfo.bankerMoney + "";
            allzichan.text = RoomInfo.bankerMoney + "";
        }
        allround.text = "第 " +RoomInfo.nowRound+ " 回合";
    }
    #endregion

    /// <summary>
    /// Reads the stored Sound and Music preferences, each defaulting to 1; the "on" icon shows for
    /// any positive value, the "off" icon only for exactly 0.
    /// </summary>
    public void SetSound()
    {
        sound = PlayerPrefs.GetFloat("Sound", 1);
        music = PlayerPrefs.GetFloat("Music", 1);
        
        soundkai.gameObject.SetActive(sound > 0);
        soundguan.gameObject.SetActive(sound == 0);

        issound = (sound > 0) ? true : false;
    }

    /// <summary>
    /// Switches sound and music on or off together through SoundManager and swaps the icons to
    /// match.
    /// </summary>
    public void OpenSound()
    {
        if (!issound)
        {
            SoundManager.SetSound(1);
            SoundManager.SetMusic(1);


            soundguan.gameObject.SetActive(false);
            soundkai.gameObject.SetActive(true);

            issound = true;
        }
        else if (issound)
        {
            SoundManager.SetSound(0);
            SoundManager.SetMusic(0);

            soundkai.gameObject.SetActive(false);
            soundguan.gameObject.SetActive(true);

            issound = false;

        }
    }

    //开局
    public void StartBet(JSONObject data)
    {
        // Starts a round: a full reset with coroutines stopped, then the server's values overwrite
        // the user balance, banker data, room type and history.
        Init(true);
        gzchChoose.NumClear();

        userxiazhucount = 0;

        SoundManager.PlaySound("ppc/CHEER1", 5f);
        
        //自己金额信息
        GameManager.user.gold = data.GetInt64("UserCurrentMoney");
        GameManager.user.ingot = data.GetInt64("ingot");
        //庄家信息
        RoomInfo.nowRound = data.GetInt("nowAllRound");
        RoomInfo.bankerMoney = data.GetInt64("BankerMoney");
        RoomInfo.nowBankerUID = data.GetInt("nowBankerUID");
        RoomInfo.bankerName = data.GetString("BankerName");
        RoomInfo.bankerCount = data.GetInt("nowBankerRound");

        roomType = data.GetInt("roomType");

        #region 记录
        string log = data.GetString("WinnerLog");

       
        bankerisRobot = data.GetInt("isRobot");
        // WinnerLog is a comma-separated list of 1-based winning items.
        record.SetRecord(ChangeRecord(log));
        #endregion

        UpdateBanker();
        UpdateUserGold();
        int leftTime = data.GetInt("LeftTime");
        // state must be 1 before the countdown starts, or WaitStartTime exits on its first check.
        state = 1;
       wait.ChangeState(state,leftTime);
        StartCoroutine(WaitStartTime(leftTime));
       
        SetCanXiazhu(true);

        core.ReStart();

        banker.IsBanker();

    }

    public void SetCanXiazhu(bool can)
    {
        choumas.SetCanXiazhu(can);
    }
    public void OnClickReXiazhu()
    {
        gzchChoose.OnClickReRecordLast();
    }
    /// <summary>
    /// Robot bets are animated one area at a time with short pauses; player bets are drawn at once.
    /// </summary>
    public void SumBodyXiazhu(JSONObject data)
    {
        if (data.GetInt("isRobot")==1)
        {
            StartCoroutine(RobotXiazhu(data));
        }
        else
        {
            Xiazhu(data);
        }
    }
    /// <summary>
    /// Reads the eight area amounts under keys "1" to "8" and visits the areas in a random order.
    /// The if-chain matches only the current area. The loop waits 0.05 to 0.35 seconds after every
    /// area, even when that area's amount is zero. EndBet or Init(true) stops it through
    /// StopAllCoroutines.
    /// </summary>
    IEnumerator RobotXiazhu(JSONObject xiazhuData)
    {
        Int64 bz1 = xiazhuData.GetInt("1");
        Int64 bz2 = xiazhuData.GetInt("2");
        Int64 bz3 = xiazhuData.GetInt("3");
        Int64 bz4 = xiazhuData.GetInt("4");
        Int64 bz5 = xiazhuData.GetInt("5");
        Int64 bz6 = xiazhuData.GetInt("6");
        Int64 bz7 = xiazhuData.GetInt("7");
        Int64 bz8 = xiazhuData.GetInt("8");
        Int64 uid = xiazhuData.GetInt("uid");


        List<int> rangz = GetRangList();
        foreach (int x in rangz)
        {


            if (bz1 != 0 && x == 1)
            {
                IconFen(uid, bz1, 1);
            }

            if (bz2 != 0 && x == 2)
            {
                IconFen(uid, bz2, 2);
            }

            if (bz3 != 0 && x == 3)
            {
                IconFen(uid, bz3, 3);
            }

            if (bz4 != 0 && x == 4)
            {
                IconFen(uid, bz4, 4);
            }

            if (bz5 != 0 && x == 5)
            {
                IconFen(uid, bz5, 5);
            }

            if (bz6 != 0 && x == 6)
            {
                IconFen(uid, bz6, 6);
            }

            if (bz7 != 0 && x == 7)
            {
                IconFen(uid, bz7, 7);
            }

            if (bz8 != 0 && x == 8)
            {
                IconFen(uid, bz8, 8);
            }

            float ranwait = UnityEngine.Random.Range(0.05f, 0.35f);

            yield return new WaitForSeconds(ranwait);
        }

    }
    /// <summary>
    /// Builds a random ordering of 1 to 8 by drawing without replacement: picking index 2 first
    /// takes 3 and leaves [1,2,4,5,6,7,8].
    /// </summary>
    List<int> GetRangList()
    {
        List<int> list1 = new List<int>() { 1, 2, 3, 4, 5, 6, 7, 8 };
        List<int> list2 = new List<int>();
        for (int i = 0; i < 8; i++)
        {
            int ran = UnityEngine.Random.Range(0, list1.Count);
            list2.Add(list1[ran]);
            list1.Remove(list1[ran]);
        }

        return list2;
    }
    /// <summary>
    /// Turns "3,1,8" into [2,0,7] by shifting each entry to 0-based. A log with fewer than two
    /// entries yields an empty list, and int.Parse throws on any non-numeric entry.
    /// </summary>
    List<int> ChangeRecord(string str)
    {
        List<int> list = new List<int>();
        string[] temp = str.Split(',');
        if (temp.Length < 2)
        {
            return list;
        }

        foreach (string x in temp)
        {
            list.Add((int.Parse(x)-1));
        }

        return list;
    }
    //有人下注
    void Xiazhu(JSONObject xiazhuData)
    {
        // Draws chips at once for every area whose amount is nonzero.
        Int64 bz1 = xiazhuData.GetInt64("1");
        Int64 bz2 = xiazhuData.GetInt64("2");
        Int64 bz3 = xiazhuData.GetInt64("3");
        Int64 bz4 = xiazhuData.GetInt64("4");
        Int64 bz5 = xiazhuData.GetInt64("5");
        Int64 bz6 = xiazhuData.GetInt64("6");
        Int64 bz7 = xiazhuData.GetInt64("7");
        Int64 bz8 = xiazhuData.GetInt64("8");
        Int64 uid = xiazhuData.GetInt("uid");

        if (bz1 != 0)
        {
            IconFen(uid, bz1, 1);
        }

        if (bz2 != 0)
        {
            IconFen(uid, bz2, 2);
        }

        if (bz3 != 0)
        {
            IconFen(uid, bz3, 3);
        }

        if (bz4 != 0)
        {
            IconFen(uid, bz4, 4);
        }

        if (bz5 != 0)
        {
            IconFen(uid, bz5, 5);
        }

        if (bz6 != 0)
        {
            IconFen(uid, bz6, 6);
        }

        if (bz7 != 0)
        {
            IconFen(uid, bz7, 7);
        }

        if (bz8 != 0)
        {
            IconFen(uid, bz8, 8);
        }
    }


    /// <summary>
    /// Breaks an amount into chips greedily, largest first: 500M, 200M, 100M, 10M, 5M. For example,
    /// 815,000,000 becomes 500M + 200M + 100M + 10M + 5M. Any remainder below 5M is not drawn, so
    /// 9,000,000 draws a single 5M chip.
    /// </summary>
    public void IconFen(long uid, Int64 icon, int index)
    {
        //500000000; 5亿
        //200000000; 2亿
        //100000000; 1亿
        //10000000; 1000万
        //5000000; 500万 
        int y5y = (int)(icon / 500000000);
        // The remainder of division by 500,000,000 is below 500,000,000, so it fits in an int.
        int temp1 = (int)(icon % 500000000);
        int y2y = temp1 / 200000000;
        int temp2 = temp1 % 200000000;
        int y1y = temp2 / 100000000;
        int temp3 = temp2 % 100000000;
        int w1y = temp3 / 10000000;
        int w5y = (temp3 % 10000000) / 5000000;


        //数量较大的先扔
        for (int i = 0; i < y5y; i++)
        {
            gzchChoose.ResXiazhu(uid, 500000000,  index);
        }

        for (int i = 0; i < y2y; i++)
        {
            gzchChoose.ResXiazhu(uid, 200000000, index);
        }

        for (int i = 0; i < y1y; i++)
        {
            gzchChoose.ResXiazhu(uid, 100000000, index);
        }

        for (int i = 0; i < w1y; i++)
        {
            gzchChoose.ResXiazhu(uid, 10000000, index);
        }

        for (int i = 0; i < w5y; i++)
        {
            gzchChoose.ResXiazhu(uid, 5000000, index);
        }
    }
    //结算
    public void EndBet(JSONObject data)
    {
        // Stops the betting countdown and robot animations and writes the settlement into the
        // shared info that FinishRoll reads. Only a table still in betting state spins the wheel.
        // Otherwise the wait panel opens and the banker and history are synced, with no spin
        // started here.
        SoundManager.PlaySound("ppc/CHEER1", 5f);
        StopAllCoroutines();
        SetCanXiazhu(false);

        int prizeIndex = data.GetInt("WinnerItem");
       

        prizeR = prizeIndex;

        GzchResultInfo rinfo = GzchGameController.info;
        rinfo.bankerBet = 0;
        rinfo.bankerWin = data.GetInt64("BankerWinnerMoney");
        rinfo.selfBet = data.GetInt64("TotalCathecticMoney");
        rinfo.SelfWin = data.GetInt64("TotalWinnerMoney");
        rinfo.reallyWin = data.GetInt64("reallyWin");

        roomType = data.GetInt("roomType");

        if (state == 1)
        {
            OnClickRoll();
        }
        else
        {
            wait.gameObject.SetActive(true);
            RoomInfo.bankerMoney = data.GetInt64("BankerMoney");
            RoomInfo.nowBankerUID = data.GetInt("nowBankerUID");
            RoomInfo.bankerName = data.GetString("BankerName");
            RoomInfo.bankerCount = data.GetInt("nowBankerRound");
            RoomInfo.nowRound = data.GetInt("nowAllRound");

            #region 记录
            string log = data.GetString("WinnerLog");
            bankerisRobot = data.GetInt("isRobot");
            record.SetRecord(ChangeRecord(log));
            #endregion

            UpdateBanker();
        }
        int leftTime = data.GetInt("LeftTime");
        state = 2;
        wait.ChangeState(state, leftTime);
        // The draw countdown runs 3 seconds short, matching GzchWait: a LeftTime of 15 gives a
        // 12-second draw count and then a 3-second rest.
        StartCoroutine(WaitEndTime(leftTime-3));


        banker.IsBanker();

        core.ReStart();
    }


    public void MaxWinner(JSONObject data)
    {
        maxWinnerData = data;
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

    /// <summary>
    /// Refuses while userxiazhucount is positive; otherwise sends the room type and game type with
    /// the leave request.
    /// </summary>
    public void LeaveRoom()
    {
        if (userxiazhucount>0)
        {
            CommonController.ShowMessage("您本轮有下注，请等待出奖后再返回", 2);
            return;
        }

        JSONObject data = new JSONObject();
        data.AddField("roomType", roomType);
        data.AddField("gameType", (int)GameType.PPC);

        MyClient.ins.Send(MsgEnum.LeaveRoom, data);

    }


    //剩余时间计数器
    public IEnumerator WaitStartTime(int leftTime)
    {
        // Shows a "please bet" message, then ticks once per second and stops as soon as state
        // leaves 1. The count is decremented before it is displayed, so a LeftTime of 10 shows 9
        // first. The start sound replays when 3 seconds remain.
        CommonController.ShowMessage("请下注", 2);
        SoundManager.PlaySound("ppc/GAME_START", 5f);
        if(result!=null)
        {
            result.HideWindow();
        }
        
        while (leftTime > 0)
        {
            if (state != 1)
            {
                yield break;
            }
            startNotice.text ="下注时间 " + (--leftTime);
            yield return new WaitForSeconds(1);
            if(leftTime == 3)
            {
                SoundManager.PlaySound("ppc/GAME_START", 5f);
            }
        }
    }
    /// <summary>
    /// Counts down the draw. If the table is still in state 2 afterwards, it switches to state 0,
    /// resets with Init() so this coroutine survives, and counts 3 idle seconds, stopping early if
    /// a new round changes state.
    /// </summary>
    public IEnumerator WaitEndTime(int leftTime)
    {
        while (leftTime > 0)
        {
            if (state != 2)
            {
                break;
            }
            startNotice.text = "开奖时间 " + (--leftTime);

            yield return new WaitForSeconds(1);

        }
        // Logs an error if the wheel is still spinning once the draw time is over.
        if (core.roll)
        {
            Debug.LogError("未得到结果一直转");
        }
        if (state == 2)
        {
            state = 0;
            leftTime = 3;
            Init();
            while (leftTime > 0)
            {

                if (state != 0)
                {
                    break;
                }
                startNotice.text = "空闲时间 " + (--leftTime);

                yield return new WaitForSeconds(1);

            }
        }
    }


    /// <summary>
    /// Copies the prize into ranR before spinning so that FinishRoll records the same index.
    /// </summary>
    public void OnClickRoll()
    {
        ranR = prizeR;
        core.SRoll(prizeR);
    }


    #region bankerlist
    public void OnClickBankerList()
    {
        ReqBankerList();
    }

    void ReqBankerList()
    {
        JSONObject data = new JSONObject();

        data.AddField("roomType", roomType);

       MyClient.ins.Send(MsgEnum.CH_GZ_GetBankerList, data);

    }


    /// <summary>
    /// Replaces a literal "null" Bankers value with an empty JSON array.
    /// </summary>
    public void ResBankerList(JSONObject data)
    {

        int max = data.GetInt("maxHold");
        Int64 least = data.GetInt64("leastBeBanker");
        if (data.GetString("Bankers") == "null")
        {
            data.SetField("Bankers", new JSONObject("[]"));
        }
    }



    #endregion

    /// <summary>
    /// Blocked while the choice panel reports any bet of the user's own this round; otherwise sends
    /// leaveCH with the room type.
    /// </summary>
    public void OnClickReturn()
    {
        if(gzchChoose.nowSelfAllXiazhu>0)
        {
            CommonController.ShowMessage("您本轮有下注，请等待出奖后再返回", 2);
            return;
        }

        JSONObject data = new JSONObject();
        data.AddField("roomType", roomType);
        MyClient.ins.Send(MsgEnum.leaveCH, data);
    }
    /// <summary>
    /// Code 1 resets the table and returns to the hall; any other code is shown as a message.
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
            CommonController.ShowMessage("code" + code, 2);
        }
    }


    /// <summary>
    /// After a reconnect, resets the table the same way as a successful return but stays on this
    /// screen and shows a message.
    /// </summary>
    public void OnContent()
    {
            RoomInfo.type = 0;
            state = 0;
            Init(true);
            LogController.ShowView(false);
            CommonController.ShowMessage("网络重连接成功，请重新登陆",2);
    }

    /// <summary>
    /// Highlights the 1-based prize index given by the server.
    /// </summary>
    public void ResKongzhi(JSONObject data)
    {
        int prizeIndex = data.GetInt("prize");
        gzchChoose.ShowChoose(prizeIndex - 1);
    }



    private float delayTime;
    private float sound;
    private float music;
    private float lefttime;

    /// <summary>
    /// Last-round score set in WaitShowResult and shown by UpdateUserGold.
    /// </summary>
    private Int64 selfchengji;
    /// <summary>
    /// 0 = player banker, 1 = system banker, taken from isRobot.
    /// </summary>
    private int bankerisRobot;
}

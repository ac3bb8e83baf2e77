/*
 * Drives the table screen of a betting round game, in which a server picks one of eight areas and
 * the client shows a spinning wheel. Server messages arrive through public handlers: StartBet
 * opens the betting phase, EndBet carries the winning area, and the per-player bet, banker list,
 * rank and control handlers update their panels. `state` is shared by all the countdown and
 * betting coroutines, which stop as soon as it changes. A result flows from EndBet to OnClickRoll,
 * and the wheel then calls FinishRoll and WaitShowResult. Winner notices are queued and passed out
 * one at a time by Update.
 */
using BestHTTP;
using MY;
using Newtonsoft.Json.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CHGameUI : WindowBase
{
    /// <summary>
    /// Chip values from the server's "betListConfiger", smallest first; SumBodyXiazhus reads
    /// indices 0 to 5, so at least six values must be loaded before any bet is drawn.
    /// </summary>
    public List<long> choumas = new List<long>();
    public Transform grid;
    public Transform num;

    public WaitUI wait;
    public ChehangResultUI result;
    public CHBanker banker;
    public CHCunkuan cun;
    public ChehangChouma chouma;
    public ChehangXiazhus xiazhus;
    public CHRank rank;
    public ChehangChoose chchoose;
    public WhileCore core;
    public ChehangRecord record;

    public RawImage selfHead;
    public Text onlienCount;
    public Text startNotice;
    public Text userName;
    public Text userCoin;
    public Text userChengji;
    public Text bankerName;
    public Text bankerGold;
    public Text bankerCount;
    public Text allround;
    public Image soundkai;
    public Image soundguan;

    public GameObject backGroundButton;
    public GameObject helpObj;
    public CHBankUI bankUI;
    public bool IsChoumaDh = false;
    public bool IsChoumaTb = false;
    public int userxiazhucount = 0;

    //房间的类型，0：初级  1：中级 2：豪
    public int roomType = 0;

    /// <summary>
    /// Set to 1 by StartBet (betting) and to 2 by EndBet (drawing); WaitStartTime, WaitEndTime,
    /// TestZDBet and ISumBodyXiazhu each stop once it no longer matches their phase.
    /// </summary>
    public int state = 0;

    public MyToggle betterBet;

    public CHChatUI cHChatUI;

    /// <summary>
    /// The player's running score. WaitShowResult adds to it each round, and UpdateUserGold
    /// displays it.
    /// </summary>
    private long chengji;
    /// <summary>
    /// Seconds Update waits between two winner notices.
    /// </summary>
    private float ranTime = 10;

    private float sound;
    private float music;
    /// <summary>
    /// Time of the last notice hand-off; OnEnable resets it, so the first notice also waits
    /// ranTime.
    /// </summary>
    private float delayTime;
    /// <summary>
    /// Winning area (1-based) from the last EndBet; ranR keeps the value that was actually passed
    /// to the wheel.
    /// </summary>
    private int prizeR;
    private int ranR;

    private bool issound;
    /// <summary>
    /// Set once the chip list has been loaded, so later StartBet or EndBet messages do not reload
    /// it.
    /// </summary>
    private bool ischouma;

    /// <summary>
    /// The queue is static, so pending notices outlive this window and are shared by every
    /// instance.
    /// </summary>
    private class CHQueue
    {
        public static Queue<string> queue = new Queue<string>();
    }

    /// <summary>
    /// The leizhu texts must exist before CHRank.ResRank writes the top ranker into them; the sound
    /// icons are set from saved preferences.
    /// </summary>
    private void Awake()
    {
        leizhucount_t = Tool.FindFormatLocal(this.transform, "leizhu/leizhucount").GetComponent<Text>();
        leizhuid_t = Tool.FindFormatLocal(this.transform, "leizhu/leizhuid").GetComponent<Text>();
        leizhuname_t = Tool.FindFormatLocal(this.transform, "leizhu/leizhuname").GetComponent<Text>();
        SetSound();
    }

    private void Start()
    {
        // Asks for the banker list with no payload; ReqBankerList sends the same request with the
        // room type.
        MyClient.ins.Send(MsgEnum.CH_ZB_GetBankerList, null);
        var blackground = Tool.FindFormatLocal(this.transform, "blackground");
        blackground.gameObject.SetActive(false);
        Tool.FindFormatLocal(this.transform, "set").gameObject.SetActive(false);
        if (GameManager.ins.mark == Mark.ch)
        {
            Tool.FindFormatLocal(this.transform, "close").gameObject.SetActive(false);
            Tool.FindFormatLocal(this.transform, "set").gameObject.SetActive(true);

            Tool.AddOnClick(Tool.FindFormatLocal(this.transform, "set"), SetController.ShowView, true);

            // The back-office button is shown only to users whose manager level is at least 6.
            blackground.gameObject.SetActive(GameManager.user.isManager >= 6);
            Tool.AddOnClick(blackground, BackController.ShowView, true);

        }

        rank.gameObject.SetActive(true);
        cHChatUI.SetShow(true);
        Tool.AddOnChoose(Tool.FindFormatLocal(this.transform, "rankButton").GetComponent<MyToggle>(), OnClickRank, true);
        Tool.AddOnChoose(Tool.FindFormatLocal(this.transform, "chatButton").GetComponent<MyToggle>(), OnClickChat, true);
        // Clicking the chat toggle makes chat the default tab. If chat is disabled, the block
        // below hides it and selects the rank tab instead.
        Tool.FindFormatLocal(this.transform, "chatButton").GetComponent<MyToggle>().OnClick();

        if (!GameManager.ins.containChat)
        {
            cHChatUI.SetShow(false);
            cHChatUI.gameObject.SetActive(false);
            CHChatUI.ins = null;//聊天
            Tool.FindFormatLocal(this.transform, "chatButton").gameObject.SetActive(false);
            Tool.FindFormatLocal(this.transform, "rankButton").GetComponent<MyToggle>().OnClick();
        }
        bankUI = Tool.FindFormatLocal(this.transform, "bankbutton/bankui").GetComponent<CHBankUI>();

        // Restores the saved "chBetterBet" toggle state without firing its click handler;
        // OnClickBetter saves later changes.
        betterBet.JustShow(PlayerPrefs.GetInt("chBetterBet", 0) == 1);
        Tool.AddOnClick(betterBet, OnClickBetter, betterBet, true);
    }

    private void OnEnable()
    {
        record.Init();
        SoundManager.PlayMusic("bg");
        delayTime = Time.time;
        UpdateSelf();
    }

    public void OnClickBetter(MyToggle betterBet)
    {
        PlayerPrefs.SetInt("chBetterBet", betterBet.isOn ? 1 : 0);
    }

    //每隔 ranTime 秒把一条中奖公告交给全局公告
    private void Update()
    {
        // The notice is sent only when one is queued and ranTime has passed since the last one.
        if (CHQueue.queue.Count > 0 && Time.time - delayTime > ranTime)
        {
            delayTime = Time.time;
            CommonController.GetGlobalNotice(CHQueue.queue.Dequeue());
        }
    }

    public void SetSound()
    {
        sound = PlayerPrefs.GetFloat("Sound", 1f);
        music = PlayerPrefs.GetFloat("Music", 1f);
        soundkai.gameObject.SetActive(sound > 0f);
        soundguan.gameObject.SetActive(sound == 0f);
        // Only the sound volume decides the icon and the toggle state; music is read but not
        // checked.
        issound = sound > 0f ? true : false;
    }

    /// <summary>
    /// Flips both sound and music together between 1 and 0 and swaps the on and off icons.
    /// </summary>
    public void OpenSound()
    {
        if (!issound)
        {
            SoundManager.SetSound(1f);
            SoundManager.SetMusic(1f);

            soundguan.gameObject.SetActive(false);
            soundkai.gameObject.SetActive(true);
            issound = true;
            return;
        }
        if (issound)
        {
            SoundManager.SetSound(0f);
            SoundManager.SetMusic(0f);
            soundkai.gameObject.SetActive(false);
            soundguan.gameObject.SetActive(true);
            issound = false;
            return;
        }
    }

    public void OnClickHead()
    {
        PlayerController.ShowView();
    }

    public void UpdateSelf()
    {
        backGroundButton.gameObject.SetActive(GameManager.user.isManager >= 1);
        userName.text = "ID:" + GameManager.user.uid;
        // A headUrl longer than five characters is treated as a URL. A shorter one names a
        // built-in head, for example "3" loads Resources/heads/head3.
        if (GameManager.user.headUrl.Length > 5)
        {
            GameManager.user.headUrl = GameManager.user.headUrl.Replace("\"", "");
            StartCoroutine(GetImage(GameManager.user.headUrl));
        }
        else
        {
            selfHead.texture = Resources.Load<Texture>("heads/head" + GameManager.user.headUrl);
        }
    }

    /// <summary>
    /// Looks in the shared texture cache by the https form of the URL first, then in a locally
    /// saved copy, then on the network. On a load error the head is left unchanged.
    /// </summary>
    IEnumerator GetImage(string url)
    {
        url = url.Replace("http://", "https://");
        if (GameManager.ins.TextureS.ContainsKey(url))
        {
            selfHead.texture = GameManager.ins.TextureS[url] as Texture2D;
        }
        else
        {
            string savePath = GameManager.ins.GetSpritePath(url);
            if (!string.IsNullOrEmpty(savePath))
            {
                url = "file://" + savePath;
            }

            var www = new WWW(url);

            yield return www;
            if (!string.IsNullOrEmpty(www.error))
                yield break;
            selfHead.texture = www.texture;
            // Only a network download is saved to disk and cached, under the https URL. A copy
            // loaded from a file is not added to the memory cache.
            if (string.IsNullOrEmpty(savePath))
            {
                GameManager.ins.SaveTexturePath(url, www.bytes);
                GameManager.ins.TextureS[url] = www.texture;
            }
        }
    }

    /// <summary>
    /// Resets the wheel, the chips and the bet displays for a new round. Passing true also stops
    /// every coroutine on this window and hides an open result window, which StartBet, ResReturn
    /// and OnContent rely on.
    /// </summary>
    public void Init(bool clearRecordAndStopAllContinue = false)
    {
        core.StopRoll();
        UpdateUserGold();
        chouma.SetCanXiazhu(false);
        xiazhus.Init();
        CHCore.ins.Init();
        if (clearRecordAndStopAllContinue)
        {
            StopAllCoroutines();
            if (ChehangResultController.UI != null)
            {
                ChehangResultController.UI.HideWindow();
            }
        }
        userxiazhucount = 0;
    }

    public void UpdateUserGold()
    {
        if (roomType == 2)
        {
            userCoin.text = "财富:" + GameManager.user.ingot.ToString();
            userChengji.text = "成绩:" + chengji.ToString();
        }
        else
        {
            // From 10^12 upward, gold is shown in units of ten thousand with a "w" suffix, for
            // example 1500000000000 becomes "150000000w".
            if (GameManager.user.gold >= 1000000000000)
            {
                userCoin.text = "财富:" + (GameManager.user.gold / 10000.0).ToString() + "w";
            }
            else
            {
                userCoin.text = "财富:" + GameManager.user.gold.ToString();
            }
            if (chengji >= 1000000000000)
            {
                userChengji.text = "成绩:" + chengji.ToString();
            }
            else
            {
                userChengji.text = "成绩:" + chengji.ToString();
            }
        }

    }

    private void UpdateBanker()
    {
        bankerName.text = "当前店长:" + RoomInfo.bankerName;
        bankerCount.text = "担任届数:" + RoomInfo.bankerCount;
        if (RoomInfo.bankerMoney >= 1000000000000)
        {
            // The banker money is divided as a whole number here, so the remainder is cut off, for
            // example 12345670000000 becomes "1234567000w".
            bankerGold.text = "店长财富:" + (RoomInfo.bankerMoney / 10000).ToString() + "w";
        }
        else
        {
            bankerGold.text = "店长财富:" + RoomInfo.bankerMoney.ToString();
        }

    }

    public void SetCanXiazhu(bool can)
    {
        chouma.SetCanXiazhu(can);
    }

    /// <summary>
    /// Opens the betting phase: it loads chips on first use, fully resets the table, copies the
    /// round, banker and balance fields into RoomInfo and the user, rebuilds the history, and
    /// starts the betting countdown.
    /// </summary>
    public void StartBet(JSONObject data)
    {
        if (!ischouma)
        {
            choumas = data.GetField("betListConfiger").ToArrayInt64();

            chouma.SetChouMa(choumas);
            ischouma = true;
        }
        Init(true);
        GameManager.user.gold = data.GetInt64("UserCurrentMoney");
        GameManager.user.ingot = data.GetInt64("ingot");
        RoomInfo.nowRound = data.GetInt("nowAllRound");
        RoomInfo.bankerMoney = data.GetInt64("BankerMoney");
        RoomInfo.nowBankerUID = data.GetInt("nowBankerUID");
        RoomInfo.bankerName = data.GetString("BankerName");
        RoomInfo.bankerCount = data.GetInt("nowBankerRound");
        roomType = data.GetInt("roomType");
        allround.text = RoomInfo.nowRound.ToString();

        string str = data.GetString("WinnerLog");
        record.SetRecord(ChangeRecord(str), false);
        UpdateBanker();

        UpdateUserGold();
        int leftTime = data.GetInt("LeftTime");
        state = 1;
        StartCoroutine(WaitStartTime(leftTime));
        SetCanXiazhu(true);
        wait.ChangeState(1, leftTime);

        Test();
    }

    /// <summary>
    /// When GameManager.ins.isTestClose is set, three coroutines run: random area clicks during
    /// betting, a client close after 0.1 to 1 seconds, and repeated banker requests.
    /// </summary>
    private void Test()
    {
        if (GameManager.ins.isTestClose)
        {
            StartCoroutine(TestZDBet());
            StartCoroutine(WaitClose());
            StartCoroutine(WaitBeBanker());
        }
    }

    IEnumerator TestZDBet()
    {
        yield return new WaitForFixedUpdate();
        while (state == 1)
        {
            // Random.Range with integers excludes the upper bound, so index runs from 0 to 7, one
            // for each of the eight areas.
            int index = Random.Range(0, 8);
            chchoose.items[index].OnPointerClick(null);
            int d = Random.Range(100, 3000);
            yield return new WaitForSeconds(d / 1000f);
        }
    }

    IEnumerator WaitClose()
    {
        float d = Random.Range(0.1f, 1f);
        yield return new WaitForSeconds(d);
        MyClient.ins.Close();
    }

    IEnumerator WaitBeBanker()
    {
        yield return new WaitForSeconds(0.1f);
        banker.OnClickBeBanker();
        yield return new WaitForSeconds(0.1f);
        banker.OnClickNotBanker();

        yield return new WaitForSeconds(0.1f);
        banker.OnClickBeBanker();
        yield return new WaitForSeconds(0.1f);
        banker.OnClickNotBanker();

        yield return new WaitForSeconds(0.1f);
        banker.OnClickBeBanker();
        yield return new WaitForSeconds(0.1f);
        banker.OnClickNotBanker();
    }

    /// <summary>
    /// Turns the server's comma-separated 1-based history into 0-based indices, for example "3,5,1"
    /// becomes [2,4,0]. A string with no comma, including the empty string, gives an empty list.
    /// int.Parse throws on any piece that is not a number.
    /// </summary>
    private List<int> ChangeRecord(string str)
    {
        List<int> result = new List<int>();
        string[] strs = str.Split(',');
        if (strs.Length < 2)
        {
            return result;
        }
        foreach (var item in strs)
        {
            result.Add(int.Parse(item) - 1);
        }

        return result;
    }

    public IEnumerator WaitStartTime(int leftTime)
    {
        CommonController.ShowMessage("请下注");
        SoundManager.PlaySound("bellOnce");
        if (ChehangResultController.UI != null)
        {
            ChehangResultController.UI.HideWindow();
        }
        // The post-decrement shows one less than the value passed in, for example 10 counts down
        // from 9 to 0. bellThree plays after "3" has been shown for a second.
        while (leftTime-- > 0)
        {
            if (state != 1)
            {
                yield break;
            }
            startNotice.text = "下注时间 " + leftTime;
            yield return new WaitForSeconds(1);
            if (leftTime == 3)
            {
                SoundManager.PlaySound("bellThree");
            }
        }
    }

    /// <summary>
    /// Leaving is refused while userxiazhucount is above zero. Otherwise the server replies through
    /// ResReturn.
    /// </summary>
    public void LeaveRoom()
    {
        if (userxiazhucount > 0)
        {
            CommonController.ShowMessage("您本轮有下注，请等待出奖后再返回");
            return;
        }
        JSONObject data = new JSONObject();
        data.AddField("roomType", roomType);
        data.AddField("gameType", 1);
        MyClient.ins.Send(MsgEnum.LeaveRoom, data);
    }

    /// <summary>
    /// Handles the result message. It stops every running coroutine, including the betting
    /// countdown, stores the totals for the result window, and either spins the wheel (if this
    /// client saw the betting phase) or shows the wait panel and loads the banker and history
    /// directly.
    /// </summary>
    public void EndBet(JSONObject data)
    {
        if (!ischouma)
        {
            choumas = data.GetField("betListConfiger").ToArrayInt64();

            chouma.SetChouMa(choumas);
            ischouma = true;
        }
        StopAllCoroutines();
        SetCanXiazhu(false);

        int prize = data.GetInt("WinnerItem");
        prizeR = prize;

        ChehangResultInfo info = ChehangResultController.info;
        info.bankerBet = 0;
        info.bankerWin = data.GetInt64("BankerWinnerMoney");
        info.selfBet = data.GetInt64("TotalCathecticMoney");
        info.SelfWin = data.GetInt64("TotalWinnerMoney");
        info.reallyWin = data.GetInt64("reallyWin");
        RoomInfo.nowRound = data.GetInt("nowAllRound");
        roomType = data.GetInt("roomType");

        UpdateSelf();
        UpdateUserGold();
        // State 1 means the betting phase was followed here, so the win is shown by the wheel.
        // Otherwise the client joined during the draw and only needs the current data.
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
            string str = data.GetString("WinnerLog");
            record.SetRecord(ChangeRecord(str), true);
            UpdateBanker();
            allround.text = RoomInfo.nowRound.ToString();
        }

        // Here LeftTime is read as a string and parsed, unlike in StartBet. Three seconds are kept
        // back from the countdown for the idle period in WaitEndTime.
        int leftTime = int.Parse(data.GetString("LeftTime"));
        state = 2;
        wait.ChangeState(2, leftTime);
        StartCoroutine(WaitEndTime(leftTime - 3));
        core.ReStart();
        Test();
    }

    public void ResPlayerJoinOrLeave(JSONObject msg)
    {
        PlayerJoinOrLeaveNotice notice = msg.DeserializeObject<PlayerJoinOrLeaveNotice>();
        onlienCount.text = "在线：" + notice.nowCount;
    }

    /// <summary>
    /// Set by MaxWinner before the wheel stops; WaitShowResult turns it into the winner notice.
    /// </summary>
    JSONObject maxWinnerData;

    public void MaxWinner(JSONObject data)
    {
        maxWinnerData = data;
    }

    /// <summary>
    /// Counts down the draw while state stays 2, logs if the wheel is still rolling, then resets
    /// the table with Init and counts the idle seconds, but only while state is 0.
    /// </summary>
    public IEnumerator WaitEndTime(int leftTime)
    {
        while (leftTime-- > 0)
        {
            if (state != 2)
            {
                break;
            }
            startNotice.text = "开奖时间 " + leftTime;
            yield return new WaitForSeconds(1);
        }
        if (core.roll)
        {
            Debug.LogError("未得到结果一直转");
        }
        if (state == 2)
        {
            leftTime = 3;
            Init();
            while (leftTime-- > 0)
            {
                if (state != 0)
                {
                    yield break;
                }
                startNotice.text = "空闲时间 " + leftTime;
                yield return new WaitForSeconds(1);
            }
        }

    }

    public void OnClickReXiazhu()
    {
        chchoose.OnClickReRecordLast();
    }

    public void OnClickRoll()
    {
        // The prize is copied into ranR so that FinishRoll records the area the wheel actually
        // spun to.
        ranR = prizeR;
        core.SRoll(prizeR);
    }

    /// <summary>
    /// Called when the wheel stops. Prizes are 1-based and the record and choose panel are 0-based,
    /// for example prize 3 gives index 2 and 9 wraps to 0.
    /// </summary>
    public void FinishRoll()
    {
        record.AddRecord((ranR - 1) % 8);
        chchoose.ShowChoose(prizeR - 1);
        WaitShowResult();
    }

    /// <summary>
    /// Applies the round result from ChehangResultController.info. The score rises by the banker's
    /// win when the player is banker, and otherwise by win minus bet, for example a 500 bet and a
    /// 1200 win add 700.
    /// </summary>
    private void WaitShowResult()
    {
        long z = 0;
        ChehangResultInfo info = ChehangResultController.info;
        z = info.SelfWin;
        if (z > 0)
        {
            SoundManager.PlaySound("win");
        }
        if (RoomInfo.nowBankerUID == (long)GameManager.user.uid)
        {
            chengji += info.bankerWin;
        }
        else
        {
            chengji += info.SelfWin - info.selfBet;
        }

        // Winnings are added to gold in room type 0 and to ingot in room type 2. Room type 1 is
        // not credited here.
        if (roomType == 0)
        {
            GameManager.user.gold += z;
        }
        if (roomType == 2)
        {
            GameManager.user.ingot += z;
        }
        result.gameObject.SetActive(true);

        RoomInfo.bankerMoney += info.bankerWin;
        UpdateBanker();

        // A player who is also the banker gets the banker win in gold as well.
        if (RoomInfo.nowBankerUID == (long)GameManager.user.uid)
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

        List<JSONObject> infos = maxWinnerData.ToArrayJson();
        //,恭喜某某  赢取:5000金币' ;
        string message = "恭喜 ";
        foreach (var item in infos)
        {
            long uid = item.GetInt("uid");
            long count = item.GetInt64("TotalWinnerMoney");
            string name = item.GetString("NickName") + "(" + uid + ")";
            if (count != 0)
                message += " " + MyText.SetBlue(name) + " 赢取：" + MyText.SetRed(count + "") + "金币";
        }

        // "恭喜 " has three characters, so the length check passes only when at least one winner
        // with a non-zero amount was appended.
        if (message.Length > 5)

        {
            CHQueue.queue.Enqueue(message);
        }
    }

    /// <summary>
    /// Either value of isRobot leads to SumBodyXiazhuNotRobot, so another player's bets are all
    /// laid out at once.
    /// </summary>
    public void SumBodyXiazhu(JSONObject data)
    {
        if (data.GetInt("isRobot") == 1)
        {
            SumBodyXiazhuNotRobot(data);
            return;
        }
        SumBodyXiazhuNotRobot(data);
    }

    /// <summary>
    /// Shuffles 1 to 8 by repeatedly taking a random remaining value, so the eight areas are
    /// visited in random order with no repeats.
    /// </summary>
    public List<int> GetRangList()
    {
        var originList = new List<int> { 1, 2, 3, 4, 5, 6, 7, 8 };
        var retList = new List<int>();

        for (int i = 0; i < 8; i++)
        {
            var nIndex = Random.Range(0, originList.Count);
            retList.Add(originList[nIndex]);
            originList.Remove(originList[nIndex]);
        }

        return retList;
    }

    /// <summary>
    /// Does the same as SumBodyXiazhuNotRobot, but for robots it waits 0.05 to 0.37 seconds between
    /// areas. It stops if betting ends partway through.
    /// </summary>
    IEnumerator ISumBodyXiazhu(JSONObject xiazhuData)
    {
        long uid = xiazhuData.GetInt("uid");
        bool IsRobot = false;
        if (xiazhuData.ContainsKey("isRobot"))
        {
            IsRobot = xiazhuData.GetInt("isRobot") == 1;
        }
        long x1 = xiazhuData.GetInt("1");
        long x2 = xiazhuData.GetInt("2");
        long x3 = xiazhuData.GetInt("3");
        long x4 = xiazhuData.GetInt("4");
        long x5 = xiazhuData.GetInt("5");
        long x6 = xiazhuData.GetInt("6");
        long x7 = xiazhuData.GetInt("7");
        long x8 = xiazhuData.GetInt("8");

        var rangList = GetRangList();

        foreach (var item in rangList)
        {
            if (item == 1)
            {
                if (x1 != 0)
                {
                    SumBodyXiazhus(uid, x1, 0);
                }
            }
            else if (item == 2)
            {
                if (x2 != 0)
                {
                    SumBodyXiazhus(uid, x2, 1);
                }
            }
            else if (item == 3)
            {
                if (x3 != 0)
                {
                    SumBodyXiazhus(uid, x3, 2);
                }
            }
            else if (item == 4)
            {
                if (x4 != 0)
                {
                    SumBodyXiazhus(uid, x4, 3);
                }
            }
            else if (item == 5)
            {
                if (x5 != 0)
                {
                    SumBodyXiazhus(uid, x5, 4);
                }
            }
            else if (item == 6)
            {
                if (x6 != 0)
                {
                    SumBodyXiazhus(uid, x6, 5);
                }
            }
            else if (item == 7)
            {
                if (x7 != 0)
                {
                    SumBodyXiazhus(uid, x7, 6);
                }
            }
            else if (item == 8)
            {
                if (x8 != 0)
                {
                    SumBodyXiazhus(uid, x8, 7);
                }
            }

            float randomTime = Random.Range(0.05f, 0.37f);
            if (state != 1)
            {
                Debug.LogError("不是下注时间");
                break;
            }
            if (IsRobot)
            {
                yield return new WaitForSeconds(randomTime);
            }
        }
    }

    /// <summary>
    /// Splits an amount into chips greedily, largest first. With chips [1,10,100,1000,10000,100000]
    /// the amount 123456 becomes 1, 2, 3, 4, 5 and 6 chips of indices 5 down to 0. Any remainder
    /// below choumas[0] is dropped.
    /// </summary>
    public void SumBodyXiazhus(long uid, long count, int index)
    {

        int num5 = (int)(count / choumas[5]);
        int m = (int)(count % choumas[5]);

        int num4 = (int)(m / choumas[4]);
        int n = (int)(m % choumas[4]);

        int num3 = (int)(n / choumas[3]);
        int o = (int)(n % choumas[3]);

        int num2 = (int)(o / choumas[2]);
        int p = (int)(o % choumas[2]);

        int num1 = (int)(p / choumas[1]);

        int num0 = (int)((int)(p % choumas[1]) / choumas[0]);


        for (int i = 0; i < num5; i++)
        {
            SumBodyXiazhu(uid, 5, index);

        }


        for (int i = 0; i < num4; i++)
        {
            SumBodyXiazhu(uid, 4, index);

        }


        for (int i = 0; i < num3; i++)
        {
            SumBodyXiazhu(uid, 3, index);

        }



        for (int i = 0; i < num2; i++)
        {
            SumBodyXiazhu(uid, 2, index);

        }



        for (int i = 0; i < num1; i++)
        {
            SumBodyXiazhu(uid, 1, index);

        }


        for (int i = 0; i < num0; i++)
        {
            SumBodyXiazhu(uid, 0, index);

        }

    }

    /// <summary>
    /// The chip is shown both on the chosen area and in the bet display, by chip index and 0-based
    /// area.
    /// </summary>
    public void SumBodyXiazhu(long uid, int choumaindex, int index)
    {
        chchoose.Xiazhu(uid, choumaindex, index);
        xiazhus.Xiazhu(uid, choumaindex, index);
    }

    public void ReqBankerList()
    {
        JSONObject reqData = new JSONObject();
        reqData.AddField("roomType", CHGameController.UI.roomType);
        MyClient.ins.Send(MsgEnum.CH_ZB_GetBankerList, reqData);
    }

    /// <summary>
    /// A "Bankers" field given as the string "null" is replaced with an empty array, so GetRoomInfo
    /// always gets a list.
    /// </summary>
    public void ResBankerList(JSONObject data)
    {
        data.GetInt("maxHold");
        data.GetInt64("leastBeBanker");
        if (data.GetString("Bankers") == "null")
        {
            data.SetField("Bankers", new JSONObject("[]"));
        }
        GetRoomInfo(data.GetField("Bankers"));
    }

    public void GetRoomInfo(JSONObject data)
    {
    }
    public void ResRankInfo(JSONObject data)
    {
        RankInfo info = data.DeserializeObject<RankInfo>();
        rank.ResRank(info);
    }

    public void OnClickCZ()
    {
        ShopController.ShowView(true);//充值：打开商城
    }

    /// <summary>
    /// Works like LeaveRoom, but the check uses the choose panel's total of the player's own bets.
    /// </summary>
    public void OnClickReturn()
    {
        if (chchoose.nowSelfAllXiazhu > 0)
        {
            CommonController.ShowMessage("您本轮有下注，请等待出奖后再返回");
            return;
        }
        JSONObject data = new JSONObject();
        data.AddField("roomType", CHGameController.UI.roomType);
        data.AddField("gameType", 1);
        MyClient.ins.Send(MsgEnum.LeaveRoom, data);
    }

    public void ResReturn(JSONObject data)
    {
        // Code 1 means the leave was accepted: the room type is cleared, the table is fully reset,
        // and the hall is opened. Any other code is shown to the player.
        int code = data.GetInt("code");
        if (code == 1)
        {
            RoomInfo.type = 0;
            Init(true);
            WindowsManager.ToHall();
        }
        else
        {
            CommonController.ShowMessage("code" + code);
        }
    }

    public void OnClickSet()
    {
        SetController.ShowView(false);
    }

    public void OnClickBackGround()
    {
        BackController.ShowView(false);
    }
    public void OnClickHelp()
    {
        helpObj.gameObject.SetActive(true);
    }

    /// <summary>
    /// After a reconnect, the room is dropped and the login view is shown.
    /// </summary>
    public void OnContent()
    {
        RoomInfo.type = 0;
        Init(true);
        LogController.ShowView();
        CommonController.ShowMessage("网络重连接成功，请重新登陆");
    }

    /// <summary>
    /// The prize is 1-based, while the choose panel uses 0-based areas.
    /// </summary>
    public void ResKongzhi(JSONObject data)
    {
        int prize = data.GetInt("prize");
        chchoose.ShowKongZhi(prize - 1);
    }

    /// <summary>
    /// Lays out another player's bets area by area in shuffled order. Each non-zero amount is split
    /// into chips by SumBodyXiazhus, and area keys "1" to "8" map to indices 0 to 7.
    /// </summary>
    private void SumBodyXiazhuNotRobot(JSONObject xiazhuData)
    {
        long uid = xiazhuData.GetInt("uid");
        if (xiazhuData.ContainsKey("isRobot"))
        {
            int isRobot = xiazhuData.GetInt("isRobot");
        }
        long x1 = xiazhuData.GetInt64("1");
        long x2 = xiazhuData.GetInt64("2");
        long x3 = xiazhuData.GetInt64("3");
        long x4 = xiazhuData.GetInt64("4");
        long x5 = xiazhuData.GetInt64("5");
        long x6 = xiazhuData.GetInt64("6");
        long x7 = xiazhuData.GetInt64("7");
        long x8 = xiazhuData.GetInt64("8");

        var rangList = GetRangList();

        foreach (var item in rangList)
        {
            if (item == 1)
            {
                if (x1 != 0)
                {
                    SumBodyXiazhus(uid, x1, 0);
                }
            }
            else if (item == 2)
            {
                if (x2 != 0)
                {
                    SumBodyXiazhus(uid, x2, 1);
                }
            }
            else if (item == 3)
            {
                if (x3 != 0)
                {
                    SumBodyXiazhus(uid, x3, 2);
                }
            }
            else if (item == 4)
            {
                if (x4 != 0)
                {
                    SumBodyXiazhus(uid, x4, 3);
                }
            }
            else if (item == 5)
            {
                if (x5 != 0)
                {
                    SumBodyXiazhus(uid, x5, 4);
                }
            }
            else if (item == 6)
            {
                if (x6 != 0)
                {
                    SumBodyXiazhus(uid, x6, 5);
                }
            }
            else if (item == 7)
            {
                if (x7 != 0)
                {
                    SumBodyXiazhus(uid, x7, 6);
                }
            }
            else if (item == 8)
            {
                if (x8 != 0)
                {
                    SumBodyXiazhus(uid, x8, 7);
                }
            }
        }
    }

    /// <summary>
    /// 在线榜单
    /// </summary>
    public void OnClickRank()
    {
        rank.title_t.gameObject.SetActive(true);
        rank.scroll_t.gameObject.SetActive(true);
        cHChatUI.SetShow(false);
    }

    /// <summary>
    /// 聊天
    /// </summary>
    public void OnClickChat()
    {
        rank.title_t.gameObject.SetActive(false);
        rank.scroll_t.gameObject.SetActive(false);
        cHChatUI.SetShow(true);
    }

    /// <summary>
    /// 银行
    /// </summary>
    public void OnClickBank()
    {
        BankController.ShowView();
    }

    /// <summary>
    /// Top ranker's name, id and prize. Awake finds them, and CHRank.ResRank fills them.
    /// </summary>
    public Text leizhucount_t;
    public Text leizhuid_t;
    public Text leizhuname_t;
}

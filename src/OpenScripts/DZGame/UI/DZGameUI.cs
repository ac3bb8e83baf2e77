/*
 * Drives the table screen of a three-seat card game: server messages arrive as JSONObject
 * payloads, are deserialized into info objects, copied into the static RoomInfo, and then pushed
 * onto the three DZPlayer seat views and the DZMenSet menu. Seat views and buttons are looked up
 * in Awake. After that, GetRoomInfo rebuilds the whole table from a snapshot, while the Res and
 * Need handlers apply single events such as joins, dealing, bidding, the landlord reveal, plays
 * and the round result. Each seat is addressed by uid, by server seat number or by localIndex,
 * where localIndex 0 is the seat that anchors the rotation and the other two follow in seat order.
 * Per-hand state (last play record, turn-order tracker, multiplier and counters) is cleared by
 * NewPlay, which the dealing path runs before cards are handed out.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class DZGameUI : GameUIBase
{
    /// <summary>
    /// Cards of the last play on the table. ResPlayCard replaces them when the server sends a
    /// non-empty record, and NeedChupai clears them when a new lead starts; RecordType holds that
    /// play's type alongside them.
    /// </summary>
    public List<int> RecordPlay = new List<int>();
    public Text ersan;
    public DZFapaiController fapaiController;
    public DZMenSet menue;
    public GameObject pangguan;
    public Button gpsButton;
    public Button relogButton;
    public Button chatButton;
    public Button deskButton;

    [HideInInspector] public DZPlayer nowFirstPlayer;

    [HideInInspector] public DZSingleResultInfo srinfo;

    public int RecordType;
    public bool reconnect;

    public bool canPlay;
    public List<DZPlayer> players;

    /// <summary>
    /// Reset to an empty list by NewPlay and by every room snapshot.
    /// </summary>
    public List<ShangyishouInfo> historyRecory = new List<ShangyishouInfo>();


    /// <summary>
    /// localIndex of the seat whose play was applied last, used by ResPlayCard to check the 0, 1,
    /// 2, 0 turn order; -1 means no play yet in this hand, and NewPlay restores it.
    /// </summary>
    private int record = -1;

    void Awake()
    {
        // Child lookups must finish before SetBG and before any handler runs, since later methods
        // read these references and the players list.
        FindGetChild();
        SetBG();
    }

    void FindGetChild()
    {
        Bgs = transform.Find("bgs").Find("bg0").GetComponent<Image>();


        gps = transform.Find("top").Find("Image").Find("gps").GetComponent<Button>();

        huifangUI = transform.Find("HuiFangUI").GetComponent<HuiFangUI>();

        ersan = transform.Find("Players").Find("distance").Find("distance").GetComponent<Text>();

        fapaiController = transform.Find("Fapai").GetComponent<DZFapaiController>();

        menue = transform.Find("Menue").GetComponent<DZMenSet>();
        pangguan= transform.Find("Players").Find("pangguan").gameObject;
        gps.onClick.AddListener(OnClickGPS);

        relogButton = transform.Find("top").Find("Image").Find("relog").GetComponent<Button>();
        relogButton.onClick.AddListener(ReLog);
        chatButton = transform.Find("top").Find("Image").Find("chat").GetComponent<Button>();
        chatButton.onClick.AddListener(OnClickChat);
        deskButton = transform.Find("bgs").GetComponent<Button>();
        deskButton.onClick.AddListener(OnClickDesk);
        // Appends the first three children of Players in hierarchy order, so child i becomes the
        // seat with localIndex i.
        for (int i = 0; i < 3; i++)
        {
            players.Add(transform.Find("Players").GetChild(i).GetComponent<DZPlayer>());
            players[i].localIndex = i;
        }
    }
    void InitAll()
    {

        // Registers this instance as the controller's UI only if none is set, so an existing
        // registration is kept.
        if (DZGameController.UI == null)
        {
            DZGameController.UI = this;
        }

        Init();

        if (!isHuifang)
        {
            SoundManager.PlayMusic("dzsound/game_bg_welcome");
        }
        fapaiController.gameObject.SetActive(false);
    }

    public void Init()
    {
        // Fixes the table at three seats and status 0, then hides and resets every seat view with
        // game base 4.
        RoomInfo.playerCount = 3;
        SetHuiFang(false);
        menue.Init();

        RoomInfo.status = 0;
        foreach (DZPlayer player in players)
        {
            player.gameObject.SetActive(false);
            player.Init();
            player.SetGameBase(4);
        }
    }
    /// <summary>
    /// Time of the last 10-second tick checked in Update; GetRoomInfo and StartFaPai set it 11
    /// seconds back so the next frame already counts as past the interval.
    /// </summary>
    private float now;

    public void Update()
    {
        // Escape goes through the same leave flow as the leave button, including its confirmation
        // popups.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            OnClickLeaveRoom();

        }
        if (Time.time - now >= 10f && RoomInfo.type == 4)
        {
            now = Time.time;


        }
    }

    private int scale = 1;

    /// <summary>
    /// Toggles between normal and double speed; scale mirrors Time.timeScale so the next call knows
    /// which way to switch.
    /// </summary>
    public void ChangeTimeScale()
    {
        if (scale == 1)
        {
            Time.timeScale = 2;
            scale = 2;

        }
        else
        {
            Time.timeScale = 1;
            scale = 1;
        }
    }

    /// <summary>
    /// Clears per-hand state before a deal: turn tracker, menu counters, wildcard (laizi -2), every
    /// seat and the play history. The base bid text is forced to 1 only when dzplaytype is 1.
    /// </summary>
    public void NewPlay()
    {
        record = -1;
        menue.Init();
        if (RoomInfo.dzplaytype == 1)
        {
            menue.dzdifen.text = "1";
        }



        SoundManager.PlayMusic("dzsound/game_bg_normal");

        menue.beishu.text = "1";

        menue.ruan.text = "0";
        menue.ying.text = "0";
        menue.lai.text = "0";
        players[0].handsGrid.GetComponent<MY.MyGrideUpdate>().startType = MY.Direction.Center;
        RoomInfo.laizi = -2;
        menue.DZSetLai.Init();
        foreach (DZPlayer player in players)
        {
            player.Init();
        }
        players[0].NeedKaishi(false);
        historyRecory = new List<ShangyishouInfo>();
    }



    public DZPlayer FindPlayerByID(long uid)
    {
        // Returns null when no seat holds that uid; the callers below use the result without a
        // null check, so the uid is expected to be seated.
        return players.Find(go => go.info.uid == uid);

    }

    public DZPlayer FindPlayerBySeat(int seat)
    {
        // Logs an error and returns null when no seat has that seat number.
        DZPlayer p = players.Find(go => go.info.seatNo == seat);
        if (p == null)
        {
            Debug.LogError("player  为空   座位号 " + seat);
        }


        return p;

    }
    public DZPlayer FindPlayerByLocalIndex(int num)
    {
        DZPlayer p = players.Find(go => go.localIndex == num);
        if (p == null)
        {
            Debug.LogError("没找到玩家 座位  " + num);
        }
        return p;

    }

    /// <summary>
    /// Rebuilds the table from a room snapshot: resets the views, copies the room settings into
    /// RoomInfo, seats the players and then restores the UI for the current stage.
    /// </summary>
    public void GetRoomInfo(JSONObject data)
    {
        // Puts the 10-second tick timer in the past so Update treats it as elapsed on the next
        // frame.
        now = Time.time - 11f;
        RoomInfo.players.Clear();
        InitAll();
        if (RoomInfo.status == 1 || RoomInfo.status == 2)
        {
            NewPlay();
        }

        CommonController.ShowLog(false);
        CommonController.ShowMessage("", 0f);
        DZRoomInfo roomInfo = data.DeserializeObject<DZRoomInfo>();
        /// 接收游戏桌的房间号
        RoomInfo.roomNum = roomInfo.roomNum;
        RoomInfo.maxRound = roomInfo.maxRound;
        RoomInfo.nowRound = roomInfo.nowRound;
        RoomInfo.status = roomInfo.nowState;
        RoomInfo.difen = roomInfo.difen;
        RoomInfo.dzdifen = roomInfo.dzdifen;
        RoomInfo.canSpeak = roomInfo.canSpeak;
        RoomInfo.payType = roomInfo.isEachGive;
        RoomInfo.laizi = roomInfo.laizi;
        RoomInfo.continueLai = roomInfo.containLai;
        RoomInfo.dzplaytype = roomInfo.isjiabeiorjiaofen;
        RoomInfo.canming = roomInfo.canming;
        RoomInfo.ruan = roomInfo.rz;
        RoomInfo.ying = roomInfo.yz;
        RoomInfo.laizha = roomInfo.lz;
        RoomInfo.roomType = roomInfo.roomType;
        RoomInfo.baseCost = roomInfo.baseCost;
        // Restores the last play record and its type from the snapshot.
        RecordPlay = roomInfo.lastPlayCards;
        RecordType = roomInfo.lastPlayType;
        historyRecory = new List<ShangyishouInfo>();
        taskawrds.ins.SetRoomType(RoomInfo.roomType);
        UpdatePlayers();
        // ReadPlayer replaces RoomInfo.players with the snapshot's players and seats them through
        // UpdatePlayer, so SetMenue and SetRate below see the seated table.
        ReadPlayer(roomInfo.players);


        SetMenue();

        SetRate(roomInfo.rates);
        // Stage-specific restore: waiting shows the invite and exit buttons, dealing restores the
        // bidding view, and the confrontation stage passes zhuaCards to the menu.
        if (roomInfo.nowState == (int)NowStates.WaitForStart)
        {
            menue.invite.gameObject.SetActive(true);
            menue.tuichu.gameObject.SetActive(true);
        }
        else if (roomInfo.nowState == (int)NowStates.FaPai)
        {
            fapaiController.SetChonglianqiangdizhuStatus();
        }

        else if (roomInfo.nowState == (int)NowStates.InConfrontation)
        {
            menue.JustSetZhuapai(roomInfo.zhuaCards);
        }
    }

    void ReadPlayer(List<DZPlayerInfo> infos)
    {
        // Replaces RoomInfo.players with a fresh list rather than clearing it, then seats everyone
        // once after all entries are read.
        RoomInfo.players = new List<PlayerInfo>();
        foreach (DZPlayerInfo dds in infos)
        {
            PlayerInfo pi = ReadOncePlayer(dds);
            RoomInfo.players.Add(pi);
        }
        UpdatePlayer();
    }

    /// <summary>
    /// rates is indexed by server seat number, and the multiplier shown is the one at the local
    /// user's seat. Nothing changes if rates is empty or the local user is not seated. Example:
    /// local seat 2 with rates [1, 2, 4] shows 4.
    /// </summary>
    public void SetRate(List<int> rates)
    {

        if (rates.Count > 0 && FindPlayerByID(GameManager.user.uid) != null && players.Contains(FindPlayerByID(GameManager.user.uid)))
        {
            menue.beishu.text = rates[FindPlayerByID(GameManager.user.uid).info.seatNo].ToString();
        }

    }
    public void ResPlayerJoin(JSONObject data)
    {
        DZPlayerInfo dds = data.DeserializeObject<DZPlayerInfo>();
        PlayerInfo pi = ReadOncePlayer(dds);
        CommonController.ShowMessage("玩家 " + MyText.SetBlue(pi.nickname) + " 加入房间");
        RoomInfo.players.Add(pi);
        UpdatePlayer();
        // The joining player's bubble is looked up after UpdatePlayer has seated them, since the
        // lookup by uid needs the seat assigned first.
        FindPlayerByID(dds.uid).qipao.gameObject.SetActive(true);
        SoundManager.PlaySound("DZSound/common/maopao", 5f);

    }
    /// <summary>
    /// Copies a server player record into the shared PlayerInfo shape; hand and desk cards are
    /// appended to the new object's lists, and tempScore is cast to int.
    /// </summary>
    PlayerInfo ReadOncePlayer(DZPlayerInfo info)
    {
        PlayerInfo pi = new PlayerInfo
        {
            uid = info.uid,
            ingot = info.ingot,
            score = info.allScore,
            gold = info.gold,
            headUrl = info.headUrl,
            isReady = info.isReady,
            isDizhu = info.isDizhu,
            isOnline = info.isOnline,
            isHouseOwner = info.isHouseOwner,
            nickname = info.nickName,
            seatNo = info.seatNum

        };
        pi.handcards.AddRange(info.nowHandCard);
        pi.iszidong = info.iszidonging;
        pi.deskcards.AddRange(info.lastPlayCard);
        pi.tempScore = (int)info.tempScore;
        pi.mingpai = info.mingPai;
        return pi;
    }

    /// <summary>
    /// Maps server seat numbers to local seat views relative to an anchor player, so the anchor
    /// sits at localIndex 0 and the others follow in seat order.
    /// </summary>
    public void UpdatePlayer()
    {

        // If a different player was anchored and the local user is now in the room, every view is
        // emptied first, so no old player stays on a seat that the new rotation leaves unassigned.
        if (nowFirstPlayer != null && nowFirstPlayer.info.uid != GameManager.user.uid)
        {
            if (RoomInfo.players.Find(go => go.uid == GameManager.user.uid) != null)
            {
                foreach (DZPlayer dz in players)
                {
                    dz.SetPlayer(null);
                    dz.UpdatePlayer();
                }
            }
        }

        int count = players.Count;
        PlayerInfo p = RoomInfo.players.Find(go => go.uid == GameManager.user.uid);
        // When the local user is not in the room, the anchor becomes the first listed player with
        // a seat number above -1, in list order.
        if (p == null)
        {
            int seat = -1;
            foreach (PlayerInfo pi in RoomInfo.players)
            {
                if (pi.seatNo > seat)
                {
                    p = pi;
                    break;
                }
            }
        }
        // An empty room leaves the seats untouched.
        if (p == null)
        {
            return;
        }
        int mySeat = p.seatNo;
        // localIndex = (seat - mySeat) wrapped by the number of seat views. Example with 3 views
        // and mySeat 2: seat 2 -> 0, seat 0 -> 3 - (2 - 0) = 1, seat 1 -> 2.
        foreach (PlayerInfo pi in RoomInfo.players)
        {
            int ii = 0;
            if (pi.seatNo >= mySeat)
            {
                ii = pi.seatNo - mySeat;
            }
            else
            {
                ii = count - (mySeat - pi.seatNo);
            }


            FindPlayerByLocalIndex(ii).SetPlayer(pi);

            // The spectator panel is hidden once the local user has a seat.
            if (pi.uid == GameManager.user.uid)
            {
                pangguan.gameObject.SetActive(false);
            }

        }
        nowFirstPlayer = FindPlayerByID(p.uid);
        foreach (DZPlayer dz in players)
        {
            dz.UpdatePlayer();
        }

        // While waiting to start, the start prompt on localIndex 0 is shown when the local user's
        // isReady is 0 and hidden when it is above 0.
        if (RoomInfo.status == (int)NowStates.WaitForStart)
        {
            DZPlayer my = FindPlayerByID(GameManager.user.uid);
            if (my != null && my.info.isReady == 0)
            {
                players[0].NeedKaishi(true);
            }
            else if (my != null && my.info.isReady > 0)
            {
                players[0].NeedKaishi(false);
            }
        }

    }

    /// <summary>
    /// Shows a countdown on one player. Negative delays are clamped to 0, and unless closeAll is
    /// false, every clock is first set to -1.
    /// </summary>
    public void SetClock(long uid, int delay, bool closeAll = true)
    {
        if (delay < 0)
        {
            delay = 0;
        }
        if (closeAll)
        {
            foreach (DZPlayer dz in players)
            {
                dz.clock.Set(-1);
            }
        }

        FindPlayerByID(uid).clock.Set(delay);

    }

    public void ResReady(JSONObject data)
    {
        PlayerReadyInfo pri = data.DeserializeObject<PlayerReadyInfo>();
        FindPlayerByID(pri.uid).SetReady(pri.isReady, true);
        // Hides the result window when the local user becomes ready, so the next hand starts from
        // a clear screen.
        if (GameManager.user.uid == pri.uid && DZSingleResultController.UI != null)
        {
            DZSingleResultController.UI.HideWindow();
        }
    }
    /// <summary>
    /// Begins a new hand: status 1, the per-hand reset, and the card counter refilled with the full
    /// deck before any play removes cards from it.
    /// </summary>
    public void ResGetFapai(JSONObject data)
    {
        RoomInfo.status = 1;
        NewPlay();
        JiPaiqi.Instance.leftCards.Clear();
        JiPaiqi.Instance.leftCards.AddRange(JiPaiqi.Instance.allCards);
        JiPaiqi.Instance.CardsCount();
        if (DZSingleResultController.UI != null && DZSingleResultController.UI.gameObject.activeSelf)
        {
            DZSingleResultController.UI.HideWindow();
        }

        DZFapaiInfo fpi = data.DeserializeObject<DZFapaiInfo>();

        RoomInfo.nowRound = fpi.nowRound;
        Dictionary<int, List<int>> dic = fpi.playerCards;
        // playerCards is keyed by server seat number. Hands are taken in localIndex order 0, 1, 2
        // and passed in that order, so a seat missing from the dictionary makes the indexer throw.
        List<int> c1 = dic[players.Find(go => go.localIndex == 0).info.seatNo];
        List<int> c2 = dic[players.Find(go => go.localIndex == 1).info.seatNo];
        List<int> c3 = dic[players.Find(go => go.localIndex == 2).info.seatNo];
        StartFaPai(c1, c2, c3);
    }


    /// <summary>
    /// The parameters are hands for localIndex 0, 1 and 2 in that order. The method resets the
    /// landlord flag on each seat, runs NewPlay, hides the result window and the invite and exit
    /// buttons, and then hands all seats to the dealing controller.
    /// </summary>
    public void StartFaPai(List<int> cards, List<int> c1 = null, List<int> c2 = null)
    {
        if (RoomInfo.nowRound == 1)
        {
            SoundManager.Shake();
        }
        foreach (DZPlayer player in players)
        {
            player.info.zhuang = 0;
        }
        // Same tick-timer rewind as in GetRoomInfo.
        now = Time.time - 11f;

        ersan.transform.parent.gameObject.SetActive(false);
        if (DZSingleResultController.UI != null && DZSingleResultController.UI.gameObject != null)
        {
            DZSingleResultController.UI.HideWindow();
        }
        NewPlay();
        CloseAllReady();
        menue.invite.gameObject.SetActive(false);
        menue.tuichu.gameObject.SetActive(false);
        SetCommonCard(-1);
        SetMenue();
        List<DZPlayer> fapaiplayers = new List<DZPlayer>();
        foreach (DZPlayer player in players)
        {
            fapaiplayers.Add(player);
        }
        fapaiController.StartFapai(cards, c1, c2, fapaiplayers, 4);
    }

    /// <summary>
    /// Opens the bidding prompt and countdown for the player whose turn it is, using the server's
    /// remaining and total time.
    /// </summary>
    public void NeedJiaofen(JSONObject data)
    {
        DZNeedJiaofenInfo info = data.DeserializeObject<DZNeedJiaofenInfo>();


        FindPlayerByID(info.uid).SetHeadTanCore(true, info.leftTime, info.allTime);


        FindPlayerByID(info.uid).NeedJiaofen(true);

        SetClock(info.uid, info.leftTime);
    }

    public void ResJiaofen(JSONObject data)
    {
        DZJiaofenInfo info = data.DeserializeObject<DZJiaofenInfo>();
        FindPlayerByID(info.uid).ResJiaofen(info.fen);
        FindPlayerByID(info.uid).SetHeadTanCore(false, 0, 0);
        // A bid of 0 leaves the displayed base bid unchanged; any positive bid replaces it.
        if (info.fen > 0)
        {
            menue.dzdifen.text = info.fen.ToString();
        }
        FindPlayerByID(info.uid).NeedJiaofen(false);

    }

    /// <summary>
    /// Handles the landlord result. It updates the multiplier, charges baseCost to every seat, and
    /// deducts it from the local user's card count (roomType 1) or ingots (roomType 2). It then
    /// marks the landlord, sets the wildcard and adds info.cards to the landlord's hand.
    /// </summary>
    public void GetDiZhuPai(JSONObject data)
    {
        DZJiaofenResultInfo info = data.DeserializeObject<DZJiaofenResultInfo>();


        SetRate(info.rates);
        foreach (DZPlayer player in players)
        {
            player.ChangeGoldOrIngot(-RoomInfo.baseCost);
        }
        if (RoomInfo.roomType == 1)
        {
            GameManager.user.card -= RoomInfo.baseCost;
        }
        if (RoomInfo.roomType == 2)
        {
            GameManager.user.ingot -= RoomInfo.baseCost;
        }



        // Checks the hands before the extra cards are added: seats 0 and 2 must match and seat 0
        // must hold 17. A mismatch is logged and auto mode is turned off.
        if (players[0].handCards.Count != players[2].handCards.Count || players[0].handCards.Count != 17)
        {
            Debug.LogError("发牌牌数不对   1 " + players[0].handCards.Count + " 2 " + players[1].handCards.Count + " 3 " + players[2].handCards.Count);
            GameManager.ins.SetZiDong(false);
        }
        List<int> c = info.cards;
        foreach (DZPlayer p in players)
        {
            if (p.info.uid == info.uid)
            {
                p.SetDizhu(1);
            }
            else
            {
                p.SetDizhu(0);
            }
        }
        FindPlayerByID(info.uid).info.zhuang = 1;

        RoomInfo.laizi = info.laizi;
        // A negative laizi leaves the wildcard display as NewPlay reset it.
        if (RoomInfo.laizi >= 0)
        {
            menue.DZSetLai.SetLai(RoomInfo.laizi);
        }
        Debug.Log("抢地主的牌    " + FindPlayerByID(info.uid).info.mingpai);
        foreach (int card in c)
        {
            // Another player's extra cards are added as -1 unless their mingpai is non-zero or
            // this is a replay; the local user and replays get real card values.
            if (FindPlayerByID(info.uid).info.uid != GameManager.user.uid && FindPlayerByID(info.uid).info.mingpai == 0 && !isHuifang)

            {
                FindPlayerByID(info.uid).GetCard(-1);
            }
            else
            {

                FindPlayerByID(info.uid).GetCard(card);
            }

        }
        FindPlayerByID(info.uid).RePosition();
        // A separate copy of the extra cards goes to the flip display, so later changes to
        // info.cards do not reach it.
        List<int> fanpai = new List<int>();
        foreach (int s in c)
        {
            fanpai.Add(s);
        }
        fapaiController.SetFanPai(fanpai, 6);

        foreach (DZPlayer play in players)
        {
            play.RePosition();
        }
    }

    /// <summary>
    /// Starts a player's turn and sets status 2. isNew 1 clears the last play record, so the turn
    /// starts with no previous play stored.
    /// </summary>
    public void NeedChupai(JSONObject data)
    {
        DZNeedChupaiInfo info = data.DeserializeObject<DZNeedChupaiInfo>();

        FindPlayerByID(info.uid).SetHeadTanCore(true, info.leftTime, info.allTime);
        RoomInfo.status = 2;
        if (info.isNew == 1)
        {
            RecordPlay.Clear();
            RecordType = 0;
        }
        FindPlayerByID(info.uid).NeedChupai(true);
        FindPlayerByID(info.uid).action.Init();

        SetClock(info.uid, info.leftTime);
    }

    /// <summary>
    /// Seats players with a fixed modulus of 3: localIndex = (3 + seat - mySeat) % 3. Example with
    /// mySeat 2: seat 0 -&gt; (3 - 2) % 3 = 1, seat 1 -&gt; 2. If the local user is not listed,
    /// players[0] keeps the info it already held and serves as the anchor.
    /// </summary>
    public void UpdatePlayers()
    {
        foreach (DZPlayer p in players)
        {
            p.gameObject.SetActive(false);
        }

        foreach (PlayerInfo p in RoomInfo.players)
        {
            if (p.uid == GameManager.user.uid)
            {
                players[0].info = p;
                players[0].localIndex = 0;
            }
        }
        foreach (PlayerInfo p in RoomInfo.players)
        {
            if (players[0].info.uid != p.uid)
            {
                int loc = p.seatNo - players[0].info.seatNo;
                loc = (3 + loc) % 3;
                players[loc].localIndex = loc;
                players[loc].SetPlayer(p);
                players[loc].UpdatePlayer();
            }
        }
        players[0].SetPlayer(players[0].info);
        players[0].UpdatePlayer();
    }

    public void OnClickDesk()
    {
        // Tapping the table background re-lays out the local hand and calls SetChupaiLiang(false)
        // on it.
        FindPlayerByID(GameManager.user.uid).RePosition();
        FindPlayerByID(GameManager.user.uid).SetChupaiLiang(false);
    }
    /// <summary>
    /// Stores the round result for the coroutine, hides each listed player's alarm, marks players
    /// with a positive tempScore as winners and then starts the result display.
    /// </summary>
    public void DzSingleResult(JSONObject data)
    {
        DZSingleResultInfo srinfo = data.DeserializeObject<DZSingleResultInfo>();

        this.srinfo = srinfo;
        foreach (DZPlayerInfo pi in srinfo.players)
        {
            FindPlayerByID(pi.uid).alarm.gameObject.SetActive(false);
            if (pi.tempScore > 0)
            {
                FindPlayerByID(pi.uid).shengli.SetActive(true);
            }
        }


        StartCoroutine(SingleResult());
        SoundManager.PlayMusic("dzsound/game_bg_normal");
    }
    /// <summary>
    /// The result view is opened almost transparent (alpha 0.01) while it reads the scores. After
    /// the 2-second delay, which is also passed to ReadPlayerScore, it becomes fully opaque and
    /// plays its effect.
    /// </summary>
    IEnumerator SingleResult()
    {
        DZSingleResultController.ShowView(false);
        taskawrds.ins.ReqTaskInfo();
        CanvasGroup ssw = DZSingleResultController.UI.GetComponent<CanvasGroup>();
        if (ssw == null)
        {
            ssw = DZSingleResultController.UI.gameObject.AddComponent<CanvasGroup>();
        }
        ssw.alpha = 0.01f;
        float delayTime = 2f;
        DZSingleResultController.UI.ReadPlayerScore(srinfo, delayTime);
        yield return new WaitForSeconds(delayTime);
        ssw.alpha = 1;
        DZSingleResultController.UI.ShowEffert(true);

    }

    /// <summary>
    /// type 0 means the room was dissolved and the local user goes to the hall. type 1 means one
    /// player left: if it is the local user they go to the hall; otherwise that player is removed
    /// from RoomInfo, their seat is reset and emptied, and the rest are re-seated.
    /// </summary>
    public void ResLeaveRoom(JSONObject data)
    {
        int type = data.GetInt("type");
        string nickName = data.GetString("nickName");
        if (type == 0)
        {
            WindowsManager.ToHall();
            CommonController.ShowMessage("房间已被" + MyText.SetBlue(nickName) + "解散");
        }
        else if (type == 1)
        {
            if (data.GetInt("uid") == GameManager.user.uid)
            {

                WindowsManager.ToHall();

                CommonController.ShowMessage("您已离开房间");
            }
            else
            {
                PlayerInfo leavePlayer = RoomInfo.players.Find(go => go.uid == data.GetInt("uid"));
                RoomInfo.players.Remove(leavePlayer);

                DZPlayer targetPlayer = FindPlayerByID(leavePlayer.uid);
                targetPlayer.Init();
                targetPlayer.SetPlayer(null);
                targetPlayer.UpdatePlayer();

                UpdatePlayer();
                CommonController.ShowMessage(MyText.SetBlue(nickName) + "已离开房间");
            }


        }
    }

    /// <summary>
    /// Sets the leave-after-hand flag; leaves at once only if the status is already DacuEnd.
    /// </summary>
    public void IsZiDongTuichu()
    {
        isZidongTuichu = true;
        if (RoomInfo.status == (int)NowStates.DacuEnd)
        {
            ReqLeaveRoom();
        }
    }
    /// <summary>
    /// Waiting rooms are left directly, and room-card rooms (roomType 1) ask the other players to
    /// approve a dissolution. Otherwise the room is left directly at DacuEnd, or an automatic leave
    /// is booked for the end of the hand.
    /// </summary>
    public void OnClickLeaveRoom()
    {
        if (RoomInfo.status == (int)NowStates.WaitForStart)
        {
            ReqLeaveRoom();
        }
        else if (RoomInfo.roomType == 1)
        {
            CommonController.ShowPopUp("是否申请离开房间，征求其他玩家同意后自动离开房间", ReqDissolveRoom, null);
        }
        else if (RoomInfo.status == (int)NowStates.DacuEnd)
        {
            ReqLeaveRoom();
        }
        else
        {
            CommonController.ShowPopUp("是否预约离开房间，预约成功将在本局结束后自动离开房间", IsZiDongTuichu, null);
        }
    }

    IEnumerator WaitReady()
    {
        // Marks the local user ready after a 0.1-second wait.
        yield return new WaitForSeconds(0.1f);
        PlayerReady(GameManager.user.uid, 1);
    }
    public void PlayerReady(long uid, int isReady)
    {
        // Ignored while a hand is being played (status 2).
        if (RoomInfo.status == 2)
        {
            return;
        }

        // When the local user readies while the result window is open, the window is closed and
        // every seat's desk is cleared.
        if (uid == GameManager.user.uid && DZSingleResultController.UI != null && DZSingleResultController.UI.gameObject.activeSelf)
        {

            DZSingleResultController.UI.HideWindow();
            foreach (DZPlayer player in players)
            {
                Debug.Log("readyClear");
                player.ReadyClearDesk();
            }
        }
        if (RoomInfo.status == 2)
        {
            GameManager.ins.SetZiDong(false);
        }


    }

    public void CloseAllReady()
    {
        foreach (DZPlayer play in players)
        {
            play.ready.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Both share entry points end in ShareClubToFriends, which only shows a message that sharing
    /// works on mobile phones.
    /// </summary>
    public void Sharetofriend()
    {
        SharetofriendIsWeixin(true);

    }

    public void SharetofriendByXianliao()
    {
        SharetofriendIsWeixin(false);

    }

    void  SharetofriendIsWeixin(bool isWeixin)
    {
        ShareClubToFriends(isWeixin);
    }

    void ShareClubToFriends(bool isWeixin)
    {
        CommonController.ShowMessage("分享功能仅安卓苹果手机上可用");
    }

    public void OnClickChat()
    {
        ChatController.ShowView(false);
    }

    /// <summary>
    /// Fills the menu from RoomInfo: the base bid, base score and round text. Room-card rooms show
    /// the room number and nowRound/maxRound, gold and ingot rooms show only nowRound. Invite and
    /// exit are hidden here, and GetRoomInfo re-enables them while waiting.
    /// </summary>
    public void SetMenue()
    {

        menue.dzdifen.text = RoomInfo.dzdifen.ToString();

        menue.invite.gameObject.SetActive(false);
        menue.tuichu.gameObject.SetActive(false);

        menue.fangjian.gameObject.SetActive(RoomInfo.roomType == (int)RoomType.Card);
        menue.difentext.text = "底分:" + RoomInfo.difen;
        switch (RoomInfo.roomType)
        {
            case (int)RoomType.Gold:
                menue.jushu.text = RoomInfo.nowRound + "局";
                menue.moshi.text = "金币场";
                break;
            case (int)RoomType.Card:
                menue.roomId.text = "房号:" + RoomInfo.roomNum;
                menue.jushu.text = RoomInfo.nowRound + "/" + RoomInfo.maxRound + "局";
                menue.moshi.text = "房卡场";
                break;
            case (int)RoomType.Ingot:
                menue.jushu.text = RoomInfo.nowRound + "局";
                menue.moshi.text = "元宝场";
                break;
            case (int)RoomType.DZ:
                break;
        }
    }


    public void Diaoxian(int id, int type)
    {
        FindPlayerByID(id).SetOnLine(type);
    }

    public void SetCommonCard(int card)
    {
    }

    /// <summary>
    /// Applies one play after checking turn order by localIndex: 0 must be followed by 1, 1 by 2,
    /// and 2 by 0. Example: record 1 with index 0 fails. On failure, auto play stops, a long-lived
    /// message is shown, coroutines stop and the play is not applied.
    /// </summary>
    public void ResPlayCard(JSONObject data)
    {
        DZPlayCardSInfo pcsi = data.DeserializeObject<DZPlayCardSInfo>();

        int index = FindPlayerByID(pcsi.uid).localIndex;
        // The first play of a hand only sets the tracker.
        if (record == -1)
        {
            record = index;
        }
        else
        {
            if (record == 0 || record == 1)
            {
                if (index != record + 1)
                {
                    Debug.LogError("record " + record + "  Now " + index);
                    GameManager.ins.zidong = false;
                    CommonController.ShowMessage("跳过了某个玩家出牌", 9999f);
                    GameManager.ins.isTestClose = false;
                    StopAllCoroutines();
                    return;
                }
            }
            else
            {
                if (record == 2 && index != 0)
                {
                    Debug.LogError("record " + record + "  Now " + index);
                    GameManager.ins.zidong = false;
                    CommonController.ShowMessage("跳过了某个玩家出牌", 9999f);
                    StopAllCoroutines();
                    GameManager.ins.isTestClose = false;
                    return;
                }
            }
        }
        record = index;
        FindPlayerByID(pcsi.uid).SetHeadTanCore(false, 0, 0);
        SetRate(pcsi.rates);


        // Removes the played cards from the counter's remaining-card list before recounting.
        foreach (int card in pcsi.cards)
        {
            JiPaiqi.Instance.leftCards.Remove(card);
        }
        JiPaiqi.Instance.CardsCount();

        menue.ruan.text = pcsi.rz.ToString();
        menue.ying.text = pcsi.yz.ToString();
        menue.lai.text = pcsi.lz.ToString();

        List<int> cards = new List<int>();
        foreach (int card in pcsi.cards)
        {
            cards.Add(card);
        }

        List<int> recordCards = new List<int>();
        foreach (int card in pcsi.rcards)
        {
            recordCards.Add(card);
        }

        // An empty rcards keeps the previous last-play record and type; otherwise both are
        // replaced before the seat shows the play.
        if (recordCards.Count != 0)
        {
            RecordType = pcsi.type;
            RecordPlay.Clear();
            RecordPlay.AddRange(recordCards);

        }

        FindPlayerByID(pcsi.uid).ResPlayCard(cards, recordCards, RecordType, false);

    }


    public void TrusteeShip(JSONObject data)
    {
        // The server sends uid and the auto-play flag as ints.
        FindPlayerByID(data.GetInt("uid")).SetTuoguan(data.GetInt("iszidong"));
    }

    public void ResDissOnline(JSONObject data)
    {
        DissOnlineInfo info = data.DeserializeObject<DissOnlineInfo>();
        FindPlayerByID(info.uid).SetDissOnline(info.isOnline);
    }

    /// <summary>
    /// Only acts in replay mode: exits replay, restores normal speed after any ChangeTimeScale
    /// toggle, and returns to the hall.
    /// </summary>
    public void OnClickJieshan()
    {
        if (isHuifang)
        {
            SetHuiFang(false);
            Time.timeScale = 1;
            WindowsManager.ToHall();
        }
    }

    public void Speak(JSONObject data)
    {
        SpeakInfo info = data.DeserializeObject<SpeakInfo>();
        // Passes the chat content and target uid to the speaking player's seat.
        FindPlayerByID(info.uid).Speak(info.content, info.tUID);
    }

}

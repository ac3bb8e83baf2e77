/*
 * Drives the PDK card table. Each public Res or Get handler takes a server JSON message, copies it
 * into the static RoomInfo and updates the seat views held in players, while the button handlers
 * send ready, leave or chat actions. Awake must find the child objects before NewPlay resets the
 * seats, because players is filled there. UpdatePlayer rotates the seats so the user sits at local
 * index 0. RoomInfo.status is set to 1 when cards are dealt and to 2 when the round result
 * arrives, and the leave logic branches on that value.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using System;
using UnityEngine.UI;
using MY;

public class PDKGameUI : GameUIBase {

    public PDKFaPai fapai;
    public Text fanghaotxet;
    public Text jushutext;
    public Text moshitext;
    public Text difentext;
    public Text timetext;
    public GameObject pangguan;
    public Button ready;
    public Button noready;
    public Button chat;
    public Button cleardesk;
    // 判断首位玩家
    public PDKPlayer nowFirstPlayer;
    public List<PDKPlayer> players = new List<PDKPlayer>();
    // 单局结算信息
    public PDKSingleResultInfo srinfo;
    /// <summary>
    /// Holds the cards of the last play on the table. GetRoomInfo restores it, and both NewPlay and
    /// a new lead in NeedChupai clear it.
    /// </summary>
    public List<int> RecordPlay = new List<int>();
    public bool isFristShowCard = true;
    // 牌型
    public int RecordType;
    public long nowActivityPlayer;// 当前操作玩家

    //是否是自动提醒出牌
    public bool isZidongTishi;
    //是否是自动出牌
    public bool isZidongChupai;

    void Awake() {
        FindGetChild();
        NewPlay();
        SetBG();
      SoundManager.PlayMusic("dzsound/GameBackground");
        // The card counter starts empty here. GetFapaiCards refills it with the full deck each
        // time a hand is dealt.
        if (JiPaiqi.Instance!=null)
        {
            JiPaiqi.Instance.leftCards.Clear();
            JiPaiqi.Instance.CardsCount();
        }

        if (GameManager.ins.isTestClose) {
            StartCoroutine(WaitLog());
        }
    }


    void Update()
    {
        // Runs every frame, so the table clock shows local time to the second.
        DateTime time = DateTime.Now.ToLocalTime();

        timetext.text = time.ToString("HH:mm:ss");
    }

    // 查找赋值子物体
    private void FindGetChild() {
        Bgs = transform.Find("bg").Find("bgs").GetComponent<Image>();

        fapai = transform.Find("fapai").GetComponent<PDKFaPai>();

        var MenueTrans = transform.Find("fangjian");
        fanghaotxet = MenueTrans.Find("fanghao").GetComponent<Text>();
        jushutext = MenueTrans.Find("jushu").GetComponent<Text>();
        moshitext = MenueTrans.Find("moshi").GetComponent<Text>();
        difentext = MenueTrans.Find("difen").GetComponent<Text>();
        timetext = MenueTrans.Find("time").GetComponent<Text>();

        var PlayerTrans = transform.Find("Players");
        pangguan = PlayerTrans.Find("pangguan").gameObject;

        var ButtonTrans = transform.Find("button");
        ready = ButtonTrans.Find("ready").GetComponent<Button>();
        CommonController.AddOnClickListener<int>(ready, OnClickReady, 1);
        noready = ButtonTrans.Find("noready").GetComponent<Button>();
        CommonController.AddOnClickListener<int>(noready, OnClickReady, 0);
        chat = ButtonTrans.Find("chat").GetComponent<Button>();
        chat.onClick.AddListener(OnClickChat);

        cleardesk = transform.Find("bg").Find("ClearDesk").GetComponent<Button>();
        cleardesk.onClick.AddListener(OnClickDesk);

        // 初始化玩家 
        for (int o = 0; o < PlayerTrans.childCount - 1; o++) {
            // The loop stops at childCount - 1, so the last child under Players is not added as a
            // seat. localIndex is each seat's position in this order, and after UpdatePlayer index
            // 0 is the anchor player's own seat.
            players.Add(PlayerTrans.GetChild(o).GetComponent<PDKPlayer>());
            players[o].localIndex = o;
        }
    }

    // Use this for initialization
    void Start() {

    }

    private void NewPlay() {
        // Clears the table record and resets each seat's state and hand positions. It runs in
        // Awake and again on every deal.
        RecordPlay.Clear();
        RecordType = 0;
        foreach (var o in players) {
            o.init();
            o.InitHandsPos();
        }
    }

    // 获取房间信息
    public void GetRoomInfo(JSONObject data) {
        // 读取玩家信息
        PDKRoomInfo result = data.DeserializeObject<PDKRoomInfo>();
        // RoomInfo is static state shared with the rest of the table code, so it is filled here
        // before ReadPlayer and UpdateMenue read it.
        RoomInfo.roomNum = result.roomNum;
        RoomInfo.maxRound = result.maxRound;
        RoomInfo.nowRound = result.nowRound;
        RoomInfo.status = result.nowState;
        RoomInfo.difen = result.difen;
        RoomInfo.roomType = result.roomType;
        RoomInfo.baseCost = result.baseCost;

        // 读取桌牌
        RecordPlay = result.lastPlayCards;
        RecordType = result.lastPlayType;
        // 读取玩家信息
        ReadPlayer(result.players);

        var mine = RoomInfo.players.Find(go => go.uid == GameManager.user.uid);

        UpdateMenue();
        // 设置底分
        taskawrds.ins.SetRoomType(RoomInfo.roomType);
    }
    //读取玩家
    private void ReadPlayer(List<PDKPlayerInfo> infos) {
        // The player list is rebuilt from scratch, so players missing from the message drop out
        // before the seats are reassigned.
        RoomInfo.players = new List<PlayerInfo>();
        foreach (var i in infos) {
            PlayerInfo p = ReadOncePlayer(i);
            RoomInfo.players.Add(p);
        }
        UpdatePlayer();
    }
    private PlayerInfo ReadOncePlayer(PDKPlayerInfo info) {
        PlayerInfo p = new PlayerInfo {
            uid = info.uid,
            ingot = info.ingot,
            score = info.allScore,
            gold = info.gold,
            headUrl = info.headUrl,
            isReady = info.isReady,
            isOnline = info.isOnline,
            isHouseOwner = info.isHouseOwner,
            nickname = info.nickName,
            seatNo = info.seatNum,

        };
        // Hand cards and desk cards are appended to the lists the new PlayerInfo already holds,
        // and the temporary score is narrowed to int.
        p.handcards.AddRange(info.nowHandCard);
        p.iszidong = info.iszidonging;
        p.deskcards.AddRange(info.lastPlayCard);

        p.tempScore = (int)info.tempScore;
        return p;
    }

    // 收到其他玩家加入
    public void ResPlayerJoin(JSONObject data) {
        PDKPlayerInfo result = data.DeserializeObject<PDKPlayerInfo>();
        PlayerInfo p = ReadOncePlayer(result);
        CommonController.ShowMessage("玩家 " + MyText.SetBlue(p.nickname) + " 加入房间", 2);
        // The newcomer is appended, and UpdatePlayer runs again to place them in the seat that
        // matches their seat number.
        RoomInfo.players.Add(p);
        UpdatePlayer();
    }


    // 返回准备请求
    public void ResReady(JSONObject data) {
        PlayerReadyInfo info = data.DeserializeObject<PlayerReadyInfo>();
        FindPlayerByID(info.uid).SetReady(info.isReady);

        if (info.uid == GameManager.user.uid) {
            // Only the user's own status toggles these buttons. Not ready (0) shows the ready
            // button and ready (1) shows the cancel button, and readying also closes a result
            // window left open.
            ready.gameObject.SetActive(info.isReady == 0);
            noready.gameObject.SetActive(info.isReady == 1);
            if (PDKSingleResultController.UI != null) {
                PDKSingleResultController.UI.HideWindow();
            }
        }

    }


    // 房间基本信息
    public void UpdatePlayer() {
        // 如果玩家数量变了，就重新定位
        if (nowFirstPlayer != null && nowFirstPlayer.info.uid != GameManager.user.uid) {
            // 玩家中还有自己，可以重新定位
            if (RoomInfo.players.Find(go => go.uid == GameManager.user.uid) != null) {
                // 先全部情况
                // 隐藏其他玩家
                foreach (var p in players) {
                    // When the anchor seat held someone else but the user is now in the room,
                    // every seat is emptied first so the rotation below can start again from the
                    // user.
                    p.SetPlayer(null);
                    p.UpdatePlayer();
                }
            }
        }

        // 获取玩家最大数量
        var PlayerMax = players.Count;
        // 获取自己本家信息
        var mineInfo = RoomInfo.players.Find(go => go.uid == GameManager.user.uid);
        // If the user is not among the players, the first listed player whose seat number is above
        // -1 becomes the anchor. If there is no such player, the method returns without touching
        // any seat.
        if (mineInfo == null) {
            var seatnum = -1;
            foreach (var p in RoomInfo.players) {
                if (p.seatNo > seatnum) {
                    mineInfo = p;
                    break;
                }
            }
        }
        if (mineInfo == null) { return; }
        var mineSeat = mineInfo.seatNo;

        // 设置玩家信息
        foreach (var info in RoomInfo.players) {
            // 获取相关座位
            var localID = 0;
            // A seat at or after the anchor's seat maps to the difference, and an earlier seat
            // wraps around. With 3 seats and anchor seat 2, seat 2 gives 0, seat 0 gives 3 - 2 = 1
            // and seat 1 gives 3 - 1 = 2.
            if (info.seatNo >= mineSeat) {
                localID = info.seatNo - mineSeat;
            }
            else {
                localID = PlayerMax - (mineSeat - info.seatNo);
            }
            // 获得相对应的玩家
            FindPlayerByLocalIndex(localID).SetPlayer(info);

            if (info.uid == GameManager.user.uid) {
                // The pangguan object is hidden once the user is found among the seated players.
                pangguan.gameObject.SetActive(false);
            }
        }

        // 确认桌子第一家信息
        nowFirstPlayer = FindPlayerByID(mineInfo.uid);
        foreach (var p in players) {
            p.UpdatePlayer();
        }

        if (RoomInfo.status == 0)
        {
            var mine = RoomInfo.players.Find(go => go.uid == GameManager.user.uid);
        }
    }

    // 更新菜单
    private void UpdateMenue() {
        
        // Room number and round count appear only in friend rooms (type 1). The mode label covers
        // types 0, 1 and 2 and stays unchanged for any other type.
        fanghaotxet.gameObject.SetActive(RoomInfo.roomType == 1);
        fanghaotxet.text = "房号：" + RoomInfo.roomNum;
        jushutext.gameObject.SetActive(RoomInfo.roomType == 1);
        jushutext.text = "局数：" + RoomInfo.nowRound + "/" + RoomInfo.maxRound;
        difentext.text = "底分：" + RoomInfo.difen;

        if (RoomInfo.roomType == 0) { moshitext.text = "金币场"; }
        if (RoomInfo.roomType == 1) { moshitext.text = "好友场"; }
        if (RoomInfo.roomType == 2) { moshitext.text = "红包场"; }
    }

    // 点击事件
    // 整理桌子
    public void OnClickDesk() {
        FindPlayerByID(GameManager.user.uid).RePosition();
        FindPlayerByID(GameManager.user.uid).SetChupaiLiang(false);
    }

    // 点击聊天
    public void OnClickChat() {
        ChatController.ShowView();
    }

    // 点击准备
    public void OnClickReady(int ready) {
        PlayerReadyInfo info = new PlayerReadyInfo();
        info.uid = GameManager.user.uid;
        info.isReady = ready;
        info.roomNum = RoomInfo.roomNum;
        MyClient.ins.Send(MsgEnum.PDKReady, info);
    }

    // 点击离开
    public void OnClickLeaveRoom() {
        // A waiting room (status 0) is left at once, and a friend room in play asks the other
        // players to dissolve it. Other rooms are left at once while the round result is showing
        // (status 2); otherwise the leave is booked for the end of the current round.
        if (RoomInfo.status == 0) {
            ReqLeaveRoom();
        }
        else {
            if (RoomInfo.roomType == 1) {
                CommonController.ShowPopUp("是否申请离开房间，征求其他玩家同意后自动离开房间", ReqDissolveRoom);
            }
            else {
                if (RoomInfo.status == 2)
                {
                    ReqLeaveRoom();
                }
                else
                { 
                    CommonController.ShowPopUp("是否预约离开房间，预约成功将在本局结束后自动离开房间", IsZiDongTuichu);
                }
            }
        }
    }

    public void IsZiDongTuichu()
    {
        // The flag records the booked leave. If the result is already showing, leaving goes ahead
        // through the status 2 branch of OnClickLeaveRoom.
        isZidongTuichu = true;
        if (RoomInfo.status == 2)
        {
            OnClickLeaveRoom();
        }
    }

    //-------------------------基本方法-----------------------------
    // 通过ID查找玩家
    public PDKPlayer FindPlayerByID(long uid) {
        // Returns null when no seat holds this uid.
        return players.Find(go => go.info.uid == uid);
    }

    public PDKPlayer FindPlayerBySeat(int seat) {
        var player= players.Find(go => go.info.seatNo == seat);
        if (player == null) { Debug.LogError("player  为空   座位号 " + seat); }
        return player;
    }

    public PDKPlayer FindPlayerByLocalIndex(int num) {

        PDKPlayer player = players.Find(go => go.localIndex == num);
        // Logs an error and returns null when no seat has this local index.
        if (player == null) {
            Debug.LogError("没找到玩家 座位  "+ num);
        }
        return player; ;
    }

    // 收到发牌消息
    public void GetFapaiCards(JSONObject data) {
        // Status 1 marks the hand as in play, and NewPlay clears the last round's table before the
        // new deal.
        RoomInfo.status = 1;
        NewPlay();

        ready.gameObject.SetActive(false);
        noready.gameObject.SetActive(false);

      // Refills the card counter with the full deck. PlayerPlayCard then removes each card as it
      // is played.
      JiPaiqi.Instance.leftCards.Clear();
      JiPaiqi.Instance.leftCards.AddRange(JiPaiqi.Instance.allCards);
      JiPaiqi.Instance.CardsCount();

        // 扣底分
        foreach (var p in players) {
            // The base cost is taken from every seat's displayed gold or ingot. The user's own
            // room-card count also drops in friend rooms (type 1), and the ingot count drops in
            // type 2 rooms.
            p.ChangeGoldOrIngot(-RoomInfo.baseCost);
        }
        if (RoomInfo.roomType == 1) {
            GameManager.user.card -= RoomInfo.baseCost;
        }
        if (RoomInfo.roomType == 2) {
            GameManager.user.ingot -= RoomInfo.baseCost;
        }


        //隐藏结算界面
        if (PDKSingleResultController.UI != null && PDKSingleResultController.UI.gameObject.activeSelf) {
            // Hides a result window that is still visible from the last round.
            PDKSingleResultController.UI.HideWindow();
        }

        var fapaiInfo = data.DeserializeObject<PDKFapaiInfo>();
        jushutext.text = "局数：" + fapaiInfo.nowRound + "/" + RoomInfo.maxRound;
        var cards = fapaiInfo.playerCards;
        // playerCards is indexed by seat number, so local seats 0, 1 and 2 each take the hand for
        // their own seat before the deal animation starts.
        var c1 = cards[players.Find(go => go.localIndex == 0).info.seatNo];
        var c2 = cards[players.Find(go => go.localIndex == 1).info.seatNo];
        var c3 = cards[players.Find(go => go.localIndex == 2).info.seatNo];
        fapai.StartFapai(c1,c2,c3,players);
    }

    // 需要出牌
    public void NeedChupai(JSONObject data) {
        PDKNeedChupaiInfo info = data.DeserializeObject<PDKNeedChupaiInfo>();
        nowActivityPlayer = info.uid;
        // A new lead (isNew 1) clears the recorded last play and its type.
        if (info.isNew == 1) {
            RecordPlay.Clear();
            RecordType = 0;
        }

        // 显示出需要出牌的玩家
        FindPlayerByID(info.uid).NeedChupai(info);
    }
    //有玩家出牌
    public void PlayerPlayCard(JSONObject data) {

        PDKPlayCardSInfo info = data.DeserializeObject<PDKPlayCardSInfo>();

      foreach (var item in info.cards)
      {
        // Played cards are removed from the card counter before it recounts.
        JiPaiqi.Instance.leftCards.Remove(item);
      }
      JiPaiqi.Instance.CardsCount();

        // 获取玩家显示上次分数
        if (info.uidChangeScore!=null) {
            foreach (var item in info.uidChangeScore) {
                FindPlayerByID(item.Key).ChangeScore(item.Value);
                FindPlayerByID(item.Key).ChangeGoldOrIngot(item.Value);

            }
        }



		FindPlayerByID(info.uid).ResChupai(info);
	}

    // 服务器通知，显示剩余手牌 = 单局结算
    public void ShowLeftHandCard(JSONObject data) {
        // Status 2 marks the result phase, which lets leave requests go through directly. The
        // result window coroutine starts before the hands are revealed.
        RoomInfo.status = 2;
        var info = data.DeserializeObject<PDKSingleResultInfo>();
        srinfo = info;
        StartCoroutine(ShowSingleResult());
        foreach (var p in info.players) {
            FindPlayerByID(p.uid).ShowLeftHandCard(p.nowHandCard);
            //金币信息
            FindPlayerByID(p.uid).UpdateGoldOrScore(p.gold,p.card,p.ingot);

            //显示胜利和关牌
            if (p.nowHandCard.Count == 0) {
                // An empty hand marks the winner. Every other player gets the guan marker and a
                // count of the cards left in hand.
                FindPlayerByID(p.uid).shengli.SetActive(true);
            }
            else {
                FindPlayerByID(p.uid).guan.gameObject.SetActive(true);
                FindPlayerByID(p.uid).num.Set("", p.nowHandCard.Count,false, "NumBers/kongNum");
            }
        }
    }

    //单局结算
    IEnumerator ShowSingleResult() {
        PDKSingleResultController.ShowView();
        taskawrds.ins.ReqTaskInfo();

        // The window is kept almost invisible at alpha 0.01 for two seconds, the same delay
        // ReadPlayerScore is given, and is then shown fully with its effect. A CanvasGroup is
        // added if the window has none.
        CanvasGroup senceInfoUI = PDKSingleResultController.UI.GetComponent<CanvasGroup>();
        if (senceInfoUI == null)
            senceInfoUI = PDKSingleResultController.UI.gameObject.AddComponent<CanvasGroup>();
        senceInfoUI.alpha = 0.01f;

        float delayTime = 2f;
        PDKSingleResultController.UI.ReadPlayerScore(srinfo, delayTime);
        yield return new WaitForSeconds(delayTime);
        PDKSingleResultController.UI.GetComponent<CanvasGroup>().alpha = 1;
        PDKSingleResultController.UI.ShowEffert();
    }

    // 玩家退出
    public void ResDissOnline(JSONObject data) {
        DissOnlineInfo info = data.DeserializeObject<DissOnlineInfo>();
        // Only the online flag in that seat's info changes, so the seat stays occupied.
        FindPlayerByID(info.uid).info.isOnline = info.isOnline;
        CommonController.ShowMessage("玩家 " + MyText.SetBlue(info.nickName) + (info.isOnline == 1 ? " 已上线" : " 已离线"), 2f);
    }

    //解散或退出房间
    public void ResLeaveRoom(JSONObject data) {

        int type = data.GetInt("type");
        string nickName = data.GetString("nickName");
        

        // Type 0 means the room was dissolved and sends the user back to the hall. Type 1 means a
        // single player left.
        if (type == 0) {
            WindowsManager.ToHall();
            CommonController.ShowMessage("房间已被" + MyText.SetBlue(nickName) + "解散", 2f);
        }
        if (type == 1) {
            if (data.GetInt("uid") == GameManager.user.uid) {
                WindowsManager.ToHall();
                CommonController.ShowMessage("您已离开房间", 2f);
            }
            else {
                
                // When another player leaves, they are removed from RoomInfo, their seat view is
                // emptied, and UpdatePlayer runs again so the remaining seats are mapped afresh.
                var p = RoomInfo.players.Find(go => go.uid == data.GetInt("uid"));
                RoomInfo.players.Remove(p);
                var pgo = FindPlayerByID(p.uid);

                pgo.SetPlayer(null);
                pgo.UpdatePlayer();
                UpdatePlayer();
                CommonController.ShowMessage(MyText.SetBlue(nickName) + "已离开房间", 2f);
            }
        }
    }

    //托管
    public void TrusteeShip(JSONObject data)
    {
        // The iszidong value is passed straight to that player's seat as its auto-play state.
        FindPlayerByID(data.GetInt("uid")).SetTuoguan(data.GetInt("iszidong"));
    }

    //开始后聊天
    public void Speak(JSONObject data) {

        SpeakInfo info = data.DeserializeObject<SpeakInfo>();
        FindPlayerByID(info.uid).Speak(info.content,info.tUID);
    }
}

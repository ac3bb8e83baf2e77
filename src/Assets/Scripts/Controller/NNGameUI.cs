/*
 * Runs the in-room screen for this card game. It builds one seat object per position marker at
 * startup, then copies server JSON messages into the static RoomInfo and into the per-seat
 * NNPlayer components, and sends the local user's actions back through MyClient. Awake registers
 * the instance as NNGameController.UI and calls Init, which creates and collects the seats.
 * GetRoomInfo loads a full snapshot, and the Res* handlers move RoomInfo.status forward: 1 on
 * dealing, 2 on jiaofen, 3 on the last cards, 4 on the single result and 5 on the new-game delay.
 * Each Req* method first checks that the local uid is in RoomInfo.players, so spectators get a
 * message instead of a send.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class NNGameUI : GameUIBase {
    public QiangzhuangAction qiangzhuangAction;
    public Transform playersPos;
    public NNPlayer playerItem;
    public NNDelayInfo delayInfo;
    public NNFapaiAction nnfapai;
    public NNShowNN showNN;
    //以下为一堆提示文字
    public GameObject pangguan;
    public GameObject canStart;
    public GameObject needQiangzhuang;
    public GameObject needJiaofen;
    public GameObject jiaofenzhong;
    public GameObject invite;
    public GameObject qiangzhuangzhong;
    public GameObject dengdaijiaru;
    public GameObject dengdaikais;
    public GameObject needliangpai;
    public GameObject liangpaizhong;
    public GameObject waitNext;//等待下一局开始
    ///////////////不重要的方法///头像按钮、金币流动
    public NNMoveGold moveGold;
    public Text fanghao;
    public Text jushu;
    public Text wanfa;
    public Text moshi;
    public Text dengdaikaisText;



    public Text timetext;
    /// <summary>
    /// Parent of the instantiated seats. The child index becomes NNPlayer.localIndex, and
    /// UpdatePlayer rotates server seats so the local user lands on index 0.
    /// </summary>
    public Transform playerGrid;//自己正位置是0
    [HideInInspector]
    public NNPlayer nowFirstPlayer;
    [HideInInspector]
    public int roomType = 1;
    public List<NNPlayer> players = new List<NNPlayer>();
    /// <summary>
    /// Linear search over seats by info.uid. When no seat matches, it logs an error and returns
    /// null, and only ResDissOnline tests for that.
    /// </summary>
    public NNPlayer GetPlayerByUID(long uid) {
        NNPlayer np = players.Find((go) => { return go.info.uid == uid; });
        if (np == null) {
            Debug.LogError("没找到玩家  uid  " + uid);
        }
        return np;
    }

    /// <summary>
    /// Matches the on-screen index (localIndex), not the server seat number, so server seats must
    /// first be rotated as in UpdatePlayer.
    /// </summary>
    public NNPlayer GetPlayerBySeatNum(int num) {
        NNPlayer np = players.Find((go) => { return go.localIndex == num; });
        if (np == null) {
            Debug.LogError("没找到玩家 座位  " + num);
        }
        return np;
    }

    /// <summary>
    /// Resets every prompt by passing the "hide" values each setter expects: -2 to NeedJiaofen and
    /// NeedQiangzhuang, -1 to NeedLiangPai, and null to the start prompt. An empty text with -1
    /// clears the countdown.
    /// </summary>
    void HideAll() {
        delayInfo.SetDelay("", -1);
        pangguan.SetActive(false);
        canStart.SetActive(false);
        dengdaijiaru.SetActive(false);
        waitNext.gameObject.SetActive(false);
        NeedJiaofen(-2);
        SetDengdaiJiaru(false);
        SetDengDaiSomeOneStart(null);
        NeedLiangPai(-1);
        NeedQiangzhuang(-2);
    }

    /// <summary>
    /// Rebuilds the seat list in child order, so localIndex equals position. Each seat starts
    /// hidden until UpdatePlayer gives it a PlayerInfo.
    /// </summary>
    void SetPlayer() {//创建
        players = new List<NNPlayer>();
        for (int i = 0; i < playerGrid.childCount; i++) {
            NNPlayer np = playerGrid.GetChild(i).GetComponent<NNPlayer>();
            np.localIndex = i;
            np.Init();
            np.gameObject.SetActive(false);
            players.Add(np);
        }
    }


    /// <summary>
    /// Init has to run here because every server handler looks seats up in the list it builds.
    /// </summary>
    private void Awake() {
        SoundManager.PlayMusic("sound_nn/BackgroundPlaying");
        NNGameController.UI = this;
        SetBG();
        Init();
    }

    /// <summary>
    /// Refreshes the clock text every frame, in 24-hour format.
    /// </summary>
    void Update() {
        DateTime d1 = DateTime.Now.ToLocalTime();
        timetext.text = d1.ToString("HH:mm:ss");
    }
    /// <summary>
    /// Creates one clone of the seat prefab per child of playersPos, so the number of seats equals
    /// the number of markers. Each clone keeps unit scale and takes its marker's world position.
    /// </summary>
    void CreatePlayers() {
        for (int i = 0; i < playersPos.childCount; i++) {
            Component c = Instantiate(playerItem);
            c.transform.SetParent(playerGrid);
            c.transform.localScale = Vector3.one;
            c.transform.position = playersPos.GetChild(i).position;//位置、缩放确定 
        }
    }

    /// <summary>
    /// Creation must come before SetPlayer, which reads playerGrid's children, and showNN.Init
    /// receives this UI after the seats exist.
    /// </summary>
    void Init() {
        HideAll();
        CreatePlayers();
        SetPlayer();
        showNN.Init(this);
    }

    /// <summary>
    /// Values of nnplayMethod other than 1 or 2 leave the previous text in place. The invite object
    /// shows only while status is 0.
    /// </summary>
    void UpdateMenue() {
        jushu.text = "局数：" + RoomInfo.nowRound;

        if (RoomInfo.nnplayMethod == 1) {
            wanfa.text = "玩法：普通玩法";
        }
        if (RoomInfo.nnplayMethod == 2) {
            wanfa.text = "玩法：花样玩法";
        }

        invite.gameObject.SetActive(RoomInfo.status == 0);
    }


    /// <summary>
    /// Waits a random 0.5 to 5 seconds before ReLog closes the client connection.
    /// </summary>
    IEnumerator WaitRelog() {
        float time = UnityEngine.Random.Range(0.5f, 5f);
        yield return new WaitForSeconds(time);
        ReLog();
    }


    /// <summary>
    /// Applies a full room snapshot. It fills RoomInfo, lays out the seats, and then shows prompts
    /// that match the current status.
    /// </summary>
    public void GetRoomInfo(JSONObject data) {

        RoomInfo.roomNum = data.GetInt("roomNum");
        RoomInfo.maxRound = data.GetInt("maxRound");
        RoomInfo.nowRound = data.GetInt("nowRound");
        RoomInfo.bankerMethod = data.GetInt("bankerMethod");
        RoomInfo.nnplayMethod = data.GetInt("playMethod");
        RoomInfo.status = data.GetInt("state");//state为0表示等待开局,为1则代表正在游戏中
        roomType = data.GetInt("roomType");
        print("房间状态 " + RoomInfo.status + " roomtype    " + roomType);
        pangguan.gameObject.SetActive(RoomInfo.status == 0);

        UpdateMenue();//菜单显示更新
        ReadPlayer(data.GetField("players"));//读取所有玩家数据，显示在UI上
        // A missing local uid means the user is watching, so only the waiting label for the
        // current phase is shown: 0 to NeedQiangzhuang or NeedJiaofen, and 1 to NeedLiangPai.
        PlayerInfo pi = RoomInfo.players.Find((go) => { return go.uid == GameManager.user.uid; });
        if (pi == null) {//自己是观战状态做必要的显示
            if (RoomInfo.status == 1) {
                NeedQiangzhuang(0);//显示观战正在抢庄
            } else if (RoomInfo.status == 2) {
                NeedJiaofen(0);//显示观战中
            } else if (RoomInfo.status == 3) {
                NeedLiangPai(1);
            }
        }
        // Status 4 shows the waiting-for-next-round prompt. If the local seat is already marked
        // ready, every seat is reset and its ready flag shown again.
        if (RoomInfo.status == 4) {//显示下一次游戏的ui
            waitNext.gameObject.SetActive(true);
            if (nowFirstPlayer != null) {
                if (nowFirstPlayer.info.isReady == 1) {
                    foreach (NNPlayer go in players) {
                        go.Init();
                        go.SetReady(go.info.isReady);
                    }
                }
            }

        } else if (RoomInfo.status == 5) {
            NewClear();
        }
    }

    /// <summary>
    /// Replaces RoomInfo.players completely rather than merging, then redraws all seats from the
    /// new list.
    /// </summary>
    void ReadPlayer(JSONObject players) {
        List<JSONObject> playerData = players.ToArrayJson();
        RoomInfo.players = new List<PlayerInfo>();
        foreach (JSONObject jp in playerData) {
            PlayerInfo info = ReadOncePlayer(jp);
            RoomInfo.players.Add(info);
        }
        print("UpdatePlayer");
        UpdatePlayer();//更新界面上所有玩家的信息
    }

    /// <summary>
    /// Maps one JSON player object to a PlayerInfo. Field names in the JSON differ from the
    /// property names (isBanker to banker, nickName to nickname, seatNum to seatNo), and hand cards
    /// are appended to the handcards list.
    /// </summary>
    PlayerInfo ReadOncePlayer(JSONObject data) {
        PlayerInfo info = new PlayerInfo {
            uid = data.GetInt("uid"),
            gold = data.GetInt64("gold"),
            ingot = data.GetInt64("ingot"),
            score = data.GetInt("score"),
            headUrl = data.GetString("headUrl"),
            isReady = data.GetInt("isReady"),
            isOnline = data.GetInt("isOnline"),
            banker = data.GetInt("isBanker"),
            haveFinish = data.GetInt("haveFinish"),
            qiangzhuang = data.GetInt("qiangzhuang"),
            jiaofen = data.GetInt("jiaofen"),
            isHouseOwner = data.GetInt("isHouseOwner"),
            nickname = data.GetString("nickName"),
            seatNo = data.GetInt("seatNum"),
        };

        info.handcards.AddRange(data.GetField("handCards").ToArrayInt());
        return info;
    }

    /// <summary>
    /// Sends PlayerDownNN with only the room number. ResDown, the reply handler, does nothing.
    /// </summary>
    public void OnClickDown() {
        JSONObject jd = new JSONObject();
        jd.AddField("roomNum", RoomInfo.roomNum);
        MyClient.ins.Send(MsgEnum.PlayerDownNN, jd);
    }

    public void ResDown(JSONObject data) {
    }


    /// <summary>
    /// Appends the joining player without checking for an existing uid, then re-runs the seat
    /// layout.
    /// </summary>
    public void ResPlayerJoin(JSONObject data) {
        PlayerInfo info = ReadOncePlayer(data);
        CommonController.ShowMessage("玩家 " + MyText.SetBlue(info.nickname) + " 加入房间", 2);
        RoomInfo.players.Add(info);
        UpdatePlayer();
    }


    /// <summary>
    /// Puts the local user's server seat at on-screen index 0 and places the others relative to it.
    /// </summary>
    public void UpdatePlayer() {
        // When the user was watching and now appears among the players, every seat is cleared
        // first, so the rotation below restarts from the user's own seat.
        if (nowFirstPlayer != null && nowFirstPlayer.info.uid != GameManager.user.uid) {
            PlayerInfo pi = RoomInfo.players.Find((go) => { return go.uid == GameManager.user.uid; });
            if (pi != null) {
                foreach (NNPlayer go in players) {
                    go.SetPlayer(null);
                    go.UpdatePlayer();
                }
            }
        }

        int len = players.Count;
        PlayerInfo mine = RoomInfo.players.Find((go) => { return go.uid == GameManager.user.uid; });
        if (mine == null) {
            // A spectator borrows the first listed player with seatNo above -1 as the reference
            // seat.
            int s = -1;
            foreach (PlayerInfo gp in RoomInfo.players) {
                if (gp.seatNo > s) {
                    mine = gp;
                    break;
                }
            }
        }
        // An empty player list leaves all seats unchanged.
        if (mine == null) {
            return;
        }
        int seatNo = mine.seatNo;
        // Worked example with 6 seats and own seatNo 4: seat 5 maps to 5-4=1, seat 1 maps to
        // 6-(4-1)=3, and seat 4 maps to 0. Server seat numbers must lie in 0..len-1 for
        // GetPlayerBySeatNum to find a seat.
        foreach (PlayerInfo p in RoomInfo.players) {
            int i = 0;
            if (p.seatNo >= seatNo) {
                i = p.seatNo - seatNo;
            } else {
                i = len - (seatNo - p.seatNo);
            }
            GetPlayerBySeatNum(i).SetPlayer(p);
            // The spectator label is hidden once the local uid is found among the seated players.
            if (p.uid == GameManager.user.uid) {
                pangguan.gameObject.SetActive(false);
            }
        }
        nowFirstPlayer = GetPlayerByUID(mine.uid);
        foreach (NNPlayer go in players) {
            go.UpdatePlayer();
        }

        if (RoomInfo.status == 0) {
            PlayerInfo ppp = RoomInfo.players.Find((go) => { return go.uid == GameManager.user.uid; });
            if (ppp != null) {
                if (players.Count == 1) {
                    SetDengdaiJiaru(true);
                    SetDengDaiSomeOneStart(null);
                }
            }
        }
    }

    void SetDengdaiJiaru(bool show) {
        dengdaijiaru.SetActive(show);
    }




    /// <summary>
    /// Outside the waiting state (status 0), leaving needs confirmation and goes through
    /// LeaveGoldRoom. In the waiting state, LeaveRoom is sent at once.
    /// </summary>
    public void OnClickLeaveRoom() {
        if (RoomInfo.status != 0) {
            CommonController.ShowPopUp("是否预约离开房间，预约成功将在本局结束后自动离开房间", LeaveGoldRoom);
            return;
        }
        JSONObject data = new JSONObject();
        data.AddField("gameType", RoomInfo.type);
        data.AddField("roomNum", RoomInfo.roomNum);
        MyClient.ins.Send(MsgEnum.LeaveRoom, data);
    }



    /// <summary>
    /// Dissolving is refused in the waiting state. Otherwise roomType chooses between a dissolve
    /// request (1) and leaving after the round (0). Other values do nothing.
    /// </summary>
    public void OnClickDissolveRoom() {
        if (RoomInfo.status == 0) {
            CommonController.ShowMessage("房间尚未开始，不能申请解散", 2);
            return;
        }
        if (roomType == 1) {
            CommonController.ShowPopUp("是否申请解散房间", DissoLve);
        } else if (roomType == 0) {
            CommonController.ShowPopUp("是否预约离开房间，预约成功将在本局结束后自动离开房间", LeaveGoldRoom);
        }
    }

    /// <summary>
    /// Type 0 means the room was dissolved. Type 1 means a player left: the local user returns to
    /// the hall, and anyone else is removed from the list and their seat is cleared.
    /// </summary>
    public void ResLeaveRoom(JSONObject data) {
        int type = data.GetInt("type");
        string nick = data.GetString("nickName");
        if (type == 0) {
            WindowsManager.ToHall();
            CommonController.ShowMessage("房间已被" + MyText.SetBlue(nick) + "解散", 2);
        } else if (type == 1) {
            if (data.GetInt("uid") == GameManager.user.uid) {
                WindowsManager.ToHall();
                CommonController.ShowMessage("您已离开房间", 2);
                return;
            }
            PlayerInfo info = RoomInfo.players.Find((go) => { return go.uid == data.GetInt("uid"); });
            RoomInfo.players.Remove(info);
            // The departing seat is cleared before the re-layout because UpdatePlayer only assigns
            // seats to players still listed, so without this the old seat would keep showing.
            NNPlayer np = GetPlayerByUID(info.uid);
            np.SetPlayer(null);
            np.UpdatePlayer();//隐藏数据
            UpdatePlayer();
            CommonController.ShowMessage(MyText.SetBlue(nick) + "已离开房间", 2);
        }
    }

    public void UpdateSetMenue() {
    }


    /// <summary>
    /// With can set to 1, the start button shows only for the uid named in the message, and
    /// everyone else sees that player's nickname. Otherwise both are hidden, and seated users see
    /// the waiting-to-join prompt again.
    /// </summary>
    public void CanStart(JSONObject data) {
        int can = data.GetInt("can");
        long uid = data.GetInt("uid");//准备开始的玩家标识
        if (can == 1) {
            SetDengdaiJiaru(false);
            if (uid == GameManager.user.uid) {
                canStart.SetActive(true);
            } else {
                SetDengDaiSomeOneStart(data);
            }
        } else {
            canStart.SetActive(false);
            SetDengDaiSomeOneStart(null);
            PlayerInfo pi = RoomInfo.players.Find((go) => { return go.uid == GameManager.user.uid; });
            if (pi != null) {
                SetDengdaiJiaru(true);
            }
        }
    }
    /// <summary>
    /// A null argument hides the prompt. Otherwise the prompt shows the nickName field from the
    /// message.
    /// </summary>
    void SetDengDaiSomeOneStart(JSONObject data) {
        if (data == null) {
            dengdaikais.SetActive(false);
        } else {
            string nickname = data.GetString("nickName");
            dengdaikais.gameObject.SetActive(true);
            dengdaikaisText.text = nickname;
        }
    }
    public void ReqStart() {
        JSONObject data = new JSONObject();
        data.AddField("roomNum", RoomInfo.roomNum);
        MyClient.ins.Send(MsgEnum.NNStart, data);
    }

    /// <summary>
    /// Clears banker and haveFinish on every seat's info. This lets QiangActionFinish find only the
    /// newly chosen banker.
    /// </summary>
    void NewClear() {
        foreach (NNPlayer np in players) {
            np.Init();
            np.info.banker = 0;
            np.info.haveFinish = 0;
        }
    }


    /// <summary>
    /// Starts a round. All prompts and the result window are hidden, seat state is cleared, status
    /// is set to 1 and the round counter is refreshed before the start effect plays.
    /// </summary>
    public void ResGetCardS(JSONObject data) {
        HideAll();
        if (NNSingleResultController.UI != null) {
            NNSingleResultController.UI.HideWindow();
        }
        NewClear();
        RoomInfo.status = 1;
        RoomInfo.nowRound = data.GetInt("nowRound");
        List<JSONObject> handCards = data.GetField("all").ToArrayJson();
        UpdateMenue();
        canStart.SetActive(false);
        SetDengDaiSomeOneStart(null);
        //玩家播放一个开始动画

        FaceManager.Playface("nn/nnstarteffert", transform, 2f);//开始动画

        StartCoroutine(WaitFapai(data));
    }

    /// <summary>
    /// Dealing waits 1.5 seconds so it follows the start effect, which is played for 2 seconds.
    /// </summary>
    IEnumerator WaitFapai(JSONObject data) {
        yield return new WaitForSeconds(1.5f);//本来就应该在开始动画播放完成后才发牌;   
        nnfapai.Fapai(data, this);
    }

    /// <summary>
    /// Sets the countdown text and every seat's slider from leftTime and allTime. Spectators get
    /// the waiting label (0), seated users get the choice buttons (-1).
    /// </summary>
    public void ResNeedQiangzhuang(JSONObject data) {
        int delayTime = data.GetInt("leftTime");
        delayInfo.SetDelay("剩余抢庄时间：", delayTime);
        float all = data.GetInt("allTime");
        foreach (NNPlayer np in players) {
            np.SetDelsySlider(delayTime, all);
        }


        PlayerInfo pi = RoomInfo.players.Find((go) => { return go.uid == GameManager.user.uid; });
        if (pi == null) {
            NeedQiangzhuang(0);
            return;
        }
        NeedQiangzhuang(-1);
    }
    /// <summary>
    /// -1 shows the choice buttons. Any value of 0 or more shows the waiting label; a spectator's 0
    /// or the user's own choice from ResQiangzhuang both land here. -2 or any other negative hides
    /// both.
    /// </summary>
    public void NeedQiangzhuang(int qiang) {
        needQiangzhuang.gameObject.SetActive(false);
        qiangzhuangzhong.gameObject.SetActive(false);
        needQiangzhuang.SetActive(qiang == -1);//-1显示自己的选择按钮           
        qiangzhuangzhong.SetActive(qiang >= 0);//0代表自己正在观战
    }
    /// <summary>
    /// Sends the chosen value with the room number. Spectators get a message instead.
    /// </summary>
    public void ReqQiangzhuang(int qiang) {
        PlayerInfo pi = RoomInfo.players.Find((go) => { return go.uid == GameManager.user.uid; });
        if (pi == null) {
            CommonController.ShowMessage("自己处于观战状态，不能进行操作", 2);
            return;
        }
        JSONObject data = new JSONObject();
        data.AddField("roomNum", RoomInfo.roomNum);
        data.AddField("qiang", qiang);
        MyClient.ins.Send(MsgEnum.NNQiangzhuang, data);
    }

    /// <summary>
    /// Shows the choice on the sender's seat. When the sender is the local user, the buttons swap
    /// to the waiting label because the choice is 0 or more.
    /// </summary>
    public void ResQiangzhuang(JSONObject data) {
        long uid = data.GetInt("uid");
        int qiang = data.GetInt("qiang");
        GetPlayerByUID(uid).ResQiangzhuang(qiang);
        if (uid == GameManager.user.uid) {
            NeedQiangzhuang(qiang);
        }
    }

    /// <summary>
    /// Marks the banker on its seat's info before the animation starts, so QiangActionFinish can
    /// find it. The qiangChoose object of each listed uid is collected, and the banker's index in
    /// that list is passed to the animation.
    /// </summary>
    public void ResQiangzhuangResult(JSONObject data) {
        delayInfo.SetDelay("", -1);
        long zhuangUID = data.GetInt("zhuangUID");
        GetPlayerByUID(zhuangUID).info.banker = 1;
        List<long> qiangs = data.GetField("qiangs").ToArrayInt64();
        List<GameObject> go = new List<GameObject>();
        foreach (long l in qiangs) {
            go.Add(GetPlayerByUID(l).qiangChoose);
        }
        qiangzhuangAction.Show(go, qiangs.IndexOf(zhuangUID), QiangActionFinish);
        // The selecting text with a 3-second countdown appears only when there is more than one
        // candidate.
        if (go.Count > 1) {
            delayInfo.SetDelay("系统选庄中", 3);
        }
        //始终传进去的是一个count为1或count为大于1的两种情况
        NeedQiangzhuang(-2);
    }
    /// <summary>
    /// Callback when the animation ends. All seats are shown with 0 and then the banker seat with
    /// 1. Find returns the first seat with banker 1, so NewClear must have reset the others.
    /// </summary>
    void QiangActionFinish() {
        foreach (NNPlayer np in players) {//让所有人显示叫分金额
            np.ResQiangzhuangResult(0);
        }
        NNPlayer bankerPlayer = players.Find((go) => { return go.info.banker == 1; });
        bankerPlayer.ResQiangzhuangResult(1);
    }



    /// <summary>
    /// Sliders run only for seats that are not the banker. Status is set to 2 before NeedJiaofen,
    /// because NeedJiaofen only shows something while status is 2.
    /// </summary>
    public void ResNeedDelayJiaofen(JSONObject data) {
        SoundManager.PlaySound("sound_nn/bet");
        int delayTime = data.GetInt("leftTime");
        float all = data.GetInt("allTime");
        foreach (NNPlayer np in players) {
            if (np.info.banker == 0) {
                np.SetDelsySlider(delayTime, all);
            }
        }
        delayInfo.SetDelay("剩余叫分时间：", delayTime);

        RoomInfo.status = 2;
        NeedJiaofen(-1);
    }



    /// <summary>
    /// Both objects are hidden first, then something is shown only in status 2. A value of -1 for a
    /// non-banker local seat shows the buttons with the label chosen by roomType. The banker at -1,
    /// or any value other than -2, shows the waiting label.
    /// </summary>
    public void NeedJiaofen(int fen) {
        needJiaofen.SetActive(false);
        jiaofenzhong.SetActive(false);
        if (RoomInfo.status == 2) {
            NNPlayer np = nowFirstPlayer;
            if (fen == -2) {
                needJiaofen.SetActive(false);
                jiaofenzhong.SetActive(false);
            } else if (fen == -1 && np.info.banker == 0) {
                needJiaofen.SetActive(true);
                needJiaofen.transform.Find("fen").gameObject.SetActive(roomType == 1);//注释文字显示
                needJiaofen.transform.Find("bei").gameObject.SetActive(!(roomType == 1));
            } else {
                jiaofenzhong.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Sends the chosen fen with the room number. Spectators get a message instead.
    /// </summary>
    public void ReqJiaofen(int fen) {
        PlayerInfo pi = RoomInfo.players.Find((go) => { return go.uid == GameManager.user.uid; });
        if (pi == null) {
            CommonController.ShowMessage("自己处于观战状态，不能进行操作", 2);
            return;
        }
        JSONObject data = new JSONObject();
        data.AddField("fen", fen);
        data.AddField("roomNum", RoomInfo.roomNum);
        MyClient.ins.Send(MsgEnum.NNJiaoFen, data);
    }


    /// <summary>
    /// Shows the value on the sender's seat. For the local user, any value of 0 or more switches
    /// the buttons to the waiting label.
    /// </summary>
    public void ResJiaofen(JSONObject data) {
        long uid = data.GetInt("uid");
        int fen = data.GetInt("fen");
        GetPlayerByUID(uid).ResJiaofen(fen);
        if (uid == GameManager.user.uid) {
            NeedJiaofen(fen);
        }
    }


    /// <summary>
    /// Gives each listed uid its remaining cards, closes the jiaofen prompts and moves to status 3
    /// with the liangpai buttons shown.
    /// </summary>
    public void ResGetLastCard(JSONObject data) {//发剩余的牌
        delayInfo.SetDelay("", -1);
        List<JSONObject> alls = data.GetField("all").ToArrayJson();
        foreach (JSONObject jo in alls) {
            long uid = jo.GetInt("uid");
            GetPlayerByUID(uid).ResGetCard(jo.GetField("cards").ToArrayInt());
        }
        NeedJiaofen(-2);
        RoomInfo.status = 3;
        NeedLiangPai(1);
    }
    /// <summary>
    /// 1 shows the buttons and showNN and tells the local seat it must act. 0 shows the waiting
    /// label. -1 hides all of them. Any value above 0 needs nowFirstPlayer to be set.
    /// </summary>
    public void NeedLiangPai(int needLiang) {
        needliangpai.SetActive(needLiang == 1);//1显示需要亮牌按钮
        liangpaizhong.SetActive(needLiang == 0);//0进行等待亮牌
        if (needLiang > 0)
            nowFirstPlayer.NeedLiangPai();
        showNN.gameObject.SetActive(needLiang == 1);
    }

    /// <summary>
    /// Sets the countdown and sliders, then forces status 3 and the liangpai prompt, so this also
    /// works if ResGetLastCard was missed.
    /// </summary>
    public void ResNeedLiangpai(JSONObject data) {
        int delayTime = data.GetInt("leftTime");
        delayInfo.SetDelay("剩余亮牌时间：", delayTime);
        float all = data.GetInt("allTime");
        foreach (NNPlayer np in players) {
            np.SetDelsySlider(delayTime, all);
        }
        RoomInfo.status = 3;
        NeedJiaofen(-2);
        NeedLiangPai(1);
    }

    /// <summary>
    /// Sends the room number. Spectators get a message instead.
    /// </summary>
    public void ReqLiangpai() {
        PlayerInfo pi = RoomInfo.players.Find((go) => { return go.uid == GameManager.user.uid; });
        if (pi == null) {
            CommonController.ShowMessage("自己正在观战中", 2);
            return;
        }
        JSONObject data = new JSONObject();
        data.AddField("roomNum", RoomInfo.roomNum);
        MyClient.ins.Send(MsgEnum.NNLiangpai, data);
    }
    /// <summary>
    /// Shows the sender's result and lays out and reveals their hand. The local user's buttons
    /// switch to the waiting label.
    /// </summary>
    public void ResLiangPai(JSONObject data) {
        long uid = data.GetInt("uid");
        int nn = data.GetInt("haveFinish");
        NNPlayer np = GetPlayerByUID(uid);
        np.ResLiangPai(nn);
        np.ReCardsPos();
        np.ShowHandCards(data.GetField("handCards").ToArrayInt(), true);
        if (uid == GameManager.user.uid) {
            NeedLiangPai(0);
        }
    }

    /// <summary>
    /// Hides each seat's finished marker, moves to status 4, shows the single-result window with
    /// the data, and then shows the next-round prompt.
    /// </summary>
    public void ResSingleResult(JSONObject data) {
        int delayTime = data.GetInt("leftTime");
        delayInfo.SetDelay("剩余准备时间：", delayTime);
        foreach (NNPlayer go in players) {
            go.ShowYiWancheng(false);
        }
        RoomInfo.status = 4;
        NNSingleResultController.ShowView(false);
        NNSingleResultController.UI.Show(data);
        NeedLiangPai(-1);
        waitNext.SetActive(true);
    }






    /// <summary>
    /// Sends the ready value with the room number. Spectators get a message instead.
    /// </summary>
    public void ReqReady(int ready) {
        PlayerInfo pi = RoomInfo.players.Find((go) => { return go.uid == GameManager.user.uid; });
        if (pi == null) {
            CommonController.ShowMessage("自己正在观战中", 2);
            return;
        }
        JSONObject data = new JSONObject();
        data.AddField("roomNum", RoomInfo.roomNum);
        data.AddField("ready", ready);
        MyClient.ins.Send(MsgEnum.NNReady, data);
    }

    /// <summary>
    /// Marks the sender's seat. When the local user becomes ready, the result window closes and
    /// every seat is reset for the new round.
    /// </summary>
    public void ResReady(JSONObject data) {
        long uid = data.GetInt("uid");
        int ready = data.GetInt("ready");
        GetPlayerByUID(uid).SetReady(ready);
        if (uid == GameManager.user.uid) {
            if (NNSingleResultController.UI != null) {
                NNSingleResultController.UI.HideWindow();
            }
            foreach (NNPlayer go in players) {
                go.Init();
            }
        }
    }













    /// <summary>
    /// Stores the final result data for NNAllResultController. The dissolve window is told only if
    /// it exists and is active.
    /// </summary>
    public void ResAllResultUI(JSONObject data) {//总结算界面      
        RoomInfo.type = 0;//可以直接复用数据
        NNAllResultController.data = data;
        if (ApplyDissolveRoomController.UI != null) {
            if (ApplyDissolveRoomController.UI.gameObject.activeSelf) {
                ApplyDissolveRoomController.UI.OnResAllResult();
            }
        }
    }

    /// <summary>
    /// Unlike the other handlers, an unknown uid is ignored here.
    /// </summary>
    public void ResDissOnline(JSONObject data) {
        int online = data.GetInt("onLine");
        long uid = data.GetInt("uid");
        NNPlayer pk = GetPlayerByUID(uid);
        if (pk != null) {
            pk.SetOnline(online);
        }
    }



    /// <summary>
    /// Opens the dissolve window and passes it the request details.
    /// </summary>
    public void ResApplyDissolveRoom(JSONObject data) {
        ApplyDissolveRoomController.ShowView(false);
        ApplyDissolveRoomController.UI.ResInfo(data);
    }

    /// <summary>
    /// On success the window's buttons are hidden. On failure the window is closed.
    /// </summary>
    public void ResApplyDissolveRoomResult(JSONObject data) {
        if (data.GetInt("dissolve") == 1) {
            CommonController.ShowMessage("房间申请解散成功", 3);
            ApplyDissolveRoomController.UI.buttons.gameObject.SetActive(false);
        } else {
            CommonController.ShowMessage("房间申请解散失败", 3);
            ApplyDissolveRoomController.HideView();
        }
    }




    /// <summary>
    /// Sends LeaveRoom with the room number and game type. Spectators get a message instead.
    /// </summary>
    void LeaveGoldRoom() {
        PlayerInfo pi = RoomInfo.players.Find((go) => { return go.uid == GameManager.user.uid; });
        if (pi == null) {
            CommonController.ShowMessage("自己正在观战中", 2);
            return;
        }
        JSONObject data = new JSONObject();
        data.AddField("roomNum", RoomInfo.roomNum);
        data.AddField("gameType", RoomInfo.type);
        MyClient.ins.Send(MsgEnum.LeaveRoom, data);
    }

    public void ResLeaveGoldRoom(JSONObject data) {
        CommonController.ShowMessage("预约离开房间成功，将在本局结束后自动离开房间", 2);
    }


    /// <summary>
    /// Sets status 5 and starts the countdown to the next game.
    /// </summary>
    public void ResNNDelayNewGame(JSONObject data) {
        RoomInfo.status = 5;
        int time = data.GetInt("leftTime");
        delayInfo.SetDelay("剩余开始时间", time);
    }

    /// <summary>
    /// Popup callback that sends a dissolve request with apply set to 1.
    /// </summary>
    void DissoLve() {
        ReqDissolve(1);
    }

    public void ReqDissolve(int apply) {
        PlayerInfo pi = RoomInfo.players.Find((go) => { return go.uid == GameManager.user.uid; });
        if (pi == null) {
            CommonController.ShowMessage("自己正在观战中", 2);
            return;
        }
        JSONObject data = new JSONObject();
        data.AddField("roomNum", RoomInfo.roomNum);
        data.AddField("gameType", RoomInfo.type);
        data.AddField("apply", apply);
        MyClient.ins.Send(MsgEnum.NNApplyDissolveRoom, data);
    }


    public void OnClickHead() {
    }


    /// <summary>
    /// Only closes the client connection. No reconnect happens in this method.
    /// </summary>
    public void ReLog() {
        MyClient.ins.Close();
    }
}

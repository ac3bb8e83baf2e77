/*
 * Drives one seat of a three-player card table: it finds its child UI objects in Awake, turns
 * server data into hand and desk card objects, and, for the local seat (localIndex 0), wires the
 * ready, bid, play, pass and hint buttons to requests sent through MyClient. Server replies come
 * back through UpdatePlayer, ResPlayCard, ResJiaofen and the other result methods, which redraw
 * hand, desk, icons and sounds. Card objects come from a per-seat pool (GetInsCard), where an
 * inactive object counts as free. The selected cards live in RecordCards.ins.record, and the hint
 * options live in tishi with the cursor ti. SetGameBase(4) must bind dzGame and dZCore before any
 * play, hint or sort-by-rule logic runs. When GameManager.ins.zidong is set, NeedChupai,
 * ChooseAction(tishi) and ChooseAction(chupai) call each other to play without input.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using Newtonsoft.Json;
using MY;

public class DZPlayer : PlayerBase
{
    /// <summary>
    /// Warning icon under the head, shown by SetAlarm when one or two cards remain.
    /// </summary>
    public PlaySprite alarm;
    /// <summary>
    /// Shows this seat's last action (pass, bid score, double and so on) through SetStatus.
    /// </summary>
    public DZPlayActions action;
    /// <summary>
    /// Picker that lists the possible card types when one selection matches several; only the local
    /// seat assigns it, so other seats keep it null.
    /// </summary>
    public DZShowCan dzshowcan;

    //手牌数组
    public List<DZCard> handCards = new List<DZCard>();
    //出牌
    public List<DZCard> deskCards = new List<DZCard>();

    //手牌牌位置
    public List<Transform> handPoss = new List<Transform>();
    
    /// <summary>
    /// Looked up in FindGetChild but not read anywhere in this class.
    /// </summary>
    public Transform actionPos;

    //进入房间和已出牌hand父节点
    public Transform kaisiGrid;
    /// <summary>
    /// Parent of this seat's hand cards; MyGrideUpdate on it lays the cards out with spacing disX.
    /// </summary>
    public Transform handsGrid;
    /// <summary>
    /// Parent of the cards this seat last put on the table.
    /// </summary>
    public Transform desksGrid;

    /// <summary>
    /// Turn clock; Set(-1) is how Init and ReadyClearDesk reset it.
    /// </summary>
    public ClockTime clock;
    //房主图
    public GameObject fangzhu;
    //掉线图
    public GameObject diaoxian;
    //明牌图
    public GameObject ming;
    //地主图
    public GameObject dizhu;
    //农民图
    public GameObject nongming;
    //gps关闭图
    public GameObject gpsguanbi;
    /// <summary>
    /// Double marker, toggled by SetJiabei and JiabeiResult.
    /// </summary>
    public GameObject jiabei;
    //胜利失败图
    public GameObject shengli;
    //聊天的气泡
    public GameObject qipao;
    //开始
    public GameObject p0;
    /// <summary>
    /// Panels under p0 for the local seat only; each is null on the other seats.
    /// </summary>
    public GameObject needjiaofen;
    public GameObject needjiaodizhu;
    public GameObject needqiangdizhu;
    public GameObject needjiabei;
    //出牌
    public GameObject needchupai;
    //没大过上家
    public GameObject meidaguo;


    //手牌
    public DZCard handcard;

    /// <summary>
    /// Optional marker card; SetfirstjiaodizhuInfo does nothing while it is null.
    /// </summary>
    public DZCard firstjiaodizhucard;


    //明牌开始
    public Button mingpaikais;
    //直接开始
    public Button zhijiekaishi;
    //取消准备
    public Button quxiaozhunbei;

    /// <summary>
    /// Bid buttons that send scores 0 to 3; NeedJiaofen also reaches them by child index.
    /// </summary>
    public Button fen0;
    public Button fen1;
    public Button fen2;
    public Button fen3;

    //出牌，不要提示按钮
    public Button cpObj;
    /// <summary>
    /// Pass, hint and cannot-beat buttons; JudgeCan decides which of these and cpObj are visible.
    /// </summary>
    public Button byObj;
    public Button tsObj;
    public Button ybqObj;

    /// <summary>
    /// On the local seat a button that ends auto play; on the other seats only an indicator.
    /// </summary>
    public Button tuoguan;

    //当前选择出的牌
    public List<CardsType> cardType;

    //出牌时提示时可以扔的牌可能有好几种情况
    //一个集合表示一种出法
    //检查这几种出法是否可以包含这几张牌，
    //如果只有一种，直接出，
    //如果由好几种，放到这个集合
    private List<CanPlayInfo> tishi = new List<CanPlayInfo>();

    /// <summary>
    /// Pool of every card object this seat has created, shared by hand and desk cards.
    /// </summary>
    private List<DZCard> DZCards = new List<DZCard>();

    /// <summary>
    /// Counts cards added by GetCard since the last Init; no code in this class reads it.
    /// </summary>
    int cardsIndex = 0;

    /// <summary>
    /// Rule engine that finds card types, compares plays and produces hints; null until
    /// SetGameBase(4) runs.
    /// </summary>
    private DZCore dZCore;

    /// <summary>
    /// Table controller that holds the last play (RecordPlay, RecordType), the play history and the
    /// other seats.
    /// </summary>
    private DZGameUI dzGame;

    /// <summary>
    /// Index of the next hint option in tishi; it goes back to 0 whenever tishi is cleared.
    /// </summary>
    private int ti;

    /// <summary>
    /// Finds references here so that Init and UpdatePlayer can use them; FindGetChild branches on
    /// localIndex, so that value must already be set when Awake runs.
    /// </summary>
    private void Awake()
    {

        FindGetChild();
    }

    //查找组件
    private void FindGetChild()
    {
        // Every lookup uses a fixed child name; if a child is missing, Find returns null and the
        // GetComponent call after it throws.
        head = transform.Find("head").GetComponent<RawImage>();

        speak = transform.Find("speak").GetComponent<Speak>();

        leftTime = head.transform.Find("leftTime").GetComponent<LeftTimeNum>();

        ready = head.transform.Find("ready").GetComponent<Image>();

        speakSound = head.transform.Find("speakSound").GetComponent<Image>();

        headtc = head.transform.Find("Slider").GetComponent<HeadTanCore>();

        alarm = head.transform.Find("alarm").GetComponent<PlaySprite>();

        action = transform.Find("Actions").GetComponent<DZPlayActions>();

        actionPos = transform.Find("actionPos");

        handsGrid = transform.Find("handGrid");

        desksGrid = transform.Find("deskGrid");

        clock = head.transform.Find("clock").GetComponent<ClockTime>();


        fangzhu = head.transform.Find("fangzhu").gameObject;

        diaoxian = head.transform.Find("diaoxian").gameObject;

        ming = head.transform.Find("ming").gameObject;

        dizhu = head.transform.Find("dizhu").gameObject;

        nongming = head.transform.Find("nongming").gameObject;

        gpsguanbi = head.transform.Find("gps").gameObject;

        jiabei = transform.Find("jiabei").gameObject;

        shengli = transform.Find("shengli").gameObject;

        qipao = head.transform.Find("qipao").gameObject;

        // Template card; GetInsCard clones it when the pool has no free object.
        handcard = handsGrid.Find("card").GetComponent<DZCard>();

        head.GetComponent<Button>().onClick.AddListener(OnClickHead);


        //判断当前玩家是否主玩家
        if (localIndex == 0)
        {

            // The local seat shows its name and currency in the shared bottom bar two levels up,
            // not under its own head.
            Transform bgDown = transform.parent.parent.Find("Menue").Find("GameObject").Find("bgDown");

            //名字
            nametext = bgDown.Find("name").Find("name").GetComponent<Text>();
            //钻石
            goldOrIngottext = bgDown.Find("gold").Find("gold").GetComponent<Text>();
            goldOrIngot = bgDown.Find("gold").Find("Image").GetComponent<Image>();

            dzshowcan = transform.parent.Find("ChooseChu").GetComponent<DZShowCan>();

            p0 = transform.Find("p0").gameObject;

            kaisiGrid = p0.transform.Find("kaishi");

            needjiaofen = p0.transform.Find("jiaofen").gameObject;

            needjiaodizhu = p0.transform.Find("jiaodizhu").gameObject;

            needqiangdizhu = p0.transform.Find("qiangdizhu").gameObject;

            needjiabei = p0.transform.Find("jiabei").gameObject;

            needchupai = p0.transform.Find("chupai").gameObject;

            meidaguo = p0.transform.Find("meidaguoshangjia").gameObject;

            mingpaikais = kaisiGrid.transform.Find("mingpaikais").GetComponent<Button>();
            // Ready values: 2 means ready with open hand (SetReady then sets mingpai to 1), 1
            // means plain ready, 0 cancels ready.
            CommonController.AddOnClickListener(mingpaikais, ReqReady, 2);
            zhijiekaishi = kaisiGrid.transform.Find("zhijiekaishi").GetComponent<Button>();
            CommonController.AddOnClickListener(zhijiekaishi, ReqReady, 1);
            quxiaozhunbei = kaisiGrid.transform.Find("quxiaozhunbei").GetComponent<Button>();
            CommonController.AddOnClickListener(quxiaozhunbei, ReqReady, 0);

            // NeedJiaofen disables children 1 to N of this panel by index, so the child order has
            // to follow the score order.
            fen0 = needjiaofen.transform.Find("bujiao").GetComponent<Button>();
            CommonController.AddOnClickListener(fen0, Jiaofendizhu, 0);
            fen1 = needjiaofen.transform.Find("1fen").GetComponent<Button>();
            CommonController.AddOnClickListener(fen1, Jiaofendizhu, 1);
            fen2 = needjiaofen.transform.Find("2fen").GetComponent<Button>();
            CommonController.AddOnClickListener(fen2, Jiaofendizhu, 2);
            fen3 = needjiaofen.transform.Find("3fen").GetComponent<Button>();
            CommonController.AddOnClickListener(fen3, Jiaofendizhu, 3);

            // All four play-panel buttons go through ChooseAction with their own ActionType.
            cpObj = needchupai.transform.Find("chupai").GetComponent<Button>();
            CommonController.AddOnClickListener(cpObj, ChooseAction, ActionType.chupai);
            byObj = needchupai.transform.Find("buyao").GetComponent<Button>();
            CommonController.AddOnClickListener(byObj, ChooseAction, ActionType.buyao);
            tsObj = needchupai.transform.Find("notice").GetComponent<Button>();
            CommonController.AddOnClickListener(tsObj, ChooseAction, ActionType.tishi);
            ybqObj = needchupai.transform.Find("yaobuqi").GetComponent<Button>();
            CommonController.AddOnClickListener(ybqObj, ChooseAction, ActionType.yaobuqi);

            // Pressing this overlay sends a request to turn auto play off; the server's answer
            // reaches SetTuoguan.
            tuoguan = transform.parent.parent.Find("selftuoguan").GetComponent<Button>();
            tuoguan.onClick.AddListener(CloseTrusteeShip);
        }
        else
        {
            // Other seats read name and currency from their own head; only this branch assigns
            // cardNum, which is why ShowCardNum and ClearHandCards check it for null.
            nametext = head.transform.Find("name").GetComponent<Text>();
            goldOrIngottext = head.transform.Find("gold").Find("Text").GetComponent<Text>();
            goldOrIngot = head.transform.Find("gold").Find("Image").GetComponent<Image>();
            cardNum = transform.Find("numSet").GetComponent<NumSet>();
            tuoguan = head.transform.Find("tuoguan").GetComponent<Button>();
        }

    }
    /// <summary>
    /// 初始化
    /// </summary>
    public void Init()
    {
        // Puts the seat back in its pre-deal state: icons hidden, clock and actions reset, hand
        // and desk cards returned to the pool.
        jiabei.gameObject.SetActive(false);

        shengli.SetActive(false);

        SetDizhu(-1);

        ShowCardNum();
        SetAlarm(false);
        clock.Set(-1);
        if (dzshowcan != null)
        {
            dzshowcan.Init();

        }

        action.Init();

        if (info != null)
        {
            ming.SetActive(info.mingpai == 1);
            // -1 means no bid this round; NeedJiaofen counts seats still at -1 to find out whether
            // anyone has bid yet.
            info.jiaofen = -1;
        }

        if (cardNum != null)
            cardNum.gameObject.SetActive(false);

        speakSound.gameObject.SetActive(false);

        ready.gameObject.SetActive(false);

        dizhu.gameObject.SetActive(false);

        // Hand cards are released before InitHandsPos runs, so the grid it re-reads holds only
        // inactive objects.
        ClearHandCards();


        InitHandsPos();

        ClearDesk();

        cardsIndex = 0;

        if (localIndex == 0)
        {
            // Only the local seat owns these panels; on the other seats the fields are null.
            NeedKaishi(false);
            NeedChupai(false);
            NeedJiaofen(false);
        }

        tishi.Clear();

        // Uses info without the null check made above, so Init expects SetPlayer to have run
        // first.
        SetLeftTime(false, info.uid);
    }


    public void SetPlayer(PlayerInfo player)
    {
        info = player;
    }

    /// <summary>
    ///解析服务器发来的玩家信息，更新玩家信息
    /// </summary>
    public void UpdatePlayer()
    {
        // An empty seat is hidden and given a blank PlayerInfo, so later reads of info do not hit
        // null.
        if (info == null || info.uid <= 0 )
        {
            gameObject.SetActive(false);
            info = new PlayerInfo();
            return;
        }
        SetTuoguan(info.iszidong);
        gameObject.SetActive(true);

        nametext.text = info.nickname;
        
        UpdateGoldOrScore(info.gold,info.score, info.ingot);

        if (info.banker == 1)
            RoomInfo.bankerSetNo = info.seatNo;

        // Status 0 and 1 show ready state; status 2 shows the role icons; the card rebuild below
        // skips status 0 and 3.
        if (RoomInfo.status == 0 || RoomInfo.status == 1)
        {
            // SetMing is false so the mingpai value sent by the server is not overwritten from
            // isReady.
            SetReady((int)info.isReady,false);
        }

        if (RoomInfo.status == 2)
        {
            SetDizhu(info.isDizhu);
        }

        diaoxian.gameObject.SetActive(info.diaoxian == 1);

        ming.SetActive(info.mingpai == 1);

        if (RoomInfo.status != 0 && RoomInfo.status != 3)
        {

            if (localIndex != 0)
            {
                // Open hands on other seats are spread 58 units apart; hidden hands get spacing 0
                // so they stack.
                if (info.mingpai == 1)
                {
                    handsGrid.GetComponent<MyGrideUpdate>().disX = 58f;
                    handsGrid.GetComponent<MyGrideUpdate>().RePostion(false);
                    InitHandsPos();
                }
                else if (RoomInfo.showCardsCount == 1)
                {
                    handsGrid.GetComponent<MyGrideUpdate>().disX = 0f;
                    handsGrid.GetComponent<MyGrideUpdate>().RePostion(false);
                    InitHandsPos();
                }
                else if (RoomInfo.showCardsCount == 0)
                {
                    handsGrid.GetComponent<MyGrideUpdate>().disX = 0f;
                    handsGrid.GetComponent<MyGrideUpdate>().RePostion(false);
                    InitHandsPos();
                }
            }
            UpdateDesk(info.deskcards);
            ClearHandCards();    
            // Real values are drawn only for the own seat or an open hand. Otherwise one -1 per
            // card is drawn, so the count is right without any real value being passed.
            if (info.mingpai == 1 || info.uid == GameManager.user.uid)
            {
                foreach (int card in info.handcards)
                {
                    GetCard(card);
                }
            }
            
            if (info.mingpai == 0 && info.uid != GameManager.user.uid)
            {
                List<int> ints = new List<int>();
                for (int i = 0; i < info.handcards.Count; i++)
                {
                    ints.Add(-1);
                }
                foreach (int card in ints)
                {
                    GetCard(card);
                }
            }
            
            RePosition();
            // The alarm and fast music start at one or two cards left, not at zero.
            if (handCards.Count <= 2 && handCards.Count != 0)
            {
                SetAlarm();
                ChangeBGMusic();
            }
        }

        SetJiabei(info.havejiabei == 1);

        // A string of five or more characters counts as a URL (quotes removed before fetching); a
        // shorter one names a built-in image, e.g. "3" loads "heads/head3".
        string url = info.headUrl;
        if (url.Length >= 5)
        {
            url = url.Replace(@"""", "");
            HeadManager.ins.GetHead(head, url);
        }
        else
        {
            head.texture = Resources.Load<Texture>("heads/head" + url);
        }
    }

    /// <summary>
    /// Rebuilds handPoss from the children now under handsGrid and hides each one; this includes
    /// the template card.
    /// </summary>
    public void InitHandsPos()
    {
        handPoss.Clear();
        for (int i = 0; i < handsGrid.childCount; i++)
        {
            handPoss.Add(handsGrid.GetChild(i));
            handsGrid.GetChild(i).gameObject.SetActive(false);
        }
    }

    public void SetfirstjiaodizhuInfo(int card)
    {
        if (firstjiaodizhucard != null)
        {
            // -2 hides the marker; any other value is drawn on it.
            if (card == -2)
            {
                firstjiaodizhucard.gameObject.SetActive(false);
            }
            else
            {
                firstjiaodizhucard.gameObject.SetActive(true);
                firstjiaodizhucard.SetCard(card);
            }
        }
    }


    public void SetGameBase(int type)
    {
        // Binds only for game type 4 and only once; later calls keep the first binding.
        if (dzGame == null && type == 4)
        {
            dzGame = DZGameController.UI;
            dZCore = dzGame.GetComponent<DZCore>();
        }
    }

    public void SetChupaiLiang(bool liang)
    {
        // Only the local seat has a play button, so other seats ignore this call.
        if (localIndex == 0)
        {
            if (liang)
            {
                cpObj.GetComponent<Button>().interactable = true;
            }
            else
            {
                cpObj.GetComponent<Button>().interactable = false;
                
            }
        }
    }


    public void SetGps(bool kai)
    {
        if (gpsguanbi != null)
        {
            gpsguanbi.gameObject.SetActive(kai);
        }
    }

    public void ReqReady(int bumingpai)
    {
        // bumingpai goes straight into isReady, with the 0/1/2 meaning set up in FindGetChild.
        PlayerReadyInfo info = new PlayerReadyInfo();
        info.uid = GameManager.user.uid;
        info.isReady = bumingpai;
        info.roomNum = RoomInfo.roomNum;
        MyClient.ins.Send(MsgEnum.DZReady,info);
    }

    /// <summary>
    /// Clears cards and actions between rounds without touching icons or player data.
    /// </summary>
    public void ReadyClearDesk()
    {
        ClearDesk();
        ClearHandCards();
        clock.Set(-1);
        action.Init();

    }

    public void ShowCardNum()
    {
        if (cardNum != null)
        {
            cardNum.gameObject.SetActive(true);
            // Only seats with a counter, i.e. not the local one, show their hand size here.
            cardNum.Set("",handCards.Count, false, "NumBers/kongNum");
        }
            
    }


    public void SetJiabei(bool jia)
    {
        jiabei.SetActive(jia);
    }

    //倒计时结束前的等待阶段，是否显示开始游戏按钮
    public void NeedKaishi(bool need)
    {
        // Only the client's own seat reacts. Both optional buttons are hidden first, then switched
        // on again by status and room options.
        if (info.uid == GameManager.user.uid)
        {
            quxiaozhunbei.gameObject.SetActive(false);
            mingpaikais.gameObject.SetActive(false);

            // Cancel-ready appears only in the waiting state before the first round, and only
            // while the start buttons are hidden.
            if (RoomInfo.status == 0 && RoomInfo.nowRound == 0)
            {
                quxiaozhunbei.gameObject.SetActive(!need);
            }
            
            if (RoomInfo.status == 0)
            {
                zhijiekaishi.gameObject.SetActive(need);
            }

            // Open-hand start appears only when the room allows it (canming == 1).
            if (RoomInfo.canming == 1 & need)
            {
                mingpaikais.gameObject.SetActive(true);
            }
            kaisiGrid.GetComponent<MyGrideUpdate>().RePostion(true);
            //自动准备
            if (GameManager.ins.zidong & need)
            {
                ChooseAction(ActionType.zhijiekaishi);
            }
        }
    }

    public void NeedChupai(bool need)
    {     
        // Runs both when a turn starts (true) and when it ends (false). Either way the hint cycle
        // is reset and this seat's previous desk cards are cleared.
        SetLeftTime(need,info.uid);

        tishi.Clear();
        ti = 0;
        ClearDesk();

        if (info.uid == GameManager.user.uid)
        {
            meidaguo.gameObject.SetActive(false);

            // Cards the player raised before the turn began are turned into a selection again.
            if (RecordCards.ins.record.Count != 0)
            {
                RecordCards.ins.SetLiang();
            }
            needchupai.gameObject.SetActive(need);

            // In auto mode a hint is chosen and then played, with no buttons needed. With an empty
            // hand auto mode is switched off, but the hint call still runs.
            if (GameManager.ins.zidong && need)
            {
                //出牌时自动动作
                if (handCards.Count == 0)
                {
                    Debug.LogError("牌已出完");
                    GameManager.ins.zidong = false;
                }
                ChooseAction(ActionType.tishi);
            }
            else
            {
                if (need)
                    JudgeCan();
            }
        }
    }

    /// <summary>
    /// Builds the play panel. With no last play on the table the seat leads, so only hint and play
    /// appear. Otherwise the hint list is filled here and ChooseAction(tishi) reuses it.
    /// </summary>
    public void JudgeCan()
    {
        tsObj.gameObject.SetActive(false);
        byObj.gameObject.SetActive(false);
        cpObj.gameObject.SetActive(false);
        ybqObj.gameObject.SetActive(false);
        meidaguo.SetActive(false);
        needchupai.GetComponent<MyGrideUpdate>().RePostion(true);
        if (dzGame.RecordPlay.Count == 0)
        {
            tsObj.gameObject.SetActive(true);
            cpObj.gameObject.SetActive(true);
            needchupai.GetComponent<MyGrideUpdate>().RePostion(true);
            return;
        }
        tishi = dZCore.Get(GetHandCards(), dzGame.RecordPlay, dzGame.RecordType, RoomInfo.laizi, 0);

        // No legal answer leaves only the cannot-beat button and its notice.
        if (tishi.Count == 0)
        {
            ybqObj.gameObject.SetActive(true);
            meidaguo.SetActive(true);
            needchupai.GetComponent<MyGrideUpdate>().RePostion(true);
        }
        else
        {
            tsObj.gameObject.SetActive(true);
            tsObj.interactable = true;
            byObj.gameObject.SetActive(true);
            cpObj.gameObject.SetActive(true);
            needchupai.GetComponent<MyGrideUpdate>().RePostion(true);
        }
    }

    public void SetAlarm(bool set = true)
    {
        // The device shakes each time the alarm is switched on, including on every redraw through
        // UpdatePlayer.
        alarm.gameObject.SetActive(set);
        if (set)
        {
            SoundManager.Shake();
        }
    }


    public void SetDizhu(int isdizhu)
    {
        // 1 shows one icon, 0 the other, and any other value such as Init's -1 hides both.
        dizhu.gameObject.SetActive(isdizhu == 1);
        nongming.gameObject.SetActive(isdizhu == 0);
    }

    /// <summary>
    /// With contianLai false, cards below 65 whose rank (id % 13) equals RoomInfo.laizi % 13 are
    /// left out. For example, with laizi 5, card 18 (18 % 13 = 5) is dropped and 66 is kept.
    /// </summary>
    public List<int> GetHandCards(bool contianLai = true)
    {
        List<int> list = new List<int>();
        foreach (DZCard card in handCards)
        {
            if (contianLai || (card.cardId >= 65 || card.cardId % 13 != RoomInfo.laizi % 13))
            {
                list.Add(card.cardId);
            }
        }
        return list;
    }

    /// <summary>
    /// Here 1 means disconnected; SetDissOnline uses the opposite rule, where 0 shows the same
    /// icon.
    /// </summary>
    public void SetOnLine(int type)
    {
        info.diaoxian = type;
        diaoxian.gameObject.SetActive(type == 1);
    }

    /// <summary>
    /// Forces https, then uses the texture cache in GameManager.TextureS. On a miss it loads a
    /// saved local file if one exists, otherwise downloads and saves the bytes.
    /// </summary>
    IEnumerator GetImage(string url)
    {
        if (!url.Contains("https"))
        {
            url = url.Replace("http://", "https://");
        }
        if (GameManager.ins.TextureS.ContainsKey(url))
        {
            head.texture = GameManager.ins.TextureS[url];
        }
        else
        {
            string savePath = GameManager.ins.GetSpritePath(url);
            if (!string.IsNullOrEmpty(savePath))
            {
                url = "file://" + savePath;
            }
            WWW www = new WWW(url);
            yield return www;
            head.texture = www.texture;
            if (string.IsNullOrEmpty(savePath))
            {
                GameManager.ins.SaveTexturePath(url, www.bytes);
            }
            GameManager.ins.TextureS[url] = www.texture;
        }
    }

    //设置准备状态，所有玩家已经准备，游戏开始
    public void SetReady(int isReady, bool SetMing = true)
    {
        // With SetMing true, ready state 2 turns open-hand on and any other state turns it off.
        info.isReady = isReady;//设置ready状态
        if (SetMing)
            if (isReady == 2)
            {
                info.mingpai = 1;
            }
            else
            {
                info.mingpai = 0;
            }  
        ready.gameObject.SetActive(isReady > 0);//根据状态显示准备
        NeedKaishi(isReady == 0);
        ming.SetActive(info.mingpai == 1);//根据状态显示明牌

    }

    /// <summary>
    /// Takes a free pooled card, places it in the hand grid and records its rest position so that
    /// raise and lower can return to it.
    /// </summary>
    public DZCard GetCard(int cardId)
    {
        DZCard card = GetInsCard();
        card.transform.SetParent(handsGrid);
        card.gameObject.SetActive(true);
        card.SetCard(cardId, this);
        card.transform.localScale = Vector3.one;
        card.RecordPos();
        handCards.Add(card);
        cardsIndex++;
        ShowCardNum();
        // Seat 1 inserts each card at the front, so its grid order runs opposite to the add order.
        if (localIndex == 1)
            card.transform.SetAsFirstSibling();
        return card;
    }

    void GetCardSound()
    {
        SoundManager.PlaySound("dzsound/common/sendpoker", 5f);
    }

    void CopyTo(List<int> from,List<int> to)
    {
        to.Clear();
        to.AddRange(from);
    }

    /// <summary>
    /// Checks the house rules locally before sending. Type 4 skips both split checks.
    /// </summary>
    public void PlayCardReq(List<int> play, int type)
    {
        if (type != 4)
        {
            List<int> handNums = GetHandCards();

            // With cansplitbomb 0, no played card below 65 may come from a rank held four times.
            // For example, hand 3,16,29,42 (all rank 3) with 16 played is refused.
            if (RoomInfo.cansplitbomb == 0)
            {
                Debug.Log("检测拆炸弹    "+play.Count+"  "+play[0]);
                foreach (int item in play)
                {
                    if (item < 65 && handNums.FindAll(go => go % 13 == item % 13 && go < 65).Count == 4)
                    {
                        Debug.LogError("炸弹不可拆");
                        CommonController.ShowMessage("炸弹不可拆", 2f);
                        return;
                    }
                }

            }
            
            // With cansplitsw 0, playing any card above 64 while holding two such cards is
            // refused, unless the play is wangza.
            if (RoomInfo.cansplitsw == 0 && type != (int)CardsType.wangza)
            {
                if (play.FindAll(go => go > 64).Count > 0)
                {
                    if (handNums.FindAll(go => go > 64).Count == 2)
                    {
                        Debug.LogError("双王不可拆");
                        CommonController.ShowMessage("双王不可拆", 2f);
                        return;
                    }
                }
            }
        }

        DZPlayCardSInfo info = new DZPlayCardSInfo();

        info.roomNum = RoomInfo.roomNum;
        info.uid = GameManager.user.uid;

        info.type = type;

        // The message carries the selection in RecordCards.ins.record; the play argument is used
        // only in the checks above.
        info.cards = RecordCards.ins.record;

        info.rcards = dZCore.CoreChu(RecordCards.ins.record, RoomInfo.laizi, type);
        
        // -1 means the engine cannot compare the types and 0 means the play is not bigger; both
        // stop the request locally.
        int big = dZCore.CoreBig(RecordCards.ins.record, dzGame.RecordPlay, type, dzGame.RecordType, RoomInfo.laizi);

        if (big == -1)
        {
            CommonController.ShowMessage("本地提示：牌型错误，无法比较，请重新选择", 2f);
            return;
        }

        if (big == 0)
        {
            CommonController.ShowMessage("本地提示：比对方牌小，recordtype " + dzGame.RecordType+ " type  "+type, 2f);
            return;
        }

        MyClient.ins.Send(MsgEnum.DZPlayCards,info);
    }

    /// <summary>
    /// Only bombs, straights, pair runs, the three feiji types and wangza have an effect; other
    /// types play none.
    /// </summary>
    public void PlayEffert(int type)
    {
        CardsType Ct = (CardsType)type;
        switch (Ct)
        {
            case CardsType.zhadan:
                FaceManager.PlayfaceAtLocalPos("dzeffert/zhadan", new Vector3(0f,150f), 5f);
                break;
            case CardsType.lianpai:
                FaceManager.PlayfaceAtLocalPos("dzeffert/shunzi", new Vector3(0f, 150f), 2f);
                break;
            case CardsType.liandui:
                FaceManager.PlayfaceAtLocalPos("dzeffert/liandui", new Vector3(0f, 150f), 2f);
                break;
            case CardsType.feiji:
            case CardsType.feijidaiyi:
            case CardsType.feijidaier:
                FaceManager.PlayfaceAtLocalPos("dzeffert/feiji", new Vector3(0f, 150f), 5f);
                break;
            case CardsType.wangza:
                FaceManager.PlayfaceAtLocalPos("dzeffert/rocket", new Vector3(0f, 150f), 5f);
                break;
        }
    }

    /// <summary>
    /// Applies a server-confirmed play for this seat, or a pass when cards is empty.
    /// </summary>
    public void ResPlayCard(List<int> cards, List<int> rcards, int type, bool isReConnect = false)
    {
        Debug.Log("出牌：" + info.uid);

        SetLeftTime(false,info.uid);

        NeedChupai(false);

        // Replays after reconnect skip history, sounds and hand changes and only redraw the desk.
        if (!isReConnect)
        {
            //记录上一手牌
            if (dzGame.historyRecory.Count == 8)
            {
                dzGame.historyRecory.RemoveAt(0);
            }

            ShangyishouInfo his = new ShangyishouInfo();
            his.uid = info.uid;
            foreach (int a in rcards)
            {
                his.cards.Add(a);
            }
            dzGame.historyRecory.Add(his);
        }

        if (cards.Count == 0)
        {
            string soundpath = "dzsound";

            if (info.sex == 1)
            {
                soundpath += "/male/";
            }
            else
            {
                soundpath += "/female/";
            }
            if (!isReConnect)
                SoundManager.PlaySound(soundpath + "voicebuyao", 5f);

            action.SetStatus(DZPlayActions.ShowActionType.buyao);


            ReView();
        }
        else
        {
            if (isReConnect)
            {
                UpdateDesk(rcards);
            }

            else
            {
                PlayEffert(type);

                PlayCardsSound(rcards, type);

                if (dzshowcan != null)
                {
                    dzshowcan.Init();
                }

                // Only the own seat owns the shared selection, so only it clears it.
                if (info.uid == GameManager.user.uid)
                {
                    RecordCards.ins.Clear();
                }
                
                // The played cards leave the hand before the desk is redrawn with rcards, the
                // values the engine reports.
                UpdateHand(cards);

                ClearDesk();

                UpdateDesk(rcards);

                RePosition();
                ShowCardNum();
            }
        }
    }

    /// <summary>
    /// Builds the voice path from the seat's sex, the play type and the first reported card; rcards
    /// must not be empty.
    /// </summary>
    public void PlayCardsSound(List<int> rcards, int type)
    {
        string soundpath = "dzsound";

        if (info.sex == 1)
        {
            soundpath += "/male/poker";
        }
        else
        {
            soundpath += "/female/poker";
        }


        CardsType ctype = (CardsType)type;

        int firstNum = rcards[0];

        // Card ids below 65 become a 1 to 13 number: id 0 gives (0+2) % 13 + 1 = 3, and id 12
        // gives 14 % 13 + 1 = 2.
        if (firstNum<65)
            firstNum = (firstNum + 2) % 13+1;
        switch (ctype)
        {
            case CardsType.danzhang:
                if (firstNum < 65)
                {
                    soundpath +=  firstNum;
                }
                else if (firstNum == 65)
                {
                    soundpath += "xiaowang";
                }
                else if (firstNum == 66)
                {
                    soundpath += "dawang";
                }
                break;
            case CardsType.duizi:
                soundpath += "dui" + firstNum;
                break;
            case CardsType.santiao:
                soundpath += "sange" + firstNum;
                break;
            case CardsType.zhadan:
                soundpath += "zhadan";
                break;
            case CardsType.lianpai:
                soundpath += "shunzi";
                break;
            case CardsType.liandui:
                soundpath += "liandui";
                break;
            case CardsType.sandaiyi:
                soundpath += "3d1";
                break;
            case CardsType.sandaier:
                soundpath += "3d2";
                break;
            case CardsType.feiji:
            case CardsType.feijidaiyi:
            case CardsType.feijidaier:
                soundpath += "feiji";
                break;
            case CardsType.wangza:
                soundpath += "huojian";
                break;
            case CardsType.sidaier:
                soundpath += "4d2";
                break;
            case CardsType.sidaierdui:
                soundpath += "4d4";
                break;
            default:
                break;
        }

        SoundManager.PlaySound(soundpath, 5f);
    }

    public void PlayChatSound(string Chat)
    {
        string soundpath = "dzsound";

        if (info.sex == 1)
        {
            soundpath += "/male/"+Chat;
        }
        else
        {
            soundpath += "/female/" + Chat;
        }
        SoundManager.PlaySound(soundpath, 5f);
    }

    /// <summary>
    /// Each played value removes one card from the hand and sends it back to the pool.
    /// </summary>
    public void UpdateHand(List<int> cards)
    {
        foreach (int card in cards)
        {
            // Hidden hands hold only placeholders, so the first card is removed. Own, open and
            // replay hands remove the matching card.
            DZCard handCard = handCards[0];
            if (info.uid == GameManager.user.uid || info.mingpai == 1||
                dzGame.isHuifang)
            {
                handCard = FindCard(card);
            }
            handCards.Remove(handCard);
            handCard.gameObject.transform.SetParent(transform);
            handCard.gameObject.SetActive(false);
        }
        //手持牌数
        if (handCards.Count <= 2 && handCards.Count != 0)
        {
            SetAlarm();
            ChangeBGMusic();
            // The warning voice plays after 0.5 s: 1 or 2 cards left pick different clips.
            StartCoroutine(NowCard(handCards.Count));
        }
        if (handCards.Count == 0)
        {
            SetAlarm(false);
        }
    }


    IEnumerator NowCard(int card)
    {
        yield return new WaitForSeconds(0.5f);
        if (card == 1)
            SoundManager.PlaySound("DZSound/female/quick_wj1zpl", 5f);
        if (card == 2)
            SoundManager.PlaySound("DZSound/female/quick_wj2zpl", 5f);
    }

    /// <summary>
    /// Starts the fast music unless a pooled instance under that key is already active.
    /// </summary>
    public void ChangeBGMusic()
    {
        if (SoundManager.dic.ContainsKey("dzsound/game_bg_rapid"))
        {
            if (SoundManager.dic["dzsound/game_bg_rapid"].FindAll(go => go.activeSelf).Count <= 0)
            {
                SoundManager.PlayMusic("dzsound/game_bg_rapid");
            }
        }
        else
        {
            SoundManager.PlayMusic("dzsound/game_bg_rapid");
        }
    }

    /// <summary>
    /// Draws the given values on the desk without clearing it first, so callers clear the desk
    /// before a fresh play.
    /// </summary>
    public void UpdateDesk(List<int> rcards)
    {
        List<int> num = new List<int>();

        CopyTo(rcards,num);

        // Seat 1 builds its desk cards in reverse and, after layout, moves each to the front of
        // the sibling order.
        if (localIndex == 1)
        {
            num.Clear();
            for (int i = rcards.Count - 1; i >= 0; i--)
            {
                num.Add(rcards[i]);
            }
        }
        foreach (int card in num)
        {
            DZCard desCards = GetInsCard();
            desCards.transform.SetParent(desksGrid);
            desCards.gameObject.SetActive(true);
            desCards.transform.localScale = Vector3.one;
            desCards.SetCard(card, this);
            deskCards.Add(desCards);
        }
        desksGrid.GetComponent<MyGrideUpdate>().RePostion();
        if (localIndex == 1)
        {
            foreach (DZCard desc in deskCards)
            {
                desc.transform.SetAsFirstSibling();
            }
        }
    }

    /// <summary>
    /// Releasing a card means deactivating it, which is what marks it free for GetInsCard, and
    /// moving it back under the seat root.
    /// </summary>
    public void ClearDesk()
    {
        foreach (DZCard card in deskCards)
        {
            card.gameObject.SetActive(false);
            card.transform.SetParent(transform);
        }
        deskCards.Clear();
    }

    public void InitDesksPos()
    {
    }

    /// <summary>
    /// Same release rule as ClearDesk, and the counter is hidden as well.
    /// </summary>
    public void ClearHandCards()
    {
        foreach (DZCard card in handCards)
        {
            card.transform.SetParent(transform);
            card.gameObject.SetActive(false);
        }
        handCards.Clear();

        if (cardNum != null)
        {
            cardNum.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Used after a pass: resets the hint cycle, lowers raised cards, drops the selection and
    /// disables play.
    /// </summary>
    public void ReView()
    {
        tishi.Clear();
        ti = 0;

        foreach (DZCard handCard in handCards)
        {
            handCard.RePos();
        }

        if (info.uid == GameManager.user.uid)
        {
            RecordCards.ins.Clear();
        }
        SetChupaiLiang(false);
    }

    /// <summary>
    /// 根据牌值查找对应的牌对象
    /// </summary>
    /// <param name="cardId"></param>
    /// <returns></returns>
    public DZCard FindCard(int cardId, bool error = true)
    {
        // Returns the first hand card with that id; on a miss it returns null and logs only when
        // error is true.
        DZCard dzcard = handCards.Find(go => go.cardId == cardId);
        if (dzcard == null&&error)
        {
            Debug.LogError("没找到这张牌  " + cardId);
        }
        return dzcard;
    }

    /// <summary>
    /// Sorts by writing new values onto the existing card objects in order, not by moving them.
    /// </summary>
    public void Sort(bool Laizi = true)
    {
        List<int> SortList = new List<int>();

        SortList.AddRange(GetHandCards());

        List<int> laizi = new List<int>();

        if (Laizi)
        {
            // Ids 52 through 66 go to a front group. In room type 6, cards of the laizi rank join
            // the front group ahead of them.
            List<int> king = SortList.FindAll(go => go > 51 && go < 67);

            foreach (int a in king)
            {
                SortList.Remove(a);
            }

            if (RoomInfo.type == 6)
            {
                laizi = SortList.FindAll(go => go % 13 == RoomInfo.laizi % 13);
            }

            foreach (int a in laizi)
            {
                SortList.Remove(a);
            }

            // Two cards in this group are ordered high id first.
            if (king.Count == 2)
            {
                king.Sort();
                king.Reverse();
            }

            laizi.AddRange(king);
        }


        // The rest is sorted by rank (id % 13) descending, ties by id descending. For example, 12
        // (rank 12) comes before 14 (rank 1).
        for (int i = 0; i < SortList.Count; i++)
        {
            for (int j = i + 1; j < SortList.Count; j++)
            {
                if (SortList[i] % 13 < SortList[j] % 13 || (SortList[i] % 13 == SortList[j] % 13 && SortList[i]<SortList[j]))
                {
                    int temp = SortList[i];
                    SortList[i] = SortList[j];
                    SortList[j] = temp;
                }
            }
        }



        laizi.AddRange(SortList);
        // For seat 1 the order is reversed while its first hand card sits at sibling 0, matching
        // its reversed grid.
        if (localIndex == 1 && handCards.Count>0 && handCards[0].transform.GetSiblingIndex() == 0)
            laizi.Reverse();

        for (int i = 0; i < handCards.Count; i++)
        {
            handCards[i].SetCard(laizi[i],this);
        }
    }

    /// <summary>
    /// Narrows card spacing so bigger hands fit: 18, 19 and 20 cards use 55, 52 and 49, up to 17
    /// use 58, and more than 20 keeps the last value.
    /// </summary>
    public void ChangeDis()
    {
        var v = handsGrid.GetComponent<MyGrideUpdate>();
        if (handCards.Count > 17)
        {
            if (handCards.Count == 18)
            {
                v.disX = 55f;
            }
            else if (handCards.Count == 19)
            {
                v.disX = 52f;
            }
            else if (handCards.Count == 20)
            {
                v.disX = 49f;
            }
        }
        else
        {
            v.disX = 58f;
        }
    }

    /// <summary>
    /// Runs sort, spacing, layout and then position capture, in that order, so raise and lower use
    /// the new positions.
    /// </summary>
    public void RePosition()
    {
        Sort();
        
        if (localIndex == 0)
        {
            ChangeDis();
        }
		handsGrid.GetComponent<MyGrideUpdate>().RePostion();
        foreach (DZCard card in handCards)
        {
            card.RecordPos();
        }
        for (int i = 0; i < handsGrid.transform.childCount; i++)
        {
            Transform tr = handsGrid.transform.GetChild(i);
            if (tr.gameObject.activeSelf)
            {
                tr.GetComponent<DZCard>().RecordPos();
                if (localIndex == 1)
                {
                    tr.SetAsFirstSibling();
                }
            }
        }

        // For the local seat, any old selection no longer matches the redrawn cards, so it is
        // dropped.
        if(localIndex == 0)
        {
            RecordCards.ins.record.Clear();
        }
        
    }

    public void SetFangzhu(bool set)
    {
        fangzhu.gameObject.SetActive(set);
    }

    /// <summary>
    /// Returns the ids of hand cards that match the laizi rank.
    /// </summary>
    public List<int> GetLaiS()
    {
        List<int> indexs = new List<int>();
        foreach (DZCard card in handCards)
        {
            if (card.cardId % 13 == RoomInfo.laizi % 13)
            {
                indexs.Add(card.cardId);
            }
        }
        return indexs;
    }

    /// <summary>
    /// 动作选择——出牌or不要
    /// </summary>
    /// <param name="type"></param>
    public void ChooseAction(ActionType type)
    {
        // Pass and cannot-beat both send type 0, which the server takes as a pass.
        DZPlayCardSInfo info = new DZPlayCardSInfo();
        List<CardsType> RetypeS;
        int REtype;

        List<int> huxin = new List<int>();
        switch (type)
        {
            case ActionType.buyao:
            case ActionType.yaobuqi:
                info = new DZPlayCardSInfo();
                info.roomNum = RoomInfo.roomNum;
                info.uid = this.info.uid;
                info.type = 0;
                MyClient.ins.Send(MsgEnum.DZPlayCards, info);
                break;
            case ActionType.chupai:
                if (RecordCards.ins.record.Count == 0)
                    return;
                //在牌型选择列表选择
                cardType = dZCore.CoreType(RecordCards.ins.record, RoomInfo.laizi % 13);

                // By hand, or when nowplayNum is 0, each type is checked against the last play. In
                // auto mode the selection is sent with type 10 without checks.
                if (!GameManager.ins.zidong || RoomInfo.nowplayNum == 0)
                {
                    Debug.LogError("取消自动");

                    RetypeS = new List<CardsType>();
                    RetypeS.AddRange(cardType);

                    REtype = dzGame.RecordType;
                    Debug.Log("types    "+cardType.Count+"  record  "+RecordCards.ins.record.Count);
                    // The loop runs over the copy RetypeS because items are removed from cardType
                    // while looping.
                    foreach (CardsType type2 in RetypeS)
                    {
                        if (dzGame.RecordType > 0)
                        {
                            // Against an earlier play, a different type survives only as zhadan or
                            // wangza. The same type survives only if CoreBig rates it bigger (1 or
                            // more).
                            if (type2 != (CardsType)REtype)
                            {
                                switch (type2)
                                {
                                    case CardsType.zhadan:
                                        break;
                                    case CardsType.wangza:
                                        break;
                                    default:
                                        Debug.Log("budengyi");
                                        cardType.Remove(type2);
                                        break;
                                }
                            }
                            else if (type2 == (CardsType)REtype)
                            {
                                int a = dZCore.CoreBig(RecordCards.ins.record, dzGame.RecordPlay, REtype, REtype, RoomInfo.laizi);
                                if (a < 1)
                                {
                                    Debug.Log("小于移除");
                                    cardType.Remove(type2);
                                }
                            }
                        }
                    }

                    // One type left is sent at once, none shows a message, and several open
                    // dzshowcan so the player picks one.
                    if (cardType.Count == 1)
                    {
                        PlayCardReq(RecordCards.ins.record, (int)cardType[0]);
                    }
                    else if (cardType.Count == 0)
                    {
                        Debug.Log("牌型不匹配+  " + RecordCards.ins.record.Count);
                        CommonController.ShowMessage("牌型不匹配或大不过对方 " + (RetypeS.Count > 0 ? ((int)RetypeS[0]).ToString() : "") + "    " + dzGame.RecordType, 2f);
                        return;
                    }
                    else
                    {
                        foreach (CardsType a in cardType)
                        {
                            Debug.Log(a);
                        }
                        dzshowcan.UpdatShow(cardType, RecordCards.ins.record);
                    }
                }
                else
                {
                    PlayCardReq(RecordCards.ins.record, 10);
                }
                break;
            case ActionType.tishi:

                // When leading there is no play to answer, so the hint comes from the lead helper.
                if (dzGame.RecordPlay.Count == 0)
                {
                    CommonController.ShowMessage("该你第一个出牌", 2f);
                    ClearChu();
                    LocalOnceTiShi();
                    return;
                }
                // The list built by JudgeCan is reused; it is rebuilt only when it is empty.
                if (tishi.Count == 0)
                {
                    Debug.Log("手牌数量 " + GetHandCards().Count);
                    tishi = dZCore.Get(GetHandCards(), dzGame.RecordPlay, dzGame.RecordType, RoomInfo.laizi, 0);
                }

                ClearChu();
                if (tishi.Count == 0)
                {
                    if (GameManager.ins.zidong)
                    {
                        ChooseAction(ActionType.buyao);
                    }
                    return;
                }
                // Raises the current option, then moves the cursor on in a loop. With 3 options,
                // taps show 0, 1, 2, 0.
                huxin = tishi[ti].cards;
                foreach (int num in huxin)
                {
                    DZCard card = handCards.Find(go => go.cardId == num);
                    if (card == null)
                    {
                        Debug.LogError("没找到 " + num);
                    }
                    card.UpOrDown();
                }
                ti++;
                if (ti >= tishi.Count)
                {
                    ti = 0;
                }

                if (GameManager.ins.zidong)
                {
                    ChooseAction(ActionType.chupai);
                }
                break;
            case ActionType.zhijiekaishi:

            default:
                break;
        }
    }

    /// <summary>
    /// Lead hint: the next seat is seatNo + 1, with 3 wrapping to 0, and that seat's hand size
    /// helps FindFirst choose what to lead.
    /// </summary>
    public void LocalOnceTiShi()
    {
        if (handCards.Count <= 0)
        {
            return;
        }
        int nextseat = info.seatNo + 1;
        if (nextseat == 3)
        {
            nextseat = 0;
        }
        int other = DZGameController.UI.FindPlayerBySeat(nextseat).handCards.Count;
        List<int> needchu = dZCore.GetFirstChu.FindFirst(dZCore, GetHandCards(), other,RoomInfo.laizi).cards;
        foreach (int num in needchu)
        {
            DZCard card = FindCard(num);
            card.UpOrDown();
        }
        // Turns the raised cards into the selection so that a play can follow right away.
        RecordCards.ins.Up();
        if (GameManager.ins.zidong)
        {
            ChooseAction(ActionType.chupai);
        }
    }

    public List<int> GetCards(List<DZCard> cards)
    {
        List<int> num = new List<int>();
        foreach (DZCard card in cards)
        {
            num.Add(card.cardId);
        }
        return num;
    }

    /// <summary>
    /// Takes ids from the end of the list. With 5 cards and count 2 it returns the last, then the
    /// one before it; a shortfall is only logged.
    /// </summary>
    public List<int> GetCards(List<DZCard> cards, int count)
    {
        List<int> list = new List<int>();
        for (int i = 0; i < cards.Count; i++)
        {
            list.Add(cards[cards.Count - 1 - i].cardId);
            if (list.Count == count)
                break;
        }
        if (list.Count != count)
        {
            Debug.LogError("数量不够    " + cards.Count + " c   " + count);
        }
        return list;
    }

    /// <summary>
    /// Joins ids with no separator, so the printed text is for quick logging only.
    /// </summary>
    public void PrintCollection(List<int> cards)
    {
        string str = "col:  ";
        foreach (int card in cards)
        {
            str += card;
        }
        print(str);
    }

    /// <summary>
    /// Lowers every raised card; only the own seat owns and clears the shared selection.
    /// </summary>
    public void ClearChu()
    {
        if (info.uid == GameManager.user.uid)
        {
            RecordCards.ins.Clear();
        }
        foreach (DZCard handCard in handCards)
        {
            handCard.RePos();
        }
    }

    #region 语音聊天
    /// <summary>
    /// 说话
    /// </summary>
    /// <param name="str"></param>
    /// <param name="to"></param>
    public void Speak(string str, long to)
    {
        // Messages are sent by prefix: face@ plays an emote, speak@ plays a voice line with a
        // bubble, sound@ loads a sound, and anything else is shown as plain chat text.
        if (str.StartsWith("face@:"))
        {
            //发表情
            str = str.Replace("face@:", "");
            // A face with a target flies from this head to the target's head for 4 s; with no
            // target it stays on this head for 2 s.
            if (to != 0)
            {
                FaceManager.Playface("myFace/" + str, transform,4f).GetComponent<MyMoveTo>().MoveTo(head.transform.position, dzGame.FindPlayerByID(to).head.transform.position);
            }
            else
                FaceManager.Playface("myFace/" + str, head.transform, 2f);

        }
        else if (str.StartsWith("speak@:"))
        {
            //播放聊天语音
            str = str.Replace("speak@:", "");
            if (info.sex == 1)
            {
                SoundManager.PlaySound("DZSound/female/" + str, 5f);
            }
            else
            {
                SoundManager.PlaySound("DZSound/female/" + str, 5f);
            }
            Debug.Log(str);
            ChatController.Record(info.nickname + "：" + str);
            speak.speak(str, 2.5f);
        }
        else if (str.StartsWith("sound@:"))
        {
            //播放游戏块语音
            str = str.Replace("sound@:", "");
            StartCoroutine(LoadSound(str));
        }
        else
        {
            ChatController.Record(info.nickname + "：" + str);
            speak.speak(str, 2.5f);
        }
    }
    /// <summary>
    /// Reuses any inactive pooled card, or clones the template and adds the clone to the pool.
    /// Every release therefore has to deactivate the card.
    /// </summary>
    DZCard GetInsCard()
    {
        DZCard cd = DZCards.Find(go => go.gameObject.activeSelf == false);
        if (cd == null)
        {
            cd = GameObject.Instantiate(handcard);
            DZCards.Add(cd);
        }
        return cd;
    }
    #endregion

    /// <summary>
    /// Shows and voices this seat's result for grabbing the role.
    /// </summary>
    public void QiangdizhuResult(bool qiang)
    {
        Debug.Log(info.uid + "抢地主？    " + qiang);
        action.SetStatus(qiang ? DZPlayActions.ShowActionType.qiangdizhu : DZPlayActions.ShowActionType.buqiang);
        PlayChatSound(qiang ? "grabqiangdizhu" : "grabbuqiang");
    }

    /// <summary>
    /// Shows and voices this seat's result for calling the role.
    /// </summary>
    public void JiaodizhuResult(bool jiao)
    {
        Debug.Log(info.uid + "叫地主？    " + jiao);
        action.SetStatus(jiao ? DZPlayActions.ShowActionType.jiaodizhu : DZPlayActions.ShowActionType.buko);
        PlayChatSound(jiao ? "grabjiaodizhu" : "grabbujiao");
    }

    /// <summary>
    /// Shows and voices the double result and sets the double marker.
    /// </summary>
    public void JiabeiResult(bool jia)
    {
        SetJiabei(jia);

        Debug.Log(info.uid + "加倍？    " + jia);
        action.SetStatus(jia ? DZPlayActions.ShowActionType.jiabei : DZPlayActions.ShowActionType.bujiabei);

        PlayChatSound(jia ? "voicejiabei" : "voicebujiabei");
    }

    /// <summary>
    /// 开始叫分环节出现的几个按钮
    /// </summary>
    /// <param name="need"></param>
    public void NeedJiaofen(bool need)
    {
        // Runs only for the own seat. All score buttons are re-enabled before the current highest
        // bid disables some again.
        if (info.uid == GameManager.user.uid)
        {
            for (int i = 1; i < needjiaofen.transform.childCount; i++)
            {
                needjiaofen.transform.GetChild(i).GetComponent<Button>().interactable = true;
            }

            needjiaofen.gameObject.SetActive(need);

            int num = 0;
            // num becomes the highest bid from 1 to 3 among all seats, or 0 if nobody has bid.
            for (int i = 1; i < 4; i++)
            {
                if (DZGameController.UI.players.Find(go => go.info.jiaofen == i) != null)
                {
                    if (i > num)
                    {
                        num = i;
                    }
                }
            }

            // Scores up to num are disabled and dropped from the choices. For example, after a bid
            // of 2 only 0 and 3 stay.
            List<int> list = new List<int>() { 0, 1, 2, 3 };
            for (int i = 1; i < num+1; i++)
            {
                needjiaofen.transform.GetChild(i).GetComponent<DZJiaofenChange>().SetAn();
                needjiaofen.transform.GetChild(i).GetComponent<Button>().interactable = false;
                list.Remove(i);
            }

            // Auto mode picks a random allowed score.
            int R = UnityEngine.Random.Range(0, list.Count);
            R = list[R];

            if (GameManager.ins.zidong & need)
            {
                // If all three seats are still at -1 this seat bids first and waits 3 s for the
                // deal; otherwise it bids right away.
                if(DZGameController.UI.players.FindAll(go => go.info.jiaofen == -1).Count == 3)
                {
                    StartCoroutine(Ijiaofen(R,3f));
                }
                else
                {
                    StartCoroutine(Ijiaofen(R,0f));

                }
            }
        }
    }

    /// <summary>
    /// Shows the dealing notice only when there is a delay, then sends the bid.
    /// </summary>
    public IEnumerator Ijiaofen(int r,float delay)
    {
        if (delay > 0)
        {
            CommonController.ShowMessage("正在发牌，请勿操作", 3f);
        }
        yield return new WaitForSeconds(delay);
        Jiaofendizhu(r);
    }

    public void Jiaofendizhu(int jiao)
    {
        // Bids are sent only with exactly 17 cards in hand, which rules out bidding during the
        // deal.
        if (handCards.Count != 17)
        {
            CommonController.ShowMessage("正在发牌", 2f);
            return;
        }
        // With swmust on, a hand holding two cards above 64 may only bid 3.
        if (RoomInfo.swmust == 1)
        {
            if (GetHandCards().FindAll(go => go > 64).Count == 2 && jiao !=3)
            {
                CommonController.ShowMessage("双王必叫3分", 2f);
                return;
            }
        }
        Debug.Log("发送叫分地主: " + jiao);
        DZJiaofenInfo jiaodizhu = new DZJiaofenInfo();
        jiaodizhu.uid = info.uid;
        jiaodizhu.fen = jiao;
        jiaodizhu.roomNum = RoomInfo.roomNum;
        MyClient.ins.Send(MsgEnum.DZJiaofen, jiaodizhu);
    }

    //发送托管
    public void SetTuoguan( int zidong = 0)
    {
        // Stores the state and shows the indicator, or the overlay on the local seat, only while
        // it is 1.
        info.iszidong = zidong;
        tuoguan.gameObject.SetActive(zidong == 1);
    }


    /// <summary>
    /// Here 0 shows the disconnected icon, the opposite of SetOnLine.
    /// </summary>
    public void SetDissOnline(int isDissonline)
    {
        info.isOnline = isDissonline;
        diaoxian.gameObject.SetActive(isDissonline == 0);
    }

    public void CloseTrusteeShip()
    {
        // Asks the server to set auto play to 0 for this seat; the change is shown later through
        // SetTuoguan.
        JSONObject jSONObject = new JSONObject();
        jSONObject.AddField("uid", info.uid);
        jSONObject.AddField("iszidong", 0);
        jSONObject.AddField("roomNum", RoomInfo.roomNum);
        MyClient.ins.Send(MsgEnum.DZPlayerIszidong, jSONObject);
    }

    /// <summary>
    /// Voices and shows a confirmed bid. For example, a male seat bidding 2 plays
    /// "dzsound/male/dz2".
    /// </summary>
    public void ResJiaofen(int fen)
    {
        string soundpath = "dzsound";
        if (info.sex == 1)
        {
            soundpath += "/male/";
        }
        else
        {
            soundpath += "/female/";
        }

        if (fen == 0)
        {
            soundpath += "grabbujiao";
        }
        else if (fen > 0)
        {
            soundpath = soundpath + "dz" + fen;
        }
        SoundManager.PlaySound(soundpath, 5f);

        // Stores the bid for NeedJiaofen's highest-bid and nobody-bid checks.
        info.jiaofen = fen;

        if (fen == 0)
        {
            action.SetStatus(DZPlayActions.ShowActionType.bujiao);
        }
        else if (fen == 1)
        {
            action.SetStatus(DZPlayActions.ShowActionType.yifen);
        }
        else if (fen == 2)
        {
            action.SetStatus(DZPlayActions.ShowActionType.liangfen);
        }
        else if (fen == 3)
        {
            action.SetStatus(DZPlayActions.ShowActionType.sanfen);
        }
    }
}

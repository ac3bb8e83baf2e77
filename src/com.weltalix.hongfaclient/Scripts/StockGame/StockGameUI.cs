/*
 * Runs the screen of a stock-trading game round in Unity. Server messages supply room, player and
 * round state, and a K-line price series is downloaded once per stock id into a static cache. One
 * StockItem per elapsed round is built in a scrolling grid, with price and MACD axis labels
 * recomputed from the items currently in view. GetRoomInfo must come first: it seats players and
 * starts LoadConfiger2, which either sends ready (waiting room) or calls CreateFile to draw the
 * chart. Player actions go OnClick → ReqClick → server, and ResClick advances nowRound and lets
 * NewDays append the new rounds and refresh the view. Shared state links these steps: infos is
 * indexed by absolute round, stockitems by round minus startRound, and v1–v12 are cleared and
 * refilled on every redraw.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using BestHTTP;
using Newtonsoft.Json;
using MY;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;

public class StockGameUI : GameUIBase
{
    /// <summary>
    /// These widget fields are public, but FindGetChild overwrites them from fixed child paths, so
    /// inspector assignments are replaced at Init.
    /// </summary>
    public Text lefttimeText;
    public Text leftRoundText;
    public Text loadText;
    /// <summary>
    /// t1–t5 label the price axis from minjia to maxjia in four equal steps, and t6/t7 label the
    /// MACD axis; all are set by ShowJia.
    /// </summary>
    public Text t1;
    public Text t2;
    public Text t3;
    public Text t4;
    public Text t5;
    public Text t6;
    public Text t7;

    /// <summary>
    /// The four trade buttons map to OnClick types: mr = 1 (buy), mc = 2 (sell), gw = 3, cy = 4. gw
    /// is shown only while the local player holds nothing, and cy only while they hold something.
    /// </summary>
    public Button mrbutton;
    public Button mcbutton;
    public Button gwbutton;
    public Button cybutton;
    public Button jyORmacdbutton;
    public Button relogbutton;
    public Transform grid;
    public Transform playerGrid;
    public StockItem stockitem;
    public StockDaysData daysdata;
    public StockDeal deal;
    public taskawrds red;

    public Image daysImage; //日期坐标栏
    public Image scaleImage; //价钱坐标栏
    public Image macdxian;
    public Image vs;
    public bool IsGame = true;

    public GameObject left;
    public GameObject right;
    
    /// <summary>
    /// Item i shows infos[startRound + i]; items are appended in round order, and their index must
    /// stay equal to their list position.
    /// </summary>
    public List<StockItem> stockitems = new List<StockItem>();
    /// <summary>
    /// Holds the items whose x lies between the left and right markers, rebuilt by RecordRightItem
    /// and SlideNewJia.
    /// </summary>
    public List<StockItem> rightstockitems = new List<StockItem>();
    /// <summary>
    /// Items of the current holding span, tinted red or green by CreateNewDaysItem and
    /// JudgeDealArea.
    /// </summary>
    public List<StockItem> nowstockitems = new List<StockItem>();

    /// <summary>
    /// minjia/maxjia are the price range of the visible items. xianjia is the close of the last
    /// item. maxmacd is the largest absolute dif, dea or macd value in view.
    /// </summary>
    public float minjia;
    public float maxjia;
    public float xianjia;
    public float maxmacd;
    /// <summary>
    /// Seconds left on the room timer, taken from the server and decreased every frame while the
    /// room is in play.
    /// </summary>
    [HideInInspector]public float lefttime;
    public int maxdealcount;
    [HideInInspector]public int basecost;
    /// <summary>
    /// Sizes of the template item's pan and jiaoyi rects, truncated to int when read in
    /// FindGetChild.
    /// </summary>
    [HideInInspector]public int Xsize;
    [HideInInspector]public int Ysize;
    [HideInInspector]public int jyYsize;
    /// <summary>
    /// 0 shows each item's jy part; 1 shows the MACD bars and lines. OnClickListType toggles it.
    /// </summary>
    [HideInInspector]public int dataType;

    /// <summary>
    /// Quantity sent as buyCount with each action. NewGame sets it to 100, and the single-player
    /// basic room sends 0.
    /// </summary>
    [HideInInspector]public int dealcount;
    /// <summary>
    /// Rounds form a half-open range: items cover rounds startRound up to but not including
    /// nowRound, and maxRound - nowRound is shown as rounds left.
    /// </summary>
    [HideInInspector]public int startRound;
    [HideInInspector]public int nowRound;
    [HideInInspector]public int maxRound;
    private StockRoomInfo info;
    public string stockid;
    /// <summary>
    /// LoadConfiger2 appends the stock id and ".txt" to this base to build the download address.
    /// </summary>
    public string klineAddress = "https://kline.example:9002/stockList/";//K线文件所在
    /// <summary>
    /// Seat views added in GetRoomInfo by room type; each has a localIndex that UpdatePlayer fills
    /// from seat numbers.
    /// </summary>
    public List<StockPlayer> players = new List<StockPlayer>();
    /// <summary>
    /// Seat view that UpdatePlayer last used as the layout anchor (local index 0).
    /// </summary>
    private StockPlayer nowFirstPlayer;
    private StockSingleResultInfo srinfo;
    /// <summary>
    /// Number of rounds the last own action advanced; NewDays appends that many items.
    /// </summary>
    private int tempCount;

    /// <summary>
    /// v1–v4 collect the ma5/ma10/ma20/ma60 points of every item, and v5/v6 the bai1/huang1 points.
    /// DrawLine fills them and ClearList empties them.
    /// </summary>
    public List<Vector3> v1 = new List<Vector3>();
    public List<Vector3> v2 = new List<Vector3>();
    public List<Vector3> v3 = new List<Vector3>();
    public List<Vector3> v4 = new List<Vector3>();
    
    /// <summary>
    /// v7–v12 collect each item's second-variant points (ma51, ma101, ma201, ma601, bai11,
    /// huang11), filled alongside v1–v6.
    /// </summary>
    public List<Vector3> v5 = new List<Vector3>();
    public List<Vector3> v6 = new List<Vector3>();
    public List<Vector3> v7 = new List<Vector3>();
    public List<Vector3> v8 = new List<Vector3>();
    public List<Vector3> v9 = new List<Vector3>();
    public List<Vector3> v10 = new List<Vector3>();
    public List<Vector3> v11 = new List<Vector3>();
    public List<Vector3> v12 = new List<Vector3>();

    
    /// <summary>
    /// Groups of item indices for past holding spans, restored from the server on reconnect.
    /// </summary>
    List<List<int>> jyindexs=new List<List<int>>();
    /// <summary>
    /// Item indices of the holding span still open on reconnect.
    /// </summary>
    List<int>nowindexs=new List<int>();

    /// <summary>
    /// Data entries matching rightstockitems, used to compute the visible price range.
    /// </summary>
    private List<Stockinfo> nowinfos = new List<Stockinfo>();

    /// <summary>
    /// These fields are static, so the parsed series outlives this screen. Re-entering the same
    /// stock in play reuses it without downloading again.
    /// </summary>
    public static StockCore stockcore=new StockCore();
    private static List<Stockinfo> infos = new List<Stockinfo>();
    /// <summary>
    /// Stock id the cached infos were parsed for; GetRoomInfo clears the cache when it differs.
    /// </summary>
    private static string infosStockId;

    private bool nowFinish;

    /// <summary>
    /// Refreshes the countdown label and timer every frame.
    /// </summary>
    void Update ()
    {
        SurplusTime();
    }
    /// <summary>
    /// Must run before any other method, because FindGetChild wires up every widget and button that
    /// the rest of the class uses.
    /// </summary>
    public void Init()
    {
        FindGetChild(); 
        SetMS();
        SoundManager.PlayMusic("gupiao/zhujiemian");
        
        dataType = 0;
        
        // The relog button is shown only when GameManager.ins.isShowLog is set.
        relogbutton.gameObject.SetActive(GameManager.ins.isShowLog);
    }
           
    /// <summary>
    /// Every lookup uses a fixed child path, so a renamed child makes the chained Find return null
    /// and the next call throw. Listeners are added on every call, so calling this twice makes each
    /// click run its handler twice.
    /// </summary>
    void FindGetChild()
    {
        Bgs = transform.Find("bg").Find("bg").GetComponent<Image>();
        lefttimeText = transform.Find("jybutton").Find("lefttime").GetComponent<Text>();
        leftRoundText = transform.Find("jybutton").Find("leftbout").GetComponent<Text>();
        loadText = transform.Find("list").Find("speak").GetComponent<Text>();
        t1 = transform.Find("list").Find("jiage").Find("t1").GetComponent<Text>();
        t2 = transform.Find("list").Find("jiage").Find("t2").GetComponent<Text>();
        t3 = transform.Find("list").Find("jiage").Find("t3").GetComponent<Text>();
        t4 = transform.Find("list").Find("jiage").Find("t4").GetComponent<Text>();
        t5 = transform.Find("list").Find("jiage").Find("t5").GetComponent<Text>();
        t6 = transform.Find("list").Find("macdxian").Find("t6").Find("Text").GetComponent<Text>();
        t7 = transform.Find("list").Find("macdxian").Find("t7").Find("Text").GetComponent<Text>();

        mrbutton = transform.Find("jybutton").Find("mr").GetComponent<Button>();
        mcbutton = transform.Find("jybutton").Find("mc").GetComponent<Button>();
        gwbutton = transform.Find("jybutton").Find("gw").GetComponent<Button>();
        cybutton = transform.Find("jybutton").Find("cy").GetComponent<Button>();
        jyORmacdbutton = transform.Find("list").Find("jyORmacd").GetComponent<Button>();
        
        mrbutton.GetComponent<Button>().onClick.AddListener(OnClickMr);
        mcbutton.GetComponent<Button>().onClick.AddListener(OnClickMc);
        gwbutton.GetComponent<Button>().onClick.AddListener(OnClickGw);
        cybutton.GetComponent<Button>().onClick.AddListener(OnClickCy);
        jyORmacdbutton.GetComponent<Button>().onClick.AddListener(OnClickListType);
        relogbutton = transform.Find("bg").Find("relog").GetComponent<Button>();
        relogbutton.onClick.AddListener(ReLog);

        grid = transform.Find("list").Find("listscroll").Find("grid").GetComponent<Transform>();
        playerGrid = transform.Find("player").GetComponent<Transform>();
        stockitem = grid.transform.Find("gpItem").GetComponent<StockItem>();
        daysdata = transform.Find("list").Find("daysdata").GetComponent<StockDaysData>();
        deal = transform.Find("jybutton").Find("deal").GetComponent<StockDeal>();
        red = transform.Find("red").GetComponent<taskawrds>();
        daysImage = transform.Find("list").Find("daysImage").GetComponent<Image>();
        scaleImage = transform.Find("list").Find("scaleImage").GetComponent<Image>();
        macdxian = transform.Find("list").Find("macdxian").GetComponent<Image>();
        vs= transform.Find("vs").GetComponent<Image>();

        left = transform.Find("list").Find("listscroll").Find("left").gameObject;
        right = transform.Find("list").Find("listscroll").Find("right").gameObject;

        // Item layout sizes come from the hidden template gpItem; its pan and jiaoyi rects define
        // the drawing area of every cloned item.
        Xsize= (int)stockitem.transform.Find("pan").GetComponent<RectTransform>().sizeDelta.x;
        Ysize= (int)stockitem.transform.Find("pan").GetComponent<RectTransform>().sizeDelta.y;
        jyYsize= (int)stockitem.transform.Find("jiaoyi").GetComponent<RectTransform>().sizeDelta.y;
    }

    /// <summary>
    /// Matches on the uid of each seat's info and returns null when no seat has it. Several callers
    /// dereference the result directly.
    /// </summary>
    public StockPlayer FindPlayerByID(long uid ) {
        return players.Find( (go) => {
            return go.info.uid==uid;
        });
    }
    /// <summary>
    /// Logs an error and returns null when no seat view has this local index.
    /// </summary>
    public StockPlayer FindPlayerByLocalIndex(int num) {
        StockPlayer p = players.Find( go => go.localIndex==num);
        
        if (p == null) {
            Debug.LogError("没找到玩家 座位  " + num);
        }
        return p;
    }
    public void SurplusTime()
    {
        // Formats the timer as mm:ss with hours dropped. For example, 754.6 s truncates to 754,
        // giving digits 1, 2, 3 and 4 and the text 12:34. 3725 s becomes 125 after % 3600 and
        // shows 02:05.
        lefttimeText.text = "倒计时："+((int)lefttime % 3600 / 600).ToString()+((int)lefttime % 3600 / 60 % 10).ToString() + ":" + ((int)lefttime % 3600 % 60 / 10).ToString() + ((int)lefttime % 3600 % 60 % 10).ToString();

        // The timer runs only while the room status is 1 and is clamped at zero. In other states
        // the label keeps showing the frozen value.
        if (RoomInfo.status == 1 && lefttime > 0)
        {
            lefttime -= Time.deltaTime;
        }
        if (RoomInfo.status == 1 && lefttime <= 0)
        {
            lefttime = 0;
        }
    }

    /// <summary>
    /// The gameMS preference defaults to 1, which gives IsGame = false. A value of 0 gives true.
    /// Any other value leaves IsGame unchanged, and it starts as true.
    /// </summary>
    public void SetMS()
    {
        if (PlayerPrefs.GetInt("gameMS",1) == 0)
        {
            IsGame = true;
        }
        if (PlayerPrefs.GetInt("gameMS",1) == 1)
        {
            IsGame = false;
        }
    }

    /// <summary>
    /// Handles a full room snapshot, used both on entry and on reconnect. It sets round counters,
    /// seats players by room type, restores holding spans when the room is already playing, and
    /// then starts the price download.
    /// </summary>
    public void GetRoomInfo(JSONObject data)
    {
        info = data.DeserializeObject<StockRoomInfo>();
        RoomInfo.roomNum = info.roomNum;
        RoomInfo.status = info.nowState;
        RoomInfo.roomType = info.roomType;
        RoomInfo.difen = info.difen;
        maxRound = info.maxRound;
        nowRound = info.nowRound;
        startRound = info.startRound;
        stockid = info.stockid;
        // startRound is assigned a second time here with the same value.
        startRound = info.startRound;
        lefttime = info.leftTime;
        basecost = info.baseCost;
        // Clears old items and resets dealcount before seats and the chart are rebuilt.
        NewGame();
        // Room type 0 uses one seat view, chosen by difen: "player" when difen is 0, "player1"
        // otherwise. It also shows the task-reward panel and requests its data.
        if (RoomInfo.roomType == 0)
        {
            if (RoomInfo.difen == 0)
            {
                players.Add(playerGrid.transform.Find("player").GetComponent<StockPlayer>());
            }
            else
            {
                players.Add(playerGrid.transform.Find("player1").GetComponent<StockPlayer>());
            }

            StartCoroutine(ShowLoad(1));
            red.gameObject.SetActive(RoomInfo.roomType == 0);
            red.ReqTaskInfo();
        }
        
        // Room type 2 with difen 0 uses two seat views and starts the "waiting for others"
        // animation.
        if (RoomInfo.roomType == 2&&RoomInfo.difen== 0)
        {
            players.Add(playerGrid.transform.Find("player2").GetComponent<StockPlayer>());
            
            players.Add(playerGrid.transform.Find("player3").GetComponent<StockPlayer>());
            
            StartCoroutine(ShowLoad(2));
        }

        ReadPlayer(info.players);

        // gw is offered when the local player holds nothing, and cy when they do.
        if (FindPlayerByID(GameManager.user.uid) != null)
        {
            gwbutton.gameObject.SetActive(info.players.Find(go => go.uid == GameManager.user.uid).nowCount == 0);
            cybutton.gameObject.SetActive(info.players.Find(go => go.uid == GameManager.user.uid).nowCount != 0);
        }

        // The cache is dropped for a waiting room or for a different stock id, so LoadConfiger2
        // downloads again. Otherwise the static infos are reused.
        if(info.nowState==0 || infosStockId != info.stockid.ToString())
        {
            infos.Clear();
        }
        // Reconnect into a running game: restores this player's round and holding spans from the
        // snapshot. Those spans are coloured later by JudgeDealArea inside CreateFile.
        if (info.nowState == 1)
        {
            StartCoroutine(ShowLoad(1));
            nowRound = info.players.Find(go => go.uid == GameManager.user.uid).nowRound;
            jyindexs = info.players.Find(go => go.uid == GameManager.user.uid).jyindexs;
            nowindexs = info.players.Find(go => go.uid == GameManager.user.uid).nowindexs;
            
            if (RoomInfo.roomType == 2 && RoomInfo.difen == 0)
            {
               vs.gameObject.SetActive(true);
            }
            // With exactly one round left, offers to add rounds.
            if (maxRound - info.players.Find(go => go.uid == GameManager.user.uid).nowRound == 1)
            {
                ShowAddRound();
            }

            // In battle mode, once the local player has used up all rounds, the other players'
            // data is revealed.
            if (RoomInfo.roomType == 2 && RoomInfo.difen == 0 && maxRound - nowRound==0)
            {
                print("对战模式中，自己回合为 0！");

                foreach (var go in players)
                {
                    if (go.info.uid != GameManager.user.uid)
                    {
                        go.ShowOtherData();
                    }
                }
            }
        }
        // Runs after the state above is set, because the coroutine reads RoomInfo.status and the
        // round counters when it finishes.
        StartCoroutine(LoadConfiger2(info.stockid.ToString()));
    }

    /// <summary>
    /// Destroys every chart item and empties the item lists and point lists. dealcount is reset to
    /// 100.
    /// </summary>
    public void NewGame()
    {
        foreach (var item in stockitems)
        {
            Destroy(item.gameObject);
        } 
        stockitems.Clear();
        rightstockitems.Clear();
        ClearList();
        SetDealCount(100);
    }

    /// <summary>
    /// 读取玩家列表
    /// </summary>
    /// <param name="infos"></param>
    private void ReadPlayer(List<StockPlayerInfo> infos)
    {
        // Replaces the shared RoomInfo.players list with fresh entries built from the snapshot,
        // then lays them out.
        RoomInfo.players = new List<PlayerInfo>();
        
        foreach (var item in infos)
        {
            var player = ReadOncePlayer(item);
            RoomInfo.players.Add(player);
        }
        
        UpdatePlayer();
    }
    
    /// <summary>
    /// 玩家加入房间
    /// </summary>
    /// <param name="data"></param>
    public void ResPlayerJoin(JSONObject data)
    {
        // When the joined count reaches the number of seat views, the loading animation starts.
        StockPlayerInfo info = data.DeserializeObject<StockPlayerInfo>();
        var player = ReadOncePlayer(info);

        CommonController.ShowMessage("玩家 " + player.nickname.SetBlue() + " 加入房间",2f);
        
        RoomInfo.players.Add(player);
        
        UpdatePlayer();

        if (RoomInfo.players.Count == players.Count)
        {
            StartCoroutine(ShowLoad(1));
        }
    }

    /// <summary>
    /// Copies the server record into the shared PlayerInfo shape; seatNum becomes seatNo and isVIP
    /// becomes isVip.
    /// </summary>
    PlayerInfo ReadOncePlayer(StockPlayerInfo info)
    {
        return new PlayerInfo
        {
            uid = info.uid,
            nickname = info.nickName,
            headUrl = info.headUrl,
            ingot = info.ingot,
            gold = info.gold,

            isReady = info.isReady,
            seatNo = info.seatNum,

            nowRound = info.nowRound,
            haveFinish = info.haveFinish,
            nowCount = info.nowCount,
            shizhi = info.shizhi,
            joinChibi = info.joinChibi,
            chibi = info.chibi,
            chicang = info.chicang,
            xianjia = info.xianjia,
            chengben = info.chengben,
            allyingli = info.allyingli,
            yingliCount = info.yingliCount,
            yingli = info.yingli,
            isVip = info.isVIP
        };
    }
    /// <summary>
    /// 更新玩家列表
    /// </summary>
    public void UpdatePlayer()
    {
        // If the previous layout was anchored on someone else and the local user is now listed,
        // every seat is cleared first, so stale entries don't stay in seats that the new rotation
        // leaves empty.
        if (nowFirstPlayer != null && nowFirstPlayer.info.uid != GameManager.user.uid)
        {
            if (RoomInfo.players.Find(go => go.uid == GameManager.user.uid) != null)
            {
                foreach (var item in players)
                {
                    item.SetPlayer(null);
                    item.UpdatePlayer();
                }
            }
        }

        var playerCount = players.Count;

        // The local user is anchored at local index 0, so they always appear in the first seat
        // view.
        PlayerInfo firstPlayer = RoomInfo.players.Find(go => go.uid == GameManager.user.uid);

        if (firstPlayer == null)
        {
            // Without the local user, the first listed player whose seat number is above -1
            // becomes the anchor. maxIndex is never raised, so the loop stops at that first match.
            int maxIndex = -1;
            foreach (var item in RoomInfo.players)
            {
                if (item.seatNo > maxIndex)
                {
                    firstPlayer = item;
                    break;
                }
            }
        }
        if (firstPlayer == null)
        {
            return;
        }
        
        var firstPlayerNum = firstPlayer.seatNo;

        // Rotates seat numbers so the anchor gets index 0. For example, with 2 seat views and the
        // anchor in seat 1, seat 1 maps to 0 and seat 0 maps to 2 - (1 - 0) = 1.
        foreach (var item in RoomInfo.players)
        {
            var index = 0;
            if (item.seatNo >= firstPlayerNum)
            {
                index = item.seatNo - firstPlayerNum;
            }
            else
            {
                index = playerCount - (firstPlayerNum - item.seatNo);
            }
            
            // Needs a seat view for every computed index; a missing one makes
            // FindPlayerByLocalIndex return null.
            FindPlayerByLocalIndex(index).SetPlayer(item);
        }
        nowFirstPlayer = FindPlayerByID(firstPlayer.uid);
        
        foreach (var item in players) {
            item.UpdatePlayer();
        }

        if (RoomInfo.status == 0)
        {
            PlayerInfo me = RoomInfo.players.Find(go => go.uid == GameManager.user.uid);
        }
    }
    
    /// <summary>
    /// Downloads and parses the price series only when the static cache is empty. It then either
    /// reports ready (status 0) or builds the chart and sets the buy/sell buttons (game running).
    /// </summary>
    IEnumerator LoadConfiger2(string fileName,int count=0)
    {
        CommonController.ShowLog();
        
        if (infos.Count == 0)
        {
            Stopwatch sp = new Stopwatch();
            sp.Start();
            string url = klineAddress + fileName + ".txt";
            
            string savePath = Application.persistentDataPath + "/stockList/"+fileName+"." + "txt";

            UnityWebRequest uw = new UnityWebRequest(url);
            // Five-second timeout for the download.
            uw.timeout = 5;
            uw.downloadHandler = new DownloadHandlerBuffer();
            
            yield return uw.SendWebRequest();
            
            if (!string.IsNullOrEmpty(uw.error))
            {
                
                // count starts at 0, so up to three retry coroutines start, four attempts in all.
                // After that the loading overlay is hidden. The throw ends the current coroutine
                // after any retry has started.
                if (++count <= 3)
                {
                    StartCoroutine(LoadConfiger2(fileName,count));
                }
                else
                {
                    CommonController.ShowLog(false);
                }
                throw new Exception("出错 " + count+ "   msg "+ uw.error);
            }
            

            string jsonGameConfig = uw.downloadHandler.text;
            
            print(jsonGameConfig);
                    
            // The parsed list replaces the cache and is tagged with this stock id, so GetRoomInfo
            // can tell whether the next room may reuse it.
            infos = stockcore.ReadFile(jsonGameConfig);
            infosStockId = fileName;
                    
            sp.Stop();
                    
            // A copy of the raw download is written to persistent storage only when running in the
            // Windows editor.
            if (Application.platform == RuntimePlatform.WindowsEditor)
            {
                var path = Directory.GetParent(savePath).FullName;
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
                File.WriteAllBytes(savePath, uw.downloadHandler.data);
            }
            print("解析数据数量："+infos.Count + "   下载解析用时：" + sp.ElapsedMilliseconds + " ms \n 路径：" + savePath);
        }
        CommonController.ShowLog(false);
        if (RoomInfo.status == 0)
        {
            SetReady();
        }
        else
        {
            CreateFile();
            // In the single-player basic room the player either holds or doesn't. Buy is enabled
            // only when nowCount is 0, and sell only when it isn't.
            if (RoomInfo.roomType == 0 && RoomInfo.difen == 0)
            {
                if (FindPlayerByID(GameManager.user.uid).info.nowCount != 0)
                {
                    mrbutton.interactable = false;
                    mcbutton.interactable = true;
                }
                if (FindPlayerByID(GameManager.user.uid).info.nowCount == 0)
                {
                    mrbutton.interactable = true;
                    mcbutton.interactable = false;
                }
            }
            leftRoundText.text = $"回合数：{maxRound - FindPlayerByID(GameManager.user.uid).info.nowRound}";
        }
    }

    /// <summary>
    /// Type 0 only hides the label. Types 1 and 2 loop forever, cycling the text every 0.2 s until
    /// the coroutine is stopped or the object is disabled. Hiding the label doesn't stop a loop
    /// that is already running.
    /// </summary>
    IEnumerator ShowLoad(int type)
    {
        if (type == 0)
        {
            loadText.gameObject.SetActive(false);
        }
        if (type == 1)
        {
            loadText.gameObject.SetActive(true);
            while(1>0)
            {
                loadText.text = "正在加载数据";
                yield return new WaitForSeconds(0.2f);
                loadText.text= "正在加载数据…";
                yield return new WaitForSeconds(0.2f);
                loadText.text = "正在加载数据……";
                yield return new WaitForSeconds(0.2f);
            }
        }
        if (type == 2)
        {
            loadText.gameObject.SetActive(true);
            while (1 > 0)
            {
                loadText.text = "正在等待其他玩家";//正在等待其他玩家
                yield return new WaitForSeconds(0.2f);
                loadText.text = "正在等待其他玩家…";//正在等待其他玩家…
                yield return new WaitForSeconds(0.2f);
                loadText.text = "正在等待其他玩家……";//正在等待其他玩家……
                yield return new WaitForSeconds(0.2f);
            }
        }
    }

    /// <summary>
    /// Tells the server this user is ready in this room; a start message is expected to come back
    /// as ResStartGame.
    /// </summary>
    public void SetReady()
    {
        PlayerReadyInfo info = new PlayerReadyInfo();
        info.roomNum = RoomInfo.roomNum;
        info.uid = GameManager.user.uid;
        info.isReady = 1;
        MyClient.ins.Send(MsgEnum.StockReady,info);
    }

    /// <summary>
    /// Game start from the server: sets the round range, applies each player's start state, builds
    /// the chart and sets the buy/sell buttons like a reconnect does.
    /// </summary>
    public void ResStartGame(JSONObject data)
    {
        var info = data.DeserializeObject<StockStartInfo>();

        //初始化回合数和局数
        maxRound = info.maxRound;
        nowRound = info.nowRound;
        startRound = info.startRound;
        
        leftRoundText.text = $"回合数：{maxRound-nowRound}";

        foreach (var item in info.players)
        {
            FindPlayerByID(item.uid).SetStart(item);
            FindPlayerByID(item.uid).PlayerData();

            if (item.uid == GameManager.user.uid)
            {
                // The local user's balance follows shizhi, truncated to long: gold in room type 0
                // and ingot in room type 2.
                if (RoomInfo.roomType == 0)
                {
                    GameManager.user.gold = (long)item.shizhi;
                }

                if (RoomInfo.roomType == 2)
                {
                    GameManager.user.ingot = (long)item.shizhi;
                }
            }
        }
        
        CreateFile();
        if (RoomInfo.roomType == 2&&RoomInfo.difen == 0)
        {
            vs.gameObject.SetActive(true);
        }
        if (RoomInfo.roomType == 0&&RoomInfo.difen == 0)
        {
            if (FindPlayerByID(GameManager.user.uid).info.nowCount != 0)
            {
                mrbutton.interactable = false;
                mcbutton.interactable = true;
            }
            if (FindPlayerByID(GameManager.user.uid).info.nowCount == 0)
            {
                mrbutton.interactable = true;
                mcbutton.interactable = false;
            }
        }
    }

    /// <summary>
    /// Builds the chart from startRound to nowRound - 1. It seeds min/max/macd from the first round
    /// and then extends them, although RecordRightItem later narrows them to the visible items. It
    /// sets status to 1, and the last item's close becomes xianjia, so at least one round must
    /// exist.
    /// </summary>
    public void CreateFile()
    {
        for (int i = startRound; i < nowRound; i++)
        {
            if (i == startRound)
            {
                minjia = infos[startRound].min;
                maxjia = infos[startRound].max;
                maxmacd = Mathf.Abs(infos[startRound].dif);
            }
            MaxJia(infos[i]);
            MinJia(infos[i]);
            MaxCount(infos[i]);
            MaxMacd(infos[i]);
        }
        ShowJia();
        CreateStartItem();
        // Holding spans are tinted only when the room was already playing on entry, which is the
        // reconnect path.
        if (RoomInfo.status == 1)
        {
            JudgeDealArea();
        }
        ShowRightItem();
        RecordRightItem();
        UpDateDaysItem();
        StartCoroutine(ShowLoad(0));
        RoomInfo.status = 1;
        xianjia = stockitems[stockitems.Count - 1].shoupan;
    }
    /// <summary>
    /// Creates one item per round. The first item gets no previous entry, and each later item gets
    /// the round before it for comparison.
    /// </summary>
    public void CreateStartItem()
    {
        ClearList();
        for (int i = startRound; i < nowRound; i++)
        {
            var item = GetItems();
            stockitems.Add(item);
            if (i == startRound)
            {
                item.UpdateUI(infos[i],i-startRound, null);
            }
            else
            {
                item.UpdateUI(infos[i],i - startRound, infos[i - 1]);
            }
        }
        // The grid is laid out before each item positions its own parts.
        grid.GetComponent<MyGrideUpdate>().RePostion(true);
        foreach (var item in stockitems)
        {
            item.UIPosition();
        }
        // DrawLine appends to v1–v12, so ClearList at the start of this method is what keeps
        // points from piling up across rebuilds.
        DrawLine();
        foreach (var item in stockitems)
        {
            item.jy.gameObject.SetActive(dataType==0);
            item.macdImage.gameObject.SetActive(dataType == 1);
            if (item.macdbailine != null)
            {
                item.macdbailine.gameObject.SetActive(dataType == 1);
                item.macdhuangline.gameObject.SetActive(dataType == 1);
            }
        }
    }

    /// <summary>
    /// Tints each holding span red if its last close is above the close of the item just before the
    /// span, and green otherwise (ties are green), at 0.2 alpha. Because indexs[0] - 1 is read,
    /// each span must start at item 1 or later. For example, item 4 closes at 10 and span [5, 6, 7]
    /// ends at 11, so the span is red.
    /// </summary>
    public void JudgeDealArea()
    {
        print("重连");
        if (jyindexs.Count>0)
        {
            
            foreach (var indexs in jyindexs)
            {
                if (indexs.Count > 0)
                {
                    if (stockitems[indexs[indexs.Count-1]].shoupan > stockitems[indexs[0] - 1].shoupan)
                    {
                        foreach (var item in indexs)
                        {
                            stockitems[item].have.gameObject.SetActive(true);
                            stockitems[item].have.GetComponent<Image>().color = Color.red;
                            var tempColor = stockitems[item].have.GetComponent<Image>().color;
                            stockitems[item].have.GetComponent<Image>().color = new Color(tempColor.r, tempColor.g, tempColor.b, 0.2f);
                        }
                    }
                    else
                    {
                        foreach (var item in indexs)
                        {
                            stockitems[item].have.gameObject.SetActive(true);
                            stockitems[item].have.GetComponent<Image>().color = Color.green;
                            var tempColor = stockitems[item].have.GetComponent<Image>().color;
                            stockitems[item].have.GetComponent<Image>().color = new Color(tempColor.r, tempColor.g, tempColor.b, 0.2f);
                        }
                    }
                }
            }
        }

        if (nowindexs.Count > 0)
        {
            if (stockitems[nowindexs[nowindexs.Count-1]].shoupan>stockitems[nowindexs[0]-1].shoupan)
            {
                foreach (var item in nowindexs)
                {
                    stockitems[item].have.gameObject.SetActive(true);
                    stockitems[item].have.GetComponent<Image>().color = Color.red;
                    var tempColor = stockitems[item].have.GetComponent<Image>().color;
                    stockitems[item].have.GetComponent<Image>().color =new Color (tempColor.r,tempColor.g,tempColor.b,0.2f);
                    
                }
            }
            else
            {
                foreach (var item in nowindexs)
                {
                    stockitems[item].have.gameObject.SetActive(true);
                    stockitems[item].have.GetComponent<Image>().color = Color.green;
                    var tempColor = stockitems[item].have.GetComponent<Image>().color;
                    stockitems[item].have.GetComponent<Image>().color =new Color (tempColor.r,tempColor.g,tempColor.b,0.2f);
                }
            }

            // The open span's items go into nowstockitems so that later rounds appended by
            // CreateNewDaysItem extend and retint the same span.
            foreach (var item in nowindexs)
            {
                nowstockitems.Add(stockitems[item]);
            }
        }
    }

    /// <summary>
    /// Adds each item's points to the lists before calling that item's DrawLine for the matching
    /// line kind (1–6). When item i draws, each list holds i + 1 points.
    /// </summary>
    public void DrawLine()
    {
        for (int i = 0; i < stockitems.Count; i++)
        {
            v1.Add(stockitems[i].ma5);
            v7.Add(stockitems[i].ma51);
            stockitems[i].DrawLine(i, 1);
            v2.Add(stockitems[i].ma10);
            v8.Add(stockitems[i].ma101);
            stockitems[i].DrawLine(i, 2);
            v3.Add(stockitems[i].ma20);
            v9.Add(stockitems[i].ma201);
            stockitems[i].DrawLine(i, 3);
            v4.Add(stockitems[i].ma60);
            v10.Add(stockitems[i].ma601);
            stockitems[i].DrawLine(i, 4);
            v5.Add(stockitems[i].bai1);
            v11.Add(stockitems[i].bai11);
            stockitems[i].DrawLine(i, 5);
            v6.Add(stockitems[i].huang1);
            v12.Add(stockitems[i].huang11);
            stockitems[i].DrawLine(i, 6);
        }

        for (int i = 0; i < stockitems.Count-1; i++)
        {
            if ((stockitems[i + 1].shoupan - stockitems[i].shoupan) / stockitems[i].shoupan < 0.03f)
            {
                float x = stockitems[i + 1].shoupan;
                float y = stockitems[i].shoupan;
            }
        }
    }

    /// <summary>
    /// index is set to the count before the add, so it equals the item's list position and maps to
    /// infos[startRound + index]. A count above 0 extends the held span, 0 ends it, and a negative
    /// count leaves it untouched.
    /// </summary>
    public void CreateNewDaysItem(int count)
    {
        var item = GetItems();
        
        item.index = stockitems.Count;
        stockitems.Add(item);
        
        grid.GetComponent<MyGrideUpdate>().RePostion(true);

        if (count > 0)
        {
            item.have.gameObject.SetActive(true);
            nowstockitems.Add(item);
        }
        else if (count == 0)
        {
            nowstockitems.Clear();
        }

        // The whole open span is tinted by the local player's yingliCount: red when above 0, green
        // otherwise, at 0.2 alpha.
        if (nowstockitems.Count > 0)
        {
            if (FindPlayerByID(GameManager.user.uid).info.yingliCount>0)
            {
                foreach (var item1 in nowstockitems)
                {
                    item1.have.GetComponent<Image>().color = Color.red;
                    var tempColor = item1.have.GetComponent<Image>().color;
                    item1.have.GetComponent<Image>().color =new Color (tempColor.r,tempColor.g,tempColor.b,0.2f);
                }
            }
            else
            {
                foreach (var item1 in nowstockitems)
                {
                    item1.have.GetComponent<Image>().color = Color.green;
                    var tempColor = item1.have.GetComponent<Image>().color;
                    item1.have.GetComponent<Image>().color =new Color (tempColor.r,tempColor.g,tempColor.b,0.2f);
                }
            }
        }
    }
    
    /// <summary>
    /// Scrolls the grid to show its right end when it is wider than its parent. For example, a grid
    /// 2000 wide at scale 1 in an 800-wide parent gets x = -2000 + 400 = -1600. Narrower grids are
    /// not moved.
    /// </summary>
    public void ShowRightItem()
    {
        Vector2 gridSize = grid.GetComponent<RectTransform>().sizeDelta;
        Vector2 parentSize = grid.parent.GetComponent<RectTransform>().sizeDelta;

        if (gridSize.x * grid.localScale.x > parentSize.x)
        {
            grid.transform.localPosition = new Vector3(-gridSize.x * grid.localScale.x + parentSize.x / 2, 0);
        }
    }

    /// <summary>
    /// Keeps items whose world x lies strictly between the left and right markers. It then
    /// recomputes the axis range from their data, seeded with the first one, so at least one item
    /// must be visible.
    /// </summary>
    public void RecordRightItem()
    {
        rightstockitems.Clear();
        nowinfos.Clear();
        
        foreach (var item in stockitems)
        {
            if (item.transform.position.x > left.transform.position.x && item.transform.position.x < right.transform.position.x)
            {
                rightstockitems.Add(item);
                nowinfos.Add(infos[startRound + item.index]);
            }
        }
        
        maxjia = nowinfos[0].max;

        minjia = nowinfos[0].min;
        
        maxmacd = Mathf.Abs(nowinfos[0].dif);
        
        foreach (var item in nowinfos)
        {
            MaxJia(item);
            MinJia(item);
            MaxCount(item);
            MaxMacd(item);
        }
        
        ShowJia();
    }
    
    /// <summary>
    /// Works like RecordRightItem but widens the window by half the template item's width on each
    /// side, so items cut off at either edge still count toward the axis range.
    /// </summary>
    public void SlideNewJia()
    {
        rightstockitems.Clear();
        nowinfos.Clear();

        foreach (var item in stockitems)
        {
            var aa = stockitem.GetComponent<RectTransform>().sizeDelta.x / 2;
            
            if (item.transform.position.x > left.transform.position.x-aa && item.transform.position.x < right.transform.position.x+aa)
            {
                rightstockitems.Add(item);
                nowinfos.Add(infos[startRound + item.index]);
            }
        }

        maxjia = nowinfos[0].max;

        minjia = nowinfos[0].min;

        maxmacd = Mathf.Abs(nowinfos[0].dif);
        
        foreach (var item in nowinfos)
        {
            MaxJia(item);
            MinJia(item);
            MaxCount(item);
            MaxMacd(item);
        }

        ShowJia();
    }

    /// <summary>
    /// Re-renders every existing item from the cache by position and redraws all lines. Unlike
    /// CreateStartItem, it doesn't toggle macdImage, so new items keep the template's MACD image
    /// state.
    /// </summary>
    public void UpDateDaysItem()
    {
        ClearList();
        
        for (int i = 0; i < stockitems.Count; i++)
        {
            if (i == 0)
            {
                stockitems[i].UpdateUI(infos[startRound + i],i, null);
            }
            else
            {
                stockitems[i].UpdateUI(infos[startRound + i], i,infos[startRound + i - 1]);
            }
        }
        grid.GetComponent<MyGrideUpdate>().RePostion(true);
        foreach (var item in stockitems)
        {
            item.UIPosition();
        }
        DrawLine();
        foreach (var item in stockitems)
        {
            item.jy.gameObject.SetActive(dataType==0);
            if (item.macdbailine != null)
            {
                item.macdbailine.gameObject.SetActive(dataType == 1);
                item.macdhuangline.gameObject.SetActive(dataType == 1);
            }
        }
    }

    /// <summary>
    /// Clones the hidden template into the grid at unit scale and makes it active. FindGetChild on
    /// the clone runs before it is used.
    /// </summary>
    private StockItem GetItems()
    {
        var item = UnityEngine.Object.Instantiate(stockitem);
        item.transform.SetParent(grid.transform);
        item.transform.localScale = Vector3.one;
        item.gameObject.SetActive(true);
        item.FindGetChild();
        return item;
    }

    /// <summary>
    /// MaxJia, MinJia and MaxMacd only extend running extremes, so callers seed the fields from the
    /// first entry before looping.
    /// </summary>
    void MaxJia(Stockinfo info)
    {
        if (maxjia < info.max)
        {
            maxjia = info.max;
        }
    }

    void MinJia(Stockinfo info)
    {
        if (minjia > info.min)
        {
            minjia = info.min;
        }
    }
    void MaxCount(Stockinfo info)
    {
    }
    /// <summary>
    /// MACD range is symmetric: the largest absolute value among dif, dea and macd.
    /// </summary>
    void MaxMacd(Stockinfo info)
    {
        if (maxmacd < Mathf.Abs(info.dif))
        {
            maxmacd = Mathf.Abs(info.dif);
        }
        if (maxmacd < Mathf.Abs(info.dea))
        {
            maxmacd = Mathf.Abs(info.dea);
        }
        if (maxmacd < Mathf.Abs(info.macd))
        {
            maxmacd = Mathf.Abs(info.macd);
        }
    }
    /// <summary>
    /// Splits the price range into quarters. For example, min 10 and max 14 give labels 10, 11, 12,
    /// 13, 14.
    /// </summary>
    void ShowJia()
    {
        var temp = (maxjia- minjia)/4;

        t1.text = minjia.ToString();
        t2.text = (minjia + temp).ToString();
        t3.text = (minjia + temp*2).ToString();
        t4.text = (minjia + temp * 3).ToString();
        t5.text = maxjia.ToString();

        // The MACD label is rounded up to a step of 0.05. For example, maxmacd 0.234 × 10 = 2.34,
        // which rounds up to 3, and 3 / 20 gives ±0.15.
        t6.text = (-Mathf.CeilToInt(maxmacd * 10) / 20f).ToString();
        t7.text = (Mathf.CeilToInt(maxmacd * 10) / 20f).ToString();
    }
    public void OnClickCount()
    {
        deal.gameObject.SetActive(!deal.gameObject.activeSelf);
    }
    public void SetDealCount(int count)
    {
        dealcount = count;
    }
    public void OnClickMr()
    {
        OnClick(1);
    }
    public void OnClickMc()
    {
        OnClick(2);
    }

    public void OnClickGw()
    {
        OnClick(3);
    }
    public void OnClickCy()
    {
        OnClick(4);
    }

    /// <summary>
    /// Gates every trade button. Waiting (0) and settlement (2) states block all actions. Buy is
    /// refused above a 10% rise and sell above a 10% fall, each measured against the previous
    /// close. Both checks read the last two items, so at least two must exist.
    /// </summary>
    private void OnClick(int type)
    {
        if (RoomInfo.status == 0)
        {
            if (players.Count == 1)
            {
                CommonController.ShowMessage("等待状态无法操作！");
            }
            else
            {
                CommonController.ShowMessage("正在等待其他玩家！");
            }

            return;
        }

        if (RoomInfo.status == 2)
        {
            CommonController.ShowMessage("结算状态无法操作！");
            return;
        }

        if (type == 1)
        {
            // For example, a previous close of 10 and a last close of 11.2 give 0.12 > 0.1, so the
            // buy is refused. A last close of exactly 11 gives 0.1, which is not above the limit.
            if ((stockitems[stockitems.Count - 1].shoupan - stockitems[stockitems.Count - 2].shoupan) / stockitems[stockitems.Count - 2].shoupan > 0.1f)
            {
                CommonController.ShowMessage("当前已涨停，无法购买！");
                return;
            }
        }

        if (type == 2)
        {
            if ((stockitems[stockitems.Count - 2].shoupan - stockitems[stockitems.Count - 1].shoupan) / stockitems[stockitems.Count - 2].shoupan > 0.1f)
            {
                CommonController.ShowMessage("当前已跌停，无法卖出！");
                return;
            }
        }

        // gw and cy need no quantity and are sent directly. Buy/sell in the basic single-player
        // room are sent with quantity 0. All other rooms open the deal panel to choose an amount.
        if (type == 3 || type == 4)
        {
            ReqClick(type);
        }
        else if(RoomInfo.roomType == 0 && RoomInfo.difen == 0)
        {
            dealcount = 0;
            ReqClick(type);
        }
        else
        {
            // With IsGame set, pressing a trade button while the panel is open closes it instead
            // of reopening. Otherwise the panel is always opened and set to this type.
            if (IsGame == true)
            {
                if (deal.gameObject.activeSelf)
                {
                    deal.gameObject.SetActive(false);
                    return;
                }

                deal.gameObject.SetActive(true);
                deal.SetDeal(type);
            }
            else
            {
                deal.gameObject.SetActive(true);
                deal.SetDeal(type);
            }
        }
    }
    
    /// <summary>
    /// 请求点击操作按钮
    /// </summary>
    public void ReqClick(int type)
    {
        StockActionInfo info = new StockActionInfo();
        info.roomNum = RoomInfo.roomNum;
        info.uid = GameManager.user.uid;
        info.nowRound = nowRound;
        
        info.type = type;
        info.buyCount = dealcount;
        MyClient.ins.Send(MsgEnum.StockAction,info);

        mrbutton.interactable = false;
        mcbutton.interactable = false;
        cybutton.interactable = false;
        gwbutton.interactable = false;
    }
    
    /// <summary>
    /// 响应点击 买入 卖出
    /// </summary>
    public void ResClick(JSONObject data)
    {
        mrbutton.interactable = true;
        mcbutton.interactable = true;
        cybutton.interactable = true;
        gwbutton.interactable = true;

        var info = data.DeserializeObject<StockActionInfo>();

        FindPlayerByID(info.uid).ResPlayer(info);

        FindPlayerByID(info.uid).PlayerData();
        if (info.uid == GameManager.user.uid)
        {
            // The server's round minus the local round is the number of new items. For example,
            // nowRound 40 and a reply of 43 give 3 items appended in NewDays.
            tempCount = info.nowRound - nowRound;
            nowRound = info.nowRound;

            leftRoundText.text = $"回合数：{maxRound-nowRound}";

            if (maxRound - nowRound == 10)
            {
                CommonController.ShowMessage(MyText.SetYellow("本轮还有 10 回合结束，请注意结算！"));
            }
            
            if (maxRound - nowRound == 1)
            {
                ShowAddRound();
            }

            ShowRightItem();
            RecordRightItem();
            // NewDays runs before Status is updated below, so its limit checks see the holding
            // state from before this action.
            NewDays(info.type, (int)info.nowCount);

            if (info.nowCount != 0)
            {
                FindPlayerByID(GameManager.user.uid).info.Status = 1; // 玩家是持有股票的
            }
            if (info.nowCount == 0)
            {
                FindPlayerByID(GameManager.user.uid).info.Status = 0; // 玩家是不持有股票的
            }

            gwbutton.gameObject.SetActive(FindPlayerByID(GameManager.user.uid).info.nowCount == 0);
            cybutton.gameObject.SetActive(FindPlayerByID(GameManager.user.uid).info.nowCount != 0);
            // This runs after NewDays, so in the basic single-player room it replaces NewDays'
            // limit-based enabling with the hold/not-hold rule.
            if (RoomInfo.roomType == 0 && RoomInfo.difen == 0)
            {
                if (info.nowCount != 0)
                {
                    mrbutton.interactable = false;
                    mcbutton.interactable = true;
                }
                if (info.nowCount == 0)
                {
                    mrbutton.interactable = true;
                    mcbutton.interactable = false;
                }
            }

            if (RoomInfo.roomType == 2 && RoomInfo.difen == 0 && maxRound - nowRound==0)
            {
                print("对战模式中，自己回合为 0！");

                foreach (var go in players)
                {
                    if (go.info.uid != GameManager.user.uid)
                    {
                        go.ShowOtherData();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Appends tempCount items, redraws, and applies price limits to the buttons. Entries index - 1
    /// and index - 2 are the two latest rounds, so nowRound must be at least 2. A holder loses sell
    /// after a fall over 10% and buy after a rise over 10%. A non-holder has only buy checked.
    /// </summary>
    void NewDays(int type, int count)
    {
        Stopwatch sp = new Stopwatch();
        sp.Start();

        int index = nowRound;
        for (int i = 0; i < tempCount; i++)
        {
            CreateNewDaysItem(count);
        }

        // ShowRightItem runs before RecordRightItem, so the axis range is taken from the
        // scrolled-to right end that includes the new items.
        ShowRightItem();
        RecordRightItem();
        UpDateDaysItem();
        if (FindPlayerByID(GameManager.user.uid).info.Status == 1)
        {
            if ((infos[index - 2].end - infos[index - 1].end) / infos[index - 2].end > 0.1f)
            {
                mcbutton.GetComponent<Button>().interactable = false;
            }
            else
            {
                mcbutton.GetComponent<Button>().interactable = true;
            }

            if ((infos[index - 1].end - infos[index - 2].end) / infos[index - 2].end > 0.1f)
            {
                mrbutton.GetComponent<Button>().interactable = false;
            }
            else
            {
                mrbutton.GetComponent<Button>().interactable = true;
            }
        }

        if (FindPlayerByID(GameManager.user.uid).info.Status == 0)
        {
            if ((infos[index - 1].end - infos[index - 2].end) / infos[index - 2].end > 0.1f)
            {
                mrbutton.GetComponent<Button>().interactable = false;
            }
            else
            {
                mrbutton.GetComponent<Button>().interactable = true;
            }
        }

        sp.Stop();
        print("本次加载数据用时：" + sp.ElapsedMilliseconds + " ms");
        xianjia = stockitems[stockitems.Count - 1].shoupan;
    }

    /// <summary>
    /// Empties all twelve point lists; every caller rebuilds them through DrawLine right after.
    /// </summary>
    private void ClearList()
    {
        v1.Clear();
        
        v2.Clear();
        
        v3.Clear();
        
        v4.Clear();
        
        v5.Clear();
        
        v6.Clear();
        
        v7.Clear();
        
        v8.Clear();

        v9.Clear();
        
        v10.Clear();
        
        v11.Clear();
        
        v12.Clear();
    }

    /// <summary>
    /// Battle mode (room type 2, difen 0) never offers extra rounds.
    /// </summary>
    public void ShowAddRound()
    {
        if (RoomInfo.roomType == 2 && RoomInfo.difen == 0)
        {
            return;
        }

        CommonController.ShowPopUp("本轮即将结束，是否添加 150 回合？\n(会员免费，非会员需要 500 元宝)\n点击确定将继续150回合，并扣500元宝！",
            AddRound);
    }

    /// <summary>
    /// Requests extra rounds only when the local ingot balance is at least 500; otherwise it offers
    /// the shop. The recharge prompt opens after the next fixed-update step rather than
    /// immediately.
    /// </summary>
    void AddRound()
    {
        if (GameManager.user.ingot < 500)
        {
            StartCoroutine(AddRoundYeid());
            return;
        }
        JSONObject data = new JSONObject();
        data.AddField("roomNum",RoomInfo.roomNum);
        MyClient.ins.Send(MsgEnum.StockAddRound,data);
    }

    IEnumerator AddRoundYeid()
    {
        yield return new WaitForFixedUpdate();
        CommonController.ShowPopUp("元宝不足，是否充值？",ToShop);
    }

    void ToShop()
    {
        ShopController.ShowView();
            
        ShopController.UI.UpdateGold();
    }

    /// <summary>
    /// 蜡烛图与 MACD 切换
    /// </summary>
    void OnClickListType()
    {
        if (dataType == 0)
        {
            foreach (var item in stockitems)
            {
                item.jy.gameObject.SetActive(false);
                item.macdImage.gameObject.SetActive(true);
                if (item.macdbailine != null)
                {
                    item.macdbailine.gameObject.SetActive(true);
                    item.macdhuangline.gameObject.SetActive(true);
                }
            }
            macdxian.gameObject.SetActive(true);
            dataType = 1;
        }
        else if (dataType == 1)
        {
            foreach (var item in stockitems)
            {
                item.jy.gameObject.SetActive(true);
                item.macdImage.gameObject.SetActive(false);
                if (item.macdbailine != null)
                {
                    item.macdbailine.gameObject.SetActive(false);
                    item.macdhuangline.gameObject.SetActive(false);
                }
            }
            macdxian.gameObject.SetActive(false);
            dataType = 0;
        }
    }

    /// <summary>
    /// index is relative to startRound. The first item has no previous day for comparison, and
    /// negative indices are ignored.
    /// </summary>
    public void OnClickDaysData(int index)
    {
        if (index > 0)
        {
            daysdata.UpdateUI(infos[startRound + index],infos[startRound + index - 1]);
        }
        else if (index == 0)
        {
            daysdata.UpdateUI(infos[startRound + index],null);
        }
    }


    /// <summary>
    /// A waiting room can be left at once. After settlement the client goes straight to the hall.
    /// During play, battle rooms refuse to leave and others ask for confirmation.
    /// </summary>
    public void OnClickLeaveRoom()
    {
        if (RoomInfo.status == 0)
        {
            ReqLeaveRoom();
        }
        else if (RoomInfo.status == 2)
        {
            WindowsManager.ToHall();
        }
        else
        {
            if (RoomInfo.roomType == 2)
            {
                CommonController.ShowPopNotice("当前游戏为对战模式，不能提前申请离开！");
            }
            else
            {
                CommonController.ShowPopUp("是否申请离开房间！", ReqLeaveRoom);
            }
        }
    }

    /// <summary>
    /// Marks that the client should leave by itself, and does so at once if settlement (status 2)
    /// has already begun.
    /// </summary>
    public void IsZiDongTuichu()
    {
        isZidongTuichu = true;
        if (RoomInfo.status == 2)
        {
            // 回合炼约状态  并自动退出
            ReqLeaveRoom();
        }
    }

    /// <summary>
    /// 广播 
    /// </summary>
    public void Speak(JSONObject data)
    {
        // Shows the message on the speaker's seat; tUID is passed on unchanged.
        SpeakInfo info = data.DeserializeObject<SpeakInfo>();
        
        FindPlayerByID(info.uid).Speak(info.content, info.tUID);
    }

    /// <summary>
    /// Only maxRound and the timer change; nowRound stays, so the rounds-left label grows by the
    /// added amount.
    /// </summary>
    public void ResAddRound(JSONObject data)
    {
        StockAddRoundInfo info = data.DeserializeObject<StockAddRoundInfo>();
        //初始化回合数和局数
        maxRound = info.maxRound;
        lefttime = info.leftTime;
        leftRoundText.text = $"回合数：{maxRound-nowRound}";
    }
    
    /// <summary>
    /// Updates the online indicator of the named player's seat.
    /// </summary>
    public void ResDissOnline(JSONObject data)
    {
        DissOnlineInfo info = data.DeserializeObject<DissOnlineInfo>();
        FindPlayerByID(info.uid).SetDissOnline(info.isOnline);
    }
    
    /// <summary>
    /// Ends the round locally: holding spans are dropped and status 2 blocks trade buttons. In
    /// battle mode, the other players' data is revealed before the result view opens.
    /// </summary>
    public void ResSingleResult(JSONObject data)
    {
        jyindexs.Clear();
        nowindexs.Clear();
        RoomInfo.status = 2; // 炼约中
        
        if (RoomInfo.roomType == 2&&RoomInfo.difen== 0)
        {
            foreach (var item in players)
            {
                if (item.info.uid != GameManager.user.uid)
                {
                    item.ShowOtherData();
                }
            }
        }
        
        srinfo = data.DeserializeObject<StockSingleResultInfo>();
        
        StartCoroutine(ShowSingleResult());
    }

    /// <summary>
    /// The result view first appears at 0.01 alpha, then becomes fully opaque after 0.1 s. The
    /// effect and scores start at that point, and the same delay is passed to the score display.
    /// </summary>
    IEnumerator ShowSingleResult()
    {
        StockSingleResultController.ShowView(false);

        var canvasGroup = StockSingleResultController.UI.GetComponent<CanvasGroup>();
        if (canvasGroup == null)
        {
            canvasGroup = StockSingleResultController.UI.gameObject.AddComponent<CanvasGroup>();
        }
        canvasGroup.alpha = 0.01f;
        
        float time = 0.1f;
        yield return new WaitForSeconds(time);
        
        StockSingleResultController.UI.GetComponent<CanvasGroup>().alpha = 1;

        StockSingleResultController.UI.ShowEffert();
        
        StockSingleResultController.UI.ResPlayerScore(srinfo, time);
    }

    /// <summary>
    /// Shows the prize popup with the list sent by the server.
    /// </summary>
    public void ResNromalPrize(JSONObject data) 
    {
        List<PrizeInfo> prizeInfos = data.DeserializeObject<List<PrizeInfo>>();

        GetPrizeController.ShowView();
        GetPrizeController.UI.SetShow(prizeInfos);
    }

    /// <summary>
    /// Type 0 means the room was dissolved, and everyone returns to the hall. Type 1 means a player
    /// left: the local user returns to the hall, while for anyone else their entry is removed,
    /// their seat cleared and the layout rebuilt.
    /// </summary>
    public void ResLeaveRoom(JSONObject data)
    {
        int type = data.GetInt("type");
        var name = data.GetString("nickName");

        if (type == 0)
        {
            // 退出房间
            WindowsManager.ToHall();
            CommonController.ShowMessage("房间已被" + name.SetBlue() + "解散");
        }
        else if (type == 1)
        {
            if (data.GetInt("uid") == GameManager.user.uid)
            {
                WindowsManager.ToHall();
                
                CommonController.ShowMessage("您已离开房间");
                return;
            }
            PlayerInfo info = RoomInfo.players.Find(go => go.uid == data.GetInt("uid"));
            RoomInfo.players.Remove(info);
            
            var item = FindPlayerByID(info.uid);
            item.SetPlayer(null);
            item.UpdatePlayer();
            UpdatePlayer();
            CommonController.ShowMessage(name.SetBlue() + "已离开房间");
        }
    }
}

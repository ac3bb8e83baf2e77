/*
 * Holds game-room and player state as static and serializable data, plus small scene helpers.
 * RoomInfo keeps one room's settings and seated players in static fields that any code can read,
 * and Init resets part of them between rooms. Manager routes its user property to GameManager and
 * keeps shared screen values and a per-object action table. GetWifi appends clock, battery and
 * network lines to one Text on timers. MoveTo, MoveToV2 and MoveToV3 slide their own transform
 * toward a point each frame, then stop, hide, destroy or call back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// All members are static, so only one room's state exists per process and every reader sees the
/// latest write.
/// </summary>
public class RoomInfo
{
    public static int canSpeak = 1;
    public static List<int> pi=new List<int>();
    public static int jiao = -1;
    
    public static int type = -1;
    public static int bankerSetNo = -1;
    public static int bankerCount = 1;
    public static long nowBankerchengji;
    public static long bankerId = 0;
    public static int createrId = -1;
    public static int maxRound = 0;
    public static List<PlayerInfo> players = new List<PlayerInfo>();
    public static int difen = 0;
    public static int dzdifen = 0;
    public static int lostCards = 0;
    public static int userId = 0;
    public static int benlunfen = 0;
    public static int status = 0;
    public static int laizi = -2;
    public static int nowRound = 0;
    public static int nowplayNum = 0; //当前出牌次数
    public static int tzgame = 0;
    public static int cansplitbomb = 1;
    public static int nnplayMethod;
    public static int nnmoshi;
    public static int cansplitsw = 1;
    public static int canSandaier = 1;
    public static int ruan = 0;
    public static int ying = 0;
    public static int laizha = -1;
    public static int playerCount = 4;
    /// <summary>
    /// 群牌
    /// </summary>
    public static int isClubZidong;
    /// <summary>
    /// 群名字
    /// </summary>
    public static string curClubName = "";
    /// <summary>
    /// 群id
    /// </summary>
    public static int curClubID = -1;
    public static int payType = 0;
    //群主账号
    public static string curClubLeader;
    public static int tmp18;
    public static int roomNum;
    public static int roomType;
    public static int baseCost;
    public static int bankerMethod;
    public static long bankerMoney;
    public static string bankerName;
    public static int nowBankerUID;
    public static int continueLai;
    public static int swmust;
    /// <summary>
    /// Resets only the fields assigned below, back to their declared starting values. Others such
    /// as type, nowRound, payType and the pi list keep what the previous room left. The players
    /// list is cleared in place, so references held elsewhere also see it empty.
    /// </summary>
    public static void Init()
    {
       canSpeak = 1;
        jiao = -1;
        maxRound = 0;
        players.Clear();
        createrId = -1;
       playerCount = 4;
        bankerId = 0;
        roomNum = 0;
        curClubLeader = "";
        curClubName = "";
        difen = 0;
        lostCards = 0;
        userId = 0;
        benlunfen = 0;
        status = 0;
        bankerSetNo = -1;
        laizi = -2;
        isClubZidong = 0;
    }
    public static int canming;
    public static int showCardsCount;
    public static int limitFive;
    public static int dzplaytype;
    public static int jiesanfafen;
    internal static int zhongfabailian;
}
/// <summary>
/// Marked Serializable so its public fields can be serialized as a unit. uid, que, seatNo, duiyou
/// and havejiabei start at -1, and the four lists start empty rather than null, so callers can add
/// to them without null checks.
/// </summary>
[Serializable]
public class PlayerInfo
{
    public long uid=-1;
    public int que=-1;
    public int isVip;
    public long nowCount;
    public long joinChibi;
    public string nickname;
    public int seatNo=-1;
    public int banker;
    public int zhuang;
    public int you;
    //----------------------
    public int paiCount;
    public string headUrl="";
    public int sex;
    public int zhanji;
    public int mingji;
    public int yingpai;
    public int duiyou=-1;
    public int zhuafen;
    public int isReady;
    public int isDizhu;
    public int huanledou;
     public double gold;
    public double ingot;
    public double score;
    public int diaoxian;
    public int isOnline;
    public int isHouseOwner;
    public int haveFinish;
    public double shizhi;
    public double chicang;
    public double chibi;
    public double xianjia;
    public double chengben;
    public double allyingli;
    public double yingliCount;
    public double yingli;
    public int qiangzhuang;
    public int jiaofen;
    public int havejiabei=-1;
    public int nowRound;
    public int Status;    
    public int tempScore;
    public int allScore;
    public int iszidong;
    public int mingpai;
    public int chipeng;
    public string ip;

    public List<SCMJActionInfo> cpgs = new List<SCMJActionInfo>();
    public List<int> handcards = new List<int>();
    public List<int> deskcards = new List<int>();
    public List<MJHuInfo> hus = new List<MJHuInfo>();
}
/// <summary>
/// 管理类
/// </summary>
public class Manager {
    /// <summary>
    /// Has no storage of its own: reads and writes go straight to GameManager.user, so both names
    /// always refer to the same object.
    /// </summary>
    public static UserInfo user
    {
        get
        {
           return GameManager.user;
        }
        set
        {
            GameManager.user = value;
        }
    }
    /// <summary>
    /// Keyed by GameObject, so each object can hold at most one Action here.
    /// </summary>
    public static Dictionary<GameObject,Action> updates = new Dictionary<GameObject,Action>();
    public static Vector2 screenSize = new Vector2(1, 1);
    public static Vector2 screenScale = new Vector2(1, 1);
    internal static char downloadAddress;
    internal static bool useSave;
}
public class GetWifi : MonoBehaviour
{
    public Text textlog;
    /// <summary>
    /// The coroutines are started by name string, so the three method names must match exactly; a
    /// rename would fail at runtime rather than at compile time.
    /// </summary>
    void Start()
    {
        StartCoroutine("UpdataTime");
        StartCoroutine("UpdataBattery");
        StartCoroutine("UpdataNetWorker");
    }
    void OnGUI()
    {

    }
    /// <summary>
    /// First writes the bare hour and minute, then waits out the rest of the current minute so
    /// later lines land near minute boundaries. At 10:15:42 it waits 18 seconds, then logs every 60
    /// seconds. Numbers are not zero-padded, so 9:05 appears as "9:5".
    /// </summary>
    IEnumerator UpdataTime()
    {
        DateTime time = DateTime.Now;
        textlog.text += string.Format("{0}:{1}", time.Hour, time.Minute);
        yield return new WaitForSeconds((60 - time.Second));
        while (true)
        {
            time = DateTime.Now;
            textlog.text += "\n当前系统时间:" + string.Format("{0}:{1}", time.Hour, time.Minute);
            yield return new WaitForSeconds((60));
        }

    }
    /// <summary>
    /// Appends a battery line at once and then every 300 seconds for as long as the component runs.
    /// </summary>
    IEnumerator UpdataBattery()
    {
        while (true)
        {
            textlog.text += "\n当前手机电量:" + GetBatteryLevel();
            yield return new WaitForSeconds((300));
        }

    }
    IEnumerator UpdataNetWorker()
    {
        while (true)
        {
            GetNetWoker();
            yield return new WaitForSeconds((300));
        }
    }
    /// <summary>
    /// Reads the Linux sysfs capacity file. Any read or parse failure is logged and yields -1, so
    /// -1 in the log means unknown rather than an empty battery.
    /// </summary>
    int GetBatteryLevel()
    {
        try
        {
            return int.Parse(File.ReadAllText("/sys/class/power_supply/battery/capacity"));
        }
        catch (Exception e)
        {          
            Debug.Log("读取失败; " + e.Message); 
        }
        return -1;
    }
    /// <summary>
    /// Appends its message without a leading newline, so it runs on from the previous log line. If
    /// reachability matches none of the three values, nothing is written.
    /// </summary>
    void GetNetWoker()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            textlog.text += "网络不可用状态";
            return;
        }
        else if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
        {
            textlog.text += "当用户使用WiFi或网线时";
            return;
        }
        else if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
        {
            textlog.text += "当用户使用移动网络时";
        }
    }
}
/// <summary>
/// Moves the object toward a target each frame, then either stays there or hides after a delay.
/// commonCall runs once on arrival and hideCall runs once after hiding.
/// </summary>
public class MoveTo : MonoBehaviour
{ 
    Vector2 targetpos;//目标位置
    float speed = 0;//后期调节
    public float startSpeed = 1800;
    public CallBack hideCall;
    public CallBack commonCall;
    bool go;
    bool commonShow;
    float hideTime;
    /// <summary>
    /// 移动
    /// </summary>
    /// <param name="from">坐标1</param>
    /// <param name="target">坐标2</param>
    /// <param name="show">以后是隐藏还是改变sortphase</param>
    /// <param name="hideTime">到达目的地隐藏</param>
   public void Move(Vector3 from, Vector3 target,bool show = true,float hideTime  = 0.5f)
    {
        // Activates the object and jumps it to from before moving, so any earlier move is
        // replaced. Speed scales with screen width against 1280: startSpeed 1800 on a 1920-wide
        // screen gives 2700.
        this.hideTime = hideTime;
        speed = startSpeed* Screen.width / 1280f;
        this.gameObject.SetActive(true);
        transform.position = from;
        targetpos = target;
        go = true;
        commonShow = show;
        // Stores the sign of each axis offset (1, 0 or -1) in right and up.
        if (target.x - transform.position.x > 0)
        {
            right = 1;
        }
        else if (target.x - transform.position.x == 0)
        {
            right = 0;
        }
        else if (target.x - transform.position.x < 0)
        {
            right = -1;
        }
        if (target.y - transform.position.y > 0)
        {
            up = 1;
        }
        else if (target.y - transform.position.y == 0)
        {
            up = 0;
        }
        else if (target.y - transform.position.y < 0)
        {
            up = -1;
        }
    }
    int right;
    int up;
    bool Common()
    {
        if (right == 1)
        {
            if (targetpos.x - transform.position.x <= 0)
            {
                return true;
            }
        }
        else if (right == -1)
        {
            if (targetpos.x - transform.position.x >= 0)
            {
                return true;
            }
        }
        if (up == 1)
        {
            if (targetpos.y - transform.position.y <= 0)
            {
                return true;
            }
        }
        else if (up == -1)
        {
            if (targetpos.y - transform.position.y >= 0)
            {
                return true;
            }
        }
        return false;
    }
    void Update()
    {
        if (go)
        {
            // Arrival means within 0.001 units. On arrival the MoveUP component, if present, is
            // disabled, and commonCall fires once and is then cleared.
            if (Vector2.Distance(transform.position, targetpos) <= 0.001f)
            {
                MoveUP move = GetComponent<MoveUP>();
                if (move != null)
                {
                    move.enabled = false;
                }
                if (commonCall != null)
                {
                    commonCall();
                    commonCall = null;
                }
                // Snapping to the exact target on every arrival frame keeps the object in place
                // while hideTime counts down.
                transform.position = targetpos;
                if (commonShow)
                {
                    go = false;                    
                    return;
                }
                else
                {
                    // With show false the object waits at the target. A hideTime of 0.5 at 60
                    // frames per second takes about 30 frames, then the object is deactivated and
                    // hideCall fires once.
                    hideTime -= Time.deltaTime;
                    if (hideTime <= 0)
                    {
                        this.gameObject.SetActive(commonShow);
                        go = false;
                        if (hideCall != null)
                        {
                            hideCall();
                            hideCall = null;
                        }
                    }
                }
            }
            else
            {
                // The step per frame is speed times fixedDeltaTime times width/1280, so it follows
                // the fixed timestep, not the frame time. MoveTowards never overshoots the target.
                transform.position = Vector3.MoveTowards(transform.position, targetpos, speed * Time.fixedDeltaTime * (Screen.width / 1280f));
            }
        }
    }    
}
/// <summary>
/// After MoveTo is called, moves toward target at Speed units per second, then applies the hide
/// mode once.
/// </summary>
public class MoveToV2 : MonoBehaviour
{
    [HideInInspector]
    public Vector3 target = new Vector3(0, 0, 0);//目标位置
    public Transform targ;
    public float Speed;
    public bool go;
    int hide = 0;
    void Start()
    {
    }
    public void MoveTo(Vector3 target,float speed,int hide = 0)
    {
        this.target = target;
        Speed = speed;
        go = true;
        this.hide = hide;
    } 
    void Update()
    {
        if (!go)
        { 
            return;
          }
        // Vector2.MoveTowards returns a Vector2, which converts back with z set to 0, so the
        // object is flattened onto z = 0 as it moves.
        transform.position = Vector2.MoveTowards(transform.position, target, Speed * Time.deltaTime);
        if (Vector2.Distance(transform.position, target) < 0.001f)
        {
            // hide 1 deactivates the object, 2 destroys the GameObject, and 0 or any other value
            // leaves it in place.
            switch (hide)
            {
                case 1:
                    this.gameObject.SetActive(false);
                    break;
                case 2:
                    Destroy(this.gameObject);
                    break;
                case 0:
                    break;
            }
            go = false;
        }           
    }
}

/// <summary>
/// Works like MoveToV2 but moves in full 3D, so z is kept.
/// </summary>
public class MoveToV3 : MonoBehaviour
{
    [HideInInspector]
    public Vector3 target = new Vector3(0, 0, 0);//目标位置
    public Transform targ;
    public float Speed;
    public bool to;
    int hide = 0;
    void Start()
    {
        // Starts moving on its own toward targ's position as it stands at Start, at 1 unit per
        // second. targ must be assigned or Start throws, and later movement of targ is not
        // followed.
        MoveTo(targ.position, 1f, 0);
    }
    public void MoveTo(Vector3 target, float speed, int hide = 0)
    {
        this.target = target;
        Speed = speed;
        to = true;
        this.hide = hide;
    }
    void Update()
    {
        if (!to)
        {
            return;
        }
        transform.position = Vector3.MoveTowards(transform.position, target, Speed * Time.deltaTime);

        if (Vector3.Distance(transform.position, target) < 0.001f)
        {
            switch (hide)
            {
                case 1:
                    this.gameObject.SetActive(false);
                    break;
                case 2:
                    Destroy(this.gameObject);
                    break;
                case 0:
                    break;
            }
            to = false;
        }
    }
}

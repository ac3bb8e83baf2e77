using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// One slot spin result: balances after the spin, bet, per-line wins, the symbol map and any extra
/// prize rounds.
/// </summary>
public class SHZPrizeInfo
{
    public double nowGold;
    public double nowIngot;
    public int betLineCount;
    public double betScore;
    public double normalScore;
    public int allRate;
    public double xmlScore;
    public int prizeType;
    public List<int> map = new List<int>();
    public List<HSZLineInfo> lines = new List<HSZLineInfo>();
    public SHZXMLPrize xmlprize = new SHZXMLPrize();
}

/// <summary>
/// Extra prize rounds: how many remain and what each one paid.
/// </summary>
public class SHZXMLPrize
{

    public class SHZXMLPrizeItem
    {
        public int index;
        public int rate;
        public double prize;
    }

    public int leftCount;
    public List<SHZXMLPrizeItem> prizes = new List<SHZXMLPrizeItem>();
}

/// <summary>
/// A winning line with the grid cells that make it up.
/// </summary>
public class HSZLineInfo
{
    public int index;
    public int line;
    public List<SHV2> pos = new List<SHV2>();
}

/// <summary>
/// Integer grid coordinate used by HSZLineInfo.
/// </summary>
public class SHV2
{
    public int x;
    public int y;
    public SHV2(int x, int y)
    {
        this.x = x;
        this.y = y;
    }
}

/// <summary>
/// One drawn point: i and h are kept as given, x and y are stored rounded to two decimals.
/// </summary>
public class HHCV2
{
    public float x;
    public float y;

    public int i;
    public int h;
    public int c;
    /// <summary>
    /// Argument order is (i, h, x, y, c), not the field order; x and y are stored rounded to two
    /// decimals, so 1.234f is kept as 1.23.
    /// </summary>
    public HHCV2(int i, int h, float x, float y, int c)
    {
        this.i = i;
        this.h = h;
        // Math.Round on the float promoted to double uses round-half-to-even by default, and the
        // result is cast back to float, so the stored value can differ slightly from two exact
        // decimals.
        this.x = (float)Math.Round(x, 2);
        this.y = (float)Math.Round(y, 2);
        this.c = c;
    }

    /// <summary>
    /// c is left out of the text form.
    /// </summary>
    public override string ToString()
    {
        return "    i   " + i + " h " + h + "   x   " + x + "   y   " + y;
    }
}

/// <summary>
/// Grid cell with an optional value; the parameterless constructor leaves h, v and n at 0.
/// </summary>
public class P2
{
    public int h;
    public int v;

    /// <summary>
    /// 点的值
    /// </summary>
    public int n;

    public P2()
    {
    }

    /// <summary>
    /// n stays 0 when only the position is given.
    /// </summary>
    public P2(int h, int v)
    {
        this.h = h;
        this.v = v;
    }

    public P2(int h, int v, int n)
    {
        this.h = h;
        this.v = v;
        this.n = n;
    }

    /// <summary>
    /// Debug text; all three fields are printed.
    /// </summary>
    public override string ToString()
    {
        return "h " + h + " v " + v + "   n " + n;
    }
}
public class Club
{
    public int clubid;
    public int clubName;
    public int notice;
    public string clubHeadUrl;
}

/// <summary>
/// 俱乐部的成员
/// </summary>
public class ClubUser
{
    public long uid;
    public int clubid;
    /// <summary>
    /// 身份1,为普通2,为合伙3,为群主
    /// </summary>
    public int pos;
    public string headUrl;
}

//跑马灯消息
public class BroadInfo
{

    public class BroadItem
    {
        /// <summary>
        /// 资料
        /// </summary>
        public string info;
        public broadType type;
    }
    /// <summary>
    /// Private with no accessor, so nothing outside this class can read or add items.
    /// </summary>
    List<BroadItem> items = new List<BroadItem>();
}
public class JHStartBet
{
    /// <summary>
    /// 当前参与人数
    /// </summary>
    public int nowPlayerCount;
    /// <summary>
    /// 剩余时间毫秒
    /// </summary>
    public int leftTime;
    /// <summary>
    /// 牌组历史
    /// </summary>
    public List<JHPrizeInfo> prizeRecord = new List<JHPrizeInfo>();
}

public class JHEndBet
{
    /// <summary>
    /// 中奖索引
    /// </summary>
    public int prizeIndex;
    /// <summary>
    /// 剩余时间片
    /// </summary>
    public int leftTime;
    /// <summary>
    /// 自己赢分
    /// </summary>
    public long selfWin;
    /// <summary>
    /// 当局下注
    /// </summary>
    public long allBet;

    /// <summary>
    /// 本牌面下注
    /// </summary>
    public long prizeBet;
    /// <summary>
    /// 牌组历史
    /// </summary>
    public List<JHPrizeInfo> prizeRecord = new List<JHPrizeInfo>();

    /// <summary>
    /// 或牌牌面数量
    /// </summary>
    public Dictionary<string, int> prizeList = new Dictionary<string, int>();

    public int selffBetType;
}
public class JHBetInfo
{
    public long uid;
    public int isRobot;
    public Dictionary<int, long> betinfo = new Dictionary<int, long>();
}
public class JHPrizeInfo
{
    /// <summary>
    /// 回合数
    /// </summary>
    public int roundIndex;
    /// <summary>
    /// 牌组倍率
    /// </summary>
    public int rate;
    /// <summary>
    /// 牌组索引
    /// </summary>
    public int prizeIndex;



}


public class GameRecordParticulars
{
    public class GameRecordParticularsItem
    {
        /// <summary>
        /// 回合
        /// </summary>
        public int roundid;
        /// <summary>
        ///玩家id 
        /// </summary>
        public double uid;
        public double bet;
        public double win;
        /// <summary>
        /// 现在有多少钱
        /// </summary>
        public double nowGold;
        /// <summary>
        /// 抽水量
        /// </summary>
        public double revenue;
        public string nickName;
        /// <summary>
        /// 时间
        /// </summary>
        public string time;
        /// <summary>
        /// 数据
        /// </summary>
        public string betInfo;

    }

    public int gameType;

    public List<GameRecordParticularsItem> items = new List<GameRecordParticularsItem>();



}


//开奖
public class OpenPrizeInfo
{
    /// <summary>
    ///回合
    /// </summary>
    public int roundid;
    /// <summary>
    /// 房间类型
    /// </summary>
    public int roomType;
    /// <summary>
    /// 奖品索引
    /// </summary>
    public int prizeIndex;
    /// <summary>
    /// 是否是系统庄1为系统0为玩家
    /// </summary>
    public int isSystemBanker;
    /// <summary>
    /// 玩家id
    /// </summary>
    public long userid;
    /// <summary>
    /// 玩家总下注
    /// </summary>
    public long allBet;
    /// <summary>
    /// 玩家赢取量
    /// </summary>
    public long bankerWin;
    ///玩家当前余额
    public long nowGold;
    /// <summary>
    /// 开奖时间
    /// </summary>
    public string startTime;
}


public class PublicSetInfo
{
    public string rankPrizeInfo = "";
    public int islimitIP;
    public int setid;
    public int everyDayCanGetFreeCount;
    public long FirstGetFreeGold;
    public long onceGetFreeGold;
    public int signNeedContinue;
    public int signPrize1;
    public int signPrize2;
    public int signPrize3;
    public int signPrize4;
    public int signPrize5;
    public int signPrize6;
    public int signPrize7;
    public string hallNotice;
    public string bindPrizes;
    public string lastRankPrizeTime;
    /// <summary>
    /// 金币太少，    金币太多 
    /// </summary>
    public int canPlay;
    /// <summary>
    /// 大喇叭价格
    /// </summary>
    public long broadCost = 100000;
    /// <summary>
    /// 0无限制 1只允许当前房间 2允许当前和同级游戏，房间
    ///    3.允许当前游戏房间
    /// </summary>
    public int chatLimit = 1;

    /// <summary>
    /// 是否允许分享,1为允许可以进行分享活动 0为不允许
    /// </summary>
    public int sharePrize;
}

public class BaseSetInfo
{

    public int GameType;

    /// <summary>
    /// 机器人
    /// </summary>
    public string robotPlayer = "12,14-16,24，26,";



    /// <summary>
    /// 机器庄
    /// </summary>
    public string robotBanker = "12,14-16,24";

    /// <summary>
    /// Turns a robot-id list such as "12,14-16,24，26," into distinct ids in first-seen order; the
    /// default robotPlayer yields 12,14,15,16,24,26.
    /// </summary>
    public List<long> ReadRobotSetInfo(string str)
    {
        var tt = new List<long>();
        try
        {
            // Full-width commas are folded into ASCII commas first, so lists typed with either
            // separator split the same way.
            str = str.Replace("，", ",");
            foreach (var VARIABLE in str.Split(','))
            {
                // Empty pieces, such as the one after a trailing comma, are skipped rather than
                // parsed.
                if (string.IsNullOrEmpty(VARIABLE))
                { continue; }
                var tt1 = VARIABLE.Split('-');
                // A single number is added only if it is not already in the list, so repeating an
                // id has no effect.
                if (tt1.Length == 1)
                {
                    if (!tt.Contains(long.Parse(tt1[0])))
                    {
                        tt.Add(long.Parse(tt1[0]));
                    }

                }
                else if (tt1.Length == 2)
                {
                    var tt11 = long.Parse(tt1[0]);
                    var tt12 = long.Parse(tt1[1]);
                    // A range is inclusive at both ends ("14-16" adds 14, 15 and 16) and only
                    // counts when start < end; "16-14" and "5-5" add nothing.
                    if (tt11 < tt12)
                        for (var i = tt11; i <= tt12; i++)
                        {
                            if (!tt.Contains(i))
                            {
                                tt.Add(i);
                            }
                        }

                }
            }
            return tt;
        }
        catch (Exception ex)//如果读表出错
        {
            Debug.LogError("读取机器人出错 " + ex + " 内容： " + str);
            return null;
        }

    }



}

public class CH_PPC_GetThirdHeadConfigerInfo
{
    /// <summary>
    /// 0海洋学校1嘉年华2奥运会
    /// </summary>
    public List<long> conFiger = new List<long>();
}

public class CHSetInfo : BaseSetInfo
{

    public int setindex;

    /// <summary>
    /// 最大上庄列表
    /// </summary>
    public int maxHold;
    /// <summary>
    /// 当前有多少个庄
    /// </summary>
    public int nowHold;
    public int historyMaxCount;

    /// <summary>
    /// 最小强退线
    /// </summary>
    public long leastOutBanker = 0;
    /// <summary>
    /// 最少上庄限制
    /// </summary>
    public long leastBeBanker = 0;

    /// <summary>
    /// 系统庄池信息
    /// </summary>
    public long nowSystemBankerPoolGold;

    public int revenue;
    public long systemGoldPool;
    public long minPool;
    public long maxPool;



    /// <summary>
    /// 下注表
    /// </summary>
    public List<long> betListConfiger;
    /// <summary>
    /// 各项上限
    /// </summary>
    public List<long> betLimits;
    /// <summary>
    /// 机器人移动速度  时间秒
    /// </summary>
    public float robotBetSpeed = 0;
    /// <summary>
    /// 机器人百家押注概率
    /// </summary>
    public List<int> robotBetProb;
    /// <summary>
    /// Unlike robotBetProb, betListConfiger and betLimits, which stay null until assigned, this
    /// list always exists.
    /// </summary>
    internal List<int> robotBetProbchange = new List<int>();


    public int addUserCount = 30;

    public long oneMaxBet = 1000000000;
    /// <summary>
    /// Must be long: 5,000,000,000 is above int.MaxValue (2,147,483,647).
    /// </summary>
    public long allMaxBet = 5000000000;
    public int poolPercent = 80;
    /// <summary>
    /// 大喇叭倍率
    /// </summary>
    public long trumpetLimit = 1;
    /// <summary>
    /// 大喇叭价格
    /// </summary>
    public long broadCost = 1000000;
}
public class PPC_SetInfo : BaseSetInfo
{

    public int setindex;

    /// <summary>
    /// 最大上庄列表
    /// </summary>
    public int maxHold;
    /// <summary>
    /// 当前有多少个庄
    /// </summary>
    public int nowHold;
    public int historyMaxCount;

    /// <summary>
    /// 最小强退线
    /// </summary>
    public long leastOutBanker = 0;
    /// <summary>
    /// 最少上庄限制
    /// </summary>
    public long leastBeBanker = 0;
    /// <summary>
    /// 机器庄最少金额
    /// </summary>
    public long leastRobotBankerGold = 0;
    /// <summary>
    /// 机器庄低于此数上满机器庄
    /// </summary>
    public long anticipatedRobotBankerGold = 0;


    /// <summary>
    /// 系统庄池信息
    /// </summary>
    public long nowSystemBankerPoolGold;

    public int revenue;
    public long systemGoldPool;
    public long minPool;
    public long maxPool;



    /// <summary>
    /// 下注表
    /// </summary>
    public List<long> betListConfiger;
    /// <summary>
    /// 各项上限
    /// </summary>
    public List<long> betLimits;
    /// <summary>
    /// 机器人移动速度  时间秒
    /// </summary>
    public float robotBetSpeed = 0;
    /// <summary>
    /// 机器人百家押注概率
    /// </summary>
    public List<int> robotBetProb;
    /// <summary>
    /// Unlike robotBetProb, betListConfiger and betLimits, which stay null until assigned, this
    /// list always exists.
    /// </summary>
    internal List<int> robotBetProbchange = new List<int>();


    public int addUserCount = 30;

    public long oneMaxBet = 1000000000;
    /// <summary>
    /// Must be long: 5,000,000,000 is above int.MaxValue (2,147,483,647).
    /// </summary>
    public long allMaxBet = 5000000000;
    public int poolPercent = 80;
    /// <summary>
    /// 大喇叭倍率
    /// </summary>
    public long trumpetLimit = 1;
    /// <summary>
    /// 大喇叭价格
    /// </summary>
    public long broadCost = 1000000;
}

public class CH_GZ_SetInfo : BaseSetInfo
{
    public int setindex;
    public int maxHold;

    /// <summary>
    /// 机器庄最少金额
    /// </summary>
    public long leastRobotBankerGold = 0;
    /// <summary>
    /// 机器庄低于此数上满机器庄
    /// </summary>
    public long anticipatedRobotBankerGold = 0;
    /// <summary>
    /// 最少上庄限制
    /// </summary>
    public long leastBeBanker = 0;

    /// <summary>
    /// 庄当前余额
    /// </summary>
    public long nowSystemBankerPoolGold;
    /// <summary>
    /// 系统水池金额
    /// </summary>
    public long targetPool;
    /// <summary>
    /// 目标水池金额
    /// </summary>
    public long systemGoldPool;
    public int poolPercent;
    public int revenue;
    /// <summary>
    /// 系统赔率
    /// </summary>
    public int winRate;

    public List<double> betListConfiger;
    public List<double> betLimits;

    public long allMaxBet = 50000000;

}
public class NNSetInfo
{

    public int setindex;
    public int roomType;
    public int revenue;


    public long minrobotPlayerid;
    public long maxrobotPlayerid;
}

public class SHZSetInfo : BaseSetInfo
{
    public int setindex;
    public int roomType;

    /// <summary>
    /// 奖池比例
    /// </summary>
    public int poolPercent;
    /// <summary>
    /// 普通中奖 
    /// </summary>
    public double nowprizepool;
    /// <summary>
    /// 大中小3中奖
    /// </summary>
    public double nowprizepool2;
    public double minPrizePool2;
    public double maxPrizePool2;
    /// <summary> 狮王雄风  倍数大于等于300
    /// </summary>
    public double nowprizepool3;
    public double minPrizePool3;
    public double maxPrizePool3;
    /// <summary>
    /// 大四喜 小四喜 至尊红包 金玉满堂 鸿福齐天 玉玺一方
    /// </summary>
    public double nowprizepool4;
    public double minPrizePool4;
    public double maxPrizePool4;
    /// <summary>
    /// 一触即发一型- 一触即发四型
    /// </summary>
    public double nowprizepool5;
    public double minPrizePool5;
    public double maxPrizePool5;

    public double minPrizePool = 100000000;
    public double maxPrizePool = 1000000000;
    public float revenue;
    public int winRate;
    public int minRateBroad;

    public long nowRound;


    public List<double> difenList = new List<double>();
    public int robotDelayBet;
    /// <summary>
    /// 大奖库出现倍率,小于此倍率的奖项不再视为大奖
    /// </summary>
    public int bigRate = 300;
    /// <summary>
    /// 机器人押注类型
    /// </summary>
    public int robotBetType;

    /// <summary>
    /// 单次大奖匹配次数
    /// </summary>
    public int onceBigCount = 1000;
}
public class SHZRoomInfo
{
    //房间房间信息
    /// <summary>
    /// 游戏类型 实体
    /// </summary>
    public int gameType;
    /// <summary>
    /// 玩游戏类型
    /// </summary>
    public int roomType;
    /// <summary>
    /// 当前回合
    /// </summary>
    public int nowRound;
    public int code;
    public List<double> difenList;
    public List<int> showBigPrize;


    /// <summary>
    /// New rooms start with code 1, an empty difenList and showBigPrize holding 50 and 150.
    /// </summary>
    public SHZRoomInfo()
    {
        code = 1;
        difenList = new List<double>();
        List<int> tt = new List<int>();

        tt.Add(50);
        tt.Add(150);
        showBigPrize = tt;

    }
}
public class StockRoomInfo : RoomBaseInfo
{
    /// <summary>
    /// 计算方式
    /// </summary>
    public int gk;
    /// <summary>
    /// 开始轮数
    /// </summary>
    public int startRound;
    /// <summary>
    /// 玩家总数据
    /// </summary>
    public List<StockPlayerInfo> players = new List<StockPlayerInfo>();
    public int tempRound;
    /// <summary>
    /// 股票id
    /// </summary>
    public string stockid;
    /// <summary>
    /// 总等待时间
    /// </summary>
    public float allTime;
    /// <summary>
    /// 知道随机时间
    /// </summary>
    public float leftTime;
    public void Clear()
    {
    }

}
public class StockStartInfo
{
    /// <summary>
    /// 开始轮数
    /// </summary>
    public int startRound;
    /// <summary>
    /// 当前回合
    /// </summary>
    public int nowRound;
    /// <summary>
    /// 最大回合数量
    /// </summary>
    public int maxRound;



    /// <summary>
    ///参与玩家数据
    /// </summary>
    public List<StockPlayerInfo> players = new List<StockPlayerInfo>();
}
public class StockAddRoundInfo
{
    /// <summary>
    /// 最大回合
    /// </summary>
    public int maxRound;
    /// <summary>
    /// 总等待时间
    /// </summary>
    public float allTime;
    /// <summary>
    /// 知道随机时间
    /// </summary>
    public float leftTime;
}
public class StockActionInfo
{
    public long uid;
    /// <summary>
    /// 房间号
    /// </summary>
    public int roomNum;
    /// <summary>
    /// 当前回合
    /// </summary>
    public int nowRound;
    /// <summary>
    /// 操作类型 0买 1卖 
    /// </summary>
    public int type;
    /// <summary>
    /// 买多少
    /// </summary>
    public long buyCount;
    /// <summary>
    /// 现在拥有职数
    /// </summary>
    public long nowCount;
    /// <summary>
    /// 现价
    /// </summary>
    public double xianjia;
    /// <summary>
    /// 持比
    /// </summary>
    public double chibi;
    /// <summary>
    /// 购入成本
    /// </summary>
    public double chengben;
    /// <summary>
    /// 当前盈利金额
    /// </summary>
    public double yingliCount;

    /// <summary>
    /// 盈利比
    /// </summary>
    public double yingli;
    /// <summary>
    /// 市值
    /// </summary>
    public double shizhi;
    /// <summary>
    /// 持仓
    /// </summary>
    public double chicang;
    /// <summary>
    /// 总盈利
    /// </summary>
    public double allyingli;
    /// <summary>
    /// 总盈利金额
    /// </summary>
    public double allyingliCount;
}

public class StockPlayerInfo : PlayerBaseInfo
{
    public int nowRound;
    /// <summary>
    /// 上一波买入本金
    /// </summary>
    public float lastBuyPrize;
    /// <summary>
    /// 赢的次数
    /// </summary>
    public int wincount;
    /// <summary>
    /// 输的次数
    /// </summary>
    public int failcount;
    /// <summary>
    /// 是否是上一轮的赢家
    /// </summary>
    public int isWinner;
    /// <summary>
    /// 购买还是 1为卖方持有金额   操作类型 买 1卖 2股票已经到底了
    /// </summary>
    public int lastStatus;
    /// <summary>
    /// 上一轮操作购入量
    /// </summary>
    public int lastBuyCount;

    /// <summary>
    /// 进场筹码
    /// </summary>
    public long joinChibi;

    /// <summary>
    /// 买入数量
    /// </summary>
    public long nowCount;
    /// <summary>
    /// 起始筹码
    /// </summary>
    public double startChibi;
    /// <summary>
    /// 现价
    /// </summary>
    public double xianjia;
    /// <summary>
    /// 购买成本
    /// </summary>
    public double chengben;


    /// <summary>
    /// 剩余持币量
    /// </summary>
    public double chibi;
    /// <summary>
    /// 盈亏多少
    /// </summary>
    public double yingliCount;

    /// <summary>
    /// 盈利比
    /// </summary>
    public double yingli;
    /// <summary>
    /// 当前市值
    /// </summary>
    public double shizhi;
    /// <summary>
    /// 当前持仓
    /// </summary>
    public double chicang;
    /// <summary>
    /// 总盈亏比
    /// </summary>
    public double allyingli;
    /// <summary>
    /// 总盈亏多少
    /// </summary>
    public double allyingliCount;


    /// <summary>
    /// Appends in call order; entries are never removed by this class.
    /// </summary>
    public void AddActions(StockActionInfo act)
    {
        actions.Add(act);
    }
    List<StockActionInfo> actions = new List<StockActionInfo>();
    /// <summary>
    /// 操作记录
    /// </summary>
    /// <returns></returns>
    public List<StockActionInfo> GetActions()
    {
        return actions;
    }

    /// <summary>
    /// 下一次操作
    /// </summary>
    public List<List<int>> jyindexs = new List<List<int>>();
    public List<int> nowindexs = new List<int>();

    public int haveFinish;

    /// <summary>
    /// Resets haveFinish and then the base state; the action log in actions is kept.
    /// </summary>
    public void Clear()
    {
        haveFinish = 0;
        base.Clear();
       
    }
}
public class JHSetInfo
{
    /// <summary>
    /// 当前奖池
    /// </summary>
    public double nowprizepool;

    public double targetprizepool;

    public int poolpercent;

    public int revenue;

    public int winrate;

    public long minrobotplayerid;

    public long maxrobotplayerid;

    /// <summary>
    /// 每次下注的最大金额
    /// </summary>
    public double onceMaxBet = 5000000;
}

public class PDKRoomBaseInfo : RoomBaseInfo
{

}
public class PDKRoomInfo : PDKRoomBaseInfo
{
    /// <summary>
    /// 数据库对应的ID
    /// </summary>
    public long recordID;
    /// <summary>
    /// 当前等待谁操作
    /// </summary>
    public long nowActivityPlayer;

    /// <summary>
    /// 创建人名称
    /// </summary>
    public string createName;
    public List<PDKPlayerInfo> players = new List<PDKPlayerInfo>();
    /// <summary>
    /// 带笑话
    /// </summary>
    public int laizi = -2;
    /// <summary>
    /// 当前炸弹倾俺数
    /// </summary>
    public int tempBoom;
    public int allBoom;
    public int watchUsers;
    public List<int> lastPlayCards = new List<int>();
    public int lastPlayType;

    /// <summary>
    /// Per-hand reset: tempBoom goes back to 0 while allBoom keeps counting across hands.
    /// </summary>
    public void Clear()
    {
        // -2 matches the field's initial value.
        laizi = -2;
        tempBoom = 0;
        lastPlayCards.Clear();
        lastPlayType = 0;
    }
}
/// <summary>
/// Fields shared by every room type; subclasses add their own players list and state.
/// </summary>
public class RoomBaseInfo
{
    //房间房间信息
    /// <summary>
    /// 起始操作人数
    /// </summary>
    public int startPlayersCount;
    /// <summary>
    /// 俱乐部ID
    /// </summary>
    public int clubid;
    /// <summary>
    /// 冠名赛数据
    /// </summary>
    public int cci;
    public string clubName;
    /// <summary>
    /// 房间号
    /// </summary>
    public int roomNum;
    /// <summary>
    /// 游戏类型 实体
    /// </summary>
    public int gameType;
    /// <summary>
    /// 玩游戏类型
    /// </summary>
    public int roomType;
    /// <summary>
    /// 当前回合
    /// </summary>
    public int nowRound;
    /// <summary>
    /// 最大回合数量
    /// </summary>
    public int maxRound;
    /// <summary>
    /// 当前状态,0未开始1开始2结算
    /// </summary>
    public int nowState;
    /// <summary>
    /// 是否能带癞子 0不带 1带癞子 -1随机
    /// </summary>
    public int containLai;
    /// <summary>
    /// 房主uid
    /// </summary>
    public long createUID;

    /// <summary>
    /// 可同时玩的游戏数
    /// </summary>
    internal int playCount;

    /// <summary>
    /// 房费钻石
    /// </summary>
    public int baseCost;
    /// <summary>
    /// 最小入场金额
    /// </summary>
    public int minJoinGold;

    /// <summary>
    /// 玩弼类型
    /// </summary>
    public int playType;

    /// <summary>
    /// 最大封顶伦树
    /// </summary>
    public int max;

    /// <summary>
    /// 抽水
    /// </summary>
    public int df;

    /// <summary>
    /// 是否可以输出聊天文字 1允许0为不允许
    /// </summary>
    public int canSpeak = 1;

    /// <summary>
    /// 是否有抽水 0不抽水 1抽水
    /// </summary>
    public int costMark;

    /// <summary>
    /// 开始时间
    /// </summary>
    internal DateTime startTime;

    /// <summary>
    /// 是否是第一次创建的房间
    /// </summary>
    internal bool isPlayerRoom;

    /// <summary>
    /// 牛牛玩法使用
    /// 每家发一局
    /// </summary>
    public int isEachGive = 1;

    /// <summary>
    /// Defaults apply unless the creator sets them: 3 players, difen 1, code 1, isGroup 1, canSpeak
    /// 1, isEachGive 1.
    /// </summary>
    public int maxPlayer = 3;

    public int difen = 1;

    public int code = 1;

    public int isGroup = 1;
}

public class SDPlayerInfo : PlayerBaseInfo
{
    /// <summary>
    /// 错的地方
    /// </summary>
    public List<P2> errors = new List<P2>();
    /// <summary>
    /// 脑子当前地图记录
    /// </summary>
    internal int[,] nowMap;
    /// <summary>
    /// 下一个点数
    /// </summary>
    public int fillCount;
    /// <summary>
    /// 排名得到的奖励
    /// </summary>
    public int rankGold;
    /// <summary>
    /// 是否获胜
    /// </summary>
    public int win;
    /// <summary>
    /// 总耗时
    /// </summary>
    public int time;
    /// <summary>
    /// 时间奖励
    /// </summary>
    public int timeGold;


    /// <summary>
    /// 操作错误的次数
    /// </summary>
    public int errorCount;
    /// <summary>
    /// 错误数量
    /// </summary>
    public int errorGold;
    public List<int> nowMapList = new List<int>();

    public int noticeCount;
    /// <summary>
    /// 脑子当前地图记录
    /// </summary>
    internal List<SDAnswerRecordInfo> ClickInfos = new List<SDAnswerRecordInfo>();

    public void Clear()
    {
        base.Clear();
    }

    /// <summary>
    /// Counts zeros in nowMapList, not in nowMap, so it is current only once nowMapList has been
    /// rebuilt after the last grid change.
    /// </summary>
    internal int GetLeftZeroCount()
    {
        return nowMapList.FindAll(go => go == 0).Count;

    }

    /// <summary>
    /// nowMap must already be allocated; h is the first index and v the second, and p2.n is written
    /// as the cell value.
    /// </summary>
    public void AddMap(P2 p2)
    {
        nowMap[p2.h, p2.v] = p2.n;
        // The flat list is rebuilt from the whole grid after every write so GetLeftZeroCount and
        // anything reading nowMapList see the new value.
        nowMapList = Tool.ToList(nowMap);
    }
}

public class HRDPlayerInfo : PlayerBaseInfo
{
    public List<int> nowMapList = new List<int>();
    /// <summary>
    /// 排名得到的奖励
    /// </summary>
    public int rankGold;
    /// <summary>
    /// 是否获胜
    /// </summary>
    public int win;
    /// <summary>
    /// 总耗时
    /// </summary>
    public int time;
    /// <summary>
    /// 时间奖励
    /// </summary>
    public int timeGold;

    /// <summary>
    /// 已经交换的次数
    /// </summary>
    public int stepCount;
    /// <summary>
    /// 技术奖励
    /// </summary>
    public int stepGold;
    /// <summary>
    /// 空位置
    /// </summary>
    public int nowIndex;
    /// <summary>
    /// 脑子当前地图记录
    /// </summary>
    internal List<HRDAnswerRecordInfo> ClickInfos = new List<HRDAnswerRecordInfo>();
    public void Clear()
    {
        base.Clear();
    }
}

/// <summary>
/// Everything needed to replay one finished game: room, start data, player, result and the click
/// log.
/// </summary>
public class HRDRecord
{
    public HRDRoomInfo roomInfo;
    public HRDStartInfo startInfo;
    public HRDPlayerInfo player;
    public HRDSingleResultInfo result;
    public List<HRDAnswerRecordInfo> ClickInfos = new List<HRDAnswerRecordInfo>();
}
/// <summary>
/// Everything needed to replay one finished game: room, start data, player, result and the click
/// log.
/// </summary>
public class SDRecord
{
    public SDRoomInfo roomInfo;
    public SDStartInfo startInfo;
    public SDPlayerInfo player;
    public SDSingleResultInfo result;
    public List<SDAnswerRecordInfo> ClickInfos = new List<SDAnswerRecordInfo>();
}

public class HRDAnswerRecordInfo
{
    /// <summary>
    /// 玩家横坐标     
    /// </summary>
    public int h;
    /// <summary>
    /// 玩家纵坐标     
    /// </summary>
    public int v;
    /// <summary>
    /// 时间
    /// </summary>
    public int t;
}
public class SDAnswerRecordInfo
{
    /// <summary>
    /// 玩家横坐标     
    /// </summary>
    public int h;
    /// <summary>
    /// 玩家纵坐标     
    /// </summary>
    public int v;
    /// <summary>
    /// 玩家改变值
    /// </summary>
    public int e;
    /// <summary>
    /// 是否有错误
    /// </summary>
    public int r;
    /// <summary>
    /// 本来点数
    /// </summary>
    public int n;
    /// <summary>
    /// 时间
    /// </summary>
    public int t;
}

public class PK_PlayerInfo : PlayerBaseInfo
{
    public List<string> answers = new List<string>();


    public string pos;
    public int recordDW;
    /// <summary>
    /// 胜利次数
    /// </summary>
    public int winCount;
    /// <summary>
    /// 失败次数
    /// </summary>
    public int loseCount;
    /// <summary>
    /// 匹配金币数
    /// </summary>
    public int rankingGold;
    /// <summary>
    /// 获取玩家的当前回答
    /// </summary>
    /// <param name="nowRound"></param>
    /// <returns></returns>
    public string GetNowRoundAnswer(int nowRound)
    {
        if (answers.Count < nowRound)
        {
            return "";
        }
        else
        {
            return answers[nowRound - 1];
        }
    }



    public void Clear()
    {
        base.Clear();
    }
}
public class HHCPlayerInfo : PlayerBaseInfo
{
    public int bgIndex;
    public int rankingGold;
    internal DateTime notReadyTime;
    public void Clear()
    {
        base.Clear();
    }
}
public class CGPlayerInfo : PlayerBaseInfo
{
    public int bgIndex;
    public int rankingGold;
    public int rightCount;
    public int errorCount;
    public List<string> answers = new List<string>();
}
public class IPInfo
{
    public string ip;
    public string province = "";
    public string city = "";
    public string type = "";
    public int index;

    public long min;
    public long max;

    /// <summary>
    /// Only ip, province, city and type are printed; index, min and max are left out.
    /// </summary>
    public override string ToString()
    {
        return "ip " + ip + " 省 " + province + " 市 " + city + " t " + type;
    }
}

public class PK_BaseRoomInfo : RoomBaseInfo
{
    /// <summary>
    /// 最大难度 0 初级 1中级 2高级
    /// </summary>
    public int lv;
}
public class PK_RoomInfo : PK_BaseRoomInfo
{
    /// <summary>
    /// 当前操作的目标
    /// </summary>
    /// 
    internal int roomdw = -1;
    public List<string> nowRoundAnswer = new List<string>();

    public long nowActivityPlayer;
    /// <summary>
    /// 当前操作的目标(猜成语)
    /// </summary>
    public long nowActionPlayer;
    public List<PK_PlayerInfo> players = new List<PK_PlayerInfo>();
    /// <summary>
    /// Cleared together with nowRoundAnswer by Clear at the end of each round.
    /// </summary>
    public List<PKAnswerInfo> answers = new List<PKAnswerInfo>();
    public int allTime;
    public int leftTime;


    /// <summary>
    /// cy的叠加放弃计数
    /// </summary>
    public string special = "";

    /// <summary>
    /// dz当前斗志值
    /// </summary>
    public double leftScore;
    /// <summary>
    /// dz当前斗志值
    /// </summary>
    public double rightScore;

    /// <summary>
    /// Clears this round's answers in both lists and then resets each player.
    /// </summary>
    public void Clear()
    {
        answers.Clear();
        nowRoundAnswer.Clear();
        foreach (var VARIABLE in players)
        {
            VARIABLE.Clear();
        }
    }
}

public class HHCRoomInfo : RoomBaseInfo
{
    internal int nextSeatNum;
    /// <summary>
    /// Cleared every round by Clear; haveUseAnswer below lasts for the whole game and is cleared
    /// only by ClearAll.
    /// </summary>
    internal List<string> haveChangeAnswer = new List<string>();
    internal List<string> haveUseAnswer = new List<string>();
    /// <summary>
    /// 当前操作的目标
    /// </summary>
    public long nowActivityPlayer;
    /// <summary>
    /// 房间名称 v
    /// </summary>
    public string roomName = "房间名称：匹配";
    /// <summary>
    /// 将要操作的对象
    /// </summary>
    public List<HHCPlayerInfo> players = new List<HHCPlayerInfo>();

    public List<HHCV2> drawInfos = new List<HHCV2>();
    internal List<HHCDrawInfo> acts = new List<HHCDrawInfo>();



    /// <summary>
    /// 总等待时间
    /// </summary>
    public float allTime;
    /// <summary>
    /// 知道随机时间
    /// </summary>
    public float leftTime;
    /// <summary>
    /// 当前绘画序列
    /// </summary>
    public int nowIndex;
    /// <summary>
    /// 最大绘画序列
    /// </summary>
    public int maxIndex;


    /// <summary>
    /// 当前回答类型
    /// </summary>
    public HHCChooseWordInfo nowChooseWordInfo;
    public int changeCount;
    /// <summary>
    /// Per-round reset: answers already used (haveUseAnswer), nextSeatNum and nowRound survive it;
    /// ClearAll resets those for a whole new game.
    /// </summary>
    public void Clear()
    {
        haveChangeAnswer.Clear();
        changeCount = 0;
        nowActivityPlayer = 0;
        drawInfos.Clear(); nowIndex = maxIndex = 0;
        foreach (var VARIABLE in players)
        {
            // Each player's round score is zeroed here, before that player's own Clear runs.
            VARIABLE.tempScore = 0;
            VARIABLE.Clear();
        }
    }
    /// <summary>
    /// Whole-game reset; nowChooseWordInfo is replaced with an empty instance rather than set to
    /// null, so readers can still dereference it.
    /// </summary>
    public void ClearAll()
    {
        haveUseAnswer.Clear();
        drawInfos.Clear(); nowChooseWordInfo = new HHCChooseWordInfo();
        nextSeatNum = 0;
        nowRound = 0;
        foreach (var VARIABLE in players)
        {
            VARIABLE.Clear();
        }
    }
}
public class CGRoomInfo : RoomBaseInfo
{
    public bool haveNotice;
    /// <summary>
    /// 当前操作的目标
    /// </summary>
    public int subjectType;
    /// <summary>
    /// 难度
    /// </summary>
    public int lv;
    /// <summary>
    /// 当前操作的目标
    /// </summary>
    public long nowActivityPlayer;
    /// <summary>
    /// 将要操作的对象
    /// </summary>
    public List<CGPlayerInfo> players = new List<CGPlayerInfo>();

    /// <summary>
    /// 总等待时间
    /// </summary>
    public float allTime;
    /// <summary>
    /// 知道随机时间
    /// </summary>
    public float leftTime;

    public QuesTionInfo nowQuestion;

    /// <summary>
    /// Per-round reset; nowRound is reset only by ClearAll.
    /// </summary>
    public void Clear()
    {
        haveNotice = false;
        foreach (var VARIABLE in players)
        {
            VARIABLE.Clear();
        }
    }
    public void ClearAll()
    {
        nowRound = 0;



    }
}
public class SDRoomInfo : RoomBaseInfo
{
    /// <summary>
    /// 开始的人数 达到人数开始游戏
    /// </summary>
    public int startPlayers;
    /// <summary>
    /// 当前排名 0101 0201 0301 0202
    /// </summary>
    public int nowRank;
    /// <summary>
    /// 剩余时间
    /// </summary>
    public int leftTime;
    /// <summary>
    /// 等待总时间
    /// </summary>
    public int allTime;
    /// <summary>
    /// 移除次数
    /// </summary>
    public int removeCount;
    /// <summary>
    /// 玩家数据
    /// </summary>
    public List<SDPlayerInfo> players = new List<SDPlayerInfo>();

    internal int[,] map;
    public List<int> mapList;

    public void Clear()
    {
        foreach (var VARIABLE in players)
        {
            VARIABLE.Clear();
        }
    }
}

public class LE_PKRoominfo : RoomBaseInfo
{


    /// <summary>
    /// 玩家数据
    /// </summary>
    public List<LE_PKPlayerInfo> players = new List<LE_PKPlayerInfo>();


    /// <summary>
    /// 总等待时间
    /// </summary>
    public int allTime;
    /// <summary>
    /// 知道随机时间
    /// </summary>
    public int leftTime;
    public void Clear()
    {
        foreach (var VARIABLE in players)
        {
            VARIABLE.Clear();
        }
    }
}

public class LE_PKPlayerInfo : PlayerBaseInfo
{
    public int rankingGold;
    public int rightCount;
    public int errorCount;
    public bool haveAnswer;
    public int winCount;
    public int loseCount;

    public void Clear()
    {
        haveAnswer = false;
        base.Clear();
    }
}
public class LE_PKStartQuestionInfo
{
    /// <summary>
    /// 当前题号
    /// </summary>
    public int nowRound;
    /// <summary>
    /// 总题数
    /// </summary>
    public int maxRound;
    /// <summary>
    /// 当前的人
    /// </summary>
    public long uid;
    /// <summary>
    /// 剩余时间
    /// </summary>
    public int leftTime;
    /// <summary>
    /// 总时间 毫秒
    /// </summary>
    public int allTime;
    /// <summary>
    /// 当前问题
    /// </summary>
    public WordInfo nowQuestion;
    public int qType;

    internal DateTime startTime;
}

public class LE_PKAnswerInfo
{
    public int roomNum;
    public long uid;
    /// <summary>
    /// 作答的答案
    /// </summary>
    public string answer = "";
    public int score;
}
public class HRDRoomInfo : RoomBaseInfo
{
    /// <summary>
    /// 开始的人数 达到人数开始游戏
    /// </summary>
    public int startPlayers;
    /// <summary>
    /// 当前排名 0101 0201 0301 0202
    /// </summary>
    public int nowRank;
    /// <summary>
    /// 剩余时间
    /// </summary>
    public int leftTime;
    /// <summary>
    /// 等待总时间
    /// </summary>
    public int allTime;
    public int[][] map;
    /// <summary>
    /// 玩家数据
    /// </summary>
    public List<HRDPlayerInfo> players = new List<HRDPlayerInfo>();
    public void Clear()
    {
        foreach (var VARIABLE in players)
        {
            VARIABLE.Clear();
        }
    }
}



/// <summary>
/// Pairs a room with the players shown for it in the club list.
/// </summary>
public class ClubRoomInfo
{
    /// <summary>
    /// 房间数据
    /// </summary>
    public RoomBaseInfo roomInfo;
    /// <summary>
    /// 玩家列表
    /// </summary>
    public List<PlayerConstInfo> players = new List<PlayerConstInfo>();
}


public class DZRoomBaseInfo : RoomBaseInfo
{
    /// <summary>
    /// 是否能明牌
    /// </summary>
    public int canming = 0;
    /// <summary>
    /// 1为2494下叫分  2为4916下加倍
    /// </summary>
    public int isjiabeiorjiaofen = 1;

    public int limitBomb = 3;
}
public class DZRoomInfo : DZRoomBaseInfo
{
    /// <summary>
    /// 当前等待谁操作
    /// </summary>
    public long nowActivityPlayer;
    public int rz;
    public int yz;
    public int lz;

    public int arz;
    public int ayz;
    public int alz;

    /// <summary>
    /// 当前炸弹倾俺数
    /// </summary>
    public int tempBoom;
    public int allBoom;
    public int watchUsers;
    public List<int> rates = new List<int>();
    /// <summary>
    /// 是否能3带二
    /// </summary>
    public int canSandaier = 1;
    public int dzdifen = 1;
    public List<DZPlayerInfo> players = new List<DZPlayerInfo>();
    public List<int> lastPlayCards = new List<int>();
    public int lastPlayType;
    public List<int> zhuaCards = new List<int>();
    public long lastPlayUID;

    /// <summary>
    /// 癞子
    /// </summary>
    public int laizi = -2;


    /// <summary>
    /// Resets per-hand state between hands while keeping room-wide totals.
    /// </summary>
    public void Clear()
    {
        // -1 marks that nobody has played a card yet in the new hand.
        lastPlayUID = -1;
        lastPlayCards.Clear();
        lastPlayType = 0;
        // This hand's rz, yz and lz are added into the running totals before they are zeroed
        // below; swapping the two steps would drop the hand's counts. Example: arz 5 and rz 2
        // leave arz 7, rz 0.
        arz += rz;
        ayz += yz;
        alz += lz;
        dzdifen = 1;
        tempBoom = 0;
        // -2 matches the field's initial value, so a cleared room looks like a newly created one.
        laizi = -2;
        rz = 0;
        yz = 0;
        lz = 0;
    }
}

public class MJRoomBaseInfo : RoomBaseInfo
{
    /// <summary>
    /// 是否需要定缺
    /// </summary>
    public int needDingque = 1;
}
public class SCMJRoomInfo : MJRoomBaseInfo
{
    /// <summary>
    /// 1为2494下叫分  2为4916下加倍
    /// </summary>
    public int isjiabeiorjiaofen = 1;
    /// <summary>
    /// 当前等待谁操作
    /// </summary>
    public long nowActionPlayer;
    /// <summary>
    /// 当前等待谁操作
    /// </summary>
    public long nowActivityPlayer;
    /// <summary>
    /// 是否能明牌
    /// </summary>
    public int canming = 0;
    /// <summary>
    /// 当前炸弹倾俺数
    /// </summary>
    public int tempBoom;
    public int allBoom;
    public int watchUsers;
    public int lastPlayType;
    public List<int> rates = new List<int>();
    /// <summary>
    /// 是否能3带二
    /// </summary>
    public int canSandaier = 1;
    public List<SCMJPlayerInfo> players = new List<SCMJPlayerInfo>();
    /// <summary>
    /// A single int here, unlike the card lists in PDKRoomInfo and DZRoomInfo; it starts at -2.
    /// </summary>
    public int lastPlayCards = -2;
    public List<int> zhuaCards = new List<int>();
    public int allTime;
    public int leftTime;
    public long lastPlayUID;
    public long lastCPUID;
    public SCMJNeedActionInfo nowAction = new SCMJNeedActionInfo();
    public int zhongfabailian;
    /// <summary>
    /// 癞子
    /// </summary>
    public int laizi = -2;


    /// <summary>
    /// Per-hand reset; allBoom, lastPlayCards and zhuaCards are left as they are.
    /// </summary>
    public void Clear()
    {
        lastPlayUID = -1;
        // A new object replaces the old one, so any code still holding the previous nowAction
        // keeps seeing the old values.
        nowAction = new SCMJNeedActionInfo();
        lastPlayType = 0;
        lastCPUID = 0;
        tempBoom = 0;
        laizi = -2;
    }
}

public class WZRoomInfo : RoomBaseInfo
{
    /// <summary>
    /// 当前等待谁操作
    /// </summary>
    public int[][] maps;
    /// <summary>
    /// 玩家数据
    /// </summary>
    public List<WZPlayerInfo> players = new List<WZPlayerInfo>();
    public void Clear()
    {
    }

}
public class Fish_SetInfo : BaseSetInfo
{
    public int setIndex;
    /// <summary>
    /// Read with ReadRobotSetInfo this gives 1, 3, 4, 5 and 7.
    /// </summary>
    public string robotPlayerid = "1,3-5,7";
    public int waveTime = 0;
    public int bossTime = 20000;
    public List<int> difenList = new List<int>();
    public List<int> shootScoreList = new List<int>();
    public int bulletSpeed = 20;
    public int shootSpeed = 5;
    public int revenue;
    public long systemGoldPool = 0;
    public long targetGoldPool = 0;
    public int minRateBroad = 50;
    public int swanpFishSpeed = 600;
    public int percent = 100;
}
public class FishRoomInfo : RoomBaseInfo
{
    internal int frame = 40;

    /// <summary>
    /// 0为3d  1为2d
    /// </summary>
    public int type;//0为3d  1为2d
    public int shootSpeed = 5;
    public float bulletSpeed = 20;
    public int CID;
    public int FID;
    public int waveDelay = 5000;
    public int waveTime = 30000;
    internal int bossTime = 20000;
    internal int swanpFishSpeed = 600;
    /// <summary>
    /// Default choices are 1, 10, 20, 30, 40, 50 and 60.
    /// </summary>
    public List<int> shootScoreList = new List<int>() { 1, 10, 20, 30, 40, 50, 60 };
    public List<FishPlayerInfo> players = new List<FishPlayerInfo>();
    internal List<FishInfo> fishConfigers = new List<FishInfo>();
}



public class FishShootInfo
{
    public long uid;
    /// <summary>
    /// 等级
    /// </summary>
    public int nowBulletLV;
    public int roomNum;
    public long SID;
    public float sp;

    /// <summary>
    /// 发射子弹角度
    /// </summary>
    public Vector3 angle;

    /// <summary>
    ///当前锁定的fishCID
    /// </summary>
    public int FID;

}
public class FishLivingFishsInfo
{
    /// <summary>
    /// 现存的鱼
    /// </summary>
    public List<FishInfo> livingFishs;
}
public class FishDieInfo
{
    public List<int> cids = new List<int>();
}
public class FishBulletDieInfo
{
    public List<long> SIDS = new List<long>();
}
public class FishBulletBombInfo
{
    public long uid;
    public int roomNum;

    public long SID;
    public List<int> fishs = new List<int>();
    public List<long> scores = new List<long>();
}

public class FishBaseInfo
{
    public int CID;
    /// <summary>
    /// 1为小 
    /// 2为中 
    /// 3为大
    /// 4为王 
    /// 5 龙 
    /// </summary>
    public int type;
    public float speed;
}
/// <summary>
/// 鱼
/// </summary>
[System.Serializable]
public class FishInfo : FishBaseInfo
{
    public int FID;
    public int score;//鱼的基础倍率 作为分数使用

    internal float pb = 0;
    public Vector3 v3;

    public Vector3 angle;
    /// <summary>
    /// 是否存活 
    /// 0死亡
    /// 1存活
    /// 2水尽热场景
    /// </summary>
    internal int isLiving;
}

public class FishWaveInfo
{
    public int FID;
    public int bg;
    public int speed = 15;
}
/// <summary>
/// playerCards maps each seat key to that player's dealt cards.
/// </summary>
public class PDKFapaiInfo
{
    public int nowRound;
    public Dictionary<int, List<int>> playerCards = new Dictionary<int, List<int>>();

}



/// <summary>
/// playerCards maps each seat key to that player's dealt cards.
/// </summary>
public class DZFapaiInfo
{
    public int nowRound;
    public Dictionary<int, List<int>> playerCards = new Dictionary<int, List<int>>();

}
/// <summary>
/// playerCards maps each seat key to that player's dealt cards.
/// </summary>
public class SCMJFapaiInfo
{
    public int nowRound;
    public Dictionary<int, List<int>> playerCards = new Dictionary<int, List<int>>();

}
public class WZStartInfo
{
    public Dictionary<long, int> uidheipaiType;
}
public class PDKNeedChupaiInfo
{
    public int isNew;
    /// <summary>
    ///  当前剩余时间
    /// </summary>
    public int leftTime;
    /// <summary>
    /// //当前提示时间总长
    /// </summary>
    public int allTime;
    /// <summary>
    /// 需要操作的人
    /// </summary>
    public long uid;
}
public class DZNeedChupaiInfo
{
    public int isNew;
    /// <summary>
    ///  当前剩余时间
    /// </summary>
    public int leftTime;
    /// <summary>
    /// //当前提示时间总长
    /// </summary>
    public int allTime;
    /// <summary>
    /// 需要操作的人
    /// </summary>
    public long uid;
}

/*
 * Plain data holders for the card, mahjong, five-in-a-row, quiz, word, stock, red-packet, shop and
 * club features, covering deal and turn notices, per-round and final results, player state and
 * list payloads. Almost every member is a public field with no logic. Most list fields are created
 * with the object, so callers can add to them without a null check. A few methods hold behavior:
 * MJHuInfo copies between its enum list and its int list, the player Clear methods reset per-round
 * state and keep running totals, and typeOnline keeps a distinct uid list and recomputes a
 * displayed count from it.
 */
using System;
using System.Collections.Generic;

//麻将发牌
public class SCMJGetCardInfo
{
    public int card;
    public int leftCardsCount;
    public long uid;
}

//需要出牌
public class SCMJNeedChupaiInfo
{
    public int leftTime;
    public int allTime;
    public long uid;
}
//需要出牌
public class WZNeedChupaiInfo
{
    public int leftTime;
    public int allTime;
    public long uid;
}
//打牌牌
public class PDKPlayCardSInfo
{
    public int roomNum;
    public long uid;
    public int type;
    /// <summary>
    /// Created with the object, so a new instance starts with an empty list rather than null.
    /// </summary>
    public List<int> cards = new List<int>();
    /// <summary>
    /// Keyed by uid, with a long value per key. It starts empty, so readers can iterate it on any
    /// new instance.
    /// </summary>
    public Dictionary<long,long> uidChangeScore = new Dictionary<long, long>();
}

//打牌牌
public class DZPlayCardSInfo
{
    public int roomNum;
    public long uid;
    public int type;
    public int rz;
    public int yz;
    public int lz;
    public List<int> cards = new List<int>();
    public List<int> rcards = new List<int>();
    public List<int> rates = new List<int>();
}

//打牌牌
public class SCMJPlayCardSInfo
{
    public int roomNum;
    public long uid;
    public int type;
    /// <summary>
    /// Defaults to -2 rather than 0, so a message whose card was never set stays distinct from card
    /// 0 and from every other non-negative value.
    /// </summary>
    public int card = -2;
    public Dictionary<long, long> uidChangeScore = new Dictionary<long, long>();
}
//麻将操作后玩家信息
public class SCMJNeedActionInfo
{
    public long uid;
    public int leftTime;
    public int allTime;
    public List<int> canActs = new List<int>();
}

//麻将操作啊
public class SCMJActionInfo
{
    public int roomNum;
    public long auid;
    public long tuid;
    public int type;
    /// <summary>
    /// Same -2 default as SCMJPlayCardSInfo.card, so an unset target card cannot be mistaken for a
    /// real card value.
    /// </summary>
    public int tcard = -2;
    public List<int> aCards = new List<int>();
    public List<int> sc = new List<int>();
}

//跑得快结算
public class PDKSingleResultInfo {
    public int leftTime;
    public int allTime;
    public int difen;
    public int bombCount;
    public int nowRound;
    public int maxRound;
    public int roomNum;
    public int roomType;
    public List<PDKPlayerInfo> players = new List<PDKPlayerInfo>();
}

//斗地主结算
public class DZSingleResultInfo
{
    public int isChuantian;
    public int leftTime;
    public int allTime;
    public int rz;
    public int yz;
    public int lz;
    public int difen;
    public int bombCount;
    public int nowRound;
    public int maxRound;
    public int roomNum;
    public int roomType;
    public List<DZPlayerInfo> players = new List<DZPlayerInfo>();
}
//四川麻将结算
public class SCMJSingleResultInfo {
    public int leftTime;
    public int allTime;
    public int playType;
    public int difen;
    public int bombCount;
    public int nowRound;
    public int maxRound;
    public int roomNum;
    public int roomType;
    public long dpuid;
    public long huuid;
    public List<SCMJPlayerInfo> players = new List<SCMJPlayerInfo>();
}
// pk积分赛结算
public class LE_PKSingleResultInfo
{
    /// <summary>
    /// A string here, while HHCSingleResultInfo and CGSingleResultInfo hold rightAnswer as an int,
    /// so code shared between these result types cannot copy the field across directly.
    /// </summary>
    public string rightAnswer;
    public int leftTime;
    public int allTime;
    public int playType;
    public LE_PKStartQuestionInfo nowQuestion;
    public int difen;
    public int nowRound;
    public int maxRound;
    public int roomNum;
    public int roomType;
    public List<LE_PKPlayerInfo> players = new List<LE_PKPlayerInfo>();
}
//pk结算
public class PKSingleResultInfo
{
    public string rightAnswer;
    public int leftTime;
    public int allTime;
    /// <summary>
    /// A double here, while LE_PKAllResultInfo holds leftAllScore and rightAllScore as long, so
    /// copying between the two types needs an explicit conversion.
    /// </summary>
    public double leftAllScore;
    public double rightAllScore;
    public int playType;
    public QuesTionInfo nowQuestion;
    public int difen;
    public int nowRound;
    public int maxRound;
    public int roomNum;
    public int roomType;
    public List<PK_PlayerInfo> players = new List<PK_PlayerInfo>();
    public List<PKAnswerInfo> answers = new List<PKAnswerInfo>();
}
//wordstar结算
public class HHCSingleResultInfo
{
    /// <summary>
    /// An int, unlike the string rightAnswer of the PK result types.
    /// </summary>
    public int rightAnswer;
    public int leftTime;
    public int allTime;
    public int playType;
    public int difen;
    public int nowRound;
    public int maxRound;
    public int roomNum;
    public int roomType;
    public int rightCount;
    public string title;
    public int drawPlayerScore;
    public HHCQuestionInfo nowQuestion;
    public List<long> likeUIDS = new List<long>();
}

//成语接龙结算
public class CGSingleResultInfo
{
    public int rightAnswer;
    public int leftTime;
    public int allTime;
    public int playType;
    public int difen;
    public int nowRound;
    public int maxRound;
    public int roomNum;
    public int roomType;
    public int rightCount;
    public string title;
    public bool haveZan;
    public string notice;
}
//wordstar结算
public class SDSingleResultInfo
{
    public int leftTime;
    public int allTime;
    public int playType;
    public int difen;
    public int nowRound;
    public int maxRound;
    public int roomNum;
    public int roomType;
    public List<SDPlayerInfo> players = new List<SDPlayerInfo>();
}
//wordstar结算
public class HRDSingleResultInfo
{
    public int leftTime;
    public int allTime;
    public int playType;
    public int difen;
    public int nowRound;
    public int maxRound;
    public int roomNum;
    public int roomType;
    public List<HRDPlayerInfo> players = new List<HRDPlayerInfo>();
}

/// <summary>
/// Keeps each hu type in two lists: hus holds MJHuType values and is internal, so it is only
/// visible inside this assembly, while huTypes holds the same values as public ints. The two
/// methods below copy one list into the other.
/// </summary>
public class MJHuInfo {
    public int huRound;
    public int huRate;
    public int huCard;
    public long dianpaouid;
    internal List<MJHuType> hus = new List<MJHuType>();
    public List<int> huTypes = new List<int>();
    /// <summary>
    /// Appends one int per entry of hus and never clears huTypes first. For example, if hus has two
    /// entries, huTypes gains two values after one call and holds four after a second call on the
    /// same object.
    /// </summary>
    public void EnumToInt()
    {
        foreach (MJHuType t in hus)
        {
            huTypes.Add((int)t);
        }
    }
    /// <summary>
    /// Appends the reverse way without clearing hus. A cast from int to an enum accepts any int, so
    /// a value that matches no MJHuType member is stored as it is, with no error.
    /// </summary>
    public void IntToEnum()
    {
        foreach (int t in huTypes)
        {
            hus.Add((MJHuType)t);
        }
    }
}
public class Hu
{
    public int chu;
    public int mo;
    public List<int> hutypes = new List<int>();
}
/// <summary>
/// Groups a list of Hu entries under one uid. The list is created with the object, so it is empty
/// rather than null when no entries are added.
/// </summary>
public class MJGetTingHuInfo {
    public long uid;
    public List<Hu> hus = new List<Hu>();
}

public class StockSingleResultInfo
{
    public string name;
    public string startTime;
    public string number;
    public string endTime;
    public double tqzf;
    public int difen;
    public int roomNum;
    public int roomType;
    public List<StockPlayerInfo> players = new List<StockPlayerInfo>();
}
public class WZSingleResultInfo
{
    public int leftTime;
    public int allTime;
    public int difen;
    public int bombCount;
    public int nowRound;
    public int maxRound;
    public int roomNum;
    public int roomType;
    public List<WZPlayerInfo> players = new List<WZPlayerInfo>();
}
//跑得快总结算
public class PDKAllResultInfo
{
    public int difen;
    public int bombCount;
    public int nowRound;
    public int maxRound;
    public int roomNum;
    public int roomType;
    public List<PDKPlayerInfo> players = new List<PDKPlayerInfo>();
}
//斗地主总结算
public class DZAllResultInfo
{
    public int difen;
    public int bombCount;
    public int nowRound;
    public int maxRound;
    public int roomNum;
    public int roomType;
    public List<DZPlayerInfo> players = new List<DZPlayerInfo>();
}
//四川麻将总结算
public class SCMJAllResultInfo {
    public string clubName;
    public string end_time;
    public string leader;
    public int difen;
    public int bombCount;
    public int nowRound;
    public int maxRound;
    public int roomNum;
    public int roomType;
    public List<SCMJPlayerInfo> players = new List<SCMJPlayerInfo>();
}
//pk积分赛结算
public class L_E_AllResultInfo : AllResultInfo
{
    /// <summary>
    /// Inherits leftTime from AllResultInfo, so its instances can be handled as that base type.
    /// </summary>
    public double leftAllScore;
    public double rightAllScore;
    public string clubName;
    public string end_time;
    public string leader;
    public int difen;
    public int nowRound;
    public int maxRound;
    public int roomNum;
    public int roomType;
    /// <summary>
    /// Starts at 1, as it does in LE_PKAllResultInfo, HHCAllResultInfo and CGAllResultInfo, so a
    /// sender that never sets it still sends 1.
    /// </summary>
    public int isGroup = 1;
    public List<PK_PlayerInfo> players = new List<PK_PlayerInfo>();
}

/// <summary>
/// Shared base holding only leftTime. L_E_AllResultInfo and LE_PKAllResultInfo derive from it. The
/// other final-result classes here do not, and HHCAllResultInfo and CGAllResultInfo declare their
/// own leftTime as a float.
/// </summary>
public class AllResultInfo
{
    public int leftTime;
}

//pk总结算
public class LE_PKAllResultInfo :AllResultInfo
{
    public int isPipei;
    /// <summary>
    /// Declared as long, while L_E_AllResultInfo uses double for the same two score names.
    /// </summary>
    public long leftAllScore;
    public long rightAllScore;
    public string clubName;
    public string end_time;
    public string leader;
    public int difen;
    public int nowRound;
    public int maxRound;
    public int roomNum;
    public int roomType;
    public int isGroup = 1;
    public List<LE_PKPlayerInfo> players = new List<LE_PKPlayerInfo>();
}
//wordstar总结算
public class HHCAllResultInfo
{
    /// <summary>
    /// A float here, unlike the int leftTime of AllResultInfo, and this class does not derive from
    /// that base.
    /// </summary>
    public float leftTime;
    public float allTime;
    public string clubName;
    public string end_time;
    public string leader;
    public int difen;
    public int nowRound;
    public int maxRound;
    public int roomNum;
    public int roomType;
    public int isGroup = 1;
    public List<HHCPlayerInfo> players = new List<HHCPlayerInfo>();
}
//成语接龙总结算
public class CGAllResultInfo
{
    public float leftTime;
    public float allTime;
    public int stars;
    public int recordStars;
    public bool canNext;
    public int isPipei;
    public string clubName;
    public string end_time;
    public int difen;
    public int nowRound;
    public int maxRound;
    public int roomNum;
    public int roomType;
    public float useTime;
    public int isGroup = 1;
    public List<CGPlayerInfo> players = new List<CGPlayerInfo>();
}
//股票总结算
public class StockAllResultInfo
{
    public int difen;
    public int bombCount;
    public int nowRound;
    public int maxRound;
    public int roomNum;
    public int roomType;
    public List<StockPlayerInfo> players = new List<StockPlayerInfo>();
}
//五子总结算
public class WZAllResultInfo
{
    public int difen;
    public int bombCount;
    public int nowRound;
    public int maxRound;
    public int roomNum;
    public int roomType;
    public List<WZPlayerInfo> players = new List<WZPlayerInfo>();
}
//玩家准备了
public class PlayerReadyInfo
{
    public int roomNum;
    public long uid;
    public int isReady;
}

//玩家离开了
public class PlayerLeaveInfo
{
    public int roomNum;
    public long uid;
    public int gameType;
}
//跑得快玩家信息
public class PDKPlayerInfo : PlayerBaseInfo {
    /// <summary>
    /// Created with the object and emptied in Clear, so the same list instance is reused across
    /// rounds.
    /// </summary>
    public List<int> nowHandCard = new List<int>();
    public List<int> lastPlayCard = new List<int>();
    public int iszidonging;
    public int baopei;
    public int tempBomb;
    public int allBomb;
    /// <summary>
    /// Resets the per-round fields and both card lists, then runs base.Clear. allBomb and
    /// iszidonging are left alone, so a bomb total carries across rounds. Clear is declared here
    /// without override, so a call made through a PlayerBaseInfo reference runs only the base
    /// version and skips these resets.
    /// </summary>
    public void Clear()
    {
        baopei = 0;
        tempScore = 0;
        tempBomb = 0;
        nowHandCard.Clear();
        lastPlayCard.Clear();
        base.Clear();
    }
}


//四川麻将玩家
public class SCMJPlayerInfo : PlayerBaseInfo {
    /// <summary>
    /// -1 is both the starting value and the value Clear restores, so a player with que set to -1
    /// is in the same state as a new one.
    /// </summary>
    public int que = -1;
    public List<int> nowHandCard = new List<int>();
    public List<int> lastPlayCard = new List<int>();
    public List<int> deskCards = new List<int>();
    public List<SCMJActionInfo> actions = new List<SCMJActionInfo>();
    public List<MJHuInfo> hus = new List<MJHuInfo>();
    public int iszidonging;
    public int mgc;
    public int agc;
    public int hc;
    public int zmc;
    public int dpc;
    /// <summary>
    /// Empties the hand, desk, last-play, action and hu lists, and puts que back to -1 and isReady
    /// and tempScore back to 0 before base.Clear. The counters mgc, agc, hc, zmc and dpc are not
    /// reset, so they accumulate over the whole room.
    /// </summary>
    public void Clear()
    {
        hus.Clear();
        que = -1;
        tempScore = 0;
        isReady = 0;
        nowHandCard.Clear();
        deskCards.Clear();
        lastPlayCard.Clear();
        actions.Clear();
        base.Clear();
    }
}

//捕鱼玩家
public class FishPlayerInfo : PlayerBaseInfo {
    public int nowBulletLV;
}

//五子残局玩家
public class WZPlayerInfo : PlayerBaseInfo
{
    /// <summary>
    /// Created with the object, so it is never null on a new player, and Clear replaces it again.
    /// </summary>
    public WZPlayInfo lastPlayInfo = new WZPlayInfo();

    public int iszidonging;
    public int heibaiType;
    /// <summary>
    /// Resets only heibaiType, isReady and lastPlayInfo, and does not call base.Clear, so inherited
    /// state such as tempScore is kept. lastPlayInfo gets a new object instead of being emptied, so
    /// any other holder of the old object still sees the previous move.
    /// </summary>
    public void Clear()
    {
        heibaiType = 0;
        isReady = 0;
        lastPlayInfo = new WZPlayInfo();
    }
}

public class WZWinInfo
{
    public int heibai;
    /// <summary>
    /// Created with the object, so it is empty rather than null when no positions are added.
    /// </summary>
    public List<WZPosInfo> poss = new List<WZPosInfo>();
}

public class WZPosInfo
{
    public int x;
    public int y;
    public int num;
    //黑0 白1
}
public class WZPlayInfo
{
    public int roomNum;
    public long uid;
    /// <summary>
    /// Not initialized, so a new WZPlayInfo has a null posInfo until one is assigned. This differs
    /// from WZPlayerInfo.lastPlayInfo, which is created up front.
    /// </summary>
    public WZPosInfo posInfo; 
}

//斗地主玩家
public class DZPlayerInfo : PlayerBaseInfo
{
    public List<int> nowHandCard = new List<int>();
    public List<int> lastPlayCard = new List<int>();
    public int iszidonging;
    /// <summary>
    /// Starts at -1 and Clear restores -1. Together with nowRate going back to 1, a cleared player
    /// matches a freshly built one for these fields.
    /// </summary>
    public int jiaofen = -1;
    public int tempBomb;
    public int allBomb;
    public int nowRate = 1;
    public int isDizhu;
    public int lastPlayType;
    public int mingPai;
    public int playCount;

    /// <summary>
    /// Resets the per-round counters and the hand state, then calls base.Clear. allBomb, mingPai
    /// and iszidonging are kept across rounds.
    /// </summary>
    public void Clear()
    {
        playCount = 0;
        nowRate = 1;
        isDizhu = 0;
        jiaofen = -1;
        tempScore = 0;
        tempBomb = 0;
        isReady = 0;
        nowHandCard.Clear();
        lastPlayCard.Clear();
        lastPlayType = 0;
        base.Clear();
    }
}

public class JPQInfo
{
    public List<int> leftCards = new List<int>();
    /// <summary>
    /// Both lists are created with the object and are independent instances, so changing leftCards
    /// never touches allCards.
    /// </summary>
    public List<int> allCards = new List<int>();
}

public class RankPrizeInfo
{
    public int gameType;
    public int isOpen;
    public int type = 1; //0-麻将房间数 1-排行榜 2-积分赛 3-活动
    public string gameName;

    /// <summary>
    /// Holds onceRankInfo entries. The list starts empty, so a new RankPrizeInfo reports no entries
    /// rather than null.
    /// </summary>
    public List<onceRankInfo> infos = new List<onceRankInfo>();
    public class onceRankInfo
    {
        public long lv;
        public long constPrize;
        public long percent;
    }
}

public class EmailInfo
{
    public int emailid;
    public int type;
    public int haveRead;
    public long fromUID;
    public long toUID;
    public string fromNickName;
    public string title;
    public string content;
    public string time;
    public string vaildTime;
    /// <summary>
    /// Created with the object, so a mail with no attachments carries an empty list.
    /// </summary>
    public List<PrizeInfo> infos = new List<PrizeInfo>();
}
public class StockSpecialPrizeInfos
{
    public int gk;
    public int vipDayCount;
    public List<PrizeInfo> prizes = new List<PrizeInfo>();
}
public class PrizeInfo
{
    public int type;
    /// <summary>
    /// A double, so fractional amounts are kept, unlike the long counts used elsewhere in this
    /// file.
    /// </summary>
    public double count;
}
public class DissOnlineInfo
{
    public long uid;
    public int isOnline;
    public string nickName;
    public int gameType;
}

public class BackListInfo
{
    public List<UserInfo> infos = new List<UserInfo>();
}
public class ChangeBackListInfo
{
    /// <summary>
    /// Starts at 0 and carries the uid list below in one message.
    /// </summary>
    public int type = 0;
    public List<long> uids = new List<long>();
}

public class DissolveInfo
{
    public int gameType;
    public int leftTime;
    public int allTime;
    /// <summary>
    /// Typed as the base PlayerBaseInfo, so entries of any derived player class can be stored, but
    /// readers see only the base members unless they cast.
    /// </summary>
    public List<PlayerBaseInfo> infos = new List<PlayerBaseInfo>();
}

public class RedRoomInfo
{
    public long leftGoldCount;
    public long leftIngotCount;
    public long leftRedCount;
    public long allGoldCount;
    public long allIngotCount;
    public long allRedCount;
    public string everyDayStartTime;
    public string lastRecordTime;
    public string everyDayEndTime;
    /// <summary>
    /// Starts at 30000 unless a sender overrides it.
    /// </summary>
    public long buyPrize = 30000;
    public List<RedOpenRedInfo> prizeRecord = new List<RedOpenRedInfo>();
    /// <summary>
    /// Holds BigRedInfo entries, the nested type below, and starts empty.
    /// </summary>
    public List<BigRedInfo> bigReds = new List<BigRedInfo>();
    public class BigRedInfo {
        public int type;
        public long prizeCount;
        public int allCount;
        public int leftCount;
        public int tempCount;     
    }
}

public class RedStartOpenRedInfo
{
    public long goldCount; //总金币个数
    public long ingotCount; //总钻石个数
    public long redCount; //成语红包总个数
    public long unknownCount; //未知红包个数
    public long bombCount; //炸弹总个数
    public List<long> goldReds = new List<long>(); //所有金币红包信息
    public List<long> ingotReds = new List<long>(); //所有钻石红包信息
    public List<long> redReds = new List<long>(); //所有特等红包信息
    /// <summary>
    /// Holds full RedOpenRedInfo records, while the three lists above hold bare long values.
    /// </summary>
    public List<RedOpenRedInfo> unknowReds = new List<RedOpenRedInfo>(); //所有未知红包信息
    public int leftTime;
    public int allTime;
    public long maxGold;
    public long maxIngot;
    public long maxRed;
}
public class RedOpenRedInfo {
    public int x;
    public int isBroad;
    public int type;
    public long uid;
    public string nickName;
    public long prizeCount;
}

public class RedGetLeftCanInfo
{
    public int allCan;
    public int goldCan;
    public int ingotCan;
    public int payCan; //是否能买红包
}

public class RedEndInfo
{
    public long uid;
    public string nickName;
    public string time;
    public string headUrl;
    public long goldCount;
    public long ingotCount;
    public long redCount;
    public List<PrizeInfo> prizes = new List<PrizeInfo>();
}

public class WhiteListInfo
{
    public List<WhiteUserInfo> infos = new List<WhiteUserInfo>();
}
public class AddWhiteUserInfo
{
    public long uid;
    public int winPercent;
}
public class WhiteUserInfo
{
    public long uid;
    public string nickName;
    public int winPercent;
}

public class CZInfo
{
    public string nickName;
    public string time;
    public int czid;
    public int type;//0-金币 1-专业版钻石付费 2-体验版免费发红包
    public long uid;
    public long count;
    public int payRMB; //-1-积分购买 >0 真的充了这么多
}

public class CanByPackageInfo
{
    public List<packageInfo> packages = new List<packageInfo>();

    public class packageInfo
    {
        public int type;
        public int payRMB;
    }
}

public class DZNeedJiaofenInfo
{
    public int leftTime;
    public int allTime;
    public long uid;
}

public class SCMJNeedDingque
{
    public int leftTime;
    public int allTime;
}
public class SCMJDingqueInfo
{
    public int roomNum;
    public long uid;
    public int que;
}
public class DZJiaofenInfo
{
    public int roomNum;
    public int fen;
    public long uid;
}

public class DZJiaofenResultInfo
{
    /// <summary>
    /// Neither list is initialized, so cards and rates stay null until assigned, unlike most list
    /// fields in this file.
    /// </summary>
    public List<int>cards;
    public long uid;
    public int laizi;
    public List<int> rates;
}

public class ClientOrderInfo
{
    public string appid;
    public string mch_id;
    public string nonce_str;
    public string prepay_id;
    public string sign;
    public string timeStamp;
    public string spbill_create_ip= "";
    public string time;
    /// <summary>
    /// Created with the order, so shopInfo is never null on a new ClientOrderInfo.
    /// ShopOrderInfo.shopInfo starts null.
    /// </summary>
    public ShopInfo shopInfo = new ShopInfo();
}

public class ShopInfo
{
    public long uid;
    public int count;
    public int thingType;
    public int cost;
    public string mchid = "YOUR_MCH_ID";
    public int payType;
}

public class ShopOrderInfo
{
    /// <summary>
    /// Not initialized, so it is null until a caller assigns a ShopInfo.
    /// </summary>
    public ShopInfo shopInfo;
    public string url;
}

public class ShopByInfo
{
    public int thingType = 1; //0-金币 1-红包
    public int count;
    public long uid;
    public int cost;
    public string nextTime;
    public int leftOpenRedCount;
}

public class StockOnlineNumInfo
{
    /// <summary>
    /// Tracks the distinct uids of one room type and base score. count starts at 120 and left at
    /// 50, and neither Add nor Remove changes left.
    /// </summary>
    public class typeOnline
    {
        public int roomType;
        public int difen;
        public int left = 50;
        public int count = 120;
        /// <summary>
        /// Private, since no access modifier is given, so uids can only change through Add and
        /// Remove, and count is recomputed each time it does.
        /// </summary>
        List<long> uids = new List<long>();
        /// <summary>
        /// Ignores a uid that is already in the list, so a repeated Add leaves count unchanged. On
        /// a new uid, count becomes the number of distinct uids plus a random value from 100 to
        /// 119, because Random.Next excludes its upper bound. For example, with three uids count
        /// lands between 103 and 122.
        /// </summary>
        public void Add(long uid)
        {
            if (!uids.Contains(uid))
            {
                uids.Add(uid);
                count = uids.Count + (new System.Random()).Next(100, 120);
            }
        }
        /// <summary>
        /// Recomputes count only when the uid was present. Removing an unknown uid leaves both the
        /// list and count as they were, so count can still hold its starting 120.
        /// </summary>
        public void Remove(long uid)
        {
            if (uids.Contains(uid))
            {
                uids.Remove(uid);
                count = uids.Count + (new System.Random()).Next(100, 120);
            }
        }
    }
    public List<typeOnline> infos = new List<typeOnline>();
}

public class StockRecordInfo
{
    public class item
    {
        public string time;
        public long win;
    }
    public long uid;
    public string nickName;
    public string headUrl;
    public List<item> items = new List<item>();
}

public class StockGKInfo
{
    public class item
    {
        public int gk;
        public int gold;
        public int ingot;
        public int act;
        public float wp;
        public string target;
    }
    public List<item> normalPrize = new List<item>();
    public List<item> specialPrize = new List<item>();
    /// <summary>
    /// Created with the object, so gkinfo is never null on a new StockGKInfo.
    /// </summary>
    public StockPlayerGKInfo gkinfo = new StockPlayerGKInfo();
}

public class StockPlayerGKInfo
{
    public long uid; 
    public int nowgk;
    public List<int> nowspecial = new List<int>();
}

public class StockFindLinesInfo
{
    public int type;
    public List<StockFindLineBaseInfo> lines = new List<StockFindLineBaseInfo>();
}

public class StockFindLineBaseInfo
{
    public string fn;
    public string sn;
    public int sindex;//0-涨 1-跌
}
/// <summary>
/// Inherits fn, sn and sindex from StockFindLineBaseInfo and adds the year, month and day parts and
/// a type, so it can be stored in StockFindLinesInfo.lines as its base type.
/// </summary>
public class StockFindLineInfo : StockFindLineBaseInfo
{
    public int year;
    public int month;
    public int day;
    public int type;
}
public class ClubBaseInfo
{
    public int clubid;
    public string clubName;
    public string headUrl;
    public int needCheck;
}
public class ClubInfo : ClubBaseInfo
{
    public int type; //0-精品 1-练习
    public int memberCount;
    public int maxMember;
    public string leadername;
    public string notice;
    public long leaderuid;
    public int clubCard;
    public int tempUsedCard;
    public int trainType = -1; //-1-不是训练营 0-训练营 1-普通社团 
    public int state = 1;//0-解散 1-正常 2-封禁
    /// <summary>
    /// Internal, so haveGet is only visible inside this assembly. It starts as an empty list.
    /// </summary>
    internal List<long> haveGet = new List<long>();
}
public class ClubSelfInfo
{
    public ClubInfo club;
    public ClubMemberInfo selfMemberInfo;
}
public class ClubMemberBaseInfo
{
    public long uid;
    public string nickname;
    public string headurl;
}
public class ClubMemberInfo : ClubMemberBaseInfo
{
    public int pos;
    public int state;
    public int ispartner;
    public int limitPlay; //-1不限制 0-禁止游戏 >0限制次数
    public long binduid;
    public int playCount; //-1是第一个 -2 是第二个
    public string joinTime;
    public string lastPlayTime;
    public string mark;
}

public class GetClubByClubAndUIDInfo
{
    public ClubInfo clubInfo;
    public int state = 0;//0-未加入 1-等待 2-已加入 
}

//加入社团
public class ClubApplyJoinInfo
{
    public int joinid;
    public int state;
    public int clubid;
    public long uid;
    public string applyTime;
    public string nickName;
    public string headurl;
}

//审核加入
public class ClubCheckJoinInfo
{
    public int joinid;
    public int state;
}

//申请创建社团
public class ClubApplyCreateInfo:ClubBaseInfo
{
    public int type;//0-精品 1-练习
    public int applyid;
    public int state;
    public long uid;
    public string nickName;
    public string remark;
    public string applyTime;
    public string notice;
}

//审核社团加入
public class ClubCheckCreateInfo
{
    public int applyid;
    public int state;
}

public class PlayerJoinOrLeaveNotice
{
    public int nowCount;
    public UserConstInfo user;
    public int type;
}

// 英语单词类
public class EnglistClassInfo
{
    /// <summary>
    /// Starts at 10, the same default used by WordInfo.lv and MarkWordInfo.lv.
    /// </summary>
    public int lv = 10;
    public List<WordInfo> words = new List<WordInfo>();
}

public class LeaveRoomInfo
{
    public long roomNum;
    public long uid;
    public int gameType;
    public string nickName;
    public int code = 1;
    public int type = 1;
}

public class WordInfo
{
    public string word;        // 单词 英文
    public string sx;          // 音 美式音标
    public string lb;       // 释义 中文
    public string cn;        // 翻译 中文
    public string yb;        // 音标
    public string say;    // 音 英式音标
    public string tp;
    public int lv = 10;  // 等级
    public int unit = 1;   // 单元章节数
    /// <summary>
    /// k and w are internal here, while MarkWordInfo declares fields with the same names as public.
    /// </summary>
    internal int k;
    internal int w;
}

public class LE_TypeInfo
{
    public string tp;
    public string cn;//"类型是中文";
    public string word;//该类型第一个词汇";
    public int count;//该类型总词数;
}

// 收藏类
public class MarkWordsInfo
{
    public long uid;
    public List<MarkWordInfo> words = new List<MarkWordInfo>();
}
public class MarkWordInfo
{
    public int k;
    public int w;
    public string word;
    public int lv = 10;
}


//pk准备好 开始一问题
public class PKStartQuestionInfo
{
    public int nowRound;
    public int maxRound;
    public long uid;
    public QuesTionInfo nowQuestion;
    public int leftTime;
    public int allTime;
    /// <summary>
    /// Created with the object, so it is empty rather than null when nothing is added.
    /// </summary>
    public List<long> haves = new List<long>();
}

public class QuesTionInfo
{
    public int pstate;
    public int gameType;
    public int pindex;
    public int lv;
    public int subject;
    public int gq;
    public string rightAnswer;
    public string fromName;
    public long fromUID;
    public string question;
    public string dir;
    public string address;
    public int ptype;
    /// <summary>
    /// videoUrl, notice and special start as empty strings, so they are never null on a new
    /// question. fromName, question and dir start as null.
    /// </summary>
    public string videoUrl = "";
    public string notice = "";
    public string time;
    /// <summary>
    /// answers and dfs are both created with the object and start empty.
    /// </summary>
    public List<string> answers = new List<string>();
    public string special = "";
    public List<int> dfs = new List<int>();
}
//pk回答
public class PKAnswerInfo
{
    public int roomNum;
    public long uid;
    public int score;
    /// <summary>
    /// Starts as an empty string rather than null, as CGAnswerInfo.answer does.
    /// </summary>
    public string answer= "";
}

// 网址 链接
public class WebsiteInfo
{
    public string webtitle;
    public string webaddress;
    public string imageurl;
}

//成语接龙回答
public class CGAnswerInfo
{
    public int roomNum;
    public long uid;
    public int score;
    public string answer= "";
}
//wordstar说话
public class HHCSpeakInfo
{
    public int roomNum;
    public long uid;
    public string nickName;
    public string content;
    public int score;
}

//icon 消消看的第一个回答信息
public class SDAnswerInfo
{
    public int roomNum;
    public P2 p2;
    public int isRight;
    public long uid;
    public int isFinish;
    public bool ShowEffert;

}

public class HHCChooseWordInfo
{
    public int roomNum;
    public int nowRound;
    public long uid;
    public HHCQuestionInfo nowQuestion;
    public float leftTime;
    public int changeCount;
    /// <summary>
    /// Created with the object. nowQuestion starts null until it is assigned.
    /// </summary>
    public List<HHCQuestionInfo> questions = new List<HHCQuestionInfo>();
}

public class CGQuestionStart
{
    public int nowRound;
    public int maxRound;
    public long uid;
    public QuesTionInfo nowQuestion;
    public float leftTime;
}

public class HHCQuestionInfo
{
    public long hindex;
    public int htype;
    public int hstate;
    public string fromName;
    public long fromUID;
    public string dir;
    public string answer;
    /// <summary>
    /// errorCount and errorType are separate lists of strings, each created empty with the object.
    /// </summary>
    public List<string> errorCount = new List<string>();
    public List<string> errorType = new List<string>();
}

public class HHCStartDrawInfo
{
    public long uid;
    public float leftTime;
    public string chooseAnswer;
}

//icon 消消看的第一个回答信息
public class HRDAnswerInfo
{
    public int roomNum;
    public long uid;
    public int index;
    public bool ShowEffert;
    public int stepCount;
    public int h;
    public int v;
    /// <summary>
    /// Not initialized, so it is null until it is assigned.
    /// </summary>
    public List<int> nowMapList;
}
//icon 消消看的第一个回答信息
public class SDStartInfo
{
    public int nowRound;
    public int maxRound;
    public int leftTime;
    public int allTime;
    public int df;
    public int max;
    public int removeCount;
    /// <summary>
    /// The two internal 2D arrays sit beside public lists with similar names. Only the lists are
    /// public, and all four start null.
    /// </summary>
    internal int[,] map;
    internal int[,] nowMap;
    public List<int> mapList;
    public List<int> nowMapList;
}
//icon 消消看的第一个回答信息
public class HRDStartInfo
{
    public int nowRound;
    public int maxRound;
    public int leftTime;
    public int allTime;
    public int max;
    /// <summary>
    /// A jagged array, unlike the rectangular int[,] arrays of SDStartInfo, and it starts null.
    /// </summary>
    public int[][] nowMap;
}

public class ClubGetAllClubListInfo{
    /// <summary>
    /// Created with the object, so an empty club list is sent as an empty list rather than null.
    /// </summary>
    public List<ClubInfo> list = new List<ClubInfo>();    
}
public class ClubDissolveInfo
{
    public int clubid;
    public long actionUID;
    
}

/// <summary>
/// Declares no members.
/// </summary>
public class GameTypeStr
{

}

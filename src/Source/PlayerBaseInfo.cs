/*
 * Common per-room player fields. Flags such as isReady and isOnline are ints, not bools.
 */
namespace MY
{
    //各游戏房间内玩家的公共信息
    public class PlayerBaseInfo
    {
        public long uid;
        public string nickName;
        public string headUrl;
        public int seatNum;
        public int isHouseOwner;
        public int isBanker;
        public int isReady;
        public int isOnline;
        public int isVIP;
        public int applyDissolve = -1; //-1未表态 0拒绝 1同意 2申请人
        public long gold;
        public long ingot;
        public int card;
        public long tempScore;
        public long allScore;

        //清理本局数据
        public void Clear()
        {
            // Only tempScore and isReady reset, so allScore and the balances carry into the next
            // round.
            tempScore = 0;
            isReady = 0;
        }
    }
}

/// <summary>
/// The global PlayerBaseInfo adds nothing, so code outside the MY namespace can use the name
/// unqualified.
/// </summary>
public class PlayerBaseInfo : MY.PlayerBaseInfo
{
}

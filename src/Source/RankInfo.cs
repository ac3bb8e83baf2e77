/*
 * Leaderboard data: limit, type strings, the listed entries and the player's own entry, which
 * starts null unlike items. RedRankInfo builds on RankInfoItem.
 */
using System.Collections.Generic;

//排行榜
public class RankInfo
{
    public int limit;
    public string sumType;
    public string rankPrizeInfo;
    public List<RankInfoItem> items = new List<RankInfoItem>();
    public RankInfoItem selfInfo;

    public class RankInfoItem
    {
        public int rank;
        public long uid;
        public string nickName;
        public string headUrl;
        public long prize;
        public int playCount;
    }
}

/*
 * Red-packet board whose items have the same fields as RankInfo.RankInfoItem. selfInfo starts
 * null.
 */
using System.Collections.Generic;

//红包排行榜
public class RedRankInfo
{
    public List<RedRankInfoItem> items = new List<RedRankInfoItem>();
    public RedRankInfoItem selfInfo;

    public class RedRankInfoItem : RankInfo.RankInfoItem
    {
    }
}

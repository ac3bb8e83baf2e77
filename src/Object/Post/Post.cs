/*
 * Post statistics for one user, which carry a list of prize tiers, each a prizeIndex with jf and
 * gold amounts. Also a post query holding a label, game type and haveShow id list, and a record
 * tying post pindex to reader uid and a time.
 */
using System.Collections.Generic;

/// <summary>
/// 个人的帖子统计信息
/// </summary>
public class SelfOfPost
{
    public int postCount;
    public int passPostCount;
    public int privateCount;
    public int nowPrizeIndex;
    public int beLike;
    public int beVote;
    public int like;
    public int gameType;
    public UserConstInfo userInfo;
    public bool selfCare;
    public int beCare;
    public int careCount;
    /// <summary>
    /// Starts empty; nowPrizeIndex is a separate int and is not checked against this list here.
    /// </summary>
    public List<PostCountPrizeSetInfo>  prizeInfo=new List<PostCountPrizeSetInfo>();
    public long uid;
}
public class PostCountPrizeSetInfo
{
    public int prizeIndex;
    public long jf;
    public long gold;
}

public class GetPostsInfo
{
    public string label="";
    public int gameType;
    public List<long> haveShow = new List<long>();
}

public class PostHaveReadInfo
{
    public long pindex;
    public long uid;
    public string rtime;
}

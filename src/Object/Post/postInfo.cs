/*
 * Post payloads: an application form, the main PostInfo record, the postConnectInfo link it holds,
 * and a timed set of posts. PostInfo extends UserShowInfo and starts with an empty ts list, a
 * connectInfo object and default strings. As a result, reading those members gives no null until a
 * caller replaces them. isPublic starts true, and beTop is internal.
 */
using System.Collections.Generic;

public class ApplyInfo
{
    public long createuid;
    public long appuid;
    public string fullName;
    public string sex;
    public string phoneNum;
    public string remark;
}

public class PostInfo : UserShowInfo
{
    public string label = "";

    public int sendType;
    public long aindex;

    /// <summary>
    /// Internal, so it is hidden from code outside this assembly, unlike the other state ints.
    /// </summary>
    internal int beTop = 0;
    public int isCheck = 0;
    public long pindex;
    public string title;
    public string content;
    public List<string> ts = new List<string>();
    public string time;
    public int beLike;
    public int beCMT;
    public int beVote;
    public int gameType;
    public int lv;

    public long beReadCount;
    public string lastActTime;

    public bool selfLike;
    public bool selfVote;
    public bool selfScore;
    public bool selfCare;

    public string resAddress = "";
    public string soundUrl = "";
    public string fullName="";
    public bool isPublic = true;

    /// <summary>
    /// 0无 1V2 2Std 3Url 4towPeople
    /// </summary>
    public int connectType;
    /// <summary>
    /// Created up front so that url, imgurl and title can be read at once without a null check.
    /// </summary>
    public postConnectInfo connectInfo = new postConnectInfo();
}
/// <summary>
/// V2urlstr fileName GameBeginTime ext GameBeginTimeLong
/// std GameType #countdownstr
/// url url imgUrl title 
/// </summary>
public class postConnectInfo
{
    /// <summary>
    /// Separate from PostInfo.connectType; nothing here keeps the two equal.
    /// </summary>
    public int type;
    public string url = "";
    public string imgurl = "";
    public string title = "";
}

/// <summary>
/// 投票中的帖子和瞬时热门的帖子
/// </summary>
public class PostBeVoteInfos
{
    public string startTime;
    public string endTime;
    /// <summary>
    /// Starts empty; startTime and endTime are plain strings that are not checked against each
    /// other.
    /// </summary>
    public List<PostInfo> votes = new List<PostInfo>();
}

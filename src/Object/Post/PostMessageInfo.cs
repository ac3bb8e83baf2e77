public class PostMessageInfo
{
    public long aindex;
    public long tuid;
    public long mindex;
    public long pindex;
    public long rindex;
    public long trindex;
    public string nickName;
    public string headUrl;
    public string time;
    /// <summary>
    /// 1 赞帖子 2 赞评论 3 评论帖子 4 评论帖子的评论 5 帖子被评分 6 帖子上新的评论 7 审核通过 8 审核不通过 9 赞了你 10 评论了你的帖子
    /// </summary>
    public int type;
    public PostInfo postInfo;
    public long uid = -1;
    public string content = "";
    public string hout = "";
}

using System;

public class PostActiveInfo : UserShowInfo
{
    public long pindex;
    /// <summary>
    /// 0 发帖 1 提交审核 2 通过审核 3 投票中 4 获得投票 5 帖子登上精选
    /// </summary>
    public int type;
    public string content;
    public string time;
    internal DateTime dtime;
}

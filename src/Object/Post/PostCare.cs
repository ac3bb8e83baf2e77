/// <summary>
/// Relation between uid and tuid with the other user's display fields; type takes the values in its
/// comment, and selfCare is a separate flag.
/// </summary>
public class PostCareInfo
{
    public long uid;
    public long tuid;
    /// <summary>
    /// 0 对方关心自己 1 自己关注对方 2互相关注
    /// </summary>
    public int type;
    public string tnickName;
    public string theadUrl;
    public string thout;
    public string lastLogTime;
    public bool selfCare;
}

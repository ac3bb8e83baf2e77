/// <summary>
/// Reply rindex on post pindex pointing at trindex and tuid, with text, like and comment counts,
/// author display fields, game type and the viewer's selfLike flag.
/// </summary>
public class ReplyInfo
{
    public long pindex;
    public long rindex;
    public long trindex;
    public long tuid;
    public string tnickName="";
    public long uid;
    public string content;
    public int beLike;
    public int beCMT;
    public string time;
    public string headUrl;
    public string nickName;
    public string hout;

    public int gameType;

    public bool selfLike;
}

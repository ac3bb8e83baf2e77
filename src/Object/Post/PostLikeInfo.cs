/// <summary>
/// Like record by uid toward tuid carrying pindex, aindex and rindex references, an int like value,
/// game type and time.
/// </summary>
public class PostLikeInfo
{
    public long lindex;
    public long uid;
    public int like;
    public long pindex;
    public long aindex;
    public long rindex;
    public int gameType;
    public long tuid;
    public string ltime;
}

/// <summary>
/// Vote record by uid for post pindex owned by tuid, with aindex and a time string.
/// </summary>
public class PostVoteInfo
{
    public long pindex;
    public long aindex;
    public long uid;
    public long tuid;
    public string vtime;
}

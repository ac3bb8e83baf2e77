/// <summary>
/// Record of one change of a user's count, holding the change amount next to the previous and
/// nowCount values, with a time and reason.
/// </summary>
public class AgentUserActiveInfo
{
    public long uid;
    public long gindex;
    public int gameType;
    public int changeType;
    public long changeCount;
    public long previous;
    public long nowCount;
    public string gTime;
    public string reason;
}

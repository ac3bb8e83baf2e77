/// <summary>
/// Friend entry extending UserShowInfo with the friend's uid, two activity time strings and an
/// unread count.
/// </summary>
public class PF_FriendInfo : UserShowInfo
{
    public long frienduid;
    public string lastActiveTime;
    public string lastLogTime;
    public int notRedCount;
}

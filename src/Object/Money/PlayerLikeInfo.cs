/// <summary>
/// Record of uid liking tuid in room roomNum, with a display name.
/// </summary>
public class PlayerLikeInfo
{
    public long uid;
    public long tuid;
    public int roomNum;
    public string nickName;
}

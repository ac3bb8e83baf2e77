//聊天信息
public class SpeakInfo
{
    public int gameType;
    public int roomNum;
    public int type;
    public int isTrumpet; //1 喇叭
    public long uid;
    public string nickName;
    public long tUID;
    public string targetName;
    public string content;
    /// <summary>
    /// The time is held as a string; this class does no date parsing or validation.
    /// </summary>
    public string time;
}

/// <summary>
/// Agent application from uid with phone, name and location fields; profile strings start empty,
/// and type and state are plain ints.
/// </summary>
public class AgentApplyInfo
{
    public int applyid;
    public long uid;
    public string phoneNum;
    public int type;
    public int state;
    public string userName;
    public string sex = "";
    public string province = "";
    public string city = "";
    public string verify = "";
    public string nickName = "";
    public string time;
}

//登录账号信息（GameManager.user），也用于后台玩家列表
public class UserInfo
{
    public long uid;
    public string wxid;
    public string pwd;
    public string nickName;
    public string headUrl;
    public string NetHeadUrl;
    public string ip;
    public string province;
    public string city;
    /// <summary>
    /// lastLogTime, VIPTime and jpqTime are plain strings, not parsed dates.
    /// </summary>
    public string lastLogTime;
    public int lv;
    public int isVIP;
    public string VIPTime;
    public string jpqTime;
    public int isManager;
    public int isRobot;
    /// <summary>
    /// gold, ingot and managerGold are doubles. card is an int, and redChip, storage, allCZ, allMCZ
    /// and recordId are longs.
    /// </summary>
    public double gold;
    public double ingot;
    public double managerGold;
    public int card;
    public long redChip;
    public long storage;
    public long allCZ;
    public long allMCZ;
    public long recordId;
    //商城收货信息
    public string xingming;
    public string phoneNumber;
    public string Address;
}

//其他玩家的公开信息
public class UserConstInfo
{
    /// <summary>
    /// gold here is a double, as it is in UserInfo.
    /// </summary>
    public long uid;
    public string nickName;
    public string headUrl;
    public int lv;
    public double gold;
}

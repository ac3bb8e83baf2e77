//后台创建账号
public class RegisterAccountInfo
{
    public long uid;
    public string account;
    public string nickName;
    public string pwd;
    public long belong;
    /// <summary>
    /// Held as an int; this class defines no values for it and checks none.
    /// </summary>
    public int isRobot;
}

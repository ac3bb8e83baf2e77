//群房间里的玩家
public class PlayerConstInfo
{
    /// <summary>
    /// This is the class's only member, and it is null until it is assigned.
    /// </summary>
    public string headUrl;
}

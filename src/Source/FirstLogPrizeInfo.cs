//首次登录奖励
public class FirstLogPrizeInfo
{
    /// <summary>
    /// Public fields with no initializers, so content starts null and prize starts at 0.
    /// </summary>
    public string content;
    public long prize;
}

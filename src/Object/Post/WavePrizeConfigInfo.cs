/// <summary>
/// Prize row for one rank, with wIndex starting at 1, amounts, recipient uid and state;
/// WavePrizeInfo extends it with display fields, isRobot and num.
/// </summary>
public class WavePrizeConfigInfo
{
    public int wIndex = 1;
    public int rank;
    public long prize;
    public long pgold;
    public long pjf;
    public long uid;
    public int state;
    /// <summary>
    /// 领取时间
    /// </summary>
    internal string selectTime;
}
public class WavePrizeInfo : WavePrizeConfigInfo
{
    public string headUrl;
    public string hout;
    public string nickName;
    public int isRobot;

    public long num;
}

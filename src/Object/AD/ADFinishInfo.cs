/// <summary>
/// Record of a finished ad, holding its type, the game type it belongs to and a prize amount.
/// </summary>
public class ADFinishInfo
{
    public int type;
    public int gameType;
    public int prize;
}

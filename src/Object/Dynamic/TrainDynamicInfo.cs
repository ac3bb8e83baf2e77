/// <summary>
/// News item for club clubid, keyed by dindex, with title, content and a time string.
/// </summary>
public class TrainDynamicInfo
{
    public long dindex;
    public int clubid;
    public string title;
    public string content;
    public string time;
}

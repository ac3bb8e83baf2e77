/// <summary>
/// Per-user reading reward counters: overall and today's counts, the total and current prize, and a
/// last time string.
/// </summary>
public class PostFinishReadPrize
{
    public long uid;
    public long allPrize;
    public long finishCount;
    public long todayCount;
    public long prize;
    public string lastTime;
}

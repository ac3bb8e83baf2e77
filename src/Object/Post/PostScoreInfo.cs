/// <summary>
/// Score given by uid to post pindex, with five category scores and allScore, which is stored as
/// given and not summed here.
/// </summary>
public class PostScoreInfo
{
    public long pindex;
    public long aindex;
    public long uid;
    public int fontScore;
    public int contentScore;
    public int languageScore;
    public int structureScore;
    public int formatScore;
    public int allScore;
    public string stime;
}

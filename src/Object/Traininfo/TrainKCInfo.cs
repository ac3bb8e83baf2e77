/// <summary>
/// Record tindex of club clubid linking teacherIndex and roomIndex, with name copies, ksCount,
/// jkCount, studentCount and haveUse.
/// </summary>
public class TrainKCInfo
{
    public int clubid;
    public int tindex;
    public long teacherIndex;
    public int roomIndex;
    public int ksCount;
    public int jkCount;
    public string kcName;
    public string thName;
    public string roomNum;
    public int studentCount;
    public int haveUse;
}

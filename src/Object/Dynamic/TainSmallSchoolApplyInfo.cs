/// <summary>
/// 微校 报名
/// </summary>
public class TainSmallSchoolApplyInfo
{
    /// <summary>
    /// Key of this signup record; uid is the user signing up and clubid the club signed up for.
    /// </summary>
    public long applyindex;
    public long uid;
    public int clubid;
    public string nickName;
    public string sex;
    public string phoneNum;
    public string remarks;
}

//任务信息
public class TaskInfo
{
    public int taskid;
    public string tName;
    /// <summary>
    /// Nothing here ties nowProgress to target, so either one may be larger.
    /// </summary>
    public int target;
    public int nowProgress;
    public int haveGet; //已领取次数
}

/// <summary>
/// Profile texts for club clubid; title, description and getStudentInfo start as placeholder
/// Chinese strings, and tT0 to tT2 start empty.
/// </summary>
public class TrainsmallschoolInfo
{
    public int clubid;
    public string title = "微校";
    public string description = "简介信息";
    public string getStudentInfo = "招生简章信息";
    public string tT0="";
    public string tT1="";
    public string tT2="";
}

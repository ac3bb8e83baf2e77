/// <summary>
/// Record of one user joining the entry keyed by aindex, with profile and contact fields; sex
/// starts at a placeholder string and playerid is internal to the assembly.
/// </summary>
public class CA_JoinActivityInfo
{
    public long uid;
    public long aindex;
    public string sex = "无";
    public string city;
    public string shcool = "";
    public string fullName = "";
    public string teacher = "";
    public int lv;
    internal string playerid;
    public string phone;
    public string atime;
}

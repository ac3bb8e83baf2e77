/// <summary>
/// Person record tied to aindex and uid, with profile, background, phone, a time string and an int
/// state.
/// </summary>
public class PostJudgeinfo
{
    public long aindex;
    public long uid;
    public string fullName;
    public int age;
    public string nickName;
    public string headUrl;
    public string hout;
    public string profession;
    public string education;
    public string phone;
    public string atime;
    public int state;
}

/// <summary>
/// Feedback entry from fuid with phone number, text and an int state.
/// </summary>
public class SuggestInfo
{
    public int sindex;
    public string phoneNum;
    public string content;
    public int sstate;
    public long fuid;
}

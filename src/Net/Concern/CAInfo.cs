/// <summary>
/// Record keyed by aindex holding the creator's uid and display fields, title and content, a start
/// and end time, prize and contact details, with hot and isCheck starting at zero.
/// </summary>
public class CAInfo
{
    public long aindex;

    public int hot = 0;
    public int isCheck = 0;
    public string headUrl;
    public string nickName;
    public string hout;
    public int gameType;

    public long uid;
    public string title;
    public string content;
    public string startTime;
    public string endTime;
    public string prize;
    public string afrom;
    public string contactName;
    public string phone;

    public string mark;
}

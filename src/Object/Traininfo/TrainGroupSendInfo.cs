/// <summary>
/// Message for club clubid with title and content, plus containTeacher and containStudent flags
/// that are set independently.
/// </summary>
public class TrainGroupSendInfo
{
    public int clubid;
    public bool containTeacher;
    public bool containStudent;
    public string title;
    public string content;
}

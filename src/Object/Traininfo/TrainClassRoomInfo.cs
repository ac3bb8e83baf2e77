/// <summary>
/// Room roomIndex of club clubid with school, room number text and a mark that starts empty.
/// </summary>
public class TrainClassRoomInfo
{
    public int clubid;
    public int roomIndex;
    public string school;
    public string roomNum;
    public string mark = "";
}

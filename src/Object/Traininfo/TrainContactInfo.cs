/// <summary>
/// Club profile keyed by clubid with names, address, contact, description, the ints contactPos and
/// trainType, and tT0 to tT2.
/// </summary>
public class TrainBaseInfo
{
    public string simpleName;
    public string fullName;
    public string address;
    public string contactName;
    public string phoneNum;
    public int clubid;
    public string description = "";
    public int contactPos;
    public int trainType;
    public string tT0;
    public string tT1;
    public string tT2;
}

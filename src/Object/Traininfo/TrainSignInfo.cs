/// <summary>
/// Sign record for person pindex in ks ksindex of kcindex. signType starts at -1, outside its
/// commented 0 to 2 range, until a value is set. TrainSignKSInfo adds the ks and kc objects.
/// </summary>
public class TrainSignInfo
{
    public long pindex;
    public bool haveUse;
    public bool haveSign;
    public string signTime;
    public string nickName;
    public int clubid;
    public int kcindex;
    public int ksindex;
    public int ksCount;
    public string signName = "";
    public int signType = -1; //0 请假 1 迟到 2 正常
}

public class TrainSignKSInfo : TrainSignInfo
{
    public TrainKSInfo ksInfo;
    public TrainKCInfo kcInfo;
}

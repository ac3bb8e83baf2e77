/*
 * Game type and room number, plus one GpsInfo per player with seat, identity, IP and float
 * coordinates.
 */
using System.Collections.Generic;

//房间内玩家定位
public class GetGpsInfo
{
    public int gameType;
    public int roomNum;
    public List<GpsInfo> gpss = new List<GpsInfo>();
}

public class GpsInfo
{
    public long uid;
    public int seatNum;
    public string nickname;
    public string headUrl;
    public string ip;
    public float x; //经度
    public float y; //纬度
}

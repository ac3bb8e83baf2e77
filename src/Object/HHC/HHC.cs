/*
 * Drawing record sent in room roomNum by uid, carrying a list of HHCV2 points that starts empty,
 * along with the fields s, type and b.
 */
using System.Collections.Generic;

public class HHCDrawInfo
{
    public float s;
    public int roomNum;
    public long uid;
    public int type;
    public List<HHCV2> v2s=new List<HHCV2>();
    public int b;
}

/*
 * Holds a club's prize ladder as two pairs of parallel lists, qzMCount with qzPrizes and
 * classMCount with classPrizes. The constructor fills all four lists with eight entries each, so a
 * shared index lines up a count with its prize. haveGet starts empty.
 */
using System.Collections.Generic;

public class ClubGetMemberPrizeInfo
{
    public ClubGetMemberPrizeInfo()
    {
        qzMCount = new List<int>() { 1, 2, 3, 4, 5, 6, 7, 8 };
        // Indices 0 to 6 hold 10000 and index 7 holds 200000, lined up with qzMCount values 1 to
        // 8.
        qzPrizes = new List<long>() { 1 * 10000, 1 * 10000, 1 * 10000, 1 * 10000,1*10000, 1 * 10000, 1 * 10000, 1 * 200000 };
        classMCount = new List<int>() { 1, 2, 3, 5, 10, 30, 100, 200 };
        // Example: index 4 lines up classMCount 10 with 100000, and index 7 lines up 200 with
        // 2000000.
        classPrizes = new List<long>() { 1 * 10000, 1 * 10000, 2 *10000, 5 *10000, 10*10000, 30 * 10000, 100 * 10000, 200 * 10000 };
        haveGet = new List<long>();
    }

    public int clubid;
    public int type;
    public List<int> qzMCount;
    public List<long> qzPrizes;
    public List<int> classMCount;
    public List<long> classPrizes;
    public List<long> haveGet;
    public int nowCanGetIndex;
    public bool nowCan;
    public bool isShow;
}

/*
 * Holds the same three totals as the other FL records, plus one FLFLInfo per rebate entry with the
 * top-up amount, rebate amount, percent and time.
 */
using System.Collections.Generic;

//推广：返利记录
public class FLFLRecordInfo
{
    public long allfl;
    public long alltixian;
    public long leftall;
    public List<FLFLInfo> flinfos = new List<FLFLInfo>();
}

public class FLFLInfo
{
    public long czuid;
    public string cznickname;
    public long czrmb;
    public long fanlirmb;
    public int fanlipercent;
    public string time;
}

/*
 * Letter record from fuid to tuid carrying time, state, file name, title and a list of HHCV2
 * points, plus display fields for both users, prefixed f and t.
 */
using System.Collections.Generic;

public class PF_letterInfo
{
    public long lindex;
    public long fuid;
    public long tuid;
    public string ltime;
    public int lstate;
    public string fileName;
    public string title;
    public List<HHCV2> v2s;


    public string fheadUrl;
    public string fhout;
    public string fnickName;

    public string theadUrl;
    public string thout;
    public string tnickName;
}

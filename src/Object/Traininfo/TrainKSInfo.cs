/*
 * A ks entry, ksindex under kcindex, with date, start and end strings, and ksCount starting at 2.
 * TrainKSAndSignInfo bundles one entry with its TrainKCInfo and a list that pairs each
 * TrainSignInfo with a TrainStudentInfo.
 */
using System.Collections.Generic;

public class TrainKSInfo
{
    public int kcindex;
    public int ksindex;//0 1 2...
    public int clubid;
    public string ksdate;
    public string startTime;
    public string endTime;
    public int ksCount = 2;
}

public class TrainKSAndSignInfo
{
    public TrainKSInfo ksInfo;
    public TrainKCInfo kcInfo;
    /// <summary>
    /// Starts empty; each entry holds two references that may be set apart from each other.
    /// </summary>
    public List<SutdentSignInfo> studentSignInfo = new List<SutdentSignInfo>();
}
public class SutdentSignInfo
{
    public TrainSignInfo signInfo;

    public TrainStudentInfo studentInfo;
}

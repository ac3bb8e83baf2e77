/*
 * Holds the same three totals, plus one FLTixianInfo per withdrawal with amount, request and check
 * times, order number and an int status.
 */
using System.Collections.Generic;

//推广：提现记录
public class FLTixianRecordInfo
{
    public long allfl;
    public long alltixian;
    public long leftall;
    public List<FLTixianInfo> tixianInfos = new List<FLTixianInfo>();
}

public class FLTixianInfo
{
    public long uid;
    public string nickName;
    public long rmb;
    public string time;
    public int status; //0待审核 1已发放 其他已拒绝
    public string checkTime;
    public string orderNumber;
}

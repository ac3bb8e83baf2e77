/*
 * Totals allfl, alltixian and leftall as longs, plus one FLChildCZInfo per child entry with its
 * uid, top-up total and last login string.
 */
using System.Collections.Generic;

//推广：下级充值
public class FLChildsCZInfo
{
    public long allfl;
    public long alltixian;
    public long leftall;
    public List<FLChildCZInfo> childs = new List<FLChildCZInfo>();
}

public class FLChildCZInfo
{
    public long uid;
    public string nickName;
    public string headUrl;
    public long allCZ;
    public string lastLogTime;
}

/*
 * Splits leftMoney among leftCount claims. The first read of GetList runs Init, which draws every
 * share up front with getRandomMoney and then reorders them through MyRandom.GetRanList. PlayerGet
 * then takes shares from the front, subtracts each one from leftMoney and resets leftCount to the
 * number of shares left. ToString also reads GetList, so printing a packet before any claim fixes
 * its split.
 */
using System.Collections.Generic;
using UnityEngine;

public class RedInfo
{
    internal long PlayerGet()
    {
        // The guard checks leftCount, not the list, so a zero count returns 0 without drawing any
        // shares.
        if (leftCount <= 0)
        {
            Debug.LogError("没有更多红包");
            return 0;
        }
        var r = GetList[0];
        GetList.Remove(r);
        this.leftMoney -= r;
        // leftCount is reset from the list size instead of being decremented, so it always matches
        // the shares that remain.
        this.leftCount = GetList.Count;
        return r;
    }
    internal List<long> GetList
    {
        get
        {
            // The shares are drawn from leftMoney and leftCount as they are at the first read, so
            // set both before touching GetList.
            if (redList == null)
                Init();
            return redList;
        }
    }

    /// <summary>
    /// 随机红包
    /// </summary>
    internal void Init()
    {
        redList = new List<long>();

        long remainMoney = this.leftMoney;
        // Counts down so the last pass, with i equal to 1, takes the whole remainder, which makes
        // the shares add up to exactly leftMoney. Example: 100 over 3 claims caps the first draw
        // at 66.
        for (int i = this.leftCount; i > 0; i--)
        {
            long rmoney = getRandomMoney(remainMoney, i);
            remainMoney -= rmoney;
            redList.Add(rmoney);
        }
        // Each index returned picks a share from redList into newList, in the order GetRanList
        // gives.
        var l = MyRandom.GetRanList(0, redList.Count); 
        var newList = new List<long>();
        foreach (int index in l)
        {
            newList.Add(redList[index]);
        }
        redList = newList;
    }
    /// <summary>
    /// 朴素的
    /// </summary>
    /// <param name="remainMoney"></param>
    /// <param name="leftCount"></param>
    /// <returns></returns>
    internal long getRandomMoney(long remainMoney, int leftCount)
    {
        // The final claim takes whatever is left, so nothing is lost to rounding.
        if (leftCount == 1)
        {
            return remainMoney;
        }
        double min = 1d;
        // Integer division runs before the conversion to double: 100 / 3 * 2 gives 66, not 66.67.
        double max = remainMoney / leftCount * 2;
        double money = MyRandom.Range(0f, 1f) * max;
        // A draw of 1 or less is raised to 1, and the cast to long then truncates any fraction, so
        // 37.9 becomes 37.
        money = money <= min ? 1d : money;
        return (long)money;
    }
    public string content = "";
    public long rindex;
    public int leftCount;
    public int maxCount;
    public long leftMoney;
    public long maxMoney;
    public string sendTime;
    public string nickName;
    public string headUrl;
    public long uid;
    /// <summary>
    /// 0 顺序 1 随机
    /// </summary>
    public int getType;
    public int gameType;

    /// <summary>
    /// 0没有退还 1退还玩家充值账户 2退还代理账户
    /// </summary>
    internal int haveReturn = 0;

    /// <summary>
    /// Backing list for GetList; null means the shares have not been drawn yet.
    /// </summary>
    internal List<long> redList;
    public override string ToString()
    {
        var l = this.GetList;
        var s = "";
        foreach (var y in l)
        {
            s += "\t" + y.ToString();
        }
        return s;
    }
}

public class RedGetInfo
{
    public RedInfo redInfo;
    public bool haveGet;
    public long money;
}

public class RedParticularsInfo
{
    public RedInfo redInfo = new RedInfo();
    public List<RedPlayerInfo> players = new List<RedPlayerInfo>();
}

public class RedPlayerInfo
{
    internal long rindex;
    public long uid;
    public string nickName;
    public string headUrl;
    public string getTime;
    public long money;
}

/*
 * Keeps running bet totals for eight slots, 0 to 7, and for each slot works out what remains of
 * the pool after paying that slot at a fixed multiplier. Init must be called before Xiazhu,
 * because it creates the slot entries. Xiazhu on an index outside 0 to 7 throws
 * KeyNotFoundException, because += reads the missing key. The static ins holds the last awakened
 * instance.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 中奖程序
/// </summary>
public class CHCore : MonoBehaviour
{
    public static CHCore ins;
    public void Awake()
    {
        ins = this;
    }

    //每次切换状态的方法
    public void Init()
    {
        allXiazhu.Clear();
        allXiazhu[0] = 0;
        allXiazhu[1] = 0;
        allXiazhu[2] = 0;
        allXiazhu[3] = 0;
        allXiazhu[4] = 0;
        allXiazhu[5] = 0;
        allXiazhu[6] = 0;
        allXiazhu[7] = 0;
    }

    //记录下注值
    private Dictionary<int, long> allXiazhu = new Dictionary<int, long>();
    public void Xiazhu(int index, long count)
    {
        allXiazhu[index] += count;
    }

    //最终返回的赔率方法
    public Dictionary<int, long> allget = new Dictionary<int, long>();
    /// <summary>
    /// Each result is the total of all bets minus this slot's bet times its multiplier: 40, 30, 20
    /// and 10 for slots 0 to 3, and 5 for slots 4 to 7. E.g. a total of 1000 with 10 on slot 0
    /// gives 1000 - 400 = 600; results can be negative. The same allget instance is cleared and
    /// returned on every call.
    /// </summary>
    public Dictionary<int, long> CoreGet()
    {
        allget.Clear();
        //先取得全部投注数
        long allXiazhu = GetAllXiazhu();
        foreach (var item in this.allXiazhu)
        {
            if (item.Key == 0)
            {
                long v = this.allXiazhu[item.Key] * 40;
                allget[item.Key] = allXiazhu - v;
                continue;
            }
            if (item.Key == 1)
            {
                long v = this.allXiazhu[item.Key] * 30;
                allget[item.Key] = allXiazhu - v;
                continue;
            }
            if (item.Key == 2)
            {
                long v = this.allXiazhu[item.Key] * 20;
                allget[item.Key] = allXiazhu - v;
                continue;
            }
            if (item.Key == 3)
            {
                long v = this.allXiazhu[item.Key] * 10;
                allget[item.Key] = allXiazhu - v;
                continue;
            }
            if (item.Key == 4)
            {
                long v = this.allXiazhu[item.Key] * 5;
                allget[item.Key] = allXiazhu - v;
                continue;
            }
            if (item.Key == 5)
            {
                long v = this.allXiazhu[item.Key] * 5;
                allget[item.Key] = allXiazhu - v;
                continue;
            }
            if (item.Key == 6)
            {
                long v = this.allXiazhu[item.Key] * 5;
                allget[item.Key] = allXiazhu - v;
                continue;
            }
            if (item.Key == 7)
            {
                long v = this.allXiazhu[item.Key] * 5;
                allget[item.Key] = allXiazhu - v;
                continue;
            }
        }
        return allget;
    }


    /// <summary>
    /// Sums the bets of all slots; the sum is 0 right after Init.
    /// </summary>
    public long GetAllXiazhu()
    {
        long allXiazhu = 0;
        foreach (var item in this.allXiazhu)
        {
            allXiazhu += this.allXiazhu[item.Key];
        }
        return allXiazhu;
    }


}

/*
 * Keeps running totals for eight slots keyed 0 to 7. For each slot, it computes the overall total
 * minus that slot's total times a fixed factor. Init must run before Xiazhu, because Init creates
 * the keys that Xiazhu adds to. CoreGet then reads the totals and uses GetAllXiazhu for the
 * overall sum.
 */
using System.Collections.Generic;
using UnityEngine;

public class GzchCore : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so it points to the most recently awakened instance.
    /// </summary>
    public static GzchCore ins;

    Dictionary<int, long> allXiazhu = new Dictionary<int, long>();
    public Dictionary<int, long> allget = new Dictionary<int, long>();

    public void Awake()
    {
        ins = this;
    }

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

    public void Xiazhu(int index, long count)
    {
        // The += reads the key before writing it, so an index that Init did not create throws
        // KeyNotFoundException.
        allXiazhu[index] += count;
    }

    public Dictionary<int, long> CoreGet()
    {
        // The same dictionary is cleared and refilled on each call, so a reference returned
        // earlier shows only the latest results.
        allget.Clear();
        long all = GetAllXiazhu();
        foreach (KeyValuePair<int, long> item in allXiazhu)
        {
            if (item.Key == 0)
            {
                // Example: a total of 100 with 2 on slot 0 gives 100 - 2*40 = 20. Slots 4 to 7
                // share the factor 5, and the result goes negative when a slot's share outweighs
                // the total.
                long g1 = allXiazhu[item.Key] * 40;
                allget[item.Key] = all - g1;
            }
            else if (item.Key == 1)
            {
                long g1 = allXiazhu[item.Key] * 30;
                allget[item.Key] = all - g1;
            }
            else if (item.Key == 2)
            {
                long g1 = allXiazhu[item.Key] * 20;
                allget[item.Key] = all - g1;
            }
            else if (item.Key == 3)
            {
                long g1 = allXiazhu[item.Key] * 10;
                allget[item.Key] = all - g1;
            }
            else if (item.Key == 4)
            {
                long g1 = allXiazhu[item.Key] * 5;
                allget[item.Key] = all - g1;
            }
            else if (item.Key == 5)
            {
                long g1 = allXiazhu[item.Key] * 5;
                allget[item.Key] = all - g1;
            }
            else if (item.Key == 6)
            {
                long g1 = allXiazhu[item.Key] * 5;
                allget[item.Key] = all - g1;
            }
            else if (item.Key == 7)
            {
                long g1 = allXiazhu[item.Key] * 5;
                allget[item.Key] = all - g1;
            }
        }
        return allget;
    }

    public long GetAllXiazhu()
    {
        long all = 0;
        foreach (KeyValuePair<int, long> item in allXiazhu)
        {
            all += allXiazhu[item.Key];
        }
        return all;
    }
}

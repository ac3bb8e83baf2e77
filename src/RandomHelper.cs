/*
 * Static helpers for random draws, weighted picks and shuffles. Every draw creates a fresh
 * System.Random seeded from a new Guid's hash, so no generator state is shared between calls. The
 * weighted pickers take one number from Range and walk a running total until it reaches that
 * number, returning the step reached.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MyRandom
{
    /// <summary>
    ///   randow
    /// </summary>
    /// <param name="a">最小</param>
    /// <param name="b"></param>
    /// <returns>[a,b) eg: 30p</returns>
    public static float Range(float a, float b)//随机扩大比例避免出现黑线
    {
        // Both ends are scaled to ten-thousandths and truncated, so results move in 0.0001 steps:
        // a=1.5, b=2 gives Next(15000, 20000), which maps to [1.5, 2.0).
        int ai = (int)(a * 10000);
        int bi = (int)(b * 10000);
        Guid guid = Guid.NewGuid();
        // A new generator is built for each call, seeded from a fresh Guid's hash rather than from
        // a kept instance.
        System.Random randomSeed = new System.Random(guid.GetHashCode());
        return randomSeed.Next(ai, bi) / 10000.0f;
    }

    public static int Range(int a, int b)
    {
        // This only logs. Next still runs: it returns a when a equals b and throws
        // ArgumentOutOfRangeException when a is greater than b.
        if (a >= b)
        {
            Debug.LogError("a>b a " + a + "  b " + b);
        }
        Guid guid = Guid.NewGuid();
        System.Random randomSeed = new System.Random(guid.GetHashCode());
        return randomSeed.Next(a, b);
    }

    /// <summary>
    /// //随机几率20% 10% 3% 5%
    /// 20+10+3+5=38
    /// 38/20=2
    /// 38/10=3
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    /// <returns></returns>
    public static int RangeFormat(int a, int b)
    {
        // Trace with a=1, b=4: max=7 and tes falls in [1,7). The first step raises test to 5, so
        // tes 1–5 gives 1 and tes 6 gives 2.
        int max = (b - a) * (b + a) / 2;
        int test = a;
        int tes = Range(a, max);
        for (int i = a; i < b; i++)
        {
            test += b - i + a;
            if (test >= tes)
            {
                return i;
            }
        }
        Debug.LogError("-1");
        return -1;
    }

    /// <summary>
    /// //随机几率20% 10% 3% 5%
    /// 20+10+3+5=38
    /// 38/20=2
    /// 38/10=3
    /// </summary>
    /// <param name="list"></param>
    /// <returns></returns>
    public static int RangeListProb(List<int> list)
    {

        // Running totals [20,10,3,5] → [20,30,33,38]. With t in [0,38), t=25 gives index 1, so
        // each index wins in proportion to its weight.
        int max = 0;
        List<int> ints2 = new List<int>();
        foreach (var item in list)
        {
            max += item;
            ints2.Add(max);
        }
        int t = Range(0, max);
        for (int j = 0; j < list.Count; j++)
        {
            if (t < ints2[j])
            {
                return j;
            }
        }
        // Reached when the list is empty or its weights sum to zero.
        return -1;
    }

    /// <summary>
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    /// <returns></returns>
    public static int RangeFormatSupper(int a, int b)
    {
        int x = 0;
        int vsum = 0;//总值
        int vsj = 0;//总随机数
        // With a=10, b=14: ti=4, vsum=8, vsj in [0,8). hold runs 4, 7…, so 0–4 gives 10 and 5–7
        // gives 11.
        int ti = b - a;
        x += ti;
        vsum = ti * x / 2;
        vsj = Range(0, vsum);
        int hold = 0;
        for (int i = 0; i < ti; i++)
        {
            hold += ti - i;
            if (hold >= vsj)
            {
                return i + a;
            }
        }
        Debug.LogError("-1");
        return -1;
    }

    /// <summary>
    /// //随机几率20% 10% 3% 5%
    /// 20+10+3+5=38
    /// 5+8+15+10
    /// </summary>
    /// <param name="a">1</param>
    /// <param name="b">5</param>
    /// <returns></returns>
    public static int RangeFormatx(int a, int b, int rate)
    {
        // Draws a float between a and (b-a)*rate/2, then returns the first i whose running integer
        // total reaches it.
        float max = (b - a) * rate / 2f;
        int test = a;
        float tes = Range(a * 1f, max);
        for (int i = a; i < b; i++)
        {
            test += b - i + a;
            if (test >= tes)
            {
                return i;
            }
        }
        Debug.LogError("-1");
        return -1;
    }


    public static List<int> GetRanList(int from, int to)
    {
        List<int> testList = new List<int>();

        for (int i = from; i < to; i++)
        {
            testList.Add(i);
        }
        // Each pass takes a random remaining element, removes it and appends it, producing a
        // permutation of from..to-1. The result is empty when from >= to.
        int length = testList.Count;
        List<int> ints2 = new List<int>();
        for (int j = 0; j < length; j++)
        {
            int ran = MyRandom.Range(0, testList.Count);
            int testCard = testList[ran];
            testList.Remove(testCard);
            ints2.Add(testCard);
        }
        return ints2;
    }

}

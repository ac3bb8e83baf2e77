/*
 * Encodes ranks as tier*1000 + division*100 + step and keeps them in dws in promotion order, so
 * callers store a rank as an index into that list. WinDW and LoseDW move the index through
 * ChangeDW, which clamps it to the list bounds. GetStringByIndex turns an encoded value, not an
 * index, back into a label. INS is a lazily created shared instance whose list GetUpDWString reads
 * to build its cached labels.
 */
using System.Collections.Generic;
using UnityEngine;

public class DuanweiCore
{
    private static DuanweiCore ins;
    public static DuanweiCore INS
    {
        get
        {
            if (ins == null)
            {
                ins = new DuanweiCore();
            }
            return ins;
        }
    }

    /// <summary>
    /// Each instance built with new fills its own dws list; only INS is shared.
    /// </summary>
    public DuanweiCore()
    {
        InitDW();
    }
    public List<int> dws = new List<int>();
    void InitDW()
    {

        // Tiers 1 to 5 get divisions 3 down to 1 with 4 steps each, which is 12 entries per tier.
        // Tiers 6 and 7 get divisions 5 down to 1 with 6 steps each, which is 30 per tier. Tier 8
        // gets 100 plain steps, for 60 + 60 + 100 = 220 entries in total.
        for (int m = 1; m < 9; m++)
        {
            if (m <= 5)
            {
                for (int j = 3; j >= 1; j--)
                {
                    for (int i = 0; i < 4; i++)
                    {
                        // Example: m = 1, j = 3, i = 0 gives 1300 at index 0, and the next
                        // division starts with 1200 at index 4.
                        int dw = m * 1000 + j * 100 + i;
                        dws.Add(dw);
                    }
                }
            }
            else if (m <= 7)
            {
                for (int g = 5; g >= 1; g--)
                {
                    for (int i = 0; i < 6; i++)
                    {
                        int dw = m * 1000 + g * 100 + i;
                        dws.Add(dw);
                    }
                }
            }
            else if (m == 8)
            {
                for (int j = 0; j < 100; j++)
                {
                    // Tier 8 has no division digit: the values run from 8000 to 8099, so dw % 100
                    // recovers j.
                    int dw = m * 1000 + j;
                    dws.Add(dw);
                }
            }
        }
    }

    /// <summary>
    /// Label cache for GetUpDWString, keyed by list index rather than by encoded value.
    /// </summary>
    private Dictionary<int, string> dwstrs=new Dictionary<int, string>(); 
    public string GetStringByIndex(int dw)
    {
        // Example: 2201 splits into l = 2, z = 2 and x = 1, which gives the tier-2 name followed
        // by "_II".
        var l = dw / 1000;
        var z = dw % 1000 / 100;
        var x = dw % 100;

        string d = "";
        string c = "";
        switch (l)
        {
            case 1:
                d = "黑铁";
                break;
            case 2:
                d = "青铜";
                break;
            case 3:
                d = "白银";
                break;
            case 4:
                d = "黄金";
                break;
            case 5:
                d = "铂金";
                break;
            case 6:
                d = "钻石";
                break;
            case 7:
                d = "超凡大师";
                break;
            case 8:
                d = "最强王者";
                break;
            default:
                Debug.LogError("未知 " + dw);
                break;
        }
        // Tier-8 values have z = 0, which matches no case, so their label is the tier name, an
        // underscore and the step number; 8037 ends in "_37".
        switch (z)
        {
            case 1:
                c = "I";
                break;
            case 2:
                c = "II";
                break;
            case 3:
                c = "III";
                break;
            case 4:
                c = "IV";
                break;
            case 5:
                c = "V";
                break;
        }
        d = d + "_" + c;
        if (l == 8)
        {
            d += x;
        }
        return d;
    }

    public string GetUpDWString(int dw)
    {
        if (dwstrs.Count == 0)
        {
            // Scans indices 0 to 120, which cover tiers 1 to 7 and index 120 (value 8000). It
            // keeps the entries whose last two digits are 00, which is the first step of each
            // division: 26 entries in all.
            for (int i = 0; i < 121; i++)
            {
                if (INS.dws[i]%100==0)
                {
                  // Reads through INS instead of this, so the labels come from the shared list
                  // even when another instance is called.
                  dwstrs[i]=  INS.GetStringByIndex(INS.dws[i]);
                }
            }
        }
        // Index 4 returns the tier-1 "_II" label, while index 5, or any other index that is not
        // the first step of a division, returns null.
        return dwstrs.ContainsKey(dw) ? dwstrs[dw] : null;
    }


    /// <summary>
    /// Takes a list index. Example: index 0 (1300) is tier 1, so it moves up 4 places to index 4
    /// (1200), one full division. Tiers 2 and 3 move up 3 and 2 places, and higher tiers move up 1.
    /// </summary>
    public int WinDW(int nowdw)
    {
        var code = 1;
        // dws is read before ChangeDW clamps, so nowdw must already be a valid index.
        if (dws[nowdw] / 1000 == 1)
        {
            code = 4;
        }
        else if (dws[nowdw] / 1000 == 2)
        {
            code = 3;
        }
        else if (dws[nowdw] / 1000 == 3)
        {
            code = 2;
        }

        return ChangeDW(nowdw, code);
    }
    public int LoseDW(int nowdw)
    {
        var code = -1;
        return ChangeDW(nowdw, code);
    }

    /// <summary>
    /// Clamps the result to the range 0 to dws.Count - 1, which is 219 for the list built here.
    /// Example: ChangeDW(218, 4) returns 219 and ChangeDW(0, -1) returns 0.
    /// </summary>
    public int ChangeDW(int nowdw, int change)
    {
        nowdw += change;

        if (nowdw < 0)
        {
            nowdw = 0;
        }
        else if (nowdw >= dws.Count)
        {
            nowdw = dws.Count - 1;
        }
        return nowdw;
    }
}

/*
 * Parses tab-separated daily price rows (date, open, high, low, close) into a list of Stockinfo.
 * As each row is appended, it computes moving averages and EMA12, EMA26, DIF, DEA and MACD values
 * that build on earlier rows. The percent-change helpers read closes from that same list by day
 * index, and McCC also tallies wins and losses into wincount and failcount. ReadFile appends to
 * infos without clearing it, so repeated calls extend one series.
 */
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json;
using UnityEngine.Networking;
using System;
using System.Globalization;

public class StockCore
{
    public int dealcount = 0;
    public int dataType = 0;
    public int wincount = 0;
    public int failcount = 0;
    /// <summary>
    /// Filled by ReadFile and read by every indicator and percent helper.
    /// </summary>
    public List<Stockinfo> infos;
    public string name;
    public string num;
    public string startTime,endTime;


    public StockCore()
    {
        infos = new List<Stockinfo>();
    }

    public List<Stockinfo> ReadFile(string content)
    {
        List<string> bb = new List<string>();
        bb.AddRange(content.Split('\n'));
        for (int z = 0; z < bb.Count; z++)
        {
            string item = bb[z];
            // The first two lines, blank lines and lines starting with // are skipped.
            if (!item.StartsWith("//") && !string.IsNullOrEmpty(item) && z != 0 && z != 1)
            {
                string ms = item;
                List<string> ss = new List<string>();
                ss.AddRange(ms.Split('\t'));

                if (ss.Count >= 5)
                {
                    // A leading empty or single-space field is dropped so the date sits at index
                    // 0.
                    if (ss[0] == " " || string.IsNullOrEmpty(ss[0]))
                    {
                        ss.RemoveAt(0);
                    }
                    // Rows with fewer than five fields, or a first field shorter than 8 characters
                    // after trimming, are ignored.
                    if (ss[0].Trim().Length >= 8)
                    {
                        for (int i = 0; i < ss.Count; i++)
                        {
                            // Blank fields become "0" so float.Parse can read them.
                            if (string.IsNullOrEmpty(ss[i].Trim().Replace(" ", "")))
                            {
                                ss[i] = "0";
                            }
                        }
                        Stockinfo info = new Stockinfo();
                        info.time = ss[0].Replace("/", "-");
                        info.start = float.Parse(ss[1], CultureInfo.InvariantCulture);
                        info.max = float.Parse(ss[2], CultureInfo.InvariantCulture);
                        info.min = float.Parse(ss[3], CultureInfo.InvariantCulture);
                        info.end = float.Parse(ss[4], CultureInfo.InvariantCulture);
                        // A row with a negative low is skipped before it is appended, so it takes
                        // no part in any average.
                        if (info.min < 0)
                        {
                            continue;
                        }
                        // The row is appended first because every indicator treats the last
                        // element as the current row and reads stored values from the one before
                        // it.
                        infos.Add(info);
                        info.ma1 = MA(infos, 5);
                        info.ma2 = MA(infos, 10);
                        info.ma3 = MA(infos, 20);
                        info.ma4 = MA(infos, 60);
                        info.ema12 = EMA12(infos);
                        info.ema26 = EMA26(infos);
                        // dif has to be set before DEA runs, because DEA reads the current row's
                        // dif.
                        info.dif = info.ema12 - info.ema26;
                        info.dea = DEA(infos);
                        info.macd = 2 * (info.dif - info.dea);

                        List<string> ss1 = new List<string>();
                        ss1.AddRange(info.time.Split('-'));
                        // A first part longer than 3 characters is read as year-month-day, and
                        // otherwise as day-month-year. Example: "05/01/2020" becomes "05-01-2020",
                        // giving year 2020, month 1, day 5 and time "2020-1-5".
                        if (ss1[0].Length > 3)
                        {
                            info.year = int.Parse(ss1[0]);
                            info.month = int.Parse(ss1[1]);
                            info.day = int.Parse(ss1[2]);
                        }
                        else
                        {
                            info.year = int.Parse(ss1[2]);
                            info.month = int.Parse(ss1[1]);
                            info.day = int.Parse(ss1[0]);
                        }
                        info.time = info.year.ToString() + "-" + info.month.ToString() + "-" + info.day.ToString();
                    }
                }
            }
        }
        return infos;
    }

    public float MA(List<Stockinfo> infos, int days)
    {
        // Returns 0 until there are at least days rows; for example, MA5 is 0 for the first four
        // rows.
        if (infos.Count < days)
        {
            return 0;
        }
        int index = infos.Count - days;
        float end = 0;
        for (int i = index; i < infos.Count; i++)
        {
            end += infos[i].end;
        }

        // This is the simple mean of the last days closes.
        return end / days;
    }

    public float EMA12(List<Stockinfo> infos)
    {
        int days = 12;

        int index = infos.Count - 1;
        if (index == 0)
        {
            return infos[index].end;
        }
        // Weights the previous EMA by 11/13 and the close by 2/13, and the first row is seeded
        // with its own close. Example: previous 10 and close 13 give 110/13 + 26/13 ≈ 10.46.
        return infos[index - 1].ema12 * (days - 1) / (days + 1) + infos[index].end * 2 / (days + 1);
    }

    public float EMA26(List<Stockinfo> infos)
    {
        int days = 26;

        int index = infos.Count - 1;
        if (index == 0)
        {
            return infos[index].end;
        }
        // Uses the same recurrence as EMA12, with weights 25/27 and 2/27.
        return infos[index - 1].ema26 * (days - 1) / (days + 1) + infos[index].end * 2 / (days + 1);
    }

    public float DEA(List<Stockinfo> infos)
    {
        int index = infos.Count - 1;
        if (index == 0)
        {
            return 0;
        }
        // Blends 0.8 of the previous DEA with 0.2 of the current dif, and the first row's value is
        // 0.
        return infos[index - 1].dea * 0.8f + infos[index].dif * 0.2f;
    }

    /// <summary>
    /// 买入当日涨跌幅 返回值为 第几日相对于当日涨跌幅，mrjia为买入价格
    /// </summary>
    public float MrCC(out float mrjia, int days)
    {
        // The buy price is the close at days-1, and the result is the percent change to the close
        // at days, rounded to 2 decimals. Example: 10 to 10.5 gives 5. days must be at least 1 and
        // less than infos.Count.
        mrjia = infos[days - 1].end;
        return (float)Math.Round((infos[days].end - mrjia) / mrjia * 100, 2);
    }

    /// <summary>
    /// 卖出当日涨跌幅
    /// </summary>
    public float McCC(float allcc, float mrjia, int days)
    {
        // Adds the percent change from the buy price to the close at days-1 onto allcc. A change
        // of exactly 0 counts as neither a win nor a loss.
        float cc = (float)Math.Round((infos[days - 1].end - mrjia) / mrjia * 100, 2);
        allcc += (float)Math.Round(cc, 2);
        if (cc > 0)
        {
            wincount++;
        }
        if (cc < 0)
        {
            failcount++;
        }
        return allcc;
    }

    /// <summary>
    /// 持有涨跌幅
    /// </summary>
    public float CyCC(float mrjia, int days)
    {
        // Percent change from the buy price to the close at index days, rounded to 2 decimals.
        return (float)Math.Round((infos[days].end - mrjia) / mrjia * 100, 2);
    }
}

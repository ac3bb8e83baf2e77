/*
 * Opens the external pay page for a top-up: GetCzCount stores the amount and wires the buttons,
 * and the top-up button sends that amount with the uid, type 2 and a seconds timestamp to the
 * system browser.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Newtonsoft.Json;
public class FirstAwardUI : WindowBase
{
    public Button back;
    public Button cz;
    public Image bg;
    public int pay;
    void FindGetChild()
    {
        back = transform.Find("Image").Find("back").GetComponent<Button>();
        back.onClick.AddListener(HideWindow);
        cz = transform.Find("czbt").GetComponent<Button>();
        cz.GetComponent<Button>().onClick.AddListener(Cz);
        bg = transform.Find("Image").GetComponent<Image>();
    }
    /// <summary>
    /// The back null check means the lookups and listener wiring run only while back is unassigned,
    /// normally on the first call.
    /// </summary>
    public void GetCzCount(int count)
    {
        pay = count;
        if (back == null)
        {
            FindGetChild();
        }
    }
    void Cz()
    {
        string url = "http://pay.example/pay1/demo.aspx?uid=" + GameManager.user.uid.ToString()
       + "&money=" + pay.ToString()
       + "&type=" + 2.ToString()
        + "&time=" + GetTimeStamp(true).ToString();
        print(url);
        Application.OpenURL(url);
    }

    /// <summary>
    /// Seconds since 1970 UTC, or milliseconds when bflag is false; Convert.ToInt64 rounds, e.g.
    /// 12.5 s gives 12.
    /// </summary>
    public static long GetTimeStamp(bool bflag = true)
    {
        TimeSpan ts = DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0);
        long ret;
        if (bflag)
            ret = Convert.ToInt64(ts.TotalSeconds);
        else
            ret = Convert.ToInt64(ts.TotalMilliseconds);
        return ret;
    }
}

/*
 * Drives one money-priced shop item: cost, in hundredths of the displayed unit, sets its labels
 * when the item is enabled, and a click opens the pay page with the uid, amount, type and a
 * seconds timestamp.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ShopDiamondItem : MonoBehaviour
{
    public Text goldText;
    public Text DiamondText;
    public Text costText;

    public int cost;
    int type;
    private void Awake()
    {
        goldText = transform.Find("zengsong").Find("zengsong").GetComponent<Text>();
        DiamondText = transform.Find("jiage").Find("jiage").GetComponent<Text>();
        costText = transform.Find("Button").Find("cost").GetComponent<Text>();

        GetComponent<Button>().onClick.AddListener(OnClick);
    }

    public void OnEnable()
    {
        type = 1;
        // E.g. cost 600 shows 6元 as the price, 6 as diamonds and 60000 as gold; type is fixed at 1
        // here.
        costText.text = (cost / 100f).ToString() + "元";
        goldText.text = (cost * 100).ToString();
        DiamondText.text = (cost / 100f).ToString();
    }

    public void OnClick()
    {
        string url = "http://pay.example/pay1/demo.aspx?uid=" + GameManager.user.uid.ToString()
            + "&money=" + cost.ToString()
            + "&type=" + type.ToString()
             + "&time=" + GetTimeStamp(true).ToString();
        Debug.Log(url);
        Application.OpenURL(url);
    }
    /// <summary>
    /// Rounds with Convert.ToInt64, so 12.5 s becomes 12.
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

/*
 * Fills one row of daily stock data: the masked stock code, date, open, high, low and close, plus
 * the change from an optional earlier day.
 */
using UnityEngine;
using UnityEngine.UI;

public class StockDaysData : MonoBehaviour {
    public Text daimaText;
    public Text timeText;
    public Text kaipanText;

    public Text maxText;
    public Text minText;
    public Text shoupanText;
    public Text countText;
    public Text changText;
    public Text changeprcentText;

    void FindGetChild()
    {
        daimaText = transform.Find("Text").GetComponent<Text>();
        timeText = transform.Find("Text1").GetComponent<Text>();
        kaipanText = transform.Find("Text2").GetComponent<Text>();
        maxText = transform.Find("Text3").GetComponent<Text>();
        minText = transform.Find("Text4").GetComponent<Text>();
        shoupanText = transform.Find("Text5").GetComponent<Text>();
        countText = transform.Find("Text6").GetComponent<Text>();
        changText = transform.Find("Text7").GetComponent<Text>();
        changeprcentText = transform.Find("Text8").GetComponent<Text>();

    }

    /// <summary>
    /// Child texts are looked up on the first call. info2 is the comparison day, and when it is
    /// null the change texts keep whatever they showed before. For example, a close of 10.5 against
    /// 10 gives 0.50 and 5.00%.
    /// </summary>
    public void UpdateUI(Stockinfo info,Stockinfo info2=null)
    {
        if (daimaText == null)
        {
            FindGetChild();
        }
        StockIdToText();
        timeText.text = info.time;
        kaipanText.text = info.start.ToString();
        maxText.text = info.max.ToString();
        minText.text = info.min.ToString();
        shoupanText.text = info.end.ToString();
        if (info2 != null)
        {
            changText.text = (info.end - info2.end).ToString("F2");
            changeprcentText.text = ((info.end - info2.end) / info2.end * 100).ToString("F2") + "%";
        }
    }

    void StockIdToText()
    {
        string _daima = StockGameController.UI.stockid;
        // Keeps only the first and last characters of the code, so ABC123 shows as A****3. The
        // code needs at least one character for Substring to succeed.
        _daima = _daima.Substring(0, 1) + "****" + _daima.Substring(_daima.Length - 1, 1);
        daimaText.text = _daima;
    }

}

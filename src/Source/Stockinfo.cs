//股票K线（一天）
public class Stockinfo
{
    /// <summary>
    /// The text time sits beside separate year, month and day ints, and nothing in this class keeps
    /// them consistent.
    /// </summary>
    public string time;
    public int year;
    public int month;
    public int day;
    public float start;
    public float max;
    public float min;
    public float end;
    public float ma1;
    public float ma2;
    public float ma3;
    public float ma4;
    public float ema12;
    public float ema26;
    public float dif;
    public float dea;
    public float macd;
}

/*
 * Draws one candlestick-style column of a stock chart. A thin bar spans max to min and a body
 * spans kaipan to shoupan. Below them sits either a volume bar or a macd bar, and line segments
 * join this column's indicator points to the previous column's. UpdateUI copies a Stockinfo record
 * into the fields, then colours and sizes the bars. UIPosition places the bars and works out the
 * ma and bai/huang points, and DrawLine joins points read from lists on StockGameController.UI.
 * All scaling reads shared ranges (minjia, maxjia, maxdealcount, maxmacd, Xsize, Ysize, jyYsize)
 * from StockGameController.UI, so these must describe the whole visible data set.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One instance per chart column; the Image references are found lazily by name among the column's
/// children.
/// </summary>
public class StockItem : MonoBehaviour {
    public Transform ma;
    public Image jiage;
    public Image have;
    public Image pan; //实体
    public Image jy;  //交易量
    public Image macdImage;
    public Image lineitem;
    public Image ma5line;
    public Image ma10line;
    public Image ma20line;
    public Image ma60line;
    public Image macdbailine;
    public Image macdhuangline;

    /// <summary>
    /// The remaining public values are copied from a Stockinfo in UpdateUI and read back by the
    /// layout methods.
    /// </summary>
    public string time; //时间戳
    public float max;
    public float min;

    public float kaipan;
    public float shoupan;
    public float ma1;
    public float ma2;
    public float ma3;
    public float ma4;
    public float bai;
    public float huang;
    public float macd;
    /// <summary>
    /// UpdateUI does not assign this, so the volume bar is sized from whatever value the field
    /// already holds.
    /// </summary>
    public int jycount;
    public int index;
    /// <summary>
    /// Points in the parent's local space (the ma child's local position plus this column's local
    /// position) for each moving average and for bai/huang, filled by UIPosition.
    /// </summary>
    public Vector2 ma5;
    public Vector2 ma10;
    public Vector2 ma20;
    public Vector2 ma60;
    public Vector2 bai1;
    public Vector2 huang1;
    /// <summary>
    /// The same points as above but in world space, taken from the ma child's transform.position; z
    /// is dropped by the Vector2 conversion.
    /// </summary>
    public Vector2 ma51;
    public Vector2 ma101;
    public Vector2 ma201;
    public Vector2 ma601;
    public Vector2 bai11;
    public Vector2 huang11;

    Vector2 v4;
    Vector2 v5;
    Vector2 Pos;

    double angle;

    /// <summary>
    /// Previous column's shoupan, used as the base for the 10% move checks in UIColor; it keeps its
    /// old value (0 at first) when UpdateUI gets no info1.
    /// </summary>
    private float lastshoupan;
    private float dis;
    private float rangle;

    /// <summary>
    /// Binds the child images by fixed child names; a missing child makes Find return null and the
    /// following GetComponent call throws.
    /// </summary>
    public void FindGetChild() {
        this.jiage = transform.Find("jiage").GetComponent<Image>();
        this.have = transform.Find("have").GetComponent<Image>();
        this.pan = transform.Find("pan").GetComponent<Image>();
        this.jy = transform.Find("jiaoyi").GetComponent<Image>();
        this.macdImage = transform.Find("macd").GetComponent<Image>();
        this.ma = transform.Find("ma").GetComponent<Transform>();
        this.lineitem = transform.Find("line").GetComponent<Image>();
    }

    /// <summary>
    /// Entry point per refresh: i becomes this column's index, info fills the values, and info1,
    /// when given, is the previous record whose end price feeds the colour rules.
    /// </summary>
    public void UpdateUI(Stockinfo info, int i, Stockinfo info1 = null) { //更新UI
        // jiage doubles as the "children already found" flag, so FindGetChild runs only on the
        // first update.
        if (jiage == null) {
            FindGetChild();
        }
        this.index = i;
        time = info.time;
        this.kaipan = info.start;
        this.max = info.max;
        this.min = info.min;
        this.shoupan = info.end;
        this.ma1 = info.ma1;
        this.ma2 = info.ma2;
        this.ma3 = info.ma3;
        this.ma4 = info.ma4;
        this.bai = info.dif;
        this.huang = info.dea;
        this.macd = info.macd;
        if (info1 != null) {
            this.lastshoupan = info1.end;
        }
        // Colour must be chosen before sizing only because both read the freshly copied fields;
        // neither depends on the other's result.
        UIColor();
        UIScale();
        // dataType 0 shows the volume bar and 1 shows the macd bar; any other value leaves both as
        // they were.
        switch (StockGameController.UI.dataType) {
            case 0:
                jy.gameObject.SetActive(true);
                macdImage.gameObject.SetActive(false);
                break;
            case 1:
                jy.gameObject.SetActive(false);
                macdImage.gameObject.SetActive(true);
                break;
        }
    }

    /// <summary>
    /// Picks sprites and tints. A rising or flat column (kaipan &lt;= shoupan) uses the
    /// "stock/hong" sprite tinted white, and a falling one uses "stock/bai" tinted green. A move of
    /// 10% or more against lastshoupan re-tints red (up) or blue (down).
    /// </summary>
    private void UIColor() {
        if (kaipan <= shoupan) {
            jiage.GetComponent<Image>().color = Color.red;
            jy.sprite = Resources.Load<Sprite>("stock/hong");
            jy.GetComponent<Image>().color = Color.white;
            pan.sprite = Resources.Load<Sprite>("stock/hong");
            pan.GetComponent<Image>().color = Color.white;
            // Rising case uses a strict > 0.1: lastshoupan 10, shoupan 11.5 gives 0.15, so the
            // body switches to the bai sprite tinted red; exactly 11 gives 0.1 and stays
            // hong/white.
            if ((shoupan - lastshoupan) / lastshoupan > 0.1f) {
                jy.sprite = Resources.Load<Sprite>("stock/bai");
                jy.GetComponent<Image>().color = Color.red;
                pan.sprite = Resources.Load<Sprite>("stock/bai");
                pan.GetComponent<Image>().color = Color.red;
            }
            if ((lastshoupan - shoupan) / lastshoupan > 0.1f) {
                jy.sprite = Resources.Load<Sprite>("stock/bai");
                jy.GetComponent<Image>().color = Color.blue;
                pan.sprite = Resources.Load<Sprite>("stock/bai");
                pan.GetComponent<Image>().color = Color.blue;
            }
        }
        // Falling case keeps the bai sprite and uses >= 0.1, so lastshoupan 10, shoupan 9 gives
        // 0.1 and turns the tint blue.
        if (kaipan > shoupan) {
            jiage.GetComponent<Image>().color = Color.green;
            jy.sprite = Resources.Load<Sprite>("stock/bai");
            jy.GetComponent<Image>().color = Color.green;
            pan.sprite = Resources.Load<Sprite>("stock/bai");
            pan.GetComponent<Image>().color = Color.green;
            if ((shoupan - lastshoupan) / lastshoupan >= 0.1f) {
                jy.GetComponent<Image>().color = Color.red;
                pan.GetComponent<Image>().color = Color.red;
            }
            if ((lastshoupan - shoupan) / lastshoupan >= 0.1f) {
                jy.GetComponent<Image>().color = Color.blue;
                pan.GetComponent<Image>().color = Color.blue;
            }
        }
        // macd of exactly 0 counts as positive and is tinted red.
        if (macd >= 0f) {
            macdImage.GetComponent<Image>().color = Color.red;
        }
        if (macd < 0f) {
            macdImage.GetComponent<Image>().color = Color.green;
        }
    }

    /// <summary>
    /// Heights are fractions of the shared ranges. The wick and body use (maxjia - minjia), the
    /// volume bar uses maxdealcount, and macd uses maxmacd rounded up to a tenth and doubled.
    /// </summary>
    private void UIScale() {
        float jscale = (float)(max - min) / (StockGameController.UI.maxjia - StockGameController.UI.minjia);
        float pscale = (float)Mathf.Abs((shoupan - kaipan)) / (StockGameController.UI.maxjia - StockGameController.UI.minjia);
        float jyscale = (float)jycount / (StockGameController.UI.maxdealcount);
        // Example: maxmacd 0.23 gives CeilToInt(2.3) = 3, then 3 / 5 = 0.6. A macd of 0.3 then
        // gives a scale of 0.5 and a bar height of |160 * 0.5| = 80.
        float macdscale = (float)macd / ((Mathf.CeilToInt(StockGameController.UI.maxmacd * 10f)) / 5f);

        this.jiage.GetComponent<RectTransform>().sizeDelta = new Vector2(2, StockGameController.UI.Ysize * jscale);
        this.have.GetComponent<RectTransform>().sizeDelta = new Vector2(StockGameController.UI.Xsize + 1, StockGameController.UI.Ysize);

        // The body never drops below 2 units tall, so a column with kaipan equal to shoupan still
        // shows a visible line.
        if (StockGameController.UI.Ysize * pscale >= 2) {
            this.pan.GetComponent<RectTransform>().sizeDelta = new Vector2(StockGameController.UI.Xsize, StockGameController.UI.Ysize * pscale);
        } else {
            this.pan.GetComponent<RectTransform>().sizeDelta = new Vector2(StockGameController.UI.Xsize, 2);
        }
        this.jy.GetComponent<RectTransform>().sizeDelta = new Vector2(StockGameController.UI.Xsize, StockGameController.UI.jyYsize * jyscale);
        // Abs keeps the height positive for negative macd; direction comes from the position set
        // in UIPosition.
        this.macdImage.GetComponent<RectTransform>().sizeDelta = new Vector2(2, Mathf.Abs(160f * macdscale));
    }

    /// <summary>
    /// Maps values into fixed local y bands. A price fraction p of the (minjia..maxjia) range goes
    /// to p * 320 - 80, so the band runs from -80 to 240. Indicator values use y = -160 plus a
    /// multiple of 80 scaled by maxmacd rounded up to a tenth.
    /// </summary>
    public void UIPosition() { //求比例
        // The wick is placed at the midpoint of max and min: with minjia 10, maxjia 20, max 16,
        // min 14 the midpoint 15 gives 0.5 and y = 0.5 * 320 - 80 = 80.
        float jmax = (float)((max + min) / 2 - StockGameController.UI.minjia) / (StockGameController.UI.maxjia - StockGameController.UI.minjia);
        float jyspace = (float)((kaipan + shoupan) / 2 - StockGameController.UI.minjia) / (StockGameController.UI.maxjia - StockGameController.UI.minjia);

        float m1 = (float)(ma1 - StockGameController.UI.minjia) / (StockGameController.UI.maxjia - StockGameController.UI.minjia);
        float m2 = (float)(ma2 - StockGameController.UI.minjia) / (StockGameController.UI.maxjia - StockGameController.UI.minjia);
        float m3 = (float)(ma3 - StockGameController.UI.minjia) / (StockGameController.UI.maxjia - StockGameController.UI.minjia);
        float m4 = (float)(ma4 - StockGameController.UI.minjia) / (StockGameController.UI.maxjia - StockGameController.UI.minjia);
        // Uses half of macd, so the centre sits at half the height computed in UIScale. Example:
        // maxmacd 0.23 gives a divisor of 0.3 and macd 0.3 gives y = -160 + 40 = -120, half of the
        // 80-unit bar. A bar with a centred pivot therefore has one end on y = -160.
        float macds = (float)(macd / 2f) / (Mathf.CeilToInt(StockGameController.UI.maxmacd * 10f) / 10f);
        float baispace = (float)bai / (Mathf.CeilToInt(StockGameController.UI.maxmacd * 10f) / 10f);
        float huangspace = (float)huang / (Mathf.CeilToInt(StockGameController.UI.maxmacd * 10f) / 10f);

        jiage.transform.localPosition = new Vector3(0, jmax * 320f - 80f);
        pan.transform.localPosition = new Vector3(0, jyspace * 320f - 80f);
        macdImage.transform.localPosition = new Vector3(0, -160f + 80f * macds);

        // The shared ma child is moved to each level in turn as a probe to read back world and
        // parent-local points. A moving average of 0 or below is skipped, and its stored points
        // keep their earlier values.
        if (ma1 > 0) {
            ma.transform.localPosition = new Vector3(0, m1 * 320f - 80f);
            ma51 = ma.transform.position;
            ma5 = ma.transform.localPosition + this.transform.localPosition;
        }
        if (ma2 > 0) {
            ma.transform.localPosition = new Vector3(0, m2 * 320f - 80f);
            ma101 = ma.transform.position;
            ma10 = ma.transform.localPosition + this.transform.localPosition;
        }
        if (ma3 > 0) {
            ma.transform.localPosition = new Vector3(0, m3 * 320f - 80f);
            ma201 = ma.transform.position;
            ma20 = ma.transform.localPosition + this.transform.localPosition;
        }
        if (ma4 > 0) {
            ma.transform.localPosition = new Vector3(0, m4 * 320f - 80f);
            ma601 = ma.transform.position;
            ma60 = ma.transform.localPosition + this.transform.localPosition;
        }

        // bai and huang are always computed, with no positive check, because they may be negative;
        // after this the ma child is left at the huang point.
        ma.transform.localPosition = new Vector3(0, baispace * 80f - 160f);
        bai11 = ma.transform.position;
        bai1 = ma.transform.localPosition + this.transform.localPosition;

        ma.transform.localPosition = new Vector3(0, huangspace * 80f - 160f);
        huang11 = ma.transform.position;
        huang1 = ma.transform.localPosition + this.transform.localPosition;
    }

    /// <summary>
    /// Draws one segment for a series, chosen by type: 1 to 4 are the ma lists v1 to v4, and 5 and
    /// 6 are bai/huang in v5 and v6. The segment runs from point index-1 to point index, so index
    /// must be at least 1. Each series lazily gets its own line image, which is re-sized, rotated
    /// and placed on every call.
    /// </summary>
    public void DrawLine(int index, int type) {
        Vector3 v1 = Vector3.zero;
        Vector3 v2 = Vector3.zero;

        switch (type) {
            case 1:
                // No segment is drawn until the series list holds more than 5 points (10, 20 and
                // 60 for the longer averages); the macd series only skip when a single point
                // exists.
                if (StockGameController.UI.v1.Count <= 5) {
                    return;
                }
                if (ma5line == null) {
                    ma5line = this.GetLines();
                }
                v1 = StockGameController.UI.v1[index - 1];
                v2 = StockGameController.UI.v1[index];
                this.ma5line.color = Color.white;
                // The line's length lies along its local y axis, so sizeDelta.y carries the
                // distance between the two points.
                this.ma5line.rectTransform.sizeDelta = new Vector2(2, Vector3.Distance(v2, v1));
                Vector3 res10 = v2 - v1;
                // Atan2 gives the segment's direction in degrees, and adding 270 (the same as
                // subtracting 90) turns local up onto it. For a flat step (10, 0) the angle is 0,
                // and rotating (0, 1) by 270 degrees gives (1, 0).
                var angle = (Math.Atan2(res10.y, res10.x) * 180) / Math.PI;
                this.ma5line.transform.rotation = Quaternion.Euler(new Vector3(0, 0, (float)angle + 270));
                // The anchor comes from a separate list (v7 for this series) at the same index,
                // not from v1 or v2.
                this.ma5line.transform.position = StockGameController.UI.v7[index];
                // The segment is hidden whenever this column's moving average is below the chart's
                // minjia, which also covers values of 0.
                this.ma5line.gameObject.SetActive(ma1 >= StockGameController.UI.minjia);
                break;
            case 2:
                if (StockGameController.UI.v2.Count <= 10) {
                    return;
                }
                if (ma10line == null) {
                    ma10line = this.GetLines();
                }
                v1 = StockGameController.UI.v2[index - 1];
                v2 = StockGameController.UI.v2[index];
                this.ma10line.color = Color.yellow;
                this.ma10line.rectTransform.sizeDelta = new Vector2(2, Vector3.Distance(v2, v1));
                Vector3 res11 = v2 - v1;
                var angle1 = (Math.Atan2(res11.y, res11.x) * 180) / Math.PI;
                this.ma10line.transform.rotation = Quaternion.Euler(new Vector3(0, 0, (float)angle1 + 270));
                this.ma10line.transform.position = StockGameController.UI.v8[index];
                this.ma10line.gameObject.SetActive(ma2 >= StockGameController.UI.minjia);
                break;
            case 3:
                if (StockGameController.UI.v3.Count <= 20) {
                    return;
                }
                if (ma20line == null) {
                    ma20line = this.GetLines();
                }
                v1 = StockGameController.UI.v3[index - 1];
                v2 = StockGameController.UI.v3[index];
                this.ma20line.color = Color.magenta;
                this.ma20line.rectTransform.sizeDelta = new Vector2(2, Vector3.Distance(v2, v1));
                Vector3 res12 = v2 - v1;
                var angle12 = (Math.Atan2(res12.y, res12.x) * 180) / Math.PI;
                this.ma20line.transform.rotation = Quaternion.Euler(new Vector3(0, 0, (float)angle12 + 270));
                this.ma20line.transform.position = StockGameController.UI.v9[index];
                this.ma20line.gameObject.SetActive(ma3 >= StockGameController.UI.minjia);
                break;
            case 4:
                if (StockGameController.UI.v4.Count <= 60) {
                    return;
                }
                if (ma60line == null) {
                    ma60line = this.GetLines();
                }
                v1 = StockGameController.UI.v4[index - 1];
                v2 = StockGameController.UI.v4[index];
                this.ma60line.color = Color.green;
                this.ma60line.rectTransform.sizeDelta = new Vector2(2, Vector3.Distance(v2, v1));
                Vector3 res13 = v2 - v1;
                var angle13 = (Math.Atan2(res13.y, res13.x) * 180) / Math.PI;
                this.ma60line.transform.rotation = Quaternion.Euler(new Vector3(0, 0, (float)angle13 + 270));
                this.ma60line.transform.position = StockGameController.UI.v10[index];
                this.ma60line.gameObject.SetActive(ma4 >= StockGameController.UI.minjia);
                break;
            case 5:
                if (StockGameController.UI.v5.Count == 1) {
                    return;
                }
                if (macdbailine == null) {
                    macdbailine = this.GetLines();
                }
                v1 = StockGameController.UI.v5[index - 1];
                v2 = StockGameController.UI.v5[index];
                this.macdbailine.color = Color.white;

                this.macdbailine.rectTransform.sizeDelta = new Vector2(2, Vector3.Distance(v2, v1));

                Vector3 res14 = v2 - v1;
                var angle14 = (Math.Atan2(res14.y, res14.x) * 180) / Math.PI;
                this.macdbailine.transform.rotation = Quaternion.Euler(new Vector3(0, 0, (float)angle14 + 270));
                // The bai and huang segments are never hidden here, unlike the moving-average
                // segments.
                this.macdbailine.transform.position = StockGameController.UI.v11[index];
                break;
            case 6:
                if (StockGameController.UI.v6.Count == 1) {
                    return;
                }
                if (macdhuangline == null) {
                    macdhuangline = this.GetLines();
                }
                v1 = StockGameController.UI.v6[index - 1];
                v2 = StockGameController.UI.v6[index];
                this.macdhuangline.color = Color.yellow;
                this.macdhuangline.rectTransform.sizeDelta = new Vector2(2, Vector3.Distance(v2, v1));

                Vector3 res15 = v2 - v1;
                var angle15 = (Math.Atan2(res15.y, res15.x) * 180) / Math.PI;
                this.macdhuangline.transform.rotation = Quaternion.Euler(new Vector3(0, 0, (float)angle15 + 270));
                this.macdhuangline.transform.position = StockGameController.UI.v12[index];
                break;
        }
    }

    /// <summary>
    /// Clones the lineitem template under this column. Each series calls it only once, because
    /// DrawLine stores the result.
    /// </summary>
    private Image GetLines() {
        Image line = GameObject.Instantiate<Image>(this.lineitem);
        line.transform.SetParent(this.transform);
        // SetParent keeps the world transform by default, which would change the local scale;
        // resetting it to one makes the line follow the column's own scale.
        line.transform.localScale = Vector3.one;
        line.gameObject.SetActive(true);
        return line;
    }
}

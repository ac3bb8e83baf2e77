/*
 * Shows a window with a list of past results taken from a JSON payload. Awake resolves child
 * references once, and ResRecord then does the work. ResRecord hides the rows from the previous
 * call, deserializes the payload and reverses its items. It computes the largest absolute, largest
 * and smallest win into shared fields, builds one pooled row per item, and formats summary texts
 * from those fields. The win values are divided by 1000 and shown as percentages. Positive values
 * are coloured with SetRed; zero or negative values use SetGreen.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using MY;
using System;

public class ZhanjiUI:WindowBase {
    public Transform dizhu;
    public Transform stock;
    public Transform stockgrid;
    public Text nameText;
    public Text t1;
    public Text t2;
    public Text t3;
    public Text t4;
    public Text t5;
    public Text count;
    public Text pingjunyl;
    public Text maxyl;
    public Text minyl;
    public ZhanjiItem zjitem;
    /// <summary>
    /// These are rows handed out by GetItems. Rows are deactivated rather than destroyed.
    /// </summary>
    public List<ZhanjiItem> zhanjiitems = new List<ZhanjiItem>();
    public List<Vector2> v1 = new List<Vector2>();
    /// <summary>
    /// The extremes of win over the current items are written by the Show*Count methods before
    /// ResRecord formats the texts.
    /// </summary>
    public float maxCount;
    public float minCount;
    public float maxAbsCount;

    /// <summary>
    /// Every reference is resolved by a fixed hierarchy path. If a child name is missing, Find
    /// returns null and the next Find or GetComponent call throws. This method also wires the back
    /// button to HideWindow.
    /// </summary>
    void FindGetChild() {
        transform.Find("bg").Find("back").GetComponent<Button>().onClick.AddListener(HideWindow);
        dizhu = transform.Find("dizhu");
        stock = transform.Find("stock");
        stockgrid = stock.transform.Find("list").Find("listscroll").Find("grid");
        nameText = transform.Find("bg").Find("Image").Find("Text").GetComponent<Text>();
        Transform jiage = stock.transform.Find("list").Find("jiage");
        t1 = jiage.Find("t1").GetComponent<Text>();
        t2 = jiage.Find("t2").GetComponent<Text>();
        t3 = jiage.Find("t3").GetComponent<Text>();
        t4 = jiage.Find("t4").GetComponent<Text>();
        t5 = jiage.Find("t5").GetComponent<Text>();
        Transform text = stock.transform.Find("list").Find("Text");
        count = text.Find("count").GetComponent<Text>();
        pingjunyl = text.Find("pjyl").GetComponent<Text>();
        maxyl = text.Find("maxyl").GetComponent<Text>();
        minyl = text.Find("minyl").GetComponent<Text>();

        // The grid's existing child named "item" is the template that GetItems clones.
        zjitem = stockgrid.Find("item").GetComponent<ZhanjiItem>();
    }
    public void Awake() {
        // If stock is already set, for example in the Inspector, both the lookups and the
        // activation of dizhu are skipped.
        if(stock == null) {
            FindGetChild();
            dizhu.gameObject.SetActive(true);
        }
    }
    public void ResRecord(JSONObject data) {
        // Rows from the previous call are hidden before the list is cleared.
        for(int i = 0;i < zhanjiitems.Count;i++) {
            zhanjiitems[i].gameObject.SetActive(false);
        }
        zhanjiitems.Clear();

        StockRecordInfo smsg = data.DeserializeObject<StockRecordInfo>();
        nameText.text = "战绩" + "(" + smsg.nickName + ")";
        // With no items, the labels are shown without values. The method returns before the
        // extremes are recomputed, so the fields keep their old values.
        if(smsg.items.Count == 0) {
            count.text = "场次：";
            pingjunyl.text = "平均盈利：";
            maxyl.text = "最大盈利：";
            minyl.text = "最小盈利：";
            return;
        }
        // The list is reversed in place, so rows and extremes use the opposite of the received
        // order.
        smsg.items.Reverse();
        ShowMaxAbsCount(smsg.items);
        ShowMaxCount(smsg.items);
        ShowMinCount(smsg.items);
        CreateStartItem(smsg.items);

        int pjzjsum = 0;

        // Each win is truncated to int before it is summed.
        for(int i = 0;i < smsg.items.Count;i++) {
            pjzjsum = pjzjsum + (int)smsg.items[i].win;
        }
        count.text = "场次：" + smsg.items.Count.ToString().SetOrange();
        if(pjzjsum > 0) {
            // Integer division is applied before dividing by 1000. For example, a sum of 10000
            // over 3 items gives 3333, which becomes 3.33%.
            pingjunyl.text = "平均盈利：" + (System.Math.Round((pjzjsum / smsg.items.Count) / 1000f, 2).ToString() + "%").SetRed();
        }
        else
            pingjunyl.text = "平均盈利：" + (System.Math.Round((pjzjsum / smsg.items.Count) / 1000f, 2).ToString() + "%").SetGreen();
        // A maxCount of 2500 shows as "2.5%" in red, and -2500 as "-2.5%" in green.
        if(maxCount > 0)
        maxyl.text = "最大盈利：" + (System.Math.Round(maxCount / 1000f, 2).ToString() + "%").SetRed();
        else
            maxyl.text = "最大盈利：" + (System.Math.Round(maxCount / 1000f, 2).ToString() + "%").SetGreen();
        if(minCount > 0)
        minyl.text = "最小盈利：" + (System.Math.Round(minCount / 1000f, 2).ToString() + "%").SetRed();
        else
            minyl.text = "最小盈利：" + (System.Math.Round(minCount / 1000f, 2).ToString() + "%").SetGreen();
    }
    /// <summary>
    /// The maximum is seeded with the first item's magnitude so that comparisons start from real
    /// data. The method then fills the axis labels from the result.
    /// </summary>
    void ShowMaxAbsCount(List<StockRecordInfo.item> items) {
        for(int i = 0;i < items.Count;i++) {
            if(i == 0) {
                maxAbsCount = Mathf.Abs(items[0].win);
            }
            MaxAbsCount(items[i]);
        }
        ShowCount();
    }
    void ShowMaxCount(List<StockRecordInfo.item> items) {
        for(int i = 0;i < items.Count;i++) {
            if(i == 0) {
                maxCount = items[0].win;
            }
            MaxCount(items[i]);
        }
    }
    void ShowMinCount(List<StockRecordInfo.item> items) {
        for(int i = 0;i < items.Count;i++) {
            if(i == 0) {
                minCount = items[0].win;
            }
            MinCount(items[i]);
        }
    }
    void MaxAbsCount(StockRecordInfo.item item) {
        if(maxAbsCount < Mathf.Abs(item.win)) {
            maxAbsCount = Mathf.Abs(item.win);
        }
    }
    void MaxCount(StockRecordInfo.item item) {
        if(maxCount < item.win) {
            maxCount = item.win;
        }
    }
    void MinCount(StockRecordInfo.item item) {
        if(item.win < minCount) {
            minCount = item.win;
        }
    }

    /// <summary>
    /// The axis labels span plus and minus twice the rounded half-magnitude. For example, a
    /// maxAbsCount of 5000 gives 2.5, so the labels read -5%, -2.5%, 0, 2.5% and 5%.
    /// </summary>
    void ShowCount() {
        double maxcountJiaoFu = System.Math.Round((double)(maxAbsCount / 2000f), 2);
        t1.text = "-" + (maxcountJiaoFu * 2).ToString() + "%";
        t2.text = "-" + (maxcountJiaoFu ).ToString() + "%";
        t3.text = 0.ToString();
        t4.text = maxcountJiaoFu.ToString() + "%";
        t5.text = (maxcountJiaoFu * 2).ToString() + "%";
    }
    /// <summary>
    /// One pooled row is taken per item and filled through UpdateUI. Then the grid's MyGrideUpdate
    /// repositions the rows once they are all active.
    /// </summary>
    public void CreateStartItem(List<StockRecordInfo.item> items) {
        v1.Clear();
        for(int i = 0;i < items.Count; i++) {
            ZhanjiItem item = GetItems();
            zhanjiitems.Add(item);
            if(i == 0) {
                item.UpdateUI(items[i]);
            }
            else {
                item.UpdateUI(items[i]);
            }
        }

        stockgrid.GetComponent<MyGrideUpdate>().RePostion(true);
    }
    /// <summary>
    /// The first inactive row in zhanjiitems is reused. Otherwise zjitem is cloned under stockgrid
    /// and its scale is reset to one, because SetParent keeps the world transform and can change
    /// the local scale.
    /// </summary>
    ZhanjiItem GetItems() {
        ZhanjiItem tagjump = zhanjiitems.Find(delegate (ZhanjiItem go) {
            return !go.gameObject.activeSelf;
        });
        if(tagjump == null) {
            tagjump = Instantiate(zjitem);
            tagjump.transform.SetParent(stockgrid.transform);
            tagjump.transform.localScale = Vector3.one;
        }
        tagjump.gameObject.SetActive(true);
        return tagjump;
    }

}

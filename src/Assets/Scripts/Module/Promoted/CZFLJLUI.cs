/*
 * Shows the paged list of FLTixianRecord entries. Enabling the panel zeroes the paging count,
 * hides and drops existing rows, and sends the first request. CZFLUI.ResTXRecord passes each reply
 * to TXJLChild, which fills pooled rows, relays out the grid and advances nowCount. That count
 * becomes the offset in the next request. FindGetChild must assign grid and items before a reply
 * arrives.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using MY;

public class CZFLJLUI : MonoBehaviour
{
    public Transform grid;
    public JLChildItem items;
    public List<JLChildItem> jlchilditems = new List<JLChildItem>();

    /// <summary>
    /// Number of entries loaded so far. It is sent as nowCount, so after one reply of 15 entries
    /// the next request sends 15.
    /// </summary>
    private int nowCount;
    private int allCount;
    
    private void OnEnable()
    {
        nowCount = 0;

        foreach (var item in jlchilditems)
        {
            item.gameObject.SetActive(false);
        }
        // The list is cleared after its rows are hidden, so rows from earlier visits are no longer
        // tracked by GetChildItem.
        jlchilditems.Clear();
        ReqChild();
    }

    public void FindGetChild()
    {
        grid = transform.Find("Image").Find("grid").GetComponent<Transform>();
        items = grid.transform.Find("JLChildItem").GetComponent<JLChildItem>();
    }

    /// <summary>
    /// 请求提现记录
    /// </summary>
    public void ReqChild()
    {
        // Refuses another request after the first page once nowCount has reached allCount, and
        // shows a notice instead.
        if (nowCount != 0 && allCount == nowCount)
        {
            CommonController.ShowMessage("已加载全部信息", 2);
            return;
        }
        CommonController.ShowLog(true);
        JSONObject json = new JSONObject();
        json.AddField("nowCount", nowCount);
        MyClient.ins.Send(MsgEnum.FLTixianRecord, json);
    }

    /// <summary>
    /// 提现记录数据
    /// </summary>
    public void TXJLChild(FLTixianRecordInfo info)
    {
        // Sets IsSend on the main window back to true, so its buttons can act again once data has
        // arrived.
        CZFLController.UI.IsSend = true;
        foreach (var item in info.tixianInfos)
        {
            var temp = GetChildItem();
            temp.UpdateUI(item);
        }
        grid.GetComponent<MyGrideUpdate>().RePostion(true);
        // nowCount only grows by the count actually received. An empty reply leaves the next
        // request offset unchanged.
        nowCount += info.tixianInfos.Count;
    }

    private JLChildItem GetChildItem()
    {
        // Picks the first inactive pooled row. It clones the template only when every tracked row
        // is in use.
        JLChildItem item = jlchilditems.Find((JLChildItem go) =>
        {
            return !go.gameObject.activeSelf;
        });
        if (item == null)
        {
            item = Instantiate<JLChildItem>(items);
            item.transform.SetParent(grid.transform);
            // Resets the local scale, because SetParent keeps world scale and the grid's scale
            // would otherwise change the clone's size.
            item.transform.localScale = Vector3.one;
            jlchilditems.Add(item);
        }
        item.gameObject.SetActive(true);
        return item;
    }
}

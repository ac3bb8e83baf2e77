/*
 * Shows the paged list of FLFLRecord entries. Enabling the panel resets the paging count, hides
 * and forgets existing rows, and sends the first request. Each server reply reaches FLChildFL
 * through CZFLUI.ResFLRecord, which fills rows from a pool and advances nowCount. The next
 * ReqChild sends that count to the server. FindGetChild must have set grid and items before a
 * reply is handled.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using MY;

public class CZFLFLUI : MonoBehaviour
{
    public Transform grid;
    public FLChildItem items;
    public List<FLChildItem> flchilditems = new List<FLChildItem>();

    /// <summary>
    /// Count of records already shown. It is sent with each request, so after two replies of 10
    /// entries the next request carries 20.
    /// </summary>
    private int nowCount;
    private int allCount;
    
    private void OnEnable()
    {
        nowCount = 0;
        foreach (var item in flchilditems)
        {
            item.gameObject.SetActive(false);
        }
        flchilditems.Clear();
        ReqChild();
    }

    public void FindGetChild()
    {
        grid = transform.Find("Image").Find("grid").GetComponent<Transform>();
        items = grid.transform.Find("FLChildItem").GetComponent<FLChildItem>();
    }

    /// <summary>
    /// 请求下级分利
    /// </summary>
    public void ReqChild()
    {
        // Stops once at least one page has loaded and the loaded count equals allCount. It shows a
        // message instead of sending.
        if (nowCount != 0 && allCount == nowCount)
        {
            CommonController.ShowMessage("已加载全部信息", 2);
            return;
        }
        CommonController.ShowLog(true);
        JSONObject json = new JSONObject();
        json.AddField("nowCount", nowCount);
        MyClient.ins.Send(MsgEnum.FLFLRecord, json);
    }

    /// <summary>
    /// 下级分利数据
    /// </summary>
    public void FLChildFL(FLFLRecordInfo info)
    {
        // Clears CZFLController.UI.IsSend again, the flag that guards the main window's buttons
        // against repeated clicks.
        CZFLController.UI.IsSend = true;
        foreach (var item in info.flinfos)
        {
            var temp = GetChildItem();
            temp.UpdateUI(item);
        }
        // Relays out the grid after rows are added or reused, so new rows are positioned.
        grid.GetComponent<MyGrideUpdate>().RePostion(true);
        nowCount += info.flinfos.Count;
    }

    private FLChildItem GetChildItem()
    {
        // Reuses the first inactive row in the pool. A new one is cloned from the items template
        // only when none is free.
        FLChildItem item = flchilditems.Find((FLChildItem go) =>
        {
            return !go.gameObject.activeSelf;
        });
        if (item == null)
        {
            item = Instantiate<FLChildItem>(items);
            item.transform.SetParent(grid.transform);
            // SetParent keeps the world transform by default, so the scale is reset to one to undo
            // any parent scaling.
            item.transform.localScale = Vector3.one;
            flchilditems.Add(item);
        }
        item.gameObject.SetActive(true);
        return item;
    }
}

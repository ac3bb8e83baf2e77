/*
 * Shows the paged list of child recharge entries (FLGetChild). Enabling the panel zeroes nowCount,
 * hides and clears pooled rows, and requests the first page. CZFLUI.ResFLChild hands each reply to
 * TGChildCZ, which fills CZChildItem rows, relays out the grid and adds the received count to
 * nowCount. That count is the offset for the next request. grid and items come from FindGetChild
 * and must be set before a reply is handled.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using MY;

public class CZFLTGUI : MonoBehaviour
{
    public Transform grid;
    public CZChildItem items;
    public List<CZChildItem> czchilditems = new List<CZChildItem>();

    /// <summary>
    /// Running total of rows received. It is sent as the request offset, so replies of 10 and then
    /// 5 make the next request send 15.
    /// </summary>
    private int nowCount;
    private int allCount;
    
    private void OnEnable()
    {
        nowCount = 0;
        foreach (var item in czchilditems)
        {
            item.gameObject.SetActive(false);
        }
        czchilditems.Clear();
        ReqChild();
    }

    public void FindGetChild()
    {
        grid = transform.Find("Image").Find("grid").GetComponent<Transform>();
        items = grid.transform.Find("CZChildItem").GetComponent<CZChildItem>();
    }

    /// <summary>
    /// 请求下级充值
    /// </summary>
    public void ReqChild()
    {
        // After the first page, stops once nowCount equals allCount and shows a message rather
        // than sending.
        if (nowCount != 0 && allCount == nowCount)
        {
            CommonController.ShowMessage("已加载全部信息", 2);
            return;
        }
        CommonController.ShowLog(true);
        JSONObject json = new JSONObject();
        json.AddField("nowCount", nowCount);
        MyClient.ins.Send(MsgEnum.FLGetChild, json);
    }

    /// <summary>
    /// 下级充值数据
    /// </summary>
    public void TGChildCZ(FLChildsCZInfo info)
    {
        // Sets CZFLController.UI.IsSend back to true once a reply has been handled.
        CZFLController.UI.IsSend = true;
        foreach (var item in info.childs)
        {
            var temp = GetChildItem();
            temp.UpdateUI(item);
        }
        // Relays out the grid after rows are filled.
        grid.GetComponent<MyGrideUpdate>().RePostion(true);
        nowCount += info.childs.Count;
    }

    private CZChildItem GetChildItem()
    {
        // Takes the first pooled row that is inactive. It clones the template and adds the clone
        // to the pool only when none is free.
        CZChildItem item = czchilditems.Find((CZChildItem go) =>
        {
            return !go.gameObject.activeSelf;
        });
        if (item == null)
        {
            item = Instantiate<CZChildItem>(items);
            item.transform.SetParent(grid.transform);
            // The scale is set back to one after parenting, because SetParent keeps the world
            // scale.
            item.transform.localScale = Vector3.one;
            czchilditems.Add(item);
        }
        item.gameObject.SetActive(true);
        return item;
    }
}

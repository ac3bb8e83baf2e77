/*
 * Loads the purchase history page by page: ReqChild sends the number of records already shown, and
 * ResCZRecord fills pooled rows from the reply and advances that count. GetRecordItem reuses
 * hidden rows or clones the template row.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Newtonsoft.Json;
using MY;
public class ShopBuyRecordUI : WindowBase
{
    public Transform grid;
    public ShopBuyRecordItem items;
    public Button back;
    public List<ShopBuyRecordItem> reitems = new List<ShopBuyRecordItem>();
    public List<CZInfo> czinfo = new List<CZInfo>();
    int nowCount;
    int allCount;
    void FindGetChild()
    {
        grid = transform.Find("scroll").Find("grid");
        items = grid.transform.Find("item").GetComponent<ShopBuyRecordItem>();
        back = transform.Find("bg").Find("back").GetComponent<Button>();
        back.onClick.AddListener(HideWindow);
    }

    public void ReqChild()
    {
        if (grid == null)
        {
            FindGetChild();
        }
        // The nowCount check lets the first request through even when both counts are zero.
        if (nowCount != 0 && allCount == nowCount)
        {
            CommonController.ShowMessage("已加载全部信息", 2);
            return;
        }
        CommonController.ShowLog(true, false);
        JSONObject jSON = new JSONObject();
        jSON.AddField("nowCount", nowCount);
        MyClient.ins.Send(MsgEnum.ShopGetCZInfo, jSON);
    }

    public void ResCZRecord(JSONObject data)
    {
        
        CommonController.ShowLog(false, false);
        czinfo = data.DeserializeObject<List<CZInfo>>();
        foreach (var item in czinfo)
        {
            GetRecordItem().UpdateUI(item);
        }
        grid.GetComponent<MyGrideUpdate>().RePostion(true);
        // Rows from earlier pages stay active, so pages accumulate; e.g. two replies of 10 records
        // leave nowCount at 20 for the next request.
        nowCount += czinfo.Count;
    }
    ShopBuyRecordItem GetRecordItem()
    {
        var go = reitems.Find(item => !item.gameObject.activeSelf);
        if (go == null)
        {
            // SetParent keeps the world scale, so the local scale is reset to one after cloning.
            go = UnityEngine.Object.Instantiate(items);
            go.transform.SetParent(grid.transform);
            go.transform.localScale = Vector3.one;
            reitems.Add(go);
        }
        go.gameObject.SetActive(true);

        return go;
    }
}

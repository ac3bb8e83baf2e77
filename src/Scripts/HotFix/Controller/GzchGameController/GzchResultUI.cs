/*
 * Shows the settlement: the user's and the banker's amounts as plain numbers, plus one row per
 * entry with positive TotalWinnerMoney. Rows are pooled in items. ShowItem hides all of them,
 * creates only the shortfall, fills rows in order, and asks the grid to reposition.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GzchResultUI : WindowBase
{

    public Transform grid;

    public Text selfGetText;
    public Text dianzhuGetText;
    public GzchResultItem item;

    public List<JSONObject> datas = new List<JSONObject>();
    public List<GzchResultItem> items = new List<GzchResultItem>();

    public long selfGet = 0;
    public long dianzhuGet = 0;
    public void ShowResult(List<JSONObject> datas,long selfGet,long dianzhuGet)
    {
        this.selfGet = selfGet;
        this.dianzhuGet = dianzhuGet;
        this.datas.Clear();
        selfGetText.text = selfGet
            .ToString();
        dianzhuGetText.text = dianzhuGet
            .ToString();
        foreach (JSONObject x in datas)
        {

            if (x.GetInt64("TotalWinnerMoney") > 0)
            {
                this.datas.Add(x);
            }
        }

        
        ShowItem();
    }
    public void ShowItem()
    {
        foreach (GzchResultItem x in items)
        {
            x.gameObject.SetActive(false);
        }

        if(datas.Count == 0)
        {
            return;
        }

        // The pool only grows: 5 winners and 3 pooled rows create 2 more. With 2 winners and 3
        // rows, n is negative, nothing is created, and the third row stays hidden.
        int n = datas.Count - items.Count;
        for (int i = 0; i < n; i++)
        {
            GzchResultItem obj = Instantiate(item) as GzchResultItem;
            obj.transform.SetParent(grid);
            obj.transform.localScale = Vector3.one;
            items.Add(obj);
        }

        for (int i = 0; i < datas.Count; i++)
        {
            if (i < items.Count)
            {
                items[i].UpdateUI(datas[i]);
            }
            else
            {
                items[i].gameObject.SetActive(false);
            }
        }
        grid.GetComponent<MY.MyGrideUpdate>().RePostion(true);
    }

}

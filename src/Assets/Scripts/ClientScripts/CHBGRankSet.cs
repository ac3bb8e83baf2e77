/*
 * Edits the rank prize table for one game type and one rank type. Choosing either value asks the
 * server for the current settings. The reply fills a grid of CHBGRankSetItem rows, and save
 * gathers the visible rows into a RankPrizeInfo and sends it back. Rows are cloned from the grid's
 * first child and tracked in items, and hidden rows are reused before new clones are made.
 * gameType and type are shared by the request, the reply and the save, so a save sends whatever
 * the last choice or reply left in them.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CHBGRankSet : MonoBehaviour {

    /// <summary>
    /// Starts at 1 and is overwritten by each server reply, so a save uses the game type the server
    /// last reported.
    /// </summary>
    int gameType = 1;

    int type = 1;

    public Transform grid;
    public MY.MyToggleOnOrOff isOpen;

  
    /// <summary>
    /// Rows used by add, reduce and save; grid child 0 is registered as the first entry when the
    /// first reply arrives.
    /// </summary>
    List<CHBGRankSetItem> items = new List<CHBGRankSetItem>();
    private void Awake()
    {
        // Loads settings as soon as the panel is created, using the starting values 1 and 1.
        ReqGetRankPrizeInfo();
    }
    public void OnChooseGameType(int gameType)
    {
        this.gameType = gameType;
        ReqGetRankPrizeInfo();

    }

    public void OnClickType(int type) {
        this.type = type;
        ReqGetRankPrizeInfo();
    }

    void ReqGetRankPrizeInfo()
    {
        JSONObject jsonObject = new JSONObject();
        jsonObject.AddField("gameType", gameType);
        jsonObject.AddField("type", type);
        MyClient.ins.Send(MsgEnum.ReadRankPrizeSet, jsonObject);
    }
    /// <summary>
    /// Server reply handler; the grid must already hold at least one child to serve as the row
    /// template.
    /// </summary>
    public void ResGetRankPrizeInfo(JSONObject data)
    {
        RankPrizeInfo info = data.DeserializeObject<RankPrizeInfo>();
        this.gameType = info.gameType;
        CommonController.ShowLog(false);
        isOpen.JustShow(info.isOpen == 1);
        this.gameType = info.gameType;

        // Number of rows to clone, e.g. 5 entries against 3 children gives 2 clones; a zero or
        // negative value adds none.
        int difValue = info.infos.Count - grid.childCount;
        // The template row is registered only once, on the first reply.
        if (items.Count == 0)
        {
            items.Add( grid.GetChild(0).GetComponent<CHBGRankSetItem>());
        }
        for (int i = 0; i < difValue; i++)
        {
            // The clone copies the template's current field values, but UpdateUI below overwrites
            // them.
            Transform trans = Instantiate(grid.GetChild(0));
            trans.transform.SetParent(grid);
            // SetParent keeps the world scale, so the local scale is reset to match the template's
            // size inside the grid.
            trans.transform.localScale = Vector3.one;
            items.Add(trans.GetComponent<CHBGRankSetItem>());
        }

        for (int i = 0; i < grid.childCount; i++)
        {
            if (i < info.infos.Count)
            {
                grid.GetChild(i).GetComponent<CHBGRankSetItem>().UpdateUI(info.infos[i],i);
            }
            else
            {
                // Extra rows left from a longer earlier list are hidden, not destroyed, so
                // OnClickAdd can reuse them.
                grid.GetChild(i).gameObject.SetActive(false);
            }
        }
        grid.GetComponent<MY.MyGrideUpdate>().RePostion(true);
    }

    public void OnClickAdd()
    {
        // Reuses the first hidden row in list order and clones a new one only when every tracked
        // row is visible.
        CHBGRankSetItem hide = items.Find(go => !go.gameObject.activeSelf);
        if (hide == null )
        {
            Transform trans = Instantiate(grid.GetChild(0));
            trans.transform.SetParent(grid);
            trans.transform.localScale = Vector3.one;
            hide = trans.GetComponent<CHBGRankSetItem>();
            items.Add(hide);
        }
        hide.gameObject.SetActive(true);
        // The shown index is the count of active rows including this one, e.g. 2 visible rows
        // before adding gives 3.
        hide.Init(items.FindAll(go => go.gameObject.activeSelf).Count);
        grid.GetComponent<MY.MyGrideUpdate>().RePostion(true);

    }

    public void OnClickReduce()
    {
        // At least one row must remain; otherwise only a message is shown.
        if (items.FindAll(go => go.gameObject.activeSelf).Count > 1)
        {
            // Walks from the end of the list and hides the last visible row it meets above index
            // 0.
            for (int i = items.Count-1; i > 0; i--)
            {
                if (items[i].gameObject.activeSelf)
                {
                    items[i].gameObject.SetActive(false);
                    break;
                }
            }
        }
        else
        {
            CommonController.ShowMessage("最低保持一条数据");
        }
    }

    public void OnClickSave()
    {
        RankPrizeInfo info = new RankPrizeInfo();
        List<RankPrizeInfo.onceRankInfo> ls = new List<RankPrizeInfo.onceRankInfo>();
        info.gameType = gameType;
        // Rows are collected in list order and hidden ones are skipped; one row that fails to
        // parse stops the save before anything is sent.
        foreach (var item in items)
        {
            if (item.gameObject.activeSelf)
            {
                var one = item.GetInfo();
                if (one == null)
                {
                    CommonController.ShowMessage("输入格式不对");
                    return;
                }
                ls.Add(one);
            }
        }
        // The server expects 1 for on and 0 for off.
        info.isOpen = isOpen.isOn ? 1 : 0;
        info.infos = ls;
        info.type = type;
        MyClient.ins.Send(MsgEnum.ChangeRankPrizeSet, info);
    }
}

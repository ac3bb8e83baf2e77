/*
 * Game ranking window with the same slide-in, paging and grid-filling scheme, filtered by a limit,
 * a game type and a sum type. Awake hands ReqRankInfo to the scroll component, then disables the
 * scroll and hides its content. It also hides some game and prize tabs and pre-selects the ch and
 * win toggles. OnEnable resets paging and requests the first page of 20 rows after one fixed
 * update. Each Set handler stores its filter, clears the list and requests again. Turn slides the
 * panel back out and deactivates the window.
 */
using System.Collections;
using System.Collections.Generic;
using MY;
using UnityEngine;
using System.Linq;
using UnityEngine.UI;
using System;

public class RankUI : WindowBase
{
    #region 素材
    public RankItem item;
    public RankItem self;
    public Transform grid;
    public Transform center;
    public ScrollDragEvent sc;

    #endregion
    /// <summary>
    /// Filters sent with every request; limit starts at 0, gameTyep at 1 and sumType at win.
    /// </summary>
    int limit;
    int nowCount;
    List<RankInfo.RankInfoItem> items = new List<RankInfo.RankInfoItem>();
    public List<RankInfo> infos = new List<RankInfo>();
    int gameTyep = 1;

    /// <summary>
    /// Public, so the scene can override it. At the default 100 units per second, the 900-unit
    /// slide takes 9 s.
    /// </summary>
    public float Speed = 100;
    bool go;
    bool turn;
    private string sumType = "win";
    #region 基本
    public void Close()
    {
        WindowsManager.Close("rankui");
    }
    private void Awake()
    {
        sc.Init(ReqRankInfo);
        sc.enabled = false;
        sc.content.gameObject.SetActive(false);
        var items1 = Tool.FindFormatLocal(transform, "center/gameGrid/ch");
        var items2 = Tool.FindFormatLocal(transform, "center/gameGrid/all");
        var items3 = Tool.FindFormatLocal(transform, "center/gameGrid/nn");
        var items4 = Tool.FindFormatLocal(transform, "center/gameGrid/shz");
        var items5 = Tool.FindFormatLocal(transform, "center/gameGrid/hslj");
        items1.GetComponent<MyToggle>().isOn = true;
        items2.gameObject.SetActive(false);
        items3.gameObject.SetActive(false);
        items5.gameObject.SetActive(false);
        var items6 = Tool.FindFormatLocal(transform, "center/prizeGrid/prize");
        var items7 = Tool.FindFormatLocal(transform, "center/prizeGrid/win");
        var item8 = Tool.FindFormatLocal(transform, "center/prizeGrid/lose");
        items6.gameObject.SetActive(false);
        items7.GetComponent<MyToggle>().isOn = true;
    }

    public void OnEnable()
    {
        nowCount = 0;
        center.transform.localPosition = new Vector3(-900, 0, 0);
        go = true;
        turn = false;
        items.Clear();
        // The request waits one fixed update instead of going out inside OnEnable itself.
        StartCoroutine(WaitReq());
    }

    IEnumerator WaitReq()
    {
        yield return new WaitForFixedUpdate();
        ReqRankInfo();
    }
    //首冲，盈利，亏损
    public void SetLimit(int limit)
    {
        this.limit = limit;
        items.Clear();
        nowCount = 0;
        ReqRankInfo();
    }
    //胜利局，盈利，前进
    public void SetTypeSum(string typeSum)
    {
        sumType = typeSum;
        items.Clear();
        nowCount = 0;
        ReqRankInfo();
    }
    //大保镖，龙虎，牛牛
    public void SetGameType(int gameTyep)
    {
        this.gameTyep = gameTyep;
        items.Clear();
        nowCount = 0;
        ReqRankInfo();
    }
    #endregion

    #region 请求
    public void ReqRankInfo()
    {
        var jd = new JSONObject();
        jd.AddField("nowCount", nowCount);
        jd.AddField("limit", limit);
        jd.AddField("type", gameTyep);

        jd.AddField("sumType", sumType);


        // Page size is fixed at 20, and nowCount tells the server how many rows were already
        // received.
        jd.AddField("oncePageCount", 20);
        MyClient.ins.Send(MsgEnum.GetRankInfo, jd);
        CommonController.ShowLog(true);
    }
    #endregion

    #region 响应
    public void ResGetRankInfo(JSONObject data)
    {
        RankInfo info = data.DeserializeObject<RankInfo>();
        Tool.FindFormatLocal(transform, "center/method/info").GetComponent<Text>().text = info.rankPrizeInfo;
        CommonController.ShowLog(false);
        if (info.items.Count == 0)
        {
            CommonController.ShowMessage("已全部加载", 2f);
        }
        items.AddRange(info.items);
        // For the lose sum type the list is emptied right after appending. Every grid child from
        // the previous nowCount on is then deactivated, and nowCount returns to 0, so only the
        // player's own row is refreshed.
        if (info.sumType == "lose")
        {
            items.Clear();
        }
        // Only the shortfall is cloned; e.g. 25 rows against 20 children adds 5, and a negative
        // count adds none.
        int count = items.Count - grid.childCount;
        for (int i = 0; i < count; i++)
        {
            var tf = (Instantiate<RankItem>(item).transform);
            tf.SetParent(grid);
            tf.localScale = Vector3.one;
        }
        // Earlier pages are left as they are. Children beyond items, left from a longer earlier
        // list, are deactivated.
        for (int i = nowCount; i < grid.childCount; i++)
        {
            if (i < items.Count)
            {
                grid.GetChild(i).GetComponent<RankItem>().UpdateUI(info, items[i]);
            }
            else
            {
                grid.GetChild(i).gameObject.SetActive(false);
            }
        }
        nowCount = items.Count;
        self.UpdateUI(info, info.selfInfo);
        grid.GetComponent<MyGrideUpdate>().RePostion(true);
    }

    private void Update()
    {
        if (go)
        {
            if (center.localPosition.x < 0)
            {
                center.transform.localPosition += new Vector3(Speed * Time.deltaTime, 0, 0);
            }
            else
            {
                go = false;
                center.transform.localPosition = Vector3.zero;
            }
        }
        if (turn)
        {
            // Keeps sliding while x is at least -900, then snaps back to exactly -900 for the next
            // OnEnable and deactivates the window.
            if (center.localPosition.x >= -900)
            {
                center.transform.localPosition -= new Vector3(Speed * Time.deltaTime, 0, 0);
            }
            else
            {
                turn = false;
                center.transform.localPosition = new Vector3(-900, 0, 0);
                gameObject.SetActive(false);
            }
        }
    }

    public void Turn()
    {
        // Clearing go stops a slide-in still running, so the slide-out starts from wherever the
        // panel currently is.
        turn = true;
        go = false;
    }

    #endregion
}

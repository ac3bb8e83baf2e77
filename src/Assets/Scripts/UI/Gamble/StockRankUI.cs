/*
 * Drives a paged leaderboard window that slides in from the left. Show resets paging and, after
 * one fixed update, sends a rank request carrying the current offset (nowCount) and period
 * (limit). ResRankGoldInfo handles the reply by appending rows, cloning the row template as needed
 * and refreshing the player's own row. The period toggles call SetLimit, which clears the list and
 * requests again from offset zero. Update animates the center panel using the go and turn flags.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using MY;
using System;

public class StockRankUI : WindowBase
{
    public Transform center;
    public Transform  grid;
    public ScrollDragEvent sc;
    public StockRankItem item;
    public StockRankItem self;
    public GameObject rule;
    public MyToggle today;
    public MyToggle yesterday;
    public MyToggle week;
    public MyToggle lastweek;

    public Button ruleButton;
    public Button hideButton;
    public Button backButton;
    public List<RankInfo> infos = new List<RankInfo>();
    List<RankInfo.RankInfoItem> items = new List<RankInfo.RankInfoItem>();

    private int nowCount = 0; // 当前有几个
    private int limit = 0;//0今天 -1昨天 7本周 -7上周
    int TreasureType = 3;

    /// <summary>
    /// Slide speed in local units per second, so the 900-unit slide takes about 0.45 s.
    /// </summary>
    float speed = 2000;
    bool go = false;
    bool turn = false;
    bool isreqxxx = false;
    
    // Update is called once per frame
    public  void Update()
    {
        if (go == true)
        {
            if (center.localPosition.x < 0)
            {
                center.transform.localPosition += new Vector3(speed * Time.deltaTime,0,0);
            }
            else {
                go = false;
                center.transform.localPosition = Vector3.zero;
            }
        }
        // Sliding out moves left until the panel is past -900, then snaps it there and deactivates
        // the whole window.
        if (turn == true)
        {
            if (center.localPosition.x >= -900)
            {
                center.transform.localPosition -= new Vector3(speed * Time.deltaTime, 0, 0);
            }
            else
            {
                turn = false;
                center.transform.localPosition = new Vector3(-900, 0, 0); 
                gameObject.SetActive(false);
            }
        }
    }
    #region private method
    public void Show() {
        // Child lookup and listener registration run only on the first Show, so the listeners are
        // not added twice.
        if (center == null)
        {
            FindGetChild();
        }
        nowCount = 0;
        center.transform.localPosition = new Vector3(-900, 0, 0);
        go = true;
        turn = false;
      
            items.Clear();
            StartCoroutine(WaitReq());
    
      
    }
    void FindGetChild() {
        center = transform.Find("center").GetComponent<Transform>();
        sc = center.transform.Find("Image").Find("scroll").GetComponent<ScrollDragEvent>();
        grid = sc.transform.Find("grid").GetComponent<Transform>();
        item = grid.Find("item").GetComponent<StockRankItem>();
        self = center.transform.Find("Image").Find("selfitem").GetComponent<StockRankItem>();
        rule = center.transform.Find("method").gameObject;
        // Each toggle passes its period code to SetLimit when chosen.
        today = center.transform.Find("grid").Find("toggle").GetComponent<MyToggle>();
        today.AddOnChooseListener(SetLimit,0);
        yesterday = center.transform.Find("grid").Find("toggle1").GetComponent<MyToggle>();
        yesterday.AddOnChooseListener(SetLimit, -1);
         week = center.transform.Find("grid").Find("toggle2").GetComponent<MyToggle>();
        week.AddOnChooseListener(SetLimit, 7);
         lastweek = center.transform.Find("grid").Find("toggle3").GetComponent<MyToggle>();
        lastweek.AddOnChooseListener(SetLimit, -7);
        ruleButton = center.transform.Find("Image").Find("Image").Find("Image").GetComponent<Button>();
        ruleButton.onClick.AddListener(OnClickRule);
        hideButton = center.transform.Find("bg").Find("back").GetComponent<Button>();
        hideButton.onClick.AddListener(HideWindow);
        backButton = rule.transform.Find("back").GetComponent<Button>();
        backButton.onClick.AddListener(OnClickBack);
    }

    IEnumerator WaitReq()
    {
        yield return new WaitForFixedUpdate();
        ReqDuizhanRankInfo();
    }
    #endregion
    #region public method
    public void SetLimit(int limit) {
        this.limit = limit;
        items.Clear();
        nowCount = 0;
        ReqDuizhanRankInfo();
    }
    /// <summary>
    /// nowCount acts as the paging offset; the loading indicator turned on here is turned off when
    /// the reply arrives.
    /// </summary>
    public void ReqDuizhanRankInfo() {
        JSONObject joBet = new JSONObject();
        joBet.AddField("nowCount", nowCount);
        joBet.AddField("limit", limit);
        MyClient.ins.Send(MsgEnum.StockGetRankInfo, joBet);

        CommonController.ShowLog(true, false);
    }
    public void ResRankGoldInfo(JSONObject data)
    {
            CommonController.ShowLog(false, false);
        RankInfo info =data.DeserializeObject<RankInfo>();


        // An empty page only shows the all-loaded message and processing continues; a null list or
        // null self entry stops here and leaves the view untouched.
        if (info.items != null && info.items.Count == 0) {
             CommonController.ShowMessage("已全部加载",2);
        }
        if (info.items == null || info.selfInfo == null)
        {
            return;
        }

        items.AddRange(info.items);

        // The template row is itself a grid child, so with 1 child and 20 items, 19 clones are
        // made; a negative count creates none.
        int count = items.Count - grid.childCount;
        for (int i = 0; i < count; i++)
        {
            StockRankItem o = Instantiate<StockRankItem>(item);
            o.transform.SetParent(grid);
            o.transform.localScale = Vector3.one;

        }

        // Only rows from the previous offset onward are rewritten, and rows beyond the item list
        // are hidden; e.g. after switching period the grid keeps 20 rows, but a 5-item reply hides
        // rows 5 to 19.
        for (int i = nowCount; i < grid.childCount; i++)
        {
            if (i < items.Count)
            {
                grid.GetChild(i).GetComponent<StockRankItem>().UpdateUI(items[i]);
            }
            else {
                grid.GetChild(i).gameObject.SetActive(false);
            
            }
        }

        // Storing the total makes the next request ask for the page after the rows already shown.
        nowCount = items.Count;
        self.UpdateUI(info.selfInfo);
        grid.GetComponent<MyGrideUpdate>().RePostion(true);
    }



   
    public void OnClickRule() {
        rule.SetActive(true);
    }
    public void OnClickBack() {
        rule.SetActive(false);
        
    }
    #endregion


}

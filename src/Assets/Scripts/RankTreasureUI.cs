/*
 * Paged ranking window whose center panel slides in from x = -900 on enable and can slide back
 * out, which deactivates the window. Awake looks up child references by hierarchy path, wires the
 * tab and button handlers, hides the ingot and red tabs, and sets type 0 before clicking the gold
 * tab. A tab choice resets the loaded list and asks the server for rows from the current offset.
 * ResRankGoldInfo appends the returned rows and clones grid rows from the template as needed. It
 * then fills rows from the previous offset on and updates the player's own row.
 */
using MY;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class RankTreasureUI : WindowBase
{
    public Transform center;
    public Transform grid;
    public ScrollDragEvent sc;
    public RankItem item;
    public RankItem self;
    public GameObject rule;

    public MyToggle gold;
    public MyToggle ingot;
    public MyToggle red;
    public Button ruleButton;
    public Button hideButton;
    public Button backButton;
    /// <summary>
    /// Number of rows already loaded. It is sent as the paging offset and is the first grid index
    /// refreshed by the next response.
    /// </summary>
    int nowCount;
    public List<RankInfo> infos = new List<RankInfo>();
    List<RankInfo.RankInfoItem> items = new List<RankInfo.RankInfoItem>();
    /// <summary>
    /// Type sent to the server; the toggles register 0 for gold, 2 for ingot and 3 for red.
    /// </summary>
    int TreasureType = 3;
    /// <summary>
    /// Local units per second, so the 900-unit slide takes about 0.45 s.
    /// </summary>
    float speed = 2000;
    bool go;
    private bool turn;

    public void Awake()
    {
        FindGetChild();
        TreasureType = 0;
        ingot.gameObject.SetActive(false);
        red.gameObject.SetActive(false);
        gold.transform.parent.GetComponent<MyGrideUpdate>().RePostion(true);
        gold.OnClick();
    }
    public void OnEnable()
    {
        nowCount = 0;
        center.transform.localPosition = new Vector3(-900, 0, 0);
        go = true;
        turn = false;
        items.Clear();
    }

    public void Update()
    {
        if (go)
        {
            // Moves right each frame and snaps to exactly 0 once x is no longer negative, since
            // the last frame's step can overshoot.
            if (center.localPosition.x < 0)
            {
                center.transform.localPosition += new Vector3(speed * Time.deltaTime, 0, 0);
            }
            else
            {
                go = false;
                center.transform.localPosition = Vector3.zero;
            }
        }
        if (turn)
        {
            // The slide ends only once x drops below -900. It snaps back to -900 so the next
            // OnEnable starts from the same spot, then deactivates the window.
            if (center.localPosition.x < -900)
            {
                turn = false;
                center.transform.localPosition = new Vector3(-900, 0, 0);
                gameObject.SetActive(false);

            }
            else
            {
                center.transform.localPosition -= new Vector3(speed * Time.deltaTime, 0, 0);
            }
        }
    }
    void FindGetChild()
    {
        // Paths must match the prefab hierarchy: Transform.Find returns null for a missing child,
        // and the chained call on it then throws.
        center = transform.Find("center").GetComponent<Transform>();
        sc = center.transform.Find("Image").Find("scroll").GetComponent<ScrollDragEvent>();
        grid = sc.transform.Find("grid").GetComponent<Transform>();
        item = grid.Find("item").GetComponent<RankItem>();
        self = center.transform.Find("Image").Find("selfitem").GetComponent<RankItem>();
        rule = center.transform.Find("method").gameObject;
        gold = center.transform.Find("grid").Find("gold").GetComponent<MyToggle>();
        gold.AddOnChooseListener(SetGoldOrIngot, 0);
        ingot = center.transform.Find("grid").Find("ingot").GetComponent<MyToggle>();
        ingot.AddOnChooseListener(SetGoldOrIngot, 2);
        red = center.transform.Find("grid").Find("red").GetComponent<MyToggle>();
        red.AddOnChooseListener(SetGoldOrIngot, 3);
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
        ReqRankInfo();
    }
    //金豆，元宝，赠送
    public void SetGoldOrIngot(int type)
    {
        // Switching type discards loaded rows and restarts paging at 0. Grid children beyond the
        // new row count are hidden when the response arrives.
        TreasureType = type;
        items.Clear();
        nowCount = 0;
        ReqRankInfo();
    }
    #region 请求
    public void ReqRankInfo()
    {
        var jd = new JSONObject();
        jd.AddField("nowCount", nowCount);
        jd.AddField("type", TreasureType);
        MyClient.ins.Send(MsgEnum.GetGoldRankInfo, jd);
        // Paired with ShowLog(false) at the start of ResRankGoldInfo.
        CommonController.ShowLog(true);
    }
    #endregion

    #region 响应
    public void ResRankGoldInfo(JSONObject data)
    {
        CommonController.ShowLog(false);
        RankInfo info = data.DeserializeObject<RankInfo>();
        // An empty page still shows the message and goes on to refresh the grid. A null item list
        // or a missing selfInfo returns before anything changes.
        if (info.items != null && info.items.Count == 0)
        {
            CommonController.ShowMessage("已全部加载", 2f);
        }
        if (info.items == null || info.selfInfo == null)
        {
            return;
        }
        items.AddRange(info.items);

        // Only the shortfall is cloned: e.g. 25 rows against 20 children adds 5, and a negative
        // count adds none.
        int count = items.Count - grid.childCount;
        for (int i = 0; i < count; i++)
        {
            var tf = (Instantiate<RankItem>(item).transform);
            tf.SetParent(grid);
            tf.localScale = Vector3.one;
        }
        // Rows before nowCount were filled by earlier pages and are skipped. Children past the end
        // of items, left over from a longer earlier list, are deactivated.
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
    public void OnClickRule()
    {
        rule.SetActive(true);
    }
    public void OnClickBack()
    {
        rule.SetActive(false);      
    }
    #endregion
}

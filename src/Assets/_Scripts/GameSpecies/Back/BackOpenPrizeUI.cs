/*
 * Lists prize-draw records page by page, with an optional ID search, a day filter and a game
 * choice. Every filter change goes through the same reset (rows hidden, recordDatas cleared,
 * nowCount 0) before ReqOpenPrize sends a request. The reply comes back through ResParticulars,
 * which appends the page and redraws the grid. The scroll component is given ReqOpenPrize so it
 * can fetch further pages at the current offset.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using MY;

public class BackOpenPrizeUI : MonoBehaviour {
    public ScrollDragEvent scroll;
    private Transform close_t;
    private InputField findInputField_t;
    private int daySql;
    /// <summary>
    /// 大表格
    /// </summary>
    public Transform grid;
    /// <summary>
    /// Records received so far, sent as the paging offset and reset by Clear.
    /// </summary>
    private int nowCount;
    private int allCount;
    /// <summary>
    /// 要复制玩家条
    /// </summary>
    public BackOpenPrizeItem item;
    private List<JSONObject> recordDatas = new List<JSONObject>();
    private MyToggle ch_t;
    private MyToggle sh_t;
    /// <summary>
    /// Game filter sent with each request; OnClickGame only ever sets it to 1.
    /// </summary>
    int gameType = 1;

    private void Awake()
    {
        
        scroll.Init(ReqOpenPrize);
        //就是为了跟其他搜索框一样的，所以就没有提前写入公共代码
        findInputField_t = Tool.FindFormatLocal(transform, "findInputField").GetComponent<InputField>();
        findInputField_t.onEndEdit.AddListener(OnEndEditor);
        close_t = Tool.FindFormatLocal(transform, "findInputField/close");
        close_t.gameObject.SetActive(false);
        Tool.AddOnClick(close_t, OnClickClose);
        Tool.AddOnClick(Tool.FindFormatLocal(transform, "findInputField/findButton"), OnClickFind);

        ch_t = Tool.FindFormatLocal(transform, "gamesepcies/ch").GetComponent<MyToggle>();
        sh_t = Tool.FindFormatLocal(transform, "gamesepcies/sh").GetComponent<MyToggle>();
        // Both toggles route to OnClickGame with their game number, and 3 is rejected there.
        Tool.AddOnChoose(sh_t, OnClickGame,3,true);
        Tool.AddOnChoose(ch_t, OnClickGame,1,true);
    }
    public void OnClickGame(int gameType)
    {
        // Any game other than 1 shows a notice and leaves the current list and filter unchanged.
        if (gameType != 1)
        {
            CommonController.ShowMessage("待开放");
            return;
        }
        this.gameType = gameType;
        HideChild();
        recordDatas.Clear();
        nowCount = 0;
        ReqOpenPrize();
    }
    //输入者结束cc
    private void OnEndEditor(string str)
    {
        close_t.gameObject.SetActive(!string.IsNullOrEmpty(str));
    }
    /// <summary>
    /// 模拟搜索按钮
    /// </summary>
    public void OnClickFind()
    {
        if (string.IsNullOrEmpty(findInputField_t.text))
        {
            CommonController.ShowMessage("请输入要查询的ID");
            return;
        }
        HideChild();
        recordDatas.Clear();
        nowCount = 0;
        ReqOpenPrize();
    }
    /// <summary>
    /// 清空输入框
    /// </summary>
    public void OnClickClose()
    {
        findInputField_t.text = "";
        close_t.gameObject.SetActive(false);
        OnEnable();
    }
    private void OnEnable()
    {
        // Runs on every show after Awake has bound the search box, so the list always restarts
        // from page one. The search text is kept here, unlike OnClickClose, which clears it first.
        Clear();
        ReqOpenPrize();
    }
    public void Clear()
    {
        HideChild();
        recordDatas.Clear();
        nowCount = 0;
    }
    private void Start()
    {
    }
    public void OnChooseDay(int day)
    {
        print("choose   " + day);
        Clear();
        // Clear runs first so the chosen day's results replace the current list.
        daySql = day;
        ReqOpenPrize();
    }
    public void ReqOpenPrize()
    {
        print("sendReq");
        //是否还可增加 大于0 而且  已有数量等于增加数量
        if(nowCount!=0 && allCount==nowCount)
        {
            CommonController.ShowMessage("已加载全部信息");
            return;
        }
        long targetId = 0;
        // An empty box means no ID filter; otherwise the text must parse as a number, or the
        // request is dropped before the loading indicator appears.
        if (!string.IsNullOrEmpty(findInputField_t.text) && !long.TryParse(findInputField_t.text, out targetId))
        {
            CommonController.ShowMessage("请输入要查询的ID");
            return;
        }
        CommonController.ShowLog();
        JSONObject json = new JSONObject();
        // targetid is only added when the box has text, so an empty search asks for unfiltered
        // records.
        if (!string.IsNullOrEmpty(findInputField_t.text))//如果是总代而且有传入
        {
            json.AddField("targetid", targetId);
        }
        json.AddField("nowCount", nowCount);
        json.AddField("day", daySql);
        json.AddField("gameType", gameType);
        MyClient.ins.Send(MsgEnum.GetOpenPrize, json);
    }
    public void ResParticulars(JSONObject data2)
    {
        CommonController.ShowLog(false);
        
        // An empty reply leaves the existing rows in place and only shows a notice.
        if (data2.Count==0)
        {
            CommonController.ShowMessage("暂时没有更多记录");
            return;
        }
        //更新当前条目数        
        //开奖记录列表数据与物品之前不对等
        JSONObject d = data2;
        //第几次点击刷新增加数量
        nowCount += d.Count;
        //添加数据
        for (int i = 0; i < d.Count; i++)
        {
            // Each element of the reply array is copied into the cache in order.
            recordDatas.Add(d[i]);
        }
        print("count    " + recordDatas.Count+"  data    "+data2.Count);
        //更新表格
        //补充个数
        int count = recordDatas.Count - grid.childCount;
        // Creates only the rows missing for the total cache; the loop below fills each row from
        // its record and hides the surplus.
        for (int i = 0; i < count; i++)
        {
            Component obj = GameObject.Instantiate(item);
            obj.transform.SetParent(grid);
            obj.transform.localScale = Vector3.one;
        }
        //更新数据
        for (int i = 0; i < grid.childCount; i++)
        {
            if (i < recordDatas.Count)
            {
                JSONObject js = recordDatas[i];
                grid.GetChild(i).GetComponent<BackOpenPrizeItem>().UpdateUI(js);
            }
            else
            {
                grid.GetChild(i).gameObject.SetActive(false);
            }
        }
        //重置位置
        grid.GetComponent<MY.MyGrideUpdate>().RePostion(true);
    }
    /// <summary>
    /// Rows are hidden, not destroyed, so later pages reuse them.
    /// </summary>
    private void HideChild()
    {
        for (int i = 0; i < grid.childCount; i++)
        {
            grid.GetChild(i).gameObject.SetActive(false);
        }
    }

}

/*
 * Pages through prize-claim records, optionally filtered by player id and by a day value.
 * ReqOpenPrize sends the uid filter, the nowCount offset and daySql. ResParticulars appends each
 * returned page to recordDatas, clones item for missing rows and fills the rows in order.
 * OnEnable, OnClickFind and OnChooseDay clear the rows and offset before requesting, so each
 * starts from the first page, and scroll drags call ReqOpenPrize for the next page.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class GetRankPrizeUI : MonoBehaviour {

    private int gameType = 1;
    public ScrollDragEvent scroll;
    private Transform close_t;
    private InputField findInputField_t;
    /// <summary>
    /// Day filter. Clear leaves it as it is, so it persists across reloads until OnChooseDay
    /// changes it.
    /// </summary>
    private int daySql = 0;
    public Transform grid;
    private List<JSONObject> recordDatas = new List<JSONObject>();
    /// <summary>
    /// Number of records loaded so far, sent as the paging offset.
    /// </summary>
    private int nowCount;
    private int allCount;
    public GetRankPrizeItem item;

    private void Awake()
    {
        // ReqOpenPrize is given to the scroll area as its callback for loading the next page.
        scroll.Init(ReqOpenPrize);
        findInputField_t = Tool.FindFormatLocal(transform, "findInputField").GetComponent<InputField>();
        findInputField_t.onEndEdit.AddListener(OnEndEditor);
        close_t = Tool.FindFormatLocal(transform, "findInputField/close");
        close_t.gameObject.SetActive(false);
        Tool.AddOnClick(close_t, OnClickClose, true);
        Tool.AddOnClick(Tool.FindFormatLocal(transform, "findInputField/findButton"), OnClickFind, true);
    }
    private void OnEndEditor(string str)
    {
        close_t.gameObject.SetActive(!string.IsNullOrEmpty(str));
    }
    /// <summary>
    /// 查找某个玩家的领奖记录
    /// </summary>
    public void OnClickFind()
    {
        // A search needs a non-empty id; an empty field only shows a prompt.
        if (string.IsNullOrEmpty(findInputField_t.text))
        {
            CommonController.ShowMessage("请输入要查询的ID", 2);
            return;
        }
        HideChild();
        recordDatas.Clear();
        nowCount = 0;
        ReqOpenPrize();
    }
    /// <summary>
    /// 取消查询
    /// </summary>
    public void OnClickClose()
    {
        findInputField_t.text = "";
        close_t.gameObject.SetActive(false);
        // Reloads from the first page without a player filter; the day filter stays.
        OnEnable();
    }
    private void OnEnable()
    {
        Clear();
        ReqOpenPrize();
    }
    /// <summary>
    /// 清楚数据
    /// </summary>
    public void Clear()
    {
        HideChild();
        recordDatas.Clear();
        nowCount = 0;
    }
    public void OnChooseDay(int day)
    {
        print("choose   " + day);
        Clear();
        daySql = day;
        ReqOpenPrize();
    }
    public void ReqOpenPrize()
    {
        print("sendReq");
        // Stops once nowCount equals allCount; the nowCount != 0 test lets the first request
        // through when both are zero.
        if (nowCount != 0 && allCount == nowCount)
        {
            CommonController.ShowMessage("已加载全部信息", 2);
            return;
        }
        CommonController.ShowLog(true);
        JSONObject data = new JSONObject();
        // An empty search sends "-1" as the uid, so the request always carries a uid field.
        data.AddField("uid", string.IsNullOrEmpty(findInputField_t.text) ? "-1" : findInputField_t.text);
        data.AddField("nowCount", nowCount);
        data.AddField("day", daySql);
        MyClient.ins.Send(MsgEnum.GetRankPrizeRecord, data);
    }
    public void ResParticulars(JSONObject data2)
    {
        CommonController.ShowLog(false);
        // An empty page shows the no-more-records message and leaves nowCount and the rows as they
        // were.
        if (data2.Count == 0)
        {
            CommonController.ShowMessage("暂时没有更多记录",2);
            return;
        }
        JSONObject data = data2;
        nowCount+=data.Count;
        for (int i = 0; i < data.Count; i++)
        {
            recordDatas.Add(data[i]);
        }
        print("count    "+recordDatas.Count+"  data    "+data2.Count);
        // Only missing rows are cloned; for example, 30 records and 20 rows give 10 clones.
        int count = recordDatas.Count - grid.childCount;
        for (int i = 0; i < count; i++)
        {
            var child = Instantiate(item);
            child.transform.SetParent(grid);
            child.transform.localScale = Vector3.one;

        }
        // Extra rows from an earlier, longer list are hidden.
        for (int i = 0; i < grid.childCount; i++)
        {
            if (i < recordDatas.Count)
            {
                JSONObject info = recordDatas[i];
                grid.GetChild(i).GetComponent<GetRankPrizeItem>().UpdateUI(info);
            }
            else
            {
                grid.GetChild(i).gameObject.SetActive(false);
            }

        }
        grid.GetComponent<MY.MyGrideUpdate>().RePostion(true);
    }
    private void HideChild()
    {
        for (int i = 0; i < grid.childCount; i++)
        {
            grid.GetChild(i).gameObject.SetActive(false);
        }
    }
}

/*
 * Shows a paged list of bet records with totals. Each page is requested with nowCount, the number
 * of records already loaded, as its offset. ResParticulars appends the returned items and grows a
 * reused pool of rows. ResSum sets allCount, which ReqBetSum uses to stop once everything is
 * loaded. Changing the game, day or search ID clears the list and resets nowCount before the first
 * new request.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BackBetRecord : MonoBehaviour
{
    public ScrollDragEvent scroll;
    public Text allInfo;
    Transform close_t;
    InputField findInputField_t;
    /// <summary>
    /// Sent as "day" in each request and set by OnChooseDay; it stays 0 until a day is chosen.
    /// </summary>
    int daySql;
    public void OnClickGame(int gameType)
    {
        this.gameType = gameType;
        HideChild();
        recordDatas.Clear();
        nowCount = 0;
        ReqBetSum();
    }
    private void Awake()
    {
        // The scroll event calls ReqBetSum, so scrolling asks for the next page.
        scroll.Init(ReqBetSum);
        findInputField_t = Tool.FindFormatLocal(transform, "findInputField").GetComponent<InputField>();
        findInputField_t.onEndEdit.AddListener(OnEndEditor);
        close_t = Tool.FindFormatLocal(transform, "findInputField/close");
        close_t.gameObject.SetActive(false);
        Tool.AddOnClick(close_t, OnClickClose);
        Tool.AddOnClick(Tool.FindFormatLocal(transform, "findInputField/findButton"), OnClickFind);
        item.gameObject.SetActive(false);
        // Only users with isManager of 6 or more can search by another player's ID.
        findInputField_t.gameObject.SetActive(GameManager.user.isManager >= 6);
    }
    void OnEndEditor(string str)
    {
        close_t.gameObject.SetActive(!string.IsNullOrEmpty(str));
    }
    public void OnClickFind()
    {
        if (string.IsNullOrEmpty(findInputField_t.text))
        {
            CommonController.ShowMessage("请输入要查询的ID", 2);
            return;
        }
        HideChild();
        recordDatas.Clear();
        nowCount = 0;
        ReqBetSum();
    }
    public void OnClickClose()
    {
        findInputField_t.text = "";
        close_t.gameObject.SetActive(false);
        // Reusing OnEnable resets the list and requests again with the cleared search box.
        OnEnable();
    }
    /// <summary>
    /// Unity runs Awake before OnEnable, so findInputField_t is already assigned when this first
    /// request reads its text.
    /// </summary>
    void OnEnable()
    {
        HideAll();
        ReqBetSum();
    }
    void Start()
    {
    }
    void HideAll()
    {
        nowCount = 0;
        HideChild();
        recordDatas.Clear();
    }
    public void OnChooseDay(int day)
    {
        print("choose   " + day);
        HideChild();
        recordDatas.Clear();
        daySql = day;
        nowCount = 0;
        ReqBetSum();
    }

    public Transform grid;
    List<JSONObject> recordDatas = new List<JSONObject>();
    int nowCount = 0;
    int allCount = 0;
    public BackBetRecordItem item;

    int gameType = 1;

    public void ReqBetSum()
    {
        print("sendReq");
        // The first request always goes out because nowCount is 0; e.g. with allCount 45 and 45
        // records loaded, the request is skipped.
        if (nowCount != 0 && allCount == nowCount)
        {
            CommonController.ShowMessage("已加载全部信息", 2f);
            return;
        }
        // The loading indicator is closed in ResParticulars, or here again if the ID does not
        // parse.
        CommonController.ShowLog(true);
        JSONObject data = new JSONObject();
        long targetUid;
        if (!string.IsNullOrEmpty(findInputField_t.text))
        {
            if (!long.TryParse(findInputField_t.text, out targetUid))
            {
                CommonController.ShowLog(false);
                CommonController.ShowMessage("请输入要查询的ID", 2);
                return;
            }
            data.AddField("targetuid", targetUid);
        }
        // Users below level 6 always query their own records.
        if (GameManager.user.isManager < 6)
            data.AddField("targetuid", GameManager.user.uid);
        data.AddField("nowCount", nowCount);
        data.AddField("day", daySql);
        data.AddField("gameType", gameType);
        data.AddField("uid", GameManager.user.uid);
        MyClient.ins.Send(MsgEnum.GetBetSum, data);
    }
    public void ResParticulars(JSONObject data)
    {
        CommonController.ShowLog(false);
        JSONObject items = data.GetField("items");
        if (items.Count == 0)
        {
            CommonController.ShowMessage("暂时没有更多记录", 2f);
            return;
        }
        JSONObject j = items;
        // The offset moves by the page size, e.g. from 0 to 20 after a 20-item response.
        nowCount += j.Count;
        for (int i = 0; i < j.Count; i++)
        {
            recordDatas.Add(j[i]);
        }
        // Rows are reused across pages; only the shortfall between stored records and existing
        // children is instantiated.
        int length = recordDatas.Count - grid.childCount;
        for (int i = 0; i < length; i++)
        {
            MonoBehaviour mb = Instantiate<BackBetRecordItem>(item);
            mb.transform.SetParent(grid);
            mb.transform.localScale = Vector3.one;
        }
        for (int i = 0; i < grid.childCount; i++)
        {
            if (i < recordDatas.Count)
            {
                var one = recordDatas[i];
                grid.GetChild(i).GetComponent<BackBetRecordItem>().UpdateUI(one);
            }
            else
                grid.GetChild(i).gameObject.SetActive(false);
        }
        grid.GetComponent<MY.MyGrideUpdate>().RePostion(true);
    }
    void HideChild()
    {
        for (int i = 0; i < grid.childCount; i++)
        {
            grid.GetChild(i).gameObject.SetActive(false);
        }
    }
    public void ResSum(JSONObject data)
    {
        long sumBet = data.GetInt64("sumBet");
        long sumWin = data.GetInt64("sumWin");
        long revenue = data.GetInt64("revenue");
        // allCount is the total on the server, compared with nowCount to decide whether more pages
        // remain.
        allCount = data.GetInt("count");
        allInfo.text = "总下注：" + sumBet + " 总输赢  " + sumWin + "  总扣税 " + revenue + "  总条数 " + allCount;
    }

}

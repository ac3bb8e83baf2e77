/*
 * Shows a paged list of bet records with a bet and win summary, fetched by sending GetBetSum
 * requests through MyClient. ReqParticus builds each request from the current offset (nowCount),
 * the day filter, the game type and an optional target ID. ResParticulars appends the returned
 * items to recordData and reuses or adds row objects under grid, while ResSum stores the total
 * count that later stops paging. Changing the day, game or search resets the offset, clears the
 * cached records and hides the rows before requesting again. The search field is shown only to
 * users whose isManager level is at least 6.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using MY;

public class CHBackGroundRecordParticus : MonoBehaviour
{
    public ScrollDragEvent scroll;
    public Text allInfo;
    Transform close_t;
    InputField findInputField_t;
    private void Awake()
    {
		// The scroll component gets ReqParticus as its callback, so it can trigger further page
		// requests.
		scroll.Init(ReqParticus);
        findInputField_t = Tool.FindFormatLocal(transform, "findInputField").GetComponent<InputField>();
        findInputField_t.onEndEdit.AddListener(OnEndEditor);
        close_t = Tool.FindFormatLocal(transform, "findInputField/close");
        close_t.gameObject.SetActive(false);
        Tool.AddOnClick(close_t, OnClickClose);
        Tool.AddOnClick(Tool.FindFormatLocal(transform, "findInputField/findButton"), OnClickFind);
        findInputField_t.gameObject.SetActive(GameManager.user.isManager >= 6);
    }

    private void OnEndEditor(string str)
    {
        close_t.gameObject.SetActive(!string.IsNullOrEmpty(str));
    }

    private void HideAll()
    {
        nowCount = 0;
        HideChild();
        recordData.Clear();
    }

    public void OnClickFind()
    {
		if(string.IsNullOrEmpty(findInputField_t.text))
		{
			CommonController.ShowMessage("请输入要查询的ID",2);
			return;
		}
		HideChild();
        recordData.Clear();
        nowCount = 0;
        ReqParticus();
    }

    public void OnClickClose()
    {
        findInputField_t.text = "";
        close_t.gameObject.SetActive(false);
        // Reuses OnEnable to reset paging and reload the unfiltered list.
        OnEnable();
    }
    private void OnEnable()
    {
        HideAll();
        findInputField_t.text = "";
        ReqParticus();
    }

    private void Start()
    {
        
    }

    public void SetNowGame(int i)
    {
        nowGame = i;
        OnEnable();
    }

    public void OnChooseDay(int day)
    {
		print("choose   "+day);
        HideChild();
        recordData.Clear();
        daySql = day;
        nowCount = 0;
        ReqParticus();
    }
    public void ReqParticus()
    {
		print("sendReq");
        // Paging stops once the loaded item count equals the total from ResSum; with nowCount at
        // zero a request is always sent, so a freshly reset list always reloads.
        if (nowCount != 0 && allCount == nowCount)
        {
            CommonController.ShowMessage("已加载全部信息", 2);
            return;
        }
        CommonController.ShowLog(true);
        JSONObject data = new JSONObject();
        if (!string.IsNullOrEmpty(findInputField_t.text))
        {
            long targetUid;
            // Non-numeric search text aborts the request and hides the loading indicator shown
            // just above.
            if (!long.TryParse(findInputField_t.text, out targetUid))
            {
                CommonController.ShowLog(false);
                CommonController.ShowMessage("请输入要查询的ID", 2);
                return;
            }
            data.AddField("targetuid", targetUid);
        }
        // Users below manager level 6 can only see their own records, so their own uid is sent as
        // the target.
        if (GameManager.user.isManager < 6)
			data.AddField("targetuid", GameManager.user.uid);
		
        // nowCount acts as the offset of the next page the server should return.
        data.AddField("nowCount", nowCount);
        data.AddField("day", daySql);
        data.AddField("uid", GameManager.user.uid);
        data.AddField("gameType", nowGame);

        MyClient.ins.Send(MsgEnum.GetBetSum, data);
    }

    public void ResParticulars(JSONObject data)
    {
		GameRecordParticulars tdata = data.DeserializeObject<GameRecordParticulars>();
        CommonController.ShowLog(false);
        if ("null" == data.ToString())
        {
            CommonController.ShowMessage("暂时没有更多记录", 2);
            return;
        }
        nowCount += tdata.items.Count;
        recordData.AddRange(tdata.items);
        // Only the shortfall of rows is created; for example, 20 records and 15 existing children
        // gives 5 new instances, and existing rows are reused.
        int delt = recordData.Count - grid.childCount;
        for (int i = 0; i < delt; i++)
        {
            CHBackGroundRecordParticusItem temp_t = Instantiate(item);
            temp_t.transform.SetParent(grid);
            temp_t.transform.localScale = Vector3.one;
        }
        // Rows beyond the record count, left over from a longer earlier list, are hidden rather
        // than destroyed.
        for (int i = 0; i < grid.childCount; i++)
        {
            if (i < recordData.Count)
            {
				grid.GetChild(i).GetComponent<CHBackGroundRecordParticusItem>().UpdateUI( recordData[i]);
            }
            else
            {
                grid.GetChild(i).gameObject.SetActive(false);
            }
        }
        grid.GetComponent<MyGrideUpdate>().RePostion();
    }

    public Transform grid;
    private int nowCount = 0;
    private int allCount = 0;
    private int nowGame = 1;
    public CHBackGroundRecordParticusItem item;
	
	List<GameRecordParticulars.GameRecordParticularsItem> recordData = new List<GameRecordParticulars.GameRecordParticularsItem>();
    int daySql = 0;

    private void HideChild()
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
        // ReqParticus compares nowCount against this total to detect the end of the list.
        allCount = data.GetInt("count");
        allInfo.text = "总下注：" + sumBet + " 总中奖  " + sumWin+"  总条数 "+allCount;
    }
}

/*
 * Shows a paged, filterable list of subordinate players and lets a high-rank manager change a
 * player's rank or delete the account. ReqChild sends the number of rows already loaded plus the
 * uid, ip and qy filters; ResChild shows the totals and passes the users array to ShowPlayers.
 * ShowPlayers appends them to recordData, grows the grid by cloning the hidden item template, and
 * fills only rows from the old nowCount on. nowCount, allCount and recordData are shared paging
 * state: HideAll resets the first two before a fresh search. ShowSet picks the row (nowItem) that
 * Set, SurePos, OnClickDelete and ResPos later act on.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using MY;

public class CHBackGroundPlayerList : MonoBehaviour
{
    public ScrollDragEvent scroll;
	public Text allInfo;
    public MyGrideUpdate set;
    InputField qyfindInputField_t;
    InputField ipfindInputField_t;
    InputField idfindInputField_t;
    private void Awake()
    {
        // Dragging the scroll view calls ReqChild, which loads the next page.
        scroll.Init(ReqChild);
        Tool.AddOnClick(Tool.FindFormatLocal(transform, "findButton"), OnClickFind);
        // The template stays inactive; its clones are switched on by their own UpdateUI.
        item.gameObject.SetActive(false);
        idfindInputField_t = Tool.FindFormatLocal(transform, "idfindInputField").GetComponent<InputField>();
        qyfindInputField_t = Tool.FindFormatLocal(transform, "qyfindInputField").GetComponent<InputField>();
        ipfindInputField_t = Tool.FindFormatLocal(transform, "ipfindInputField").GetComponent<InputField>();
    }

    private void OnEnable()
    {
        // Clearing the filters before HideAll and ReqChild makes every reopening start from an
        // unfiltered first page.
        idfindInputField_t.text = "";
        qyfindInputField_t.text = "";
        ipfindInputField_t.text = "";
        set.gameObject.SetActive(false);
        HideAll();
        ReqChild();
    }
    public void ReqChild()
    {
        // Stops once all rows are loaded. Because HideAll sets nowCount to 0 but leaves allCount,
        // the nowCount != 0 test lets the first request after a reset go through.
        if (nowCount != 0 && allCount == nowCount)
        {
            CommonController.ShowMessage("已加载全部信息", 2);
            return;
        }

        CommonController.ShowLog(true);
        JSONObject data = new JSONObject();
        // nowCount acts as the offset: after 20 rows are loaded the server is asked for the rows
        // after those 20.
        data.AddField("nowCount", nowCount);

        if (!string.IsNullOrEmpty(idfindInputField_t.text))
        {
            data.AddField("uid", idfindInputField_t.text);
        }
        else
        {
            // Empty filters are still sent, as uid -1 and empty ip and qy strings.
            data.AddField("uid", -1);
        }

        if (!string.IsNullOrEmpty(ipfindInputField_t.text))
        {
            data.AddField("ip", ipfindInputField_t.text);
        }
        else
        {
            data.AddField("ip", "");
        }

        if (!string.IsNullOrEmpty(qyfindInputField_t.text))
        {
            data.AddField("qy", qyfindInputField_t.text);
        }
        else
        {
            data.AddField("qy", "");
        }

        MyClient.ins.Send(MsgEnum.getChild, data);
    }

    public void ResChild(JSONObject data)
    {
        CommonController.ShowLog(false);
        allCount = data.GetInt("allCount");
        allInfo.text = "您一共拥有下级：" + allCount + " 人";
		// The online count is appended only for isManager 6 and above.
		if(GameManager.user.isManager >= 6)
			allInfo.text += "，当前在线人数："+data.GetInt("allOnLine");
		JSONObject users = data.GetField("users");
        ShowPlayers(users);
    }
    private JSONObject recordData = new JSONObject();
    private void ShowPlayers(JSONObject users)
    {
        if (users.Count == 0)
        {
            CommonController.ShowMessage("已全部加载", 2);
        }
        for (int i = 0; i < users.Count; i++)
        {
            recordData.Add(users[i]);
        }
        // Example: 20 grid children and 30 records gives 10 new clones. If there are fewer records
        // than children, delt is negative and no clones are made; the loop below hides the extra
        // rows.
        int delt = recordData.Count - grid.childCount;
        for (int i = 0; i < delt; i++)
        {
            CHBackGroundPlayerListItem temp_t = Instantiate(item);
            temp_t.transform.SetParent(grid);
            temp_t.transform.localScale = Vector3.one;
        }
        // Starting at nowCount leaves rows filled by earlier pages untouched; rows beyond
        // recordData are hidden.
        for (int i = nowCount; i < grid.childCount; i++)
        {
            if (recordData.ToString() == "null")
            {
                grid.GetChild(0).gameObject.SetActive(false);
                break;
            }
            if (i < recordData.list.Count)
            {
                JSONObject uitem = recordData.list[i];
                grid.GetChild(i).GetComponent<CHBackGroundPlayerListItem>().UpdateUI(uitem);
            }
            else
            {
                grid.GetChild(i).gameObject.SetActive(false);
            }
        }
        // nowCount becomes the total rows held, which the next ReqChild sends as the offset and
        // compares with allCount.
        nowCount = recordData.Count;
        grid.GetComponent<MyGrideUpdate>().RePostion();
    }

    CHBackGroundPlayerListItem nowItem = null;
    public void ShowSet(CHBackGroundPlayerListItem nowItem)
    {
        // Only isManager 6 and above can open the rank panel, and clicking one's own row only
        // shows a message.
        if (GameManager.user.isManager < 6)
            return;
        if (nowItem.user.uid == GameManager.user.uid)
        {
            CommonController.ShowMessage("自己的账号信息",2);
            return; 
        }
        // Clicking the same row while the panel is open closes it; clicking another row moves it
        // there.
        if (set.gameObject.activeSelf)
        {
            if (this.nowItem == nowItem)
            {
                set.gameObject.SetActive(false);
                return;
            }
        }
        this.nowItem = nowItem;
        Transform newParent = nowItem.transform;
        set.RePostion();
        set.gameObject.SetActive(true);
        // Parenting to the row and setting local offset (150,0,0) places the panel 150 units right
        // of the row. SetParent back to this transform keeps that world position because
        // worldPositionStays defaults to true, so the panel no longer belongs to the row.
        set.transform.SetParent(newParent);
        set.transform.localPosition = Vector3.zero + new Vector3(150, 0, 0);
        set.transform.SetParent(this.transform);
    }

    int recordPos = 0;
    public void Set(int pos)
    {
        // The chosen pos is stored so that SurePos, the confirm callback, sends the same value.
        recordPos = pos;
        string str = "";
        // Label by range: 0 gives "玩家", 1 to 5 "代理", 6 to 8 "站务", 9 and above "站长"; for example
        // pos 7 shows "站务".
        if (pos == 0)
        {
            str = "玩家";
        }
        else if (pos < 6)
        {
            str = "代理";
        }
        else if (pos < 9)
        {
            str = "站务";
        }
        else
        {
            str = "站长"; 
        }
        CommonController.ShowPopUp("是否将玩家：" + nowItem.user.uid + " 设置为："+ str, SurePos);
    }
    void SurePos()
    {
        JSONObject data = new JSONObject();
        data.AddField("pos", recordPos);
        data.AddField("targetUID", nowItem.user.uid);
        MyClient.ins.Send(MsgEnum.SetPos, data);
        // The panel is hidden as soon as the request is sent; ResPos later updates the row.
        set.gameObject.SetActive(false);
    }

    public void OnClickDelete()
    {
        CommonController.ShowPopUp("是否确定将账号：" + nowItem.user.uid + " 删除", SureDelete);
    }
    void SureDelete()
    {
        JSONObject data = new JSONObject();
        data.AddField("uid", nowItem.user.uid);
        MyClient.ins.Send(MsgEnum.DeleteUser, data);
        set.gameObject.SetActive(false);
    }
    public void ResDelete()
    {
        CommonController.ShowMessage("删除成功", 2);
        // Calling OnEnable clears the filters and reloads from the first page, so the deleted
        // account drops out of the list.
        OnEnable();
    }

    public void ResPos(JSONObject data)
    {
        int code = data.GetInt("code");
        if(code == 1)
        {
            CommonController.ShowMessage("修改权限成功", 2);
            // The row's rank is taken from the reply's pos, not from recordPos.
            nowItem.user.isManager = (data.GetInt("pos"));
            nowItem.SetManager();
        }
        else if(code == 0)
        {
            // Codes other than 0 and 1 show no message.
            CommonController.ShowMessage("修改权限失败", 2);
        }
    }

    public Transform grid;
    private int nowCount = 0;
    private int allCount = 0;

    public CHBackGroundPlayerListItem item;

    private void HideAll()
    {
        // recordData is cleared rather than replaced, and grid children are only hidden so later
        // pages can reuse them.
        recordData.Clear();
        nowCount = 0;
        for (int i = 0; i < grid.childCount; i++)
            grid.GetChild(i).gameObject.SetActive(false);
    }

    public void OnClickFind()
    {
        HideAll();
        ReqChild();
    }

    public void ResFind(JSONObject msg)
    {
        JSONObject data = new JSONObject();
        // A single search result replaces recordData and is wrapped in a new array, so ShowPlayers
        // treats it as a one-user page and it fills row 0.
        recordData = new JSONObject();
        nowCount = 0;
        data.Add(msg);
        ShowPlayers(data);
    }
}

/*
 * Paged browser for recharge records. Every filter change (self toggle, player/manager/all choice,
 * day, target ID search, manager ID search, close buttons) clears the rows and stored data and
 * resets nowCount. ReqCZRecordSum then asks for records starting at nowCount, and the scroll drag
 * calls the same method to load the next page. Replies arrive as ResSum for totals and as
 * ResParticulars for a page of rows, which is appended to recordData and redrawn into a grid of
 * cloned items. The user's isManager level decides which filters are shown.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class CHBackGroundCZRecord : MonoBehaviour
{
    public ScrollDragEvent scroll;
    public Text allInfo;
    Transform close;
    Transform closemanager_t;
    InputField findInputField_t;
    InputField findInputFieldManagerID_t;
    MyToggle player_t;
    MyToggle manager_t;
    MyToggle all_t;
    MyToggle self_t;
    private void Awake()
    {
        // Dragging the scroll view requests the next page with the current filters.
        scroll.Init(ReqCZRecordSum);
        player_t = Tool.FindFormatLocal(transform, "player").GetComponent<MyToggle>();
        manager_t = Tool.FindFormatLocal(transform, "manager").GetComponent<MyToggle>();
        all_t = Tool.FindFormatLocal(transform, "all").GetComponent<MyToggle>();
        self_t = Tool.FindFormatLocal(transform, "self").GetComponent<MyToggle>();
        Tool.AddOnClick(self_t, OnClickSelf, self_t.isOn);
        Tool.AddOnChoose(player_t, OnChoose, 0);
        Tool.AddOnChoose(manager_t, OnChoose, 1);
        // The values 0, 1 and -1 match the meanings of the isManager field.
        Tool.AddOnChoose(all_t, OnChoose, -1);

        findInputField_t = Tool.FindFormatLocal(transform, "findInputField").GetComponent<InputField>();
        Tool.AddOnClick(Tool.FindFormatLocal(transform, "findInputField/findButton"), OnClickFindCZRecordByID);
        close = Tool.FindFormatLocal(transform, "findInputField/close");
        close.gameObject.SetActive(false);
        Tool.AddOnClick(close, OnClickClose);

        findInputField_t.onEndEdit.AddListener(OnEndEdit);




        Tool.AddOnClick(Tool.FindFormatLocal(transform, "findInputFieldManagerID/findButtonmanager"), OnClickFindManagerCZRecordByID);
        closemanager_t = Tool.FindFormatLocal(transform, "findInputFieldManagerID/closemanager");
        closemanager_t.gameObject.SetActive(false);
        findInputFieldManagerID_t = Tool.FindFormatLocal(transform, "findInputFieldManagerID").GetComponent<InputField>();
        findInputFieldManagerID_t.onEndEdit.AddListener(OnManagerEndEdit);
        // Both close buttons share OnClickClose, which clears both search fields.
        Tool.AddOnClick(closemanager_t, OnClickClose);


        // The template stays hidden; its clones start hidden too and are shown by UpdateUI.
        item.gameObject.SetActive(false);
        // Level 0 users get no search or type filters and only their own records, through isSelf;
        // users below level 6 keep the target ID search only.
        if (GameManager.user.isManager == 0)
        {
            findInputField_t.gameObject.SetActive(false);
            findInputFieldManagerID_t.gameObject.SetActive(false);
            player_t.gameObject.SetActive(false);
            manager_t.gameObject.SetActive(false);
        }
        else if (GameManager.user.isManager < 6)
        {
            findInputFieldManagerID_t.gameObject.SetActive(false);
            player_t.gameObject.SetActive(false);
            manager_t.gameObject.SetActive(false);
        }

    }
    private void OnEnable()
    {
        // The search fields are cleared so each opening starts without an ID filter.
        findInputField_t.text = "";
        findInputFieldManagerID_t.text = "";
        HideAll();
        ReqCZRecordSum();
    }

    void HideAll()
    {
        // Resetting nowCount makes the next request start from the first record.
        HideChild();
        recordData.Clear();
        nowCount = 0;
    }

    /// <summary>
    /// Restores the toggles to the "all" state and clears the type filter.
    /// </summary>
    void ReType()
    {
        player_t.JustHide(true);
        manager_t.JustHide(true);
        all_t.JustShow(true);
        self_t.JustHide(true);
        isManager = -1;
    }

    public void OnClickClose()
    {
        findInputField_t.text = "";
        findInputFieldManagerID_t.text = "";
        close.gameObject.SetActive(false);
        closemanager_t.gameObject.SetActive(false);
        ReType();
        HideAll();
        ReqCZRecordSum();

    }






    public void OnClickSelf(bool isOn)
    {
        findInputField_t.text = "";
        findInputFieldManagerID_t.text = "";
        close.gameObject.SetActive(false);
        closemanager_t.gameObject.SetActive(false);
        player_t.JustHide(true);
        manager_t.JustHide(true);
        all_t.JustShow(true);
        isManager = -1;
        HideAll();
        ReqCZRecordSum();
    }

    public void OnChoose(int isManager)
    {
        this.isManager = isManager;
        Debug.Log("choose " + isManager);
        HideAll();
        ReqCZRecordSum();
    }

    /// <summary>
    /// Changes the day filter and reloads from the first record.
    /// </summary>
    public void OnChooseDay(int day)
    {
        print("choose   " + day);

        HideChild();
        recordData.Clear();
        daySql = day;
        nowCount = 0;
        ReqCZRecordSum();
    }


    int daySql = 0;
    public Transform grid;

    int nowCount, allCount;
    public CHBackGroundCZRecordItem item;

    public void ReqCZRecordSum()
    {
        print("sendReq");
        // Stops once the loaded count equals the server total, e.g. 45 of 45; nowCount 0 always
        // goes through, so the first page is always requested.
        if (nowCount != 0 && allCount == nowCount)
        {
            CommonController.ShowMessage("已加载全部信息");
            return;
        }
        CommonController.ShowLog(true);
        JSONObject json = new JSONObject();
        long targetUid = 0, managerId = 0;
        // Non-numeric text in either box blocks the request; an empty box is allowed and only
        // leaves its field out.
        if ((!string.IsNullOrEmpty(findInputField_t.text) && !long.TryParse(findInputField_t.text, out targetUid))
            || (!string.IsNullOrEmpty(findInputFieldManagerID_t.text) && !long.TryParse(findInputFieldManagerID_t.text, out managerId)))
        {
            CommonController.ShowLog(false);
            CommonController.ShowMessage("请输入要查询的ID", 2);
            return;
        }
        if (!string.IsNullOrEmpty(findInputField_t.text))
        {
            json.AddField("targetUID", targetUid);
        }

        if (!string.IsNullOrEmpty(findInputFieldManagerID_t.text))
        {
            json.AddField("managerid", managerId);
        }
        // Level 0 users always receive only their own records.
        if (self_t.isOn || GameManager.user.isManager == 0)
        {
            json.AddField("isSelf", 1);
        }
        json.AddField("isManager", isManager);
        // nowCount is the offset of the next page.
        json.AddField("nowCount", nowCount);
        json.AddField("day", daySql);
        json.AddField("uid", GameManager.user.uid);
        MyClient.ins.Send(MsgEnum.GetCZSum, json);
    }


    int isManager = -1;//充值记录类型，0玩家 1代理 -1所有

    public void ResParticulars(JSONObject data)
    {
        CommonController.ShowLog(false);
        // The server sends null when there are no more rows, and nothing changes.
        if ("null" == data.ToString())
        {
            CommonController.ShowMessage("暂时没有更多记录");
            return;
        }
        var arr = data;
        // The offset advances by the size of this page.
        nowCount += arr.Count;
        for (int i = 0; i < arr.Count; i++)
        {
            recordData.Add(arr[i]);
        }
        // The grid only grows, e.g. 30 stored records against 20 children gives 10 clones.
        int difValue = recordData.Count - grid.childCount;
        for (int i = 0; i < difValue; i++)
        {
            var trans = Instantiate(item);
            trans.transform.SetParent(grid);
            trans.transform.localScale = Vector3.one;
        }
        for (int i = 0; i < grid.childCount; i++)
        {
            if (i < recordData.list.Count)
            {
                var info = recordData.list[i];
                grid.GetChild(i).GetComponent<CHBackGroundCZRecordItem>().UpdateUI(info);
            }
            else
            {
                // Children beyond the stored data stay hidden.
                grid.GetChild(i).gameObject.SetActive(false);
            }
        }
        grid.GetComponent<MY.MyGrideUpdate>().RePostion(true);
    }

    /// <summary>
    /// Holds every page loaded since the last reset; each new page redraws the whole grid from it.
    /// </summary>
    private JSONObject recordData = new JSONObject();

    private void HideChild()
    {
        for (int i = 0; i < grid.childCount; i++)
        {
            grid.GetChild(i).gameObject.SetActive(false);
        }

    }

    public void ResSum(JSONObject data)
    {
        allCount = data.GetInt("count");
        // Total recharge is shown in cards using integer division by oneKaGold.
        allInfo.text = "总充值：" + (data.GetInt64("czCount") / BackUI.oneKaGold).ToString() + "卡   总条数 " + allCount;
    }


    public void OnEndEdit(string str)
    {
        // The clear button appears only while the field holds text.
        close.gameObject.SetActive(!string.IsNullOrEmpty(str));
    }

    public void OnManagerEndEdit(string str)
    {
        closemanager_t.gameObject.SetActive(!string.IsNullOrEmpty(str));
    }



    public void OnClickFindCZRecordByID()
    {
        if (string.IsNullOrEmpty(findInputField_t.text))
        {
            CommonController.ShowMessage("请输入要查询的ID");
            return;
        }
        // The two ID searches exclude each other: searching by one clears the other.
        findInputFieldManagerID_t.text = "";
        HideChild();
        recordData.Clear();
        nowCount = 0;
        ReqCZRecordSum();

    }

    public void OnClickFindManagerCZRecordByID()
    {
        if (string.IsNullOrEmpty(findInputFieldManagerID_t.text))
        {
            CommonController.ShowMessage("请输入要查询的ID");
            return;
        }
        // Clears the target ID box for the same reason, so only the manager ID filter is sent.
        findInputField_t.text = "";
        HideChild();
        recordData.Clear();
        nowCount = 0;
        ReqCZRecordSum();

    }

}

/*
 * Manages the bank window, which moves gold between the user's gold and storage and pages through
 * the transaction record list. Requests go out through MyClient with a nowCount offset.
 * ResBankRecord appends each returned page to recordDatas, grows the grid with clones of item, and
 * fills the rows in order. OnEnable, OnClickFind, OnClickCloseFind and ResChange all reset
 * nowCount, hide the rows and clear recordDatas before requesting, so the next load starts again
 * from offset zero. GetCount stores the parsed amount in changeCount, and OnClickInorOut then
 * signs it by the deposit toggle.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class BankUI : WindowBase {
    private Transform close_t;
    private InputField findInputField_t;
    /// <summary>
    /// Rows received so far across all pages, in server order; grid row i shows recordDatas[i].
    /// </summary>
    private List<JSONObject> recordDatas = new List<JSONObject>();
    public Transform grid;
    /// <summary>
    /// Paging offset sent as nowCount. It grows by the size of each non-empty page and is reset to
    /// zero before any fresh load.
    /// </summary>
    private int nowCount;
    private InputField countInputField_t;
    private MyToggle in_t;
    private MyToggle out_t;
    private Text res_t;
    public BankRecordItem item;
    private void Awake()
    {
        FindChild();
        // The storage label is set here once; after that only ResChange refreshes it.
        res_t.text = "存款箱：" + GameManager.user.storage;
    }
    private void OnEnable()
    {
        // Each time the window is shown, the list restarts from the first page with whatever
        // search text is present.
        nowCount = 0;
        HideChild();
        recordDatas.Clear();
        ReqBankRecord();
    }

    private void FindChild()
    {
        countInputField_t = Tool.FindFormatLocal(transform,"bgs/countInputField").GetComponent<InputField>();
        Tool.AddOnClick(Tool.FindFormatLocal(transform, "bgs/inorout"), OnClickInorOut, true);
        res_t = Tool.FindFormatLocal(transform, "bgs/res").GetComponent<Text>();
        Tool.AddOnClick(Tool.FindFormatLocal(transform,"bgs/back"),HideWindow,true);
        item.gameObject.SetActive(false);
        // ReqBankRecord is handed to the scroll area's ScrollDragEvent as its callback, and each
        // call asks for the page after nowCount.
        grid.transform.parent.GetComponent<ScrollDragEvent>().Init(ReqBankRecord);
      
        in_t = Tool.FindFormatLocal(transform, "bgs/in").GetComponent<MyToggle>();
        out_t = Tool.FindFormatLocal(transform, "bgs/out").GetComponent<MyToggle>();
        findInputField_t = Tool.FindFormatLocal(transform, "findInputField").GetComponent<InputField>();
        Tool.AddOnClick(Tool.FindFormatLocal(transform, "findInputField/findButton"), OnClickFind, true);
        findInputField_t.onEndEdit.AddListener(OnInputEnd);
        // The player search field is shown only when isManager is 6 or more.
        findInputField_t.gameObject.SetActive(GameManager.user.isManager>=6);
        close_t = Tool.FindFormatLocal(transform, "findInputField/close");
        close_t.gameObject.SetActive(false);
        Tool.AddOnClick(close_t, OnClickCloseFind,true);
    }
    public void OnInputEnd(string str)
    {
        // The clear button appears only while the search text is non-empty.
        close_t.gameObject.SetActive(!string.IsNullOrEmpty(str));
    }
    public void OnClickCloseFind()
    {
        close_t.gameObject.SetActive(false);
        findInputField_t.text = "";
        // OnEnable reloads from the first page, now without a uid filter because the text was just
        // emptied.
        OnEnable();
    }
    /// <summary>
    /// 获取输入的金币
    /// </summary>
    /// <returns></returns>
    private bool GetCount()
    {
        // Returns true only when the text parses as a long greater than zero, leaving the value in
        // changeCount; each failure shows its own message and returns false.
        if (string.IsNullOrEmpty(countInputField_t.text))
        {
            CommonController.ShowMessage("请输入金额", 2);
            return false;
        }
        try
        {
            // long.Parse throws on non-numeric text or on values outside the long range, and the
            // catch turns either case into the invalid-amount message.
            changeCount = long.Parse(countInputField_t.text);
        }
        catch (System.Exception e)
        {
            CommonController.ShowMessage("请输入正确的金额",2);
            return false;
        }
        if (changeCount <= 0)
        {
            CommonController.ShowMessage("请输入正数金额", 2);
            return false;
        }
        return true;
    }
    /// <summary>
    /// Amount from the last successful GetCount; OnClickInorOut reads it right after the check.
    /// </summary>
    long changeCount;
    /// <summary>
    /// 点击存取按钮
    /// </summary>
    public void OnClickInorOut()
    {
        if (GetCount())
        {
            JSONObject data = new JSONObject();
            // Deposits are sent as positive and withdrawals as negative. For example, 500 with
            // in_t on sends 500, and with it off sends -500.
            data.AddField("count", in_t.isOn? changeCount : -changeCount);
            MyClient.ins.Send(MsgEnum.ChangeStorage, data);
        }
    }
    public void ResChange(JSONObject data)
    {
        CommonController.ShowMessage("操作成功",2);
        // The server's signed count moves gold between gold and storage. A count of -500 lowers
        // storage by 500 and raises gold by 500.
        long change = data.GetInt64("count");
        GameManager.user.storage += change;
        GameManager.user.gold -= change;
        // Each gold display that is open gets refreshed; either controller may have no UI at this
        // moment.
        if (HallController.UI!=null)
        {
            HallController.UI.goldText.text = GameManager.user.gold.ToString();
        }
        if (CHGameController.UI != null)
        {
            CHGameController.UI.UpdateUserGold();
        }
        res_t.text = "存款箱：" + GameManager.user.storage;
        // A successful change adds a record, so the list is reloaded from offset zero.
        nowCount = 0;
        HideChild();
        recordDatas.Clear();
        ReqBankRecord();
    }
    /// <summary>
    /// 查找某个玩家的存取记录
    /// </summary>
    public void OnClickFind()
    {
        nowCount = 0;
        HideChild();
        recordDatas.Clear();
        ReqBankRecord();
    }

    public void ReqBankRecord()
    {
        print("sendReq");
        CommonController.ShowLog(true);
        JSONObject data = new JSONObject();
        // nowCount tells the server how many records the client already holds.
        data.AddField("nowCount", nowCount);
        // An empty search field sends no uid.
        if (!string.IsNullOrEmpty(findInputField_t.text))
        {
            data.AddField("uid", findInputField_t.text);
        }
        MyClient.ins.Send(MsgEnum.GetBankRecord, data);
    }
    public void ResBankRecord(JSONObject data2)
    {
        CommonController.ShowLog(false);
        // An empty page shows a no-more-records message and leaves nowCount and the rows
        // unchanged.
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
        // Only the shortfall is cloned; for example, 25 records and 20 grid children give 5 new
        // rows. A negative difference clones nothing.
        int count = recordDatas.Count - grid.childCount;
        for (int i = 0; i < count; i++)
        {
            var child = Instantiate(item);
            child.transform.SetParent(grid);
            child.transform.localScale = Vector3.one;

        }
        // Rows beyond the record count, left over from an earlier longer list, are hidden.
        for (int i = 0; i < grid.childCount; i++)
        {
            if (i < recordDatas.Count)
            {
                JSONObject info = recordDatas[i];
                grid.GetChild(i).GetComponent<BankRecordItem>().UpdateUI(info);
            }
            else
            {
                grid.GetChild(i).gameObject.SetActive(false);
            }
        }
        // The grid layout is recomputed after the rows change.
        grid.GetComponent<MY.MyGrideUpdate>().RePostion(true);
    }
    private void HideChild()
    {
        // Rows are hidden rather than destroyed, so later pages reuse them.
        for (int i = 0; i < grid.childCount; i++)
        {
            grid.GetChild(i).gameObject.SetActive(false);
        }
    }
}

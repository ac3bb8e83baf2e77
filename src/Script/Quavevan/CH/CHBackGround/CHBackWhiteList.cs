/*
 * Lists players on the win-percent white list page by page and lets the user add or remove
 * entries. ReqInfo sends the nowCount offset with the user's uid. ResInfo appends the returned
 * infos to allInfo and grows the grid by cloning its existing children. OnResChange reloads from
 * the start after a change.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CHBackWhiteList : MonoBehaviour {
    public ScrollDragEvent sd;
    public Transform grid;
    private int nowCount;
    private List<WhiteUserInfo> allInfo = new List<WhiteUserInfo>();
    public InputField uidsInput,valueInput;
    // Use this for initialization
    public void Awake () {
        sd.Init(ReqInfo);
        // The first grid child is the row template and starts hidden; UpdaetUI activates it once
        // it holds a record.
        grid.GetChild(0).gameObject.SetActive(false);
	}
    private void OnEnable()
    {
        nowCount = 0;
        allInfo.Clear();
        ReqInfo();
    }
    private void ReqInfo()
    {
        CommonController.ShowLog(true);
        JSONObject d = new JSONObject();
        d.AddField("nowCount", nowCount);
        d.AddField("uid", GameManager.user.uid);
        MyClient.ins.Send(MsgEnum.GetWhiteList, d);
    }
    public void ResInfo(JSONObject data)
    {
        CommonController.ShowLog(false);
        WhiteListInfo info = data.DeserializeObject<WhiteListInfo>();
        nowCount += info.infos.Count;
        allInfo.AddRange(info.infos);
        // Missing rows are cloned from grid children by position. Each clone copies child i, which
        // already exists because earlier iterations appended one: with 4 records and 1 child,
        // children 0, 1 and 2 are cloned in turn.
        int conut = allInfo.Count - grid.childCount;
        for (int i = 0; i < conut; i++)
        {
            var child = Instantiate(grid.GetChild(i));
            child.SetParent(grid);
            child.transform.localScale = Vector3.one;
        }
        for (int i = 0; i < grid.childCount; i++)
        {
            if (i < allInfo.Count)
            {
                grid.GetChild(i).GetComponent<CHBackWhiteListItem>().UpdaetUI(allInfo[i]);
            }
            else
            {
                grid.GetChild(i).gameObject.SetActive(false);
            }
        }
        grid.GetComponent<MY.MyGrideUpdate>().RePostion(true);
    }
    public void OnClickAdd()
    {
        // Both fields must be filled in before anything is parsed.
        if (string.IsNullOrEmpty(uidsInput.text)||string.IsNullOrEmpty(valueInput.text))
        {
            CommonController.ShowMessage("请输入内容", 2);
            return;
        }
        // int.Parse inside OnSure throws on bad or out-of-range text, and the catch turns that
        // into the format message without sending anything.
        try
        {
            OnSure();
        }
        catch (System.Exception e)
        {
            CommonController.ShowMessage("输入格式不对", 2);
        }
    }
    private void OnSure()
    {
        WhiteUserInfo temp = new WhiteUserInfo();
        temp.uid = int.Parse(uidsInput.text);
        temp.winPercent = int.Parse(valueInput.text);
        MyClient.ins.Send<WhiteUserInfo>(MsgEnum.AddWhiteUserInfo, temp);
    }
    public void OnResChange()
    {
        CommonController.ShowMessage("操作成功", 2);
        // Reloading through OnEnable resets the offset and the list.
        OnEnable();
    }
}

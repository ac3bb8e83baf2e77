/*
 * Shows a paged list of blacklisted users and lets the user add uids to it. OnEnable resets the
 * offset and cached users, then asks the server for the first page, and ScrollDragEvent asks for
 * later pages through ReqInfo. ResInfo appends each page and fills the grid rows. OnClickAdd
 * parses the typed uids and asks for confirmation. OnSure then sends them with type 1, and
 * OnResChange reloads the list from the start.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CHBackBackList : MonoBehaviour {

    public ScrollDragEvent sd;
    public Transform grid;
    int nowCount = 0;
    List<UserInfo> allInfo = new List<UserInfo>();
    public InputField uidsInput;
    List<long> nowChooseuid = new List<long>();
    public void Awake()
    {
        sd.Init(ReqInfo);
    }
    private void OnEnable()
    {
        nowCount = 0;
        allInfo.Clear();
        ReqInfo();
    }

    void ReqInfo()
    {
        CommonController.ShowLog(true);
        JSONObject jsonObject = new JSONObject();
        // nowCount is the number of users already received, so the server can return the next
        // page.
        jsonObject.AddField("nowCount", nowCount);
        jsonObject.AddField("uid", GameManager.user.uid);
        MyClient.ins.Send(MsgEnum.ReadBackList, jsonObject);
    }

    public void ResInfo(JSONObject data)
    {
        CommonController.ShowLog(false);
        BackListInfo info = data.DeserializeObject<BackListInfo>();
        nowCount += info.infos.Count;
        allInfo.AddRange(info.infos);
        // The grid's existing children serve as row templates, so the grid must start with at
        // least one child; with one child and three users, children 0 and 1 are cloned.
        int difValue = allInfo.Count - grid.childCount;
        for (int i = 0; i < difValue; i++)
        {
            Transform trans = Instantiate(grid.GetChild(i));
            trans.SetParent(grid);
            trans.transform.localScale = Vector3.one;
        }

        for (int i = 0; i < grid.childCount; i++)
        {
            if (i < allInfo.Count)
            {
                grid.GetChild(i).GetComponent<CHBackBackListItem>().UpdaetUI(allInfo[i]);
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
        if (string.IsNullOrEmpty(uidsInput.text))
        {
            CommonController.ShowMessage("请输入内容");
            return;
        }

        string str = uidsInput.text;
        nowChooseuid.Clear();
        // Full-width commas are normalised so that either separator splits the uids.
        string[] temp = str.Replace('，', ',').Split(',');
        try
        {
            foreach (var item in temp)
            {
                // An empty or non-numeric segment, such as the one left by a trailing comma,
                // throws and ends in the format message, with no popup.
                nowChooseuid.Add(long.Parse(item));

            }
            CommonController.ShowPopUp("是否确定将：" + MyText.SetBlue(uidsInput.text) + " 加入黑名单", OnSure, null);
        }
        catch (System.Exception)
        {

            CommonController.ShowMessage("输入格式不对");
        }
    }
    void OnSure()
    {
        var info = new ChangeBackListInfo();
        info.type = 1;
        info.uids = nowChooseuid;
        MyClient.ins.Send(MsgEnum.ChangeBackList, info);

    }

    public void OnResChange()
    {
        CommonController.ShowMessage("操作成功");
        // Calls OnEnable directly to clear the cache and reload from offset 0.
        OnEnable();
    }
}

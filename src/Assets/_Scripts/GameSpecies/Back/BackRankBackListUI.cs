/*
 * Pages the rank back list into a grid and lets the user submit uids. Each request sends nowCount
 * as the offset. ResInfo appends the returned page to allInfo, clones rows until the grid has
 * enough, and refills every row. After a change succeeds, OnResChange reruns OnEnable to reload
 * from zero.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using MY;

public class BackRankBackListUI:MonoBehaviour
{
    List<UserInfo> allInfo = new List<UserInfo>();
    public ScrollDragEvent sd;
    public Transform grid;
    private int nowCount;
    public InputField uidsInput;
    List<long> nowChooseuid = new List<long>();
    public void Awake()
    {
        //绑定回调
        sd.Init(ReqInfo);
        //模板隐藏
        grid.GetChild(0).gameObject.SetActive(false);
    }
    private void OnEnable()
    {
        // Resetting the offset and the cache here makes every enable start again from the first
        // page.
        nowCount = 0;
        allInfo.Clear();
        ReqInfo();
    }
    void ReqInfo()
    {
        CommonController.ShowLog();
        JSONObject json = new JSONObject();
        json.AddField("nowCount", nowCount);
        json.AddField("uid", GameManager.user.uid);

        MyClient.ins.Send(MsgEnum.ReadRankBackList, json);

    }
    public void ResInfo(JSONObject data)
    {
        CommonController.ShowLog(false);
        BackListInfo infos = data.DeserializeObject<BackListInfo>();
        nowCount += infos.infos.Count;
        allInfo.AddRange(infos.infos);
        //补充个数
        int count = allInfo.Count - grid.childCount;
        // Clones existing rows until the child count matches the entry count; with 1 child and 25
        // entries, 24 clones are made.
        for (int i = 0; i < count; i++)
        {
            Transform obj = GameObject.Instantiate(grid.GetChild(i));
            obj.SetParent(grid);
            obj.transform.localScale = Vector3.one;
        }
        //更新数据
        for (int i = 0; i < grid.childCount; i++)
        {
            if (i < allInfo.Count)
            {
                grid.GetChild(i).GetComponent<BackRankBackListItem>().UpdaetUI(allInfo[i]);
            }
            else
            {
                // Rows beyond the loaded entries are hidden rather than destroyed.
                grid.GetChild(i).gameObject.SetActive(false);
            }
        }
        //重置位置
        grid.GetComponent<MyGrideUpdate>().RePostion(true);
    }
    /// <summary>
    /// 添加输入的uid到黑名单
    /// </summary>
    public void OnClickAdd()
    {
        if(string.IsNullOrEmpty(uidsInput.text))
        {
            CommonController.ShowMessage("请输入内容");
            return;
        }
        //暂存输入的uid
        string str = uidsInput.text;
        nowChooseuid.Clear();
        // Full-width commas count as commas. An empty or non-numeric segment, such as one after a
        // trailing comma, fails the parse and shows the format message without the confirm popup.
        string[] strs = str.Replace('，', ',').Split(',');
        try
        {
            foreach (var item in strs)
            {
                nowChooseuid.Add(long.Parse(item));
            }
            CommonController.ShowPopUp("是否确定将：" + MyText.SetBlue(uidsInput.text) + " 加入黑名单", OnSure);
        }
        catch (System.Exception)
        {
            CommonController.ShowMessage("输入格式不对");
        }
    }
    void OnSure()
    {
        ChangeBackListInfo info1 = new ChangeBackListInfo();
        // Type 1 carries the whole parsed list, unlike the single-uid type 0 that a row click
        // sends.
        info1.type = 1;
        info1.uids = nowChooseuid;
        MyClient.ins.Send(MsgEnum.ChangeRankBackList, info1);
    }
    public void OnResChange()
    {
        CommonController.ShowMessage("操作成功");
        OnEnable();
    }

}

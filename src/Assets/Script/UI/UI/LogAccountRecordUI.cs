/*
 * Shows the saved login accounts from the accountRecords PlayerPrefs JSON array as cloned rows,
 * and lets the user pick or delete one. UpdateUI reads the array, and AddInfo fills one
 * LogAccountRecordItem per entry; each row calls back into this list. Picking a row passes its
 * wxid and pwd to the owning LogUI and hides the list. Removing asks for confirmation, then
 * SureRemove rewrites the stored array without that account. nowItem carries the chosen row from
 * Remove to SureRemove.
 */
using BestHTTP;
using MY;
using Newtonsoft.Json;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LogAccountRecordItem : MonoBehaviour
{
    LogAccountRecordUI baseui;
    RawImage head_t;
    Text nickName_t, ID_t;
    JSONObject data;
    public UserInfo user;
    public void Init(LogAccountRecordUI baseui)
    {
        this.baseui = baseui;
    }
    void FindChild()
    {
        nickName_t = Tool.FindFormatLocal(transform, "nickName").GetComponent<Text>();
        ID_t = Tool.FindFormatLocal(transform, "ID").GetComponent<Text>();
        head_t = Tool.FindFormatLocal(transform, "head").GetComponent<RawImage>();
        Tool.AddOnClick(transform, OnClick);
        Tool.AddOnClick(Tool.FindFormatLocal(transform, "remove"), OnClickRemove);
    }
    public void UpdateUI(JSONObject data)
    {
        // A null nickName_t marks a row whose children and click handlers are not bound yet, so
        // the lookups run only on the first UpdateUI.
        if (nickName_t == null)
        {
            FindChild();
        }
        gameObject.SetActive(true);
        user = data.DeserializeObject<UserInfo>();
        nickName_t.text = data.GetString("nickName");
        ID_t.text = user.wxid;
        // A headUrl longer than five characters is fetched through HeadManager. Shorter values
        // name a built-in texture: for example, "3" loads heads/head3.
        if (user.headUrl.Length > 5)
        {
            HeadManager.ins.GetHead(head_t, user.headUrl);
        }
        else
        {
            head_t.texture = Resources.Load<Texture>("heads/head" + user.headUrl);
        }
    }
    public void OnClick()
    {
        baseui.baseui.ShowAccountAndPWD(user.wxid, user.pwd);
        baseui.gameObject.SetActive(false);
    }
    public void OnClickRemove()
    {
        baseui.Remove(this);
    }
}
public class LogAccountRecordUI : MonoBehaviour
{
    public List<LogAccountRecordItem> items = new List<LogAccountRecordItem>();
    public LogUI baseui;
    public Transform itemGrid, item;
    void FindChild()
    {
        itemGrid = Tool.FindFormatLocal(transform, "grid");
        // The first grid child is the row template. It is hidden and moved out of the grid so that
        // grid child indices line up with the items list.
        item = itemGrid.GetChild(0);
        item.gameObject.SetActive(false);
        item.transform.SetParent(transform);
    }
    LogAccountRecordItem nowItem;
    public void UpdateUI(LogUI baseui)
    {
        if (itemGrid == null)
        {
            FindChild();
        }
        this.baseui = baseui;
        this.gameObject.SetActive(true);
        JSONObject json = new JSONObject(PlayerPrefs.GetString("accountRecords"));
        var infos = json.ToArrayJson();
        AddInfo(infos);
    }
    void AddInfo(List<JSONObject> tempinfo)
    {
        if (tempinfo.Count <= 0)
        {
            return;
        }
        for (int i = tempinfo.Count, j = 0; j < i; j++)
        {
            Transform temp = Instantiate(item);
            temp.SetParent(itemGrid);
            temp.localScale = Vector3.one;
            LogAccountRecordItem infoitem = temp.GetComponent<LogAccountRecordItem>();
            infoitem.Init(this);
            items.Add(infoitem);
        }
        for (var i = 0; i < items.Count; i++)
        {
            if (i < tempinfo.Count)
            {
                items[i].UpdateUI(tempinfo[i]);
            }
            else
            {
                itemGrid.GetChild(i).gameObject.SetActive(false);
            }
        }
        itemGrid.GetComponent<MY.MyGrideUpdate>().RePostion();
    }
    public void Remove(LogAccountRecordItem item)
    {
        nowItem = item;
        CommonController.ShowPopUp($"是否移除账号 {item.user.wxid} 的数据信息", SureRemove);
    }
    public void SureRemove()
    {
        JSONObject arrayData = new JSONObject(PlayerPrefs.GetString("accountRecords"));
        List<UserInfo> infos = arrayData.DeserializeObject<List<UserInfo>>();
        // Accounts are matched by wxid. If none matches, founduser is null and Contains is false,
        // so storage stays as it is and only the grid is repositioned.
        UserInfo founduser = infos.Find((UserInfo go) => { return go.wxid == nowItem.user.wxid; });
        if (infos.Contains(founduser))
        {
            infos.Remove(founduser);
            JSONObject json = new JSONObject();
            foreach (UserInfo item in infos)
            {
                json.Add(JSONObject.GetJson(item));
            }
            PlayerPrefs.SetString("accountRecords", json.ToString());
            Debug.Log("保存成功");
            nowItem.gameObject.SetActive(false);
        }
        itemGrid.GetComponent<MY.MyGrideUpdate>().RePostion();
    }
}

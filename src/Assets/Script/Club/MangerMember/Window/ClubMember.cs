/*
 * Lists a club's members in pages, reusing a growing pool of rows cloned from a hidden template
 * row. MoreMember restarts at offset zero and registers ReqMoreMember with the scroll view, so
 * further pages are requested as the user drags. Each page reply fills rows starting at nowCount
 * and then advances it. The other reply handlers update or hide the row whose member uid matches
 * the server's targetuid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MY;
using UnityEngine;
using UnityEngine.UI;

public class ClubMember : MonoBehaviour
{
    public ScrollDragEvent drag;
    public Transform grid;
    public ClubMemberPartner partner;
    public ClubMemberOperation operation;
    public ClubMemberItem item;
    public InputField findid;
    public Button findbt;
    /// <summary>
    /// The pool only grows; rows beyond the current listing are kept inactive rather than
    /// destroyed.
    /// </summary>
    List<ClubMemberItem> items = new List<ClubMemberItem>();//保存已创建的item；

    /// <summary>
    /// The child lookups run once, but the operation and partner panels resolve their own children
    /// on every call.
    /// </summary>
    public void FindChild()
    {
        if (drag == null)
        {
            drag = transform.Find("Image").Find("scroll").GetComponent<ScrollDragEvent>();
            grid = drag.transform.Find("playergrid");
            partner = transform.Find("partner").GetComponent<ClubMemberPartner>();
            operation = transform.Find("Image").Find("operation").GetComponent<ClubMemberOperation>();
            item = grid.Find("item").GetComponent<ClubMemberItem>();
            item.gameObject.SetActive(false);

            var tran = transform.Find("Image").Find("find");
            findid = tran.Find("InputField").GetComponent<InputField>();
            findbt = tran.Find("Button").GetComponent<Button>();
            findbt.onClick.AddListener(ReqFindId);
        }
        operation.FindChild();
        partner.FindChild();
    }
    public int nowCount = 0;
    public void MoreMember()
    {
        nowCount = 0;
        // Hides every pooled row so a restarted listing shows only what the new replies fill.
        foreach (var v in items)
        {
            v.gameObject.SetActive(false);
        }
        ReqMoreMember();
        drag.Init(ReqMoreMember);
    }
    public void ReqFindId()
    {
        JSONObject req = new JSONObject();
        req.AddField("clubid", ClubController.UI.clubid);
        req.AddField("targetuid", int.Parse(findid.text));
        MyClient.ins.Send(MsgEnum.none, req);
    }
    public void ReqMoreMember()
    {
        JSONObject req = new JSONObject();
        req.AddField("clubid", ClubController.UI.clubid);
        req.AddField("nowCount", nowCount);
        MyClient.ins.Send(MsgEnum.ClubGetMemberList, req);
    }
    public void ResMoreMember(JSONObject data)
    {
        var list = data.DeserializeObject<List<ClubMemberInfo>>();
        // An empty page leaves nowCount unchanged, so a later drag requests the same offset again.
        if (list.Count == 0)
        {
            CommonController.ShowMessage("暂无更多成员", 2);
            return;
        }
        // Clones only the rows the pool lacks: with nowCount 10, 10 new members and 10 pooled
        // rows, 10 are cloned; after a restart with 20 pooled rows and 10 members the result is
        // -10, so nothing is cloned.
        int itemCountNow = (list.Count + nowCount) - items.Count;
        for (int i = 0; i < itemCountNow; i++)
        {
            var i2 = UnityEngine.Object.Instantiate(item);
            i2.transform.SetParent(grid);
            i2.transform.localScale = Vector3.one;
            items.Add(i2);
        }
        for (int i = nowCount; i < (list.Count + nowCount); i++)
        {
            if (i < items.Count)
            {
                items[i].UpdateUI(list[i - nowCount]);
            }
            else
            {
                items[i].gameObject.SetActive(false);
            }
        }
        // Layout is recomputed because UpdateUI reactivates each filled row.
        grid.GetComponent<MyGrideUpdate>().RePostion();
        nowCount += list.Count;
    }
    public void ResSetMemberPos(JSONObject data)//设置职位返回
    {
        CommonController.ShowLog(false);
        int pos = data.GetInt("pos");
        // This local item shadows the template field; a pos outside 1 to 3 leaves the label text
        // as it was but is still stored in info.
        var item = items.Find(go => go.info.uid == data.GetInt("targetuid"));
        switch (pos)
        {
            case 1:
                item.positon.text = "主席";
                break;
            case 2:
                item.positon.text = "副主席";
                break;
            case 3:
                item.positon.text = "成员";
                break;
        }
        item.info.pos = pos;
    }
    public void ResRemoveOrTuichu(JSONObject data)
    {
        CommonController.ShowLog(false);
        int uid = data.GetInt("targetuid");
        int clubid = data.GetInt("clubid");
        // When the removed uid is the current user, the whole club window closes and that club's
        // entry in the hall list is hidden instead of a row.
        if (uid == GameManager.user.uid)
        {
            ClubController.UI.HideWindow();
            HallController.UI.clubitems.Find(go => go.clubid == clubid).gameObject.SetActive(false);
            return;
        }
        items.Find(go => go.info.uid == uid).gameObject.SetActive(false);
        grid.GetComponent<MyGrideUpdate>().RePostion();
    }
    public void ResLimitPlay(JSONObject data)
    {
        CommonController.ShowLog(false);
        int uid = data.GetInt("targetuid");
        int limitPlay = data.GetInt("limitPlay");
        var item = items.Find(go => go.info.uid == uid);
        item.jingObj.gameObject.SetActive(limitPlay == 1);
        item.info.limitPlay = limitPlay;
    }
}

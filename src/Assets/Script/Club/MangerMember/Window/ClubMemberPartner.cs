/*
 * Lists the club's partners so a member can be bound to one of them. Show stores the member's row,
 * clears the list and calls GetPartners. Response turns the server's member dictionaries into
 * ClubMemberInfo entries, grows the grid by cloning the item template and fills the rows.
 * SetPartner stores the chosen partner and asks for confirmation. BindBack then uses both stored
 * rows, so it needs SetPartner to have run first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DraveRia;
using MY;
using UnityEngine;
using UnityEngine.UI;

public class ClubMemberPartner : MonoBehaviour
{
    public ClubMemberPartnerItem item;
    public MyGrideUpdate grid;
    List<ClubMemberInfo> infos = new List<ClubMemberInfo>();//从网络上请求下来的

    public void FindChild()
    {
    }
    public void Show(ClubMemberItem nowItem)
    {
        this.nowPlayerItem = nowItem;
        gameObject.SetActive(true);
        infos.Clear();

        GetPartners();
    }

    public void GetPartners()
    {
        Debug.Log("获取合伙人列表请求");
        CommonController.ShowLog();
    }
    public void SetPartner(ClubMemberPartnerItem pitem)
    {
        this.pitem = pitem;
        CommonController.ShowPopUp("确定将玩家：" + MyText.SetGreen(nowPlayerItem.info.nickname + "(" + nowPlayerItem.info.uid.ToString() + ")") + " 绑定到 " + MyText.SetGreen(pitem.info.nickname + "(" + pitem.info.uid.ToString() + ")"), BindPartener);
    }
    public void BindPartener()
    {
        CommonController.ShowLog();
    }
    ClubMemberPartnerItem pitem;
    ClubMemberItem nowPlayerItem;
    public void BindBack()
    {
        nowPlayerItem.info.binduid = pitem.info.uid;
        nowPlayerItem.UpdateUI(nowPlayerItem.info);
        gameObject.SetActive(false);
    }
    public void Response(List<DraveRia.DataValue> members)
    {
        CommonController.ShowLog(false);
        foreach (var v in members)
        {
            ClubMemberInfo info = new ClubMemberInfo();
            // Each entry must be a dictionary holding uid, nickname and headurl; a missing key
            // makes the indexer throw.
            Dictionary<DataKey, DataValue> gameInfo = (Dictionary<DataKey, DataValue>)v;
            info.uid = (int)gameInfo[(DataKey)"uid"];
            info.nickname = (string)gameInfo[(DataKey)"nickname"];
            info.headurl = (string)gameInfo[(DataKey)"headurl"];
            infos.Add(info);
        }
        // Only the shortfall is cloned: 5 infos with 3 existing rows adds 2; with more rows than
        // infos the count is negative and nothing is added.
        int itemCountNow = infos.Count - grid.transform.childCount;
        for (int i = 0; i < itemCountNow; i++)
        {
            var i2 = Instantiate(item);
            i2.transform.SetParent(grid.transform);
            // Resets the scale because parenting under the grid can change the clone's local
            // scale.
            i2.transform.localScale = Vector3.one;
        }
        Debug.Log(" gc    " + grid.transform.childCount.ToString() + "  infos   " + infos.Count.ToString());
        for (int i = 0; i < grid.transform.childCount; i++)
        {
            if (i < infos.Count)
            {
                grid.transform.GetChild(i).GetComponent<ClubMemberPartnerItem>().UpdateUI(infos[i]);
            }
            else
            {
                // Leftover rows from a longer earlier list are hidden rather than destroyed, so
                // they can be reused.
                grid.transform.GetChild(i).gameObject.SetActive(false);
            }
        }
        grid.RePostion();
    }
}

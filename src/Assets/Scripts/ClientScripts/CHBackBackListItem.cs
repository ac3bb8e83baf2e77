/*
 * Fills one blacklist row from a UserInfo. OnClick sends a type 0 ChangeBackList request for that
 * row's uid.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CHBackBackListItem : MonoBehaviour {

    UserInfo info;
    public Text userName;
    public Text account;
    public Text coin;
    public Text allCZ;
    public Text lastLogTime;

    public void UpdaetUI(UserInfo info)
    {
        this.info = info;
        gameObject.SetActive(true);
        userName.text = info.nickName;
        coin.text = info.gold.ToString();
        account.text = info.uid.ToString();
        allCZ.text = info.allCZ.ToString();

        string str = info.lastLogTime;
        if (string.IsNullOrEmpty(str))
        {
            lastLogTime.text = "尚未登录";
        }
        else
        {
            // Needs at least three '/' parts; "a/b/cdefg" shows as "b-cd", joining parts 1 and 2
            // and dropping the last three characters of part 2.
            var vals = str.Split('/');
            string timeHour = vals[1];
            string reTimeHour = vals[2].Remove(vals[2].Length - 3);
            lastLogTime.text = timeHour + "-" + reTimeHour;
        }

    }

    public void OnClick()
    {
        var info = new ChangeBackListInfo();
        info.type = 0;
        // Sends only this row's uid, which the latest UpdaetUI call stored in the info field.
        info.uids = new List<long> ()
        {
           this.info.uid,
        };
        MyClient.ins.Send(MsgEnum.ChangeBackList, info);
    }
}

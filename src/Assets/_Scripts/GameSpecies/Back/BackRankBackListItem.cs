/*
 * Displays one user in the rank back list and, on click, sends a ChangeRankBackList request with
 * type 0 for that user's uid.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BackRankBackListItem : MonoBehaviour {
    public Text userName;
    public Text account;
    public Text allCZ;
    public Text lastLogTime;

    private UserInfo info;
    public void UpdaetUI(UserInfo info)
    {
        this.info = info;
        this.gameObject.SetActive(true);

        userName.text = info.nickName;
        account.text = info.uid.ToString();
        lastLogTime.text = info.lastLogTime;
        // allCZ is divided by 11000000 as a double, so 22000000 shows as "2" and 5500000 as "0.5".
        allCZ.text = (info.allCZ / 11000000d).ToString();
    }

    public void OnClick()
    {
        ChangeBackListInfo info1 = new ChangeBackListInfo();
        info1.type = 0;
        info1.uids = new List<long>() { info.uid };
        MyClient.ins.Send(MsgEnum.ChangeRankBackList, info1);
    }
}

/*
 * One white-list row. UpdaetUI shows a player's name, uid and win percent and keeps the record, so
 * OnClick can send a removal request for that uid.
 */
using UnityEngine;
using UnityEngine.UI;

public class CHBackWhiteListItem : MonoBehaviour {
    private WhiteUserInfo info;
    public Text userName;
    public Text account;
    public Text percent;
    public void UpdaetUI(WhiteUserInfo info)
    {
        this.info = info;
        gameObject.SetActive(true);
        userName.text = info.nickName;
        account.text = info.uid.ToString();
        percent.text = info.winPercent.ToString();
    }
    public void OnClick()
    {
        JSONObject d = new JSONObject();
        d.AddField("uid", info.uid);
        MyClient.ins.Send(MsgEnum.RemoveWhieUserInfo, d);
    }
}

/*
 * One row of the player list. UpdateUI deserializes a user record into user, switches the row on
 * and writes the fields to text, then calls SetManager for the rank badge; the list calls
 * SetManager again after a rank change. Clicking the row passes it to the list's ShowSet, which
 * reads user from this row.
 */
using UnityEngine;
using UnityEngine.UI;

public class CHBackGroundPlayerListItem : MonoBehaviour
{
    public Text userName;
    public Text uid;
    public Text gold;
    public Text mgold;
    public Text storage;
    public Text allCZ;
    public Text cmgold;
    public Text createTime;
    public Text lastLogTime;
    public Text ip;

    public Transform zhanzhang;

    public UserInfo user;
    public void OnClick()
    {
        BackController.UI.playerList.ShowSet(this);
    }
    public void UpdateUI(JSONObject data)
    {
        user = data.DeserializeObject<UserInfo>();
        gameObject.SetActive(true);
        userName.text = user.nickName;
        uid.text = user.uid+ "";
        gold.text = user.gold + "";
        // The three gold totals are divided by 1.1e7 for display, so 22000000 shows as "2".
        mgold.text = (user.managerGold / 1.1e7).ToString();
        storage.text = user.storage + "";
        cmgold.text = (user.allMCZ / 1.1e7).ToString();
        allCZ.text = (user.allCZ / 1.1e7).ToString();
        SetManager();
        string tString = user.lastLogTime;
        // createTime is read straight from the JSON, not from UserInfo.
        createTime.text = data.GetString("createTime");
        if(string.IsNullOrEmpty(tString))
        {
            lastLogTime.text = "尚未登录";
        }
        else
        {
            lastLogTime.text = user.lastLogTime;
        }
        string pro = user.city;
        // The province is put in front of the city only when the two differ; otherwise only the
        // city is shown.
        if(user.province != pro)
        {
            pro = user.province + " " + user.city;
        }
        ip.text = user.ip+"\n"+pro;
        Tool.AddOnClick(ip.transform, OnClickIP);
    }

    public GameObject isManager;

    public void SetManager()
    {
        // Badge text: below 6 gives "代", 6 to 8 "务", exactly 9 "站", above 9 empty; at 0 or below
        // the badge objects are hidden anyway.
        isManager.gameObject.SetActive(user.isManager>=1);
        zhanzhang.gameObject.SetActive(user.isManager > 0);
        string str = "";
        if (user.isManager < 6)
        {
            str = "代";
        }
        else if (user.isManager < 9)
        {
            str = "务";
        }
        else if(user.isManager==9)
        {
            str = "站";
        }
        zhanzhang.GetComponent<Text>().text = str;
    }

    public void OnClickIP()
    {
        // The IP is copied to the clipboard only in the Windows player or editor; on other
        // platforms the click does nothing.
        if (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor)
        {
            GUIUtility.systemCopyBuffer = user.ip;
            CommonController.ShowMessage("已将IP复制到剪贴板", 2);
        }
    }
}

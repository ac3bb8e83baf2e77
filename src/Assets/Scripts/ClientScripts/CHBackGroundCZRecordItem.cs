/*
 * Fills one recharge-record row from a server JSON entry and makes it visible. The amount is shown
 * in cards using integer division of czCount by BackUI.oneKaGold. isManagerGold drives both the
 * badge and the type label.
 */
using UnityEngine;
using UnityEngine.UI;

public class CHBackGroundCZRecordItem : MonoBehaviour
{
    public Text type;
    public Text czid;
    public Text remark;
    public Text user;
    public Text userName;
    public Text touser;
    public Text toName;
    public Text count;
    public Text time;
    public GameObject daili;

    public void UpdateUI(JSONObject data)
    {
        gameObject.SetActive(true);
        czid.text = data.GetInt("czid").ToString();
        remark.text = data.GetString("remark");
        user.text = data.GetString("managerid");
        touser.text = data.GetString("targetid");
        count.text = (data.GetInt64("czCount") / BackUI.oneKaGold).ToString();
        // The badge shows only for 1, while the label below shows 玩家币 only for 0, so any other
        // value gives 代理币 with no badge.
        daili.gameObject.SetActive(data.GetInt("isManagerGold") == 1);
        time.text = data.GetString("time");
        type.text = data.GetInt("isManagerGold") == 0 ? "玩家币" : "代理币";
    }
}

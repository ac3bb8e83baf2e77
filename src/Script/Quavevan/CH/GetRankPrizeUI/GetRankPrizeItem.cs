/*
 * One prize record row. UpdateUI copies the uid, count, remark and the give and get times from a
 * record into its texts and activates the row.
 */
using UnityEngine;
using UnityEngine.UI;

public class GetRankPrizeItem : MonoBehaviour {



    public Text account;
    public Text count;
    public Text remark;
    public Text giveTime;
    public Text getTime;

    public void UpdateUI(JSONObject data)
    {
        gameObject.SetActive(true);
        account.text = data.GetString("uid");
        count.text = data.GetString("count");
        remark.text = data.GetString("remark");
        giveTime.text = data.GetString("giveTime");
        getTime.text = data.GetString("getTime");
    }
}

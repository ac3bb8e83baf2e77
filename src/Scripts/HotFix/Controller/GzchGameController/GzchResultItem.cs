/*
 * Fills one result row with a winner's nickname, the uid in parentheses and the winning amount,
 * activating the row.
 */
using UnityEngine;
using UnityEngine.UI;

public class GzchResultItem : MonoBehaviour
{

    public Text nameText;
    public Text goldText;
    public void UpdateUI(JSONObject data)
    {
        gameObject.SetActive(true);

        long uid = data.GetInt("uid");
        nameText.text = data.GetString("NickName") + "(" + uid + ")";
        goldText.text = data.GetInt64("TotalWinnerMoney")+"";
    }


}

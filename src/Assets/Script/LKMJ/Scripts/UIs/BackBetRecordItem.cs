/*
 * Fills one betting-record row from a JSON object and makes the row visible. It shows the win
 * minus the bet as the result, and shows a fallback message when there is no time.
 */
using UnityEngine;
using UnityEngine.UI;

public class BackBetRecordItem : MonoBehaviour
{
    public Text round, user, account, betcoin, time, win, betInfo, revenue;
    public void UpdateUI(JSONObject data)
    {
        gameObject.SetActive(true);
        user.text = data.GetString("nickName");
        account.text = data.GetString("uid");
        round.text = data.GetString("roundid");
        revenue.text = GameManager.GetDoubStr(data.GetDouble("revenue"), 5);
        double winnum = data.GetDouble("win") - data.GetDouble("bet");
        // The net result is green with a "+" sign when positive. Zero or a loss shows in red, so 3
        // won on a bet of 5 shows red -2.
        if (winnum > 0)
            win.text = MyText.SetGreen("+" + GameManager.GetDoubStr(winnum, 5));
        else
            win.text = MyText.SetRed(GameManager.GetDoubStr(winnum, 5));
        betInfo.text = GameManager.GetDoubStr(data.GetDouble("betInfo"), 5);
        if (!string.IsNullOrEmpty(data.GetString("time")))
            time.text = data.GetString("time");
        else
            time.text = "尚未登录过游戏";

    }
}

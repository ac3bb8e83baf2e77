/*
 * Fills one row of a per-round game record: player name and uid, round id, bet and current gold
 * formatted by GameManager.GetDoubStr with 5, the net win colored by its sign, and a shortened
 * time.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CHBackGroundRecordParticusItem : MonoBehaviour
{
    public Text roundid;     
    public Text user;      //用户
    public Text account;
    public Text betcoin;     //下注
    public Text nowcoin;
    public Text time;
    public Text win;
    
    public void UpdateUI(GameRecordParticulars.GameRecordParticularsItem data)
    {
        gameObject.SetActive(true);
        user.text = data.nickName;
        roundid.text = data.roundid.ToString();
        betcoin.text = GameManager.GetDoubStr(data.bet, 5);
        nowcoin.text = GameManager.GetDoubStr(data.nowGold,5);
        account.text = data.uid.ToString();
        // net = win - bet, so win 30 with bet 10 shows green "+20"; a zero or negative net shows
        // red with no plus sign.
        double awin = data.win - data.bet;
        if (awin > 0)
            win.text = MyText.SetGreen("+" + GameManager.GetDoubStr(awin, 5));
        else
            win.text = MyText.SetRed(GameManager.GetDoubStr(awin, 5));
        string timeStr = data.time;
        if (!string.IsNullOrEmpty(timeStr))
        {
            // Expects at least three '/'-separated parts. It keeps the second and third and cuts
            // the last three characters off the third, so "x/MM/DD hh:mm:ss" shows as "MM-DD
            // hh:mm".
            string[] sArray = timeStr.Split('/');
            string time1 = sArray[1];
            string time2 = sArray[2].Remove(sArray[2].Length - 3);
            time.text = time1 + "-" + time2;
        }
        else
        {
            time.text = "尚未登录过游戏";
        }
    }
}

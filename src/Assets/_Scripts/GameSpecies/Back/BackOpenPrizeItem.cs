/*
 * Shows one open-prize row by deserializing a JSON record into OpenPrizeInfo and writing its
 * fields to the text fields.
 */
using UnityEngine;
using UnityEngine.UI;

public class BackOpenPrizeItem : MonoBehaviour {
    public Text round;
    public Text account;
    public Text prizeIndex;
    public Text time;
    public Text win;
    public Text betInfo;

    public void UpdateUI(JSONObject data)
    {
        this.gameObject.SetActive(true);
        OpenPrizeInfo info = data.DeserializeObject<OpenPrizeInfo>();
        account.text = info.userid.ToString();
        round.text = info.roundid.ToString();
        prizeIndex.text = info.prizeIndex.ToString();
        long w = info.bankerWin;
        // Strictly positive values get a plus sign in green; 500 shows "+500", while 0 and -300
        // show plainly in red.
        if (w > 0)
        {
            win.text = MyText.SetGreen("+" + w.ToString());
        }
        else
        {
            win.text = MyText.SetRed(w.ToString());
        }
        betInfo.text = info.allBet.ToString();
        // A null or empty start time shows a fixed message instead.
        if (!string.IsNullOrEmpty(info.startTime))
        {
            time.text = info.startTime;
        }
        else
        {
            time.text = "尚未登录过游戏";
        }
    }
}

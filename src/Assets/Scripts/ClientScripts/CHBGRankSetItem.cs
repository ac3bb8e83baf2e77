/*
 * Represents one row of the rank prize table: an index label and three numeric input fields. Init
 * resets a new row to zeros, UpdateUI fills it from a server entry, and GetInfo parses the fields
 * back into an entry, returning null if any field is not a whole number.
 */
using UnityEngine;
using UnityEngine.UI;

public class CHBGRankSetItem : MonoBehaviour {
    public Text localIndex;
    public InputField prizeLV;
    public InputField constPrize;
    public InputField percentPrize;

    public void Init(int index)
    {
        gameObject.SetActive(true);
        prizeLV.text = "0";
        constPrize.text = "0";
        percentPrize.text = "0";
        localIndex.text = index.ToString();
    }
    public void UpdateUI(RankPrizeInfo.onceRankInfo info,int index)
    {
        gameObject.SetActive(true);
        // Server entries are zero-based, but the label is one-based, so entry 0 shows "1".
        localIndex.text = (index + 1).ToString();
        prizeLV.text = info.lv.ToString();
        constPrize.text = info.constPrize.ToString();
        percentPrize.text = info.percent.ToString();
    }

    public RankPrizeInfo.onceRankInfo GetInfo()
    {
        long lv, constValue, percent;
        // Parsing stops at the first failure; empty text, decimals and values outside the long
        // range all fail.
        if (!long.TryParse(prizeLV.text, out lv) || !long.TryParse(constPrize.text, out constValue) || !long.TryParse(percentPrize.text, out percent))
            return null;
        return new RankPrizeInfo.onceRankInfo() { lv = lv, constPrize = constValue, percent = percent };
    }

}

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
        localIndex.text = (index + 1).ToString();
        prizeLV.text = info.lv.ToString();
        constPrize.text = info.constPrize.ToString();
        percentPrize.text = info.percent.ToString();
    }

    public RankPrizeInfo.onceRankInfo GetInfo()
    {
        return new RankPrizeInfo.onceRankInfo() { lv = long.Parse(prizeLV.text), constPrize = long.Parse(constPrize.text), percent = long.Parse(percentPrize.text) };
    }

}

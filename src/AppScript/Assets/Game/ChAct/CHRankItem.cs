/*
 * Fills one leaderboard row from a rank entry and its zero-based position, picking a background
 * sprite and a text color for first, second, third or any lower place.
 */
using UnityEngine;
using UnityEngine.UI;

public class CHRankItem : MonoBehaviour
{
    public Text nameText;
    public Text uidText;
    public Text goldText;
    public Text rankText;

    /// <summary>
    /// The index is zero-based, so the rank shown is index + 1.
    /// </summary>
    public void UpdateUI(RankInfo.RankInfoItem info, int index)
    {
        var image = GetComponent<Image>();
        gameObject.SetActive(true);
        // Places one to three get their own sprite and all lower places share num4. For example,
        // index 0 loads "rankLine/num1", index 2 loads "rankLine/num3" and index 7 loads
        // "rankLine/num4".
        image.sprite = Resources.Load<Sprite>("rankLine/num" + (index > 2 ? 4 : index + 1));
        if (index == 0)
        {
            uidText.text = MyText.SetRed(info.uid.ToString());
            nameText.text = MyText.SetRed(info.nickName);
            goldText.text = MyText.SetRed(info.prize.ToString());
            rankText.text = MyText.SetRed((index + 1).ToString());
        }
        if (index == 1)
        {
            uidText.text = MyText.SetOrange(info.uid.ToString());
            nameText.text = MyText.SetOrange(info.nickName);
            goldText.text = MyText.SetOrange(info.prize.ToString());
            rankText.text = MyText.SetOrange((index + 1).ToString());
        }
        if (index == 2)
        {
            uidText.text = MyText.SetYellow(info.uid.ToString());
            nameText.text = MyText.SetYellow(info.nickName);
            goldText.text = MyText.SetYellow(info.prize.ToString());
            rankText.text = MyText.SetYellow((index + 1).ToString());
        }
        // Sets the same four fields in white. A negative index matches no branch, so the texts
        // keep their earlier values.
        if (index > 2)
        {
            uidText.text = MyText.SetWhite(info.uid.ToString());
            nameText.text = MyText.SetWhite(info.nickName);
            goldText.text = MyText.SetWhite(info.prize.ToString());
            rankText.text = MyText.SetWhite((index + 1).ToString());
        }
    }
}

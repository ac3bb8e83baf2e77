/*
 * Holds the pdk settings panel, whose only choice is jushu (8, 16 or 24); UpDateUI loads a stored
 * setup into that choice and into the parent window's pay toggles, chat value and chat toggle.
 */
using MY;
using UnityEngine;

public class ClubMoreZidongCreatePdk : MonoBehaviour
{
    public MyToggle jushu8;
    public MyToggle jushu16;
    public MyToggle jushu24;
    /// <summary>
    /// jushu stays 0 until a toggle or UpDateUI sets it.
    /// </summary>
    public int jushu;
    public int pay;
    public void FindChild()
    {
        if (jushu8 == null)
        {
            Transform jSTf = transform.Find("jushu").Find("grid");
            jushu8 = jSTf.Find("8").GetComponent<MyToggle>();
            jushu8.AddOnChooseListener<int>(JuShu, 8);
            jushu16 = jSTf.Find("16").GetComponent<MyToggle>();
            jushu16.AddOnChooseListener<int>(JuShu, 16);
            jushu24 = jSTf.Find("24").GetComponent<MyToggle>();
            jushu24.AddOnChooseListener<int>(JuShu, 24);
        }
    }
    public void JuShu(int type)
    {
        jushu = type;
    }
    /// <summary>
    /// A maxRound other than 8, 16 or 24 clicks no jushu toggle, so jushu keeps its previous value;
    /// pay and chat follow the same mapping as the dz and mj panels.
    /// </summary>
    public void UpDateUI(PDKRoomBaseInfo info)
    {
        ClubController.UI.more.zidong.chat = info.canSpeak;
        if (info.maxRound == 8)
        {
            jushu8.OnClick();
        }
        else if (info.maxRound == 16)
        {
            jushu16.OnClick();

        }
        else if (info.maxRound == 24)
        {
            jushu24.OnClick();
        }
        if (info.isEachGive == 0)
        {
            ClubController.UI.more.zidong.pay1.OnClick();
        }
        else if (info.isEachGive == 1)
        {
            ClubController.UI.more.zidong.pay0.OnClick();
        }
        if (info.canSpeak == 0)
        {
            ClubController.UI.more.zidong.chattg.JustShow(false);
        }
        else if (info.canSpeak == 1)
        {
            ClubController.UI.more.zidong.chattg.JustShow(true);

        }
    }
}

/*
 * Holds the mj settings panel: jushu from three toggles (8, 12, 16), playType from three (0, 1, 2)
 * and containLai from a single on/off toggle. ClubMoreZidong.ReqSaveSet reads these fields, while
 * UpDateUI loads a stored setup back into the toggles and into the parent window's pay and chat.
 */
using MY;
using UnityEngine;

public class ClubMoreZidongCreateMj : MonoBehaviour
{
    public MyToggle jushu8;
    public MyToggle jushu12;
    public MyToggle jushu16;

    public MyToggle jingdiantg;
    public MyToggle xuezhantg;
    public MyToggle xueliutg;

    public MyToggle laitg;

    /// <summary>
    /// All four start at 0 until a toggle or UpDateUI sets them.
    /// </summary>
    public int jushu;
    public int playType;
    public int containLai;
    public int pay;

    public void FindChild()
    {
        // Lookups run once, guarded by jushu8 being unset, so repeated calls from the parent add
        // no second set of listeners.
        if (jushu8 == null)
        {
            Transform jSTf = transform.Find("jushu").Find("grid");
            jushu8 = jSTf.Find("8").GetComponent<MyToggle>();
            jushu8.AddOnChooseListener<int>(JuShu, 8);
            jushu12 = jSTf.Find("12").GetComponent<MyToggle>();
            jushu12.AddOnChooseListener<int>(JuShu, 12);
            jushu16 = jSTf.Find("16").GetComponent<MyToggle>();
            jushu16.AddOnChooseListener<int>(JuShu, 16);

            Transform wanFaTF = transform.Find("wanfa").Find("grid");
            jingdiantg = wanFaTF.Find("jingdian").GetComponent<MyToggle>();
            jingdiantg.AddOnChooseListener<int>(WanFa, 0);
            xuezhantg = wanFaTF.Find("xuezhan").GetComponent<MyToggle>();
            xuezhantg.AddOnChooseListener<int>(WanFa, 1);
            xueliutg = wanFaTF.Find("xueliu").GetComponent<MyToggle>();
            xueliutg.AddOnChooseListener<int>(WanFa, 2);

            laitg = transform.Find("laizi").Find("grid").Find("lai").GetComponent<MyToggle>();
            // The lai toggle uses a click listener, so Lai reads isOn instead of receiving a
            // value.
            laitg.AddOnClickListener(Lai);
        }
    }
    
    public void JuShu(int type)
    {
        jushu = type;
    }
    public void WanFa(int type)
    {
        playType = type;
    }
    public void Lai()
    {
        if (laitg.isOn)
        {
            containLai = 1;
        }
        else if (!laitg.isOn)
        {
            containLai = 0;
        }
    }
    /// <summary>
    /// Values outside the listed cases click nothing, leaving the earlier selection and field
    /// value.
    /// </summary>
    public void UpDateUI(MJRoomBaseInfo info)
    {
        ClubController.UI.more.zidong.chat = info.canSpeak;
        // containLai is copied directly because laitg is updated with JustShow below rather than
        // clicked; chat is handled the same way for the parent's chat toggle.
        containLai = info.containLai;
        if (info.maxRound == 8)
        {
            jushu8.OnClick();
        }
        else if (info.maxRound == 12)
        {
            jushu12.OnClick();
        }
        else if (info.maxRound == 16)
        {
            jushu16.OnClick();
        }
        if (info.playType == 0)
        {
            jingdiantg.OnClick();

        }
        else if (info.playType == 1)
        {
            xuezhantg.OnClick();

        }
        else if (info.playType == 2)
        {
            xueliutg.OnClick();
        }
        if(info.containLai == 0)
        {
            laitg.JustShow(false);
        }
        else if(info.containLai == 1)
        {

            laitg.JustShow(true);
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

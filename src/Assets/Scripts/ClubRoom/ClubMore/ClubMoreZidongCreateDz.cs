/*
 * Holds the dz settings panel: four toggle groups for lai, fengding, jushu and fen, each choose
 * listener writing its passed value into a field that ClubMoreZidong.ReqSaveSet reads when saving.
 * UpDateUI works the other way, clicking the toggle that matches each stored value and pushing pay
 * and chat back to the parent window through ClubController.UI.more.zidong.
 */
using MY;
using UnityEngine;
using UnityEngine.UI;

public class ClubMoreZidongCreateDz : MonoBehaviour
{
    public MyToggle jingdiantg;
    public MyToggle laizitg;

    public MyToggle zha3;
    public MyToggle zha5;
    public MyToggle zha99;

    public MyToggle jushu8;
    public MyToggle jushu16;
    public MyToggle jushu24;

    public MyToggle fen1;
    public MyToggle fen2;
    public MyToggle fen3;
    public MyToggle fen5;

    public int lai;
    /// <summary>
    /// Defaults match the first toggle of each group (zha3, 8, 1), so a save before any choice
    /// still sends those values; lai starts at 0, the jingdian choice.
    /// </summary>
    public int fengding = 3;
    public int jushu = 8;
    public int fen = 1;
    public int pay;
    public void FindChild()
    {
        // Lookups run once, guarded by jingdiantg being unset; the parent calls this on every one
        // of its own FindChild calls.
        if (jingdiantg == null)
        {
            Transform gTrans = transform.Find("grid");
            Transform wanfaTrans = gTrans.Find("wanfa").Find("grid");
            jingdiantg = wanfaTrans.Find("jingdian").GetComponent<MyToggle>();
            jingdiantg.AddOnChooseListener<int>(IsLai, 0);
            laizitg = wanfaTrans.Find("laizi").GetComponent<MyToggle>();
            laizitg.AddOnChooseListener<int>(IsLai, 1);

            Transform guizeTrans = gTrans.Find("guize").Find("grid");
            zha3 = guizeTrans.Find("zha3").GetComponent<MyToggle>();
            // fengding takes 3, 5 or 99 and difen takes 1, 2, 3 or 5; UpDateUI recognizes exactly
            // these values.
            zha3.AddOnChooseListener<int>(IsFengDing, 3);
            zha5 = guizeTrans.Find("zha5").GetComponent<MyToggle>();
            zha5.AddOnChooseListener<int>(IsFengDing, 5);
            zha99 = guizeTrans.Find("zha99").GetComponent<MyToggle>();
            zha99.AddOnChooseListener<int>(IsFengDing, 99);

            Transform juShuTrans = gTrans.Find("jushu").Find("grid");
            jushu8 = juShuTrans.Find("8").GetComponent<MyToggle>();
            jushu8.AddOnChooseListener<int>(JuShu, 8);
            jushu16 = juShuTrans.Find("16").GetComponent<MyToggle>();
            jushu16.AddOnChooseListener<int>(JuShu, 16);
            jushu24 = juShuTrans.Find("24").GetComponent<MyToggle>();
            jushu24.AddOnChooseListener<int>(JuShu, 24);

            Transform FenShutrans = gTrans.Find("fenshu").Find("grid");
            fen1 = FenShutrans.Find("1").GetComponent<MyToggle>();
            fen1.AddOnChooseListener<int>(Difen, 1);
            fen2 = FenShutrans.Find("2").GetComponent<MyToggle>();
            fen2.AddOnChooseListener<int>(Difen, 2);
            fen3 = FenShutrans.Find("3").GetComponent<MyToggle>();
            fen3.AddOnChooseListener<int>(Difen, 3);
            fen5 = FenShutrans.Find("5").GetComponent<MyToggle>();
            fen5.AddOnChooseListener<int>(Difen, 5);
        }
    }
    
    public void IsLai(int type)
    {
        lai = type;
    }
    public void IsFengDing(int type)
    {
        fengding = type;
    }
    public void JuShu(int type)
    {
        jushu = type;
    }
    public void Difen(int type)
    {
        fen = type;
    }
    /// <summary>
    /// A stored value selects a toggle only when it is one of the listed values; any other value
    /// clicks nothing and leaves the earlier choice and field. Example: limitBomb 4 keeps whatever
    /// fengding was already set.
    /// </summary>
    public void UpDateUI(DZRoomBaseInfo info)
    {
        // chat is assigned directly because the chat toggle is only updated with JustShow below,
        // not clicked.
        ClubController.UI.more.zidong.chat = info.canSpeak;
        if (info.containLai == 0)
        {
            jingdiantg.OnClick();
        }
        else if (info.containLai == 1)
        {
            laizitg.OnClick();

        }
        if (info.limitBomb == 3)
        {
            zha3.OnClick();
        }
        else if (info.limitBomb == 5)
        {
            zha5.OnClick();
        }
        else if (info.limitBomb == 99)
        {
            zha99.OnClick();
        }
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
        if (info.difen == 1)
        {
            fen1.OnClick();
        }
        else if (info.difen == 2)
        {
            fen2.OnClick();
        }
        else if (info.difen == 3)
        {
            fen3.OnClick();
        }
        else if (info.difen == 5)
        {
            fen5.OnClick();
        }
        // isEachGive 0 picks pay1 and 1 picks pay0, the toggles that set the parent's pay to those
        // same values.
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

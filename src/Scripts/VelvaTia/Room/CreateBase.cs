/*
 * Shared logic for the room-creation option panels. FindGetChild wires the round-count, payment
 * and emote toggles once; choosing rounds or payment stores the value and recomputes the displayed
 * card cost from the subclass's base cost. Create builds the request for a game type from these
 * fields plus the extra options held by the create window's DZ and SCMJ panels, and sends it. The
 * PDK, DZ and SCMJ panels call FindGetChild in Init and then set their defaults.
 */
using UnityEngine;
using UnityEngine.UI;

public class CreateBase : MonoBehaviour
{
    public Transform grid;

    public Text zuanshiText;

    public MyToggle ju8;//局数
    public MyToggle ju12;
    public MyToggle ju16;
    public MyToggle ju24;
    public MyToggle self;//房卡支付
    public MyToggle each;
    public MyToggle biaoqing;

    public int maxRound;//几局制
    /// <summary>
    /// 0 when the self toggle is chosen, 1 for each; ChangeZuan uses it to pick the divisor.
    /// </summary>
    public int isEachGive;
    /// <summary>
    /// Base cost for 8 rounds, set by the subclass Init.
    /// </summary>
    public int zuanshi;//基础钻石
    public int tempzuanshi;//临时钻石
    public int canSpeak;//能否发表情
    public int difen;//底分

    /// <summary>
    /// Guarded on grid being null so each toggle gets one listener even if this is called again.
    /// </summary>
    public void FindGetChild()
    {
        if (grid == null)
        {
            grid = transform.Find("grid");
            Transform jushuSiFind = grid.Find("jushu").Find("bg");
            ju8 = jushuSiFind.Find("8").GetComponent<MyToggle>();
            ju8.AddOnChooseListener(SetMaxRound, 8);
            ju12 = jushuSiFind.Find("12").GetComponent<MyToggle>();
            ju12.AddOnChooseListener(SetMaxRound, 12);
            ju16 = jushuSiFind.Find("16").GetComponent<MyToggle>();
            ju16.AddOnChooseListener(SetMaxRound, 16);
            ju24 = jushuSiFind.Find("24").GetComponent<MyToggle>();
            ju24.AddOnChooseListener(SetMaxRound, 24);
            Transform fangkaSiFind = grid.Find("fangka").Find("bg");
            self = fangkaSiFind.Find("self").GetComponent<MyToggle>();
            self.AddOnChooseListener(SetIsEachGive, 0);
            each = fangkaSiFind.Find("each").GetComponent<MyToggle>();
            each.AddOnChooseListener(SetIsEachGive, 1);

            zuanshiText = fangkaSiFind.Find("zuan").Find("Text").GetComponent<Text>();

            Transform beiqingSiFind = grid.Find("biaoqing").Find("bg");
            biaoqing = beiqingSiFind.Find("Image").GetComponent<MyToggle>();
            biaoqing.AddOnClickListener(Biaoqing);
        }
    }

    public void SetMaxRound(int x)
    {
        maxRound = x;
        ChangeZuan();
    }

    public void SetIsEachGive(int x)
    {
        isEachGive = x;
        ChangeZuan();
    }

    /// <summary>
    /// Reads the game type from the create window, not from this panel. Cost is zuanshi × maxRound
    /// / 8 in integer steps, then split when each pays: by 3 for types 5 and 6, by 4 for type 8.
    /// E.g. zuanshi 3 and 16 rounds give 6 for self pay and 6/3 = 2 each; zuanshi 4, 12 rounds,
    /// each pays: 48/8 = 6, 6/4 = 1. Other game types leave the text unchanged.
    /// </summary>
    public void ChangeZuan()
    {
        if (CreateController.UI.gameType == 5 || CreateController.UI.gameType == 6)
        {
            if (isEachGive == 0)
            {
                tempzuanshi = zuanshi * maxRound / 8;
                zuanshiText.text = "消耗 × " + tempzuanshi.ToString();
            }
            if (isEachGive == 1)
            {
                tempzuanshi = zuanshi * maxRound / 8 / 3;
                zuanshiText.text = "消耗 × " + tempzuanshi.ToString();
            }
        }
        if (CreateController.UI.gameType == 8)
        {
            if (isEachGive == 0)
            {
                tempzuanshi = zuanshi * maxRound / 8;
                zuanshiText.text = "消耗 × " + tempzuanshi.ToString();
            }
            if (isEachGive == 1)
            {
                tempzuanshi = zuanshi * maxRound / 8 / 4;
                zuanshiText.text = "消耗 × " + tempzuanshi.ToString();
            }
        }
    }

    /// <summary>
    /// Mirrors the emote toggle into canSpeak as 1 or 0.
    /// </summary>
    public void Biaoqing()
    {
        if (biaoqing.isOn)
        {
            canSpeak = 1;
        }
        else if (!biaoqing.isOn)
        {
            canSpeak = 0;
        }
    }

    /// <summary>
    /// Sends only for types 5, 6 and 8; type 7 and any other value send nothing.
    /// </summary>
    public void Create(int gameType)
    {
        switch (gameType)
        {
            case 5:
                PDKRoomBaseInfo pDK = new PDKRoomBaseInfo();
                pDK.gameType = gameType;
                pDK.maxRound = maxRound;
                pDK.isEachGive = isEachGive;
                pDK.difen = difen;
                pDK.canSpeak = canSpeak;
                MyClient.ins.Send(MsgEnum.CreateRoom, pDK);
                break;
            case 6:
                DZRoomBaseInfo dz = new DZRoomBaseInfo();
                dz.gameType = gameType;
                dz.maxRound = maxRound;
                dz.isEachGive = isEachGive;
                dz.difen = difen;
                dz.canSpeak = canSpeak;
                // Type 6 extras come from the create window's DZ panel, not from this instance.
                dz.containLai = CreateController.UI.dzcre.containLai;
                dz.limitBomb = CreateController.UI.dzcre.limitBomb;
                MyClient.ins.Send(MsgEnum.CreateRoom, dz);
                break;
            case 7:
                break;
            case 8:
                MJRoomBaseInfo mj = new MJRoomBaseInfo();
                mj.gameType = gameType;
                mj.maxRound = maxRound;
                mj.isEachGive = isEachGive;
                mj.difen = difen;
                mj.canSpeak = canSpeak;
                // Type 8 extras come from the create window's SCMJ panel.
                mj.playType = CreateController.UI.scmjcre.playType;
                mj.containLai = CreateController.UI.scmjcre.containLai;
                MyClient.ins.Send(MsgEnum.CreateRoom, mj);
                break;
            default:
                break;
        }
    }
}

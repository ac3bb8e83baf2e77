/*
 * Recharge admin panel with three actions, each confirmed in a popup before it is sent: currency
 * for a user, room cards for a club, and adding or deducting bank currency for a player. Users
 * with isManager 6 or higher see the manager target toggle and the bank section, and they alone
 * can open the gold/card selector. isCZGold starts false (card mode), and in card mode the entered
 * count is multiplied by BackUI.oneKaGold before sending. Server replies arrive through OnResCX,
 * ResClubCZ and ResChangeBankGold.
 */
using UnityEngine;
using UnityEngine.UI;

public class CHBackGroundCZ : MonoBehaviour {
    public InputField remarkInput;
    public InputField uidInput;
    public InputField count;
    public InputField clubid;
    public InputField clubcount;
    public Text info;
    public MyToggle managerType;
    public MyToggle userType;
    public GameObject banker;
    public InputField bankuid;
    public InputField bankcount;
    public InputField bankremark;

    Text czbili_t;

    /// <summary>
    /// The amount to send, fixed by CoreNowCount when the recharge is requested rather than when it
    /// is confirmed.
    /// </summary>
    long nowCount;

    private void Awake()
    {

        czbili_t = Tool.FindFormatLocal(transform, "center/kaorgold/czbili").GetComponent<Text>();
        czbili_t.text = "提示：1张卡对应 " + "11000000" + "金币";

        kaorgoldtext_t = Tool.FindFormatLocal(transform, "center/kaorgold/kaorgoldtext").GetComponent<Text>();
        Tool.AddOnClick(Tool.FindFormatLocal(transform, "center/kaorgold"), OnClickKaorGold);
        // isCZGold is still false here, so the label starts in card mode.
        kaorgoldtext_t.text = isCZGold ? "充金币" : "充卡";
        kaorgoldbg_t = Tool.FindFormatLocal(transform, "center/kaorgold/kaorgoldbg");
        Tool.AddOnClick(Tool.FindFormatLocal(transform, "center/kaorgold/kaorgoldbg/gold"), OnClickKaorgoldType, 0);
        Tool.AddOnClick(Tool.FindFormatLocal(transform, "center/kaorgold/kaorgoldbg/ka"), OnClickKaorgoldType, 1);
        // The bank section is shown only to users at level 6 or higher.
        banker.gameObject.SetActive((GameManager.user.isManager >= 6));
    }
    private void OnEnable()
    {
        // Remaining cards are managerGold divided by oneKaGold using integer division; the value
        // is refreshed on every enable.
        info.text = "剩余代理卡：" + (GameManager.user.managerGold / BackUI.oneKaGold).ToString();
        if (GameManager.user.isManager >= 6)
        {
            info.text = " ";
        }
        ((managerType)).gameObject.SetActive(GameManager.user.isManager >= 6);
    }
    private void Start()
    {
        if (GameManager.user.isManager >= 6)
        {
            managerType.OnClick();
        }
    }




    public void OnClickCZ()
    {
        if (string.IsNullOrEmpty(uidInput.text))
        {
            CommonController.ShowMessage("ID为空");
            return;
        }
        if (string.IsNullOrEmpty(count.text))
        {
            CommonController.ShowMessage("充值数量不能为空");
            return;
        }
        // Converts the amount before the popup opens, so OnSureCZGold sends the converted value.
        CoreNowCount();
        string str = managerType.isOn ? "充值代理币：" : "充值玩家币：";
        CommonController.ShowPopUp("将为用户：" + MyText.SetRed(uidInput.text) + str + MyText.SetBlue(count.text) + "，是否确认充值", OnSureCZGold);
    }
    public void CoreNowCount()
    {
        if (string.IsNullOrEmpty(count.text)) return;
        // In card mode the count becomes a gold value, e.g. 2 cards becomes 2 × oneKaGold.
        nowCount = long.Parse(count.text);
        if (!isCZGold)
        {
            nowCount *= BackUI.oneKaGold;
        }
    }
    void OnSureCZGold()
    {
        CommonController.ShowLog(true);
        JSONObject json = new JSONObject();
        // targetType is 1 when the manager toggle is on and 0 otherwise.
        json.AddField("targetType", managerType.isOn ? 1 : 0);
        json.AddField("targetUID", uidInput.text);
        json.AddField("remark", remarkInput.text);
        json.AddField("goldCount", nowCount);
        json.AddField("uid", GameManager.user.uid);
        MyClient.ins.Send(MsgEnum.Chongzhi, json);
    }




    public void OnClickClubCZ()
    {
        if (string.IsNullOrEmpty(clubid.text))
        {
            CommonController.ShowMessage("ClubID为空");
            return;
        }
        if (string.IsNullOrEmpty(clubcount.text))
        {
            CommonController.ShowMessage("充值数量不能为空");
            return;
        }
        CommonController.ShowPopUp("将为俱乐部：" + MyText.SetRed(clubid.text) + "\n充值房卡" + MyText.SetBlue(clubcount.text) + "，\n是否确认充值", OnSureCZ);
    }

    void OnSureCZ()
    {
        CommonController.ShowLog(true);
        JSONObject json = new JSONObject();
        json.AddField("clubid", clubid.text);
        // The count is sent as the raw input text, not parsed.
        json.AddField("changeCount", clubcount.text);
        MyClient.ins.Send(MsgEnum.Club_CZClubCard, json);
    }

    public void OnResCX(JSONObject data)
    {
        CommonController.ShowLog(false);
        CommonController.ShowMessage(data.GetString("msg"));
        // Success is detected by an exact match on the returned message text.
        if (data.GetString("msg") == "充值成功")
        {
            print("充值成功");
            if (GameManager.user.isManager >= 6)
            {
                info.text = " ";
            }
            else
            {
                // Lower managers spend their own balance: the goldCount echoed by the server is
                // deducted, and the card count is shown again.
                GameManager.user.managerGold -= data.GetInt64("goldCount");
                info.text = "剩余代理卡：" + (GameManager.user.managerGold / BackUI.oneKaGold).ToString();
            }
        }
    }

    public void ResClubCZ(JSONObject data)
    {
        CommonController.ShowLog(false);
        CommonController.ShowMessage(data.GetString("msg"));
    }



    private Transform kaorgoldbg_t;
    Text kaorgoldtext_t;
    public void OnClickKaorGold()
    {
        // Users below level 6 cannot open the selector, so they stay in card mode.
        if (GameManager.user.isManager < 6)
        {
            CommonController.ShowMessage("仅支持充卡功能");
            return;
        }
        kaorgoldbg_t.gameObject.SetActive(!kaorgoldbg_t.gameObject.activeSelf);
    }

    bool isCZGold;
    public void OnClickKaorgoldType(int type = 0)
    {
        // Type 0 selects gold; any other value selects cards.
        isCZGold = type == 0;
        kaorgoldtext_t.text = isCZGold ? "充金币" : "充卡";
        kaorgoldbg_t.gameObject.SetActive(false);
    }





    public void OnClickBankSure()
    {
        if (string.IsNullOrEmpty(bankuid.text))
        {
            CommonController.ShowMessage("请输入银行玩家ID");
            return;
        }
        if (string.IsNullOrEmpty(bankcount.text))
        {
            CommonController.ShowMessage("请输入银行扣除数量");
            return;
        }
        long bankcountInt = long.Parse(bankcount.text);
        string str = "";
        // The sign only chooses the wording: a positive value uses the add text, zero or negative
        // uses the deduct text, and the raw text is sent with its sign.
        if (bankcountInt > 0)
        {
            str = "是否确认为玩家增加银行币：" + bankcountInt;
        }
        else
        {
            str = "是否确认扣除玩家银行币：" + bankcountInt;
        }
        CommonController.ShowPopUp(str, BankSure);
    }

    void BankSure()
    {
        JSONObject json = new JSONObject();
        json.AddField("targetUID", bankuid.text);
        json.AddField("count", bankcount.text);
        json.AddField("remark", bankremark.text);
        MyClient.ins.Send(MsgEnum.ChangeBankGold, json);
    }

    public void ResChangeBankGold(JSONObject msg)
    {
        // The reply's contents are not read.
        CommonController.ShowMessage("操作成功");
    }
}

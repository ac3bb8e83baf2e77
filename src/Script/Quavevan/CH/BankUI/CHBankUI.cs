/*
 * Compact deposit and withdraw panel without a record list. The entered amount is parsed into
 * changeCount, signed by the in toggle and sent as a ChangeStorage request. ResChange then applies
 * the server's reply to the user's gold and storage and refreshes the gold displays. The record
 * button opens the full bank window through BankController.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class CHBankUI : MonoBehaviour {
    private MyToggle out_t;
    private MyToggle in_t;
    private Text res_t;
    private InputField countInputField_t;
    private long changeCount;
    private void Start()
    {
        FindChild();
        res_t.text = "存款箱：" + MyText.SetRed(GameManager.user.storage.ToString());
    }
    private void FindChild()
    {
        countInputField_t = Tool.FindFormatLocal(transform, "count/countInputField").GetComponent<InputField>();
        Tool.AddOnClick(Tool.FindFormatLocal(transform, "sure"), OnClickSure, true);
        res_t = Tool.FindFormatLocal(transform, "res").GetComponent<Text>();
        out_t = Tool.FindFormatLocal(transform, "out").GetComponent<MyToggle>();
        in_t = Tool.FindFormatLocal(transform, "in").GetComponent<MyToggle>();
        Tool.AddOnClick<bool>(Tool.FindFormatLocal(transform, "record"),
            BankController.ShowView, true);
    }
    /// <summary>
    /// 获取输入的金币
    /// </summary>
    /// <returns></returns>
    private bool GetCount()
    {
        if (string.IsNullOrEmpty(countInputField_t.text))
        {
            CommonController.ShowMessage("请输入金额", 2);
            return false;
        }
        try
        {
            // long.Parse failures, from non-numeric or out-of-range text, show the invalid-amount
            // message and return false.
            changeCount = long.Parse(countInputField_t.text);
        }
        catch (System.Exception e)
        {
            CommonController.ShowMessage("请输入正确的金额", 2);
            return false;
        }
        return true;
    }
    /// <summary>
    /// 点击存取按钮
    /// </summary>
    public void OnClickSure()
    {
        if (GetCount())
        {
            JSONObject data = new JSONObject();
            // With in_t on, the amount is sent as a deposit; otherwise it is negated as a
            // withdrawal.
            if (in_t.isOn)
            {
                data.AddField("count", changeCount);
            }
            else
            {
                data.AddField("count", -changeCount);
            }
            MyClient.ins.Send(MsgEnum.ChangeStorage, data);
        }
    }
    public void OnClickGet()
    {
        // Always withdraws, whatever the toggles show, by negating the amount.
        if (GetCount())
        {
            JSONObject data = new JSONObject();
            data.AddField("count", -changeCount);
            MyClient.ins.Send(MsgEnum.ChangeStorage, data);
        }
    }
    public void ResChange(JSONObject data)
    {
        CommonController.ShowMessage("操作成功", 2);
        // A positive count moves gold into storage and a negative one moves it back. For example,
        // 300 lowers gold by 300 and raises storage by 300.
        long change = data.GetInt64("count");
        GameManager.user.storage += change;
        GameManager.user.gold -= change;
        if (HallController.UI != null)
        {
            HallController.UI.goldText.text = GameManager.user.gold.ToString();
        }
        if (CHGameController.UI != null)
        {
            CHGameController.UI.UpdateUserGold();
        }
        // This panel has no record list, so only the storage label is refreshed.
        res_t.text = "存款箱：" + GameManager.user.storage;
    }
	
}

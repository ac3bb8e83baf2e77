/*
 * Collects an account name and password, asks for confirmation in a popup, and sends a register
 * message only when the user confirms; OnResCreate then reports the reply, treating code 1 as
 * success. A second sub-panel under "changepwd" follows the same validate, confirm, send pattern
 * to set a new password for a given uid. Its input fields and button are looked up in Awake, so
 * OnClickChangePWD and OnClickSureChangePWD rely on Awake having run first.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class CHBackGroundCreateAccount : MonoBehaviour
{
    public InputField userName;
    public InputField pwd;

    public void OnClickCreate()
    {
        if (string.IsNullOrEmpty(userName.text))
        {
            CommonController.ShowMessage("账号不能为空", 2);
            return;
        }
        if (string.IsNullOrEmpty(pwd.text))
        {
            CommonController.ShowMessage("密码不能为空", 2);
            return;
        }
        // The popup holds OnSureCreate as its confirm callback, so nothing is sent if the user
        // cancels.
        CommonController.ShowPopUp("将创建用户名："+MyText.SetRed(userName.text)+" 密码："+MyText.SetBlue(pwd.text)+"，是否确认创建", OnSureCreate);
    }

    private void OnSureCreate()
    {
        RegisterAccountInfo info = new RegisterAccountInfo();
        info.account = userName.text;
        // The account text is also parsed as the numeric uid, so it must hold a value that
        // long.Parse accepts, and it is reused again as the nick name.
        info.uid = long.Parse(userName.text);
        info.belong = 0;
        info.nickName = userName.text;
        info.pwd = pwd.text;
        info.isRobot = 0;
        MyClient.ins.Send<RegisterAccountInfo>(MsgEnum.register, info);
    }

    public void OnResCreate(JSONObject data)
    {
        // Any code other than 1 is reported as the account already being in use.
        if (data.GetInt("code") == 1)
        {
            CommonController.ShowMessage("注册账号成功",2);
        }
        else
        {
            CommonController.ShowMessage("该账号已被使用，请重新注册", 2);
        }
    }
    InputField accountInputField_t;
    InputField pwdInputField_t;
    public void Awake()
    {
        accountInputField_t = Tool.FindFormatLocal(transform, "changepwd/accountInputField").GetComponent<InputField>();
        Tool.AddOnClick(Tool.FindFormatLocal(transform, "changepwd/sureChangePwd"), OnClickChangePWD);
        pwdInputField_t = Tool.FindFormatLocal(transform, "changepwd/pwdInputField").GetComponent<InputField>();
    }
    public void OnClickChangePWD()
    {
        // The password is checked before the uid, so when both are empty only the password message
        // appears.
        if (string.IsNullOrEmpty(pwdInputField_t.text))
        {
            CommonController.ShowMessage("请输入要修改的密码", 2);
            return;
        }
        if (string.IsNullOrEmpty(accountInputField_t.text))
        {
            CommonController.ShowMessage("请输入uid", 2);
            return;
        }
        CommonController.ShowPopUp("是否确定将账号：" + MyText.SetBlue(accountInputField_t.text) + " 的密码设置为：" + MyText.SetBlue(pwdInputField_t.text), OnClickSureChangePWD);
    }

    public void OnClickSureChangePWD()
    {
        JSONObject data = new JSONObject();
        data.AddField("pwd", pwdInputField_t.text);
        // The uid goes out as the raw field text, not parsed to a number.
        data.AddField("uid", accountInputField_t.text);
        MyClient.ins.Send(MsgEnum.ChangePWD, data);
    }
}

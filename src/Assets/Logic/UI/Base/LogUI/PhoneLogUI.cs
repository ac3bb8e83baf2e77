/*
 * Drives phone login. It requests a voice or SMS code, counts down 60 seconds before another
 * request is allowed, then sends the phone number and code to log in. Server replies come back
 * through OnPhoneRegister, which hides the loading indicator and, for a first registration, shows
 * the new account and password. Update and the request handler share leftTime, which acts as both
 * the countdown and its on/off switch.
 */
using UnityEngine;
using UnityEngine.UI;

public class PhoneLogUI : WindowBase {
    public Button shortYanzheng;
    public Button soundYanzheng;
    public InputField phoneNumInput;
    public InputField codeInput;

    private float leftTime;
    private float nowTime;
    public Text showLeftTime;
    private bool canClick = true;

    // 1:语音 2：短信
    public void OnClickYanzheng(int type) {
        string phoneNum = phoneNumInput.text;

        // Only the length is checked; the characters are not.
        if (phoneNum.Length != 11) {
            CommonController.ShowMessage("请输入十一位有效电话号码", 2f);
            return;
        }

        // This starts the countdown in Update. nowTime is not reset here, so the first tick can
        // come on the next frame if a second has already passed since the last one.
        leftTime = 60;

        CommonController.ShowLog(true);
        JSONObject send = new JSONObject();
        send.AddField("type", type);
        send.AddField("phoneNumber", phoneNum);
        MyClient.ins.Send(MsgEnum.GetPhoneCode, send);
    }

    public void OnPhoneRegister(JSONObject data) {
        CommonController.ShowLog(false);
        if (data.GetInt("code") == 1) {
            // 第一次注册返回账号密码
            leftTime = -1;
            showLeftTime.text = "首次登录注册账号：" + MyText.SetBlue(data.GetString("account")) + "     密码：" +
                                MyText.SetGreen(data.GetString("password")) + "\n请保存好您的账号和密码,再次点击登录进入游戏";
        }
    }

    public void OnClickPhoneLog() {
        string phoneNum = phoneNumInput.text;
        string code = codeInput.text;

        // Only a minimum length of 4 is enforced. The phone number is not re-validated here.
        if (code.Length < 4) {
            CommonController.ShowMessage("请输入正确的验证码格式", 2f);
            return;
        }

        CommonController.ShowLog(true);
        JSONObject send = new JSONObject();
        send.AddField("code", code);
        send.AddField("phoneNumber", phoneNum);
        MyClient.ins.Send(MsgEnum.PhoneLog, send);
    }

    private void OnEnable() {
        leftTime = 0;
        soundYanzheng.interactable = shortYanzheng.interactable = true;
        showLeftTime.text = "";
    }

    private void Update() {
        // leftTime drops by one at most once per second. While it stays above zero, both request
        // buttons are locked. When it reaches exactly zero, the text is cleared and the buttons
        // are re-enabled.
        if (leftTime > 0 && Time.time - nowTime >= 1) {
            nowTime = Time.time;

            leftTime--;
            if (leftTime > 0) {
                soundYanzheng.interactable = shortYanzheng.interactable = false;
                showLeftTime.text = "已发送：" + MyText.SetBlue(leftTime.ToString()) + "s\n" +
                                    "若不能收到短信验证码，请点击【语音验证】";
            } else if (leftTime == 0) {
                showLeftTime.text = "";
                soundYanzheng.interactable = shortYanzheng.interactable = true;
            }
        }
    }
}

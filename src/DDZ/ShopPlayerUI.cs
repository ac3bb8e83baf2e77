/*
 * Shop window for the player's profile and delivery details. Awake locates the child widgets and
 * wires back to HideWindow and the submit image to ReqSelfMEssage, and every OnEnable refills the
 * view from GameManager.user. Submitting sends the three input fields to the server.
 * ResSelfMessage then copies the server's echoed values into GameManager.user and redraws through
 * UpdataPlayer.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 商城界面中的提交个人信息窗口
/// </summary>
public class ShopPlayerUI : WindowBase
{
    public RawImage head;
    public Image vip;

    public Text nameText;
    public Text uidText;
    public Text ipText;

    public InputField dizhi;
    public InputField tele;
    public InputField nickname;

    public Button back;
    public Button req;

    private void Awake()
    {
        FindGetChild();
    }

    private void OnEnable()
    {
        UpdataPlayer();
    }

    private void FindGetChild()
    {
        head = transform.Find("player").Find("head").GetComponent<RawImage>();
        vip = head.transform.Find("vip").GetComponent<Image>();

        nameText = transform.Find("player").Find("nickname").Find("nickname").GetComponent<Text>();
        uidText = transform.Find("player").Find("id").Find("id").GetComponent<Text>();
        ipText = transform.Find("player").Find("ip").Find("ip").GetComponent<Text>();

        dizhi = transform.Find("message").Find("adress").Find("InputField").GetComponent<InputField>();
        tele = transform.Find("message").Find("tel").Find("InputField").GetComponent<InputField>();
        nickname = transform.Find("message").Find("id").Find("InputField").GetComponent<InputField>();

        back = transform.Find("bg").Find("back").GetComponent<Button>();
        back.onClick.AddListener(HideWindow);

        req = transform.Find("message").Find("Image").GetComponent<Button>();
        req.onClick.AddListener(ReqSelfMEssage);
    }

    public void UpdataPlayer()
    {
        nameText.text = GameManager.user.nickName;
        uidText.text = GameManager.user.uid.ToString();
        ipText.text = GameManager.user.ip;
        // Hyphens are stripped from the address, phone and name fields before they appear in the
        // inputs.
        dizhi.text = GameManager.user.Address.Replace("-", "");
        tele.text = GameManager.user.phoneNumber.ToString().Replace("-", "");
        nickname.text = GameManager.user.xingming.Replace("-", "");
        string url = GameManager.user.headUrl;
        // Strings of five or more characters are treated as a remote image address with quotes
        // removed; shorter ones pick a bundled texture, for example "3" loads "heads/head3".
        if (url.Length >= 5)
        {
            url = url.Replace("\"", "");
            HeadManager.ins.GetHead(head, url);
        }
        else
        {
            head.texture = Resources.Load<Texture>("heads/head" + url);
        }

        vip.gameObject.SetActive(GameManager.user.isVIP == 1);
    }

    /// <summary>
    /// 发送提交个人信息请求
    /// </summary>
    public void ReqSelfMEssage()
    {
        // Turned off again in ResSelfMessage once the server answers.
        CommonController.ShowLog(true);
        UserInfo info = new UserInfo();
        info.Address = dizhi.text;
        info.phoneNumber = tele.text;
        // Fields are sent as typed; nothing here checks for empty input.
        info.xingming = nickname.text;
        MyClient.ins.Send<UserInfo>(MsgEnum.ShopUpAddressAndName, info);
    }
    /// <summary>
    /// 收到更新了 提交个人信息 响应
    /// </summary>
    /// <param name="data"></param>
    public void ResSelfMessage(JSONObject data)
    {
        CommonController.ShowLog(false);
        CommonController.ShowMessage(MyText.SetYellow("提交信息成功"), 2);
        // Takes the stored values from the reply rather than from the input fields, so the view
        // shows what the server accepted.
        UserInfo info = data.DeserializeObject<UserInfo>();
        GameManager.user.phoneNumber = info.phoneNumber;
        GameManager.user.xingming = info.xingming;
        GameManager.user.Address = info.Address;
        UpdataPlayer();
    }
}

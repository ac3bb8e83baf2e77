/*
 * Runs the login window: it resolves its child widgets, wires their buttons, reads a launch string
 * from a native function and fills the account fields from remembered logins. Account login
 * validates the fields and sends a JSON request through MyClient.AccountLog; ResAccountLog then
 * takes the server reply, stores the user in GameManager, saves the account list and either joins
 * a room directly or goes on to the hall or room reconnection. Guest login builds a profile whose
 * nickname is picked from a text resource. The code shares state through the PlayerPrefs keys
 * "Agree", "accountRecords", "account", "pwd" and "lastLogInfo", and through the static
 * lastAccount/lastpwd.
 */
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine;
using UnityEngine.UI;
using System.Runtime.InteropServices;
using System;
using Debug = UnityEngine.Debug;

public class LogUI : WindowBase
{
    /// <summary>
    /// "__Internal" binds to a function linked into the player itself. Where no such function
    /// exists the call fails, and the try/catch in Awake logs the error.
    /// </summary>
    [DllImport("__Internal", EntryPoint = "StringReturnValueFunction")]
    static extern string StringReturnValueFunction();
    public Image logbg;
    /// <summary>
    /// Public and static, so the last launch string outlives any single window instance.
    /// </summary>
    public static string UrlMsg = string.Empty;
    public GameObject youkelog, accountlog;
    public InputField wxidInput, accountInput, pwdInput;
    public MyToggle agreeTogger;
    public Button youkeButton, wxidButton, accountButton, agreeButton;
    /// <summary>
    /// Set only after a successful account login. ShowRecordAccount uses them before the stored
    /// records, so a recreated window shows the most recent login.
    /// </summary>
    public static string lastAccount = "", lastpwd = "";
    string startAccount, startPwd;
    LogAccountRecordUI accountScroll_t;
    public void Awake()
    {
        FindGetChild();
        // Windows and WebGL always show the account panel, the 远程6688 address type hides both
        // panels, and every other case shows the account panel. The guest panel youkelog is never
        // switched on here.
        if (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WebGLPlayer)
        {
            youkelog.gameObject.SetActive(false);
            accountlog.gameObject.SetActive(true);
        }
        else if (GameManager.ins.AddRessType == GameManager.AddRessEnum.远程6688)
        {
            youkelog.gameObject.SetActive(false);
            accountlog.gameObject.SetActive(false);
        }
        else
        {
            youkelog.gameObject.SetActive(false);
            accountlog.gameObject.SetActive(true);
        }
        // A failure while reading the launch string is only logged, so ShowRecordAccount still
        // runs.
        try
        {
            Debug.Log("开始获取 web 启动参数 1");
            GetUrl();
            Debug.Log("获取启动参数完成");
        }
        catch (Exception e)
        {
            Debug.Log("获取 web 启动出错 " + e);
        }
        ShowRecordAccount();
    }
    private void GetUrl()
    {
        UrlMsg = StringReturnValueFunction();
        Debug.Log("获取到启动参数： " + UrlMsg);
        // Every '?' is removed, not just a leading one: "?a=1?b" becomes "a=1b".
        UrlMsg = UrlMsg.Replace("?", "");
    }
    public void OnEnable()
    {
        // Restores the stored agreement state each time the window is enabled. The value defaults
        // to 0 when nothing has been saved, and Agree writes it back.
        int tempagree = PlayerPrefs.GetInt("Agree", 0);
        Agree(tempagree);
    }
    /// <summary>
    /// Does nothing while disconnected. Launch info that contains an account takes priority over
    /// stored records, and with zidong set it logs in at once and returns.
    /// </summary>
    public void Start2()
    {
        if (!MyClient.ins.isConnect) return;
        Debug.Log("包含 " + PlayerPrefs.HasKey("accountRecords"));
        if (GameManager.ins.startInfo != null && GameManager.ins.startInfo.ContainsKey("account"))
        {
            var startInfo = GameManager.ins.startInfo;
            string account = startInfo.GetString("account");
            string pwd = startInfo.GetString("pwd");
            accountInput.text = account;
            pwdInput.text = pwd;
            if (GameManager.ins.zidong)
            {
                OnClickAccountLog();
                CommonController.ShowLog(true, false);
                CommonController.ShowMessage("自动登录中", 2);
                return;
            }
        }
        else if (PlayerPrefs.HasKey("accountRecords"))
        {
            ShowRecordAccount();
            if (GameManager.ins.zidong)
            {
                OnClickAccountLog();
            }
        }
    }
    /// <summary>
    /// Fills the fields from the in-memory last login if there is one, and otherwise from the first
    /// stored record. Any failure, including an empty array where infos[0] does not exist, deletes
    /// the key, so later calls skip this block.
    /// </summary>
    public void ShowRecordAccount()
    {
        if (PlayerPrefs.HasKey("accountRecords"))
        {
            Debug.Log("读取账号记录");
            try
            {
                if (!string.IsNullOrEmpty(lastAccount))
                {
                    ShowAccountAndPWD(lastAccount, lastpwd);
                }
                else
                {
                    JSONObject arrayData = new JSONObject(PlayerPrefs.GetString("accountRecords"));
                    var infos = arrayData.ToArrayJson();
                    UserInfo info = infos[0].DeserializeObject<UserInfo>();
                    ShowAccountAndPWD(info.wxid, info.pwd);
                }
            }
            catch (Exception)
            {
                Debug.Log("读取账号记录出错，删除账号记录");
                PlayerPrefs.DeleteKey("accountRecords");
            }
        }
    }
    /// <summary>
    /// Reused across guest-login clicks. It is replaced with a fresh object only when the input
    /// parses as an integer.
    /// </summary>
    JSONObject lastLogInfo = new JSONObject();
    public void OnDestroy()
    {
    }
    void FindGetChild()
    {
        youkelog = transform.Find("youkelog").gameObject;
        accountlog = transform.Find("accountPwdLog").gameObject;
        wxidInput = youkelog.transform.Find("InputField").GetComponent<InputField>();
        accountInput = accountlog.transform.Find("accountInputField").GetComponent<InputField>();
        pwdInput = accountlog.transform.Find("pwdInputField").GetComponent<InputField>();
        agreeTogger = transform.Find("agree").GetComponent<MyToggle>();
        agreeTogger.AddOnClickListener<MyToggle>(OnClickToggle, agreeTogger);
        youkeButton = youkelog.transform.Find("youkelog").GetComponent<Button>();
        youkeButton.onClick.AddListener(OnClickLog);
        wxidButton = transform.Find("wechatLog").GetComponent<Button>();
        wxidButton.onClick.AddListener(OnClickWeChatLog);
        accountButton = transform.Find("accountPwdLog").Find("Button").GetComponent<Button>();
        accountButton.onClick.AddListener(OnClickAccountLog);
        agreeButton = agreeTogger.transform.Find("Image").GetComponent<Button>();
        agreeButton.onClick.AddListener(OnClickAgree);
        accountScroll_t = Tool.FindFormatLocal(transform, "accountPwdLog/accountScroll").GetComponent<LogAccountRecordUI>();
        Tool.AddOnClick(Tool.FindFormatLocal(transform, "accountPwdLog/accountInputField/moreAccount"), OnClickMoreAccount);
    }
    /// <summary>
    /// Saves the value and updates the toggle's display. Any value other than 1 is shown as
    /// unchecked.
    /// </summary>
    public void Agree(int agree)
    {
        PlayerPrefs.SetInt("Agree", agree);
        agreeTogger.JustShow(agree == 1);
    }
    string apkPath = "";
    /// <summary>
    /// Guest login. It first loads the nickname list and restarts the connection if it is down. An
    /// empty input falls back to the wxid saved under "lastLogInfo", and only when that key is
    /// missing does it ask for an account.
    /// </summary>
    public void OnClickLog()
    {
        ReadFile();
        if (!MyClient.ins.isConnect)
        {
            MyClient.ins.StartConnect(false);
            CommonController.ShowMessage("未连接服务器，正在重新连接", 2);
            return;
        }
        var s = wxidInput.text;
        int id;
        // When parsing fails, TryParse leaves id at 0, so the nickname index becomes 0.
        if (int.TryParse(s, out id))
        {
            lastLogInfo = new JSONObject();
        }
        if (s.Length < 1)
        {
            if (!PlayerPrefs.HasKey("lastLogInfo"))
            {
                CommonController.ShowMessage("请输入账号", 2);
                return;
            }
            JSONObject lastInfo = new JSONObject(PlayerPrefs.GetString("lastLogInfo"));
            lastLogInfo.AddField("wxid", lastInfo.GetString("wxid"));
        }
        else
        {
            lastLogInfo.AddField("wxid", s);
        }
        lastLogInfo.AddField("headimgurl", "http://avatar.example/mmopen/default/132");
        // The double modulo keeps the index in range for negative ids. For id -7 and 5 names: -7 %
        // 5 = -2, then (-2 + 5) % 5 = 3.
        lastLogInfo.AddField("nickname", list[((id % list.Count) + list.Count) % list.Count]);
        lastLogInfo.AddField("sex", 1);
        lastLogInfo.AddField("city", "Chengdu");
        lastLogInfo.AddField("mark", GameManager.ins.mark.ToString());
        lastLogInfo.AddField("country", "CN");
        lastLogInfo.AddField("lastLogType", 1);
        lastLogInfo.AddField("act", 1);
        lastLogInfo.AddField("openid", "-");
        lastLogInfo.AddField("lastLogTime", DateTime.Now.ToString());
        MyClient.WXLog(lastLogInfo);
    }
    IEnumerator WaitDo()
    {
        yield return new WaitForFixedUpdate();
    }
    /// <summary>
    /// Nicknames, one for each line of the Txt/网名 text resource. ReadFile appends to it.
    /// </summary>
    List<string> list = new List<string>();
    void ReadFile()
    {
        string path = Resources.Load<TextAsset>("Txt/网名").text;
        list.AddRange(path.Split('\n'));
        // Only the first entry is checked: a leading empty line or a single-space line is dropped.
        if (list[0] == " " || string.IsNullOrEmpty(list[0]))
        {
            list.RemoveAt(0);
        }
    }
    public void OnClickPhoneLog()
    {
        // Phone login opens only once the agreement value stored in PlayerPrefs is 1.
        if (PlayerPrefs.GetInt("Agree") == 1)
        {
            PhoneLogController.ShowView(true);
        }
        else
        {
            CommonController.ShowMessage("请先同意用户协议", 2);
        }
    }
    public void OnClickWeChatLog()
    {
        Debug.Log("点击微信登录");
        if (!MyClient.ins.isConnect)
        {
            MyClient.ins.StartConnect(false);
            CommonController.ShowMessage("未连接服务器，正在重新连接", 2);
            return;
        }
        if (PlayerPrefs.GetInt("Agree") != 1)
        {
            CommonController.ShowMessage("请先同意用户协议", 2);
        }
    }
    /// <summary>
    /// The password is always written to PlayerPrefs, and the account only if it parses as an
    /// integer, both before any validation. So even an empty password is stored. The empty-field
    /// checks come before the connection check, so a reconnect is triggered only for complete
    /// input.
    /// </summary>
    public void OnClickAccountLog()
    {
        int accountValue;
        if (int.TryParse(accountInput.text, out accountValue))
        {
            PlayerPrefs.SetInt("account", accountValue);
        }
        PlayerPrefs.SetString("pwd", pwdInput.text);
        if (string.IsNullOrEmpty(accountInput.text))
        {
            CommonController.ShowMessage("请输入账号", 2);
            return;
        }
        if (string.IsNullOrEmpty(pwdInput.text))
        {
            CommonController.ShowMessage("请输入密码", 2);
            return;
        }
        if (!MyClient.ins.isConnect)
        {
            MyClient.ins.StartConnect(false);
            CommonController.ShowMessage("未连接服务器，正在重新连接", 2);
            return;
        }

        JSONObject AccountInfo = new JSONObject();
        AccountInfo.AddField("account", accountInput.text);
        AccountInfo.AddField("pwd", pwdInput.text);
        // lastLogType and act are 2 here and 1 in the guest payload built by OnClickLog.
        AccountInfo.AddField("lastLogType", 2);
        AccountInfo.AddField("lastLogTime", DateTime.Now.ToString());
        AccountInfo.AddField("act", 2);
        AccountInfo.AddField("version", "3");
        MyClient.AccountLog(AccountInfo);
    }
    public void OnClickToggle(MyToggle t)
    {
        Agree(t.isOn ? 1 : 0);
    }
    public void OnClickAgree()
    {
        AgreeController.ShowView(false);
    }
    /// <summary>
    /// Starts an executable with json as its whole argument string. UseShellExecute is false, so
    /// the file is run directly rather than through the shell, and any start failure is only
    /// logged.
    /// </summary>
    public void StartByValue(string path, string json)
    {
        try
        {
            Process myProcess = new Process();
            ProcessStartInfo startInfo = new ProcessStartInfo(path, json);
            myProcess.StartInfo = startInfo;
            myProcess.StartInfo.UseShellExecute = false;
            myProcess.Start();
            Debug.Log("启动成功 " + json);
        }
        catch (Exception ex)
        {
            Debug.Log("启动失败 " + "出错原因：" + ex);
        }
    }
    /// <summary>
    /// Completes a login by storing the deserialized user and replacing the literal string "null"
    /// head URL with "1". With RoomInfo.type above 0 it requests re-entry into the game; otherwise
    /// it goes to the hall.
    /// </summary>
    public static void ResWXLog(JSONObject data)
    {
        GameManager.user = data.DeserializeObject<UserInfo>();
        var headUrl = GameManager.user.headUrl;
        if (headUrl == "null")
        {
            GameManager.user.headUrl = "1";
        }
        else
        {
            GameManager.user.headUrl = headUrl;
        }
        CommonController.ShowLog(false, false);
        if (RoomInfo.type > 0)
        {
            CommonController.ShowMessage("正在重新连接房间", 2);
            CommonController.ShowLog(true, false);
            HallUI.ReqInGame();
        }
        else
        {
            CommonController.ShowMessage("登陆成功", 2);
            WindowsManager.ToHall();
        }
    }
    /// <summary>
    /// Rebuilds the record array with the current user first, followed by every stored record with
    /// a different wxid. So a returning account moves to the front and appears once: stored [A,B,C]
    /// and a login as B gives [B,A,C], which ShowRecordAccount then reads as infos[0].
    /// </summary>
    static void SaveAccount()
    {
        //为了保存记录，判断账号是否之前登陆过，使用最新密码
        List<UserInfo> infos = new List<UserInfo>();
        if (PlayerPrefs.HasKey("accountRecords"))
        {
            JSONObject arrayData = new JSONObject(PlayerPrefs.GetString("accountRecords"));
            infos = arrayData.DeserializeObject<List<UserInfo>>();
        }
        // Falls back to an empty list when deserialization yields null.
        if (infos == null)
        {
            infos = new List<UserInfo>();
        }
        UserInfo founduser = infos.Find((UserInfo go) => { return go.wxid == GameManager.user.wxid; });
        if (founduser != null)
        {
            founduser.pwd = GameManager.user.pwd;
        }
        else
        {
            founduser = GameManager.user;
        }
        JSONObject json = new JSONObject();
        json.Add(JSONObject.GetJson(GameManager.user));
        foreach (UserInfo item in infos)
        {
            if (item.wxid != GameManager.user.wxid)
                json.Add(JSONObject.GetJson(item));
        }
        PlayerPrefs.SetString("accountRecords", json.ToString());
    }
    /// <summary>
    /// Setting zidong makes a later Start2 log in automatically. The password comes from the input
    /// field, and SaveAccount then stores it with the user.
    /// </summary>
    public void ResAccountLog(JSONObject data)
    {
        GameManager.ins.zidong = true;
        GameManager.user = data.DeserializeObject<UserInfo>();
        GameManager.user.pwd = pwdInput.text;
        lastAccount = accountInput.text;
        lastpwd = pwdInput.text;
        SaveAccount();
        // Only a user whose isManager is 9, running on the Windows player, reads
        // ManagerConfig.txt. The flag becomes true only when isCHManager is 1, and if the file is
        // missing, or on other platforms, it keeps its earlier value. Any other user always gets
        // false.
        if (GameManager.user.isManager == 9)
        {
            if (Application.platform == RuntimePlatform.WindowsPlayer)
            {

                // Strips the data folder to get the executable's folder: dataPath
                // "C:/Game/App_Data" with product name "App" gives "C:/Game/ManagerConfig.txt".
                string chfilepath = Application.dataPath.Replace($"/{Application.productName}_Data", "") + @"/ManagerConfig.txt";
                if (System.IO.File.Exists(chfilepath))
                {
                    JSONObject hfileinfo = new JSONObject(System.IO.File.ReadAllText(chfilepath));
                    var value = hfileinfo.GetInt("isCHManager");
                    GameManager.ins.isCHKongzhi = value == 1;
                }

            }
        }
        else
        {
            GameManager.ins.isCHKongzhi = false;
        }
        GameManager.ins.SetWinName(Application.productName + " - " + GameManager.user.uid);
        var headUrl = data.GetString("headUrl");
        if (headUrl == "null")
        {
            GameManager.user.headUrl = "1";
        }
        else
        {
            GameManager.user.headUrl = headUrl;
        }
        // For the ch and shz marks, login sends JoinRoom straight away and returns before the
        // ShowLog call and the hall or room branch below.
        if (GameManager.ins.mark == Mark.ch)
        {
            JSONObject j = new JSONObject();
            j.AddField("gameType", 1);//type: 1炸金花  2抢庄牛牛 3
            j.AddField("roomType", 0);
            MyClient.ins.Send(MsgEnum.JoinRoom, j);
            return;
        }
        if (GameManager.ins.mark == Mark.shz)
        {
            JSONObject j = new JSONObject();
            j.AddField("gameType", 3);//type: 1炸金花  2抢庄牛牛 3
            j.AddField("roomType", 0);
            MyClient.ins.Send(MsgEnum.JoinRoom, j);
            return;
        }

        CommonController.ShowLog(false, false);
        if (RoomInfo.type > 0)
        {
            CommonController.ShowMessage("正在重新连接房间", 2);
            CommonController.ShowLog(true, false);
            HallUI.ReqInGame();
        }
        else
        {
            CommonController.ShowMessage("登陆成功", 2);
            WindowsManager.ToHall();
        }
    }
    public void OnClickMoreAccount()
    {
        // Acts as a toggle: a visible list is hidden, and a hidden one is handed this window
        // through UpdateUI.
        if (accountScroll_t.gameObject.activeSelf)
        {
            this.accountScroll_t.gameObject.SetActive(false);
        }
        else
        {
            this.accountScroll_t.UpdateUI(this);
        }
    }
    public void ShowAccountAndPWD(string account, string pwd)
    {
        this.accountInput.text = account;
        this.pwdInput.text = pwd;
    }
}

/*
 * The component bootstraps the client and holds shared state for other classes. Awake publishes
 * the static instance and turns the launch arguments into startInfo. Start then sets resolution
 * and UI scaling, picks a server address unless the launch info already supplied one, and creates
 * the shared managers. After that it either creates MyClient directly or waits for the asset
 * update coroutine first. Static fields such as ins, user, screenScale and isMorePool are read
 * elsewhere. The rest handles Escape input, screenshots, a GPS reading, heartbeat timing and, on
 * Windows, retitling the process's own window.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using UnityEngine;
using UnityEngine.UI;


public class GameManager : MonoBehaviour
{

    public const string selfServerUrl = "https://upload.game-a.example:444";
    #region 界面使用参数         
    public static string accountSavePath;
    public const string version = "3";
    public AddRessEnum AddRessType;
    public bool zidong = false;
    public bool zidongHuodong = false;
    public int canBuy = 0;
    public int GPS = 0;
    public string Address;
    public DebugHelper debugHelper;
    /// <summary>
    /// Time.time of the last half-second connectivity check in FixedUpdate.
    /// </summary>
    float time = 0;
    float ti2 = 0;
    float sendgps;
    /// <summary>
    /// 纬度
    /// </summary>
    public double n = 0;
    /// <summary>
    /// 经度
    /// </summary>
    public double e = 0;
    /// <summary>
    /// Parsed launch info, which stays null when no argument matches a known form. The '&amp;' and
    /// '|' forms always get "account" and "pwd" fields added.
    /// </summary>
    public JSONObject startInfo;
    public NetType netType = NetType.socket;
    #endregion
    public Mark mark;
    /// <summary>
    /// 是否启用聊天
    /// </summary>
    public bool containChat = false;
    public bool isCHKongzhi;
    public bool isJHKongzhi;
    public bool isShowLog;
    public bool isTestClose;
    #region 其他参数
    public static bool inGame = false;
    /// <summary>
    /// Assigned in Awake only when the component is enabled, so a disabled instance never becomes
    /// the shared one.
    /// </summary>
    public static GameManager ins = null;
    public static string LogInfo = "";
    public int Post = 7777;
    public static Vector2 screenSize;
    public static Vector2 screenScale = new Vector2(1, 1);
    public static UserInfo user = new UserInfo();
    public string date = "-1";
    /// <summary>
    /// Set to true by ChooseAddress when the chosen IP is in its fixed list, and never set back to
    /// false here.
    /// </summary>
    public static bool isMorePool = false;
    public static string recordAccount;
    public static string recordPsw;
    #endregion
    public static string ShareAddress = "http://down.game-b.example/AppDown/index2.aspx";
    public string VersionUpInfo = "版本升级信息";
    private string url = "";

    /// <summary>
    /// 全局下载的图片
    /// </summary>
    public Dictionary<string, Texture2D> TextureS = new Dictionary<string, Texture2D>();

    private int nowtime = 0;
    public int nowHearCount = 0;
    public int hearCount;
    private void Awake()
    {
        // Returning here leaves ins unassigned and startInfo null.
        if(!enabled)
        {
            return;
        }
        ins = this;
        if (isShowLog)
        {
            debugHelper.gameObject.SetActive(true);             
        }
        CommonController.ShowMessage("", 0);         
        // This runs in Awake so that startInfo and any launch IP exist before Start decides
        // whether to call ChooseAddress.
        GetStartInfo();          
    }
    public void GetStartInfo()
    {
        try
        {
            string s = "";
            string[] str;
            // The arguments are joined with ';' and split again, so str[1] is the first argument
            // after the executable path. An argument that itself contains ';' is cut, and only its
            // first piece is read.
            foreach (var item in Environment.GetCommandLineArgs())
            {
                s += item.ToString() + ";";
            }
            str = s.Split(';');
            Debug.Log("获取到的启动信息：   count    " + str.Length);
            // Three forms are tried in order: one starting with '{', then one containing '&', then
            // one containing '|'.
            if(str.Length>1&& !string.IsNullOrEmpty(str[1])&& str[1].StartsWith("{"))
            {
                Debug.Log("启动参数json登录");
                  string inf = str[1];
                // Braces with unquoted keys are rebuilt as quoted pairs. For example, {a:1,b:2}
                // becomes {"a":"1","b":"2",}. A value containing ':' keeps only its text up to the
                // second colon, and an item without ':' throws, which the catch below handles.
                if (!inf.StartsWith("{\""))
                {
                    inf = inf.Replace("{", "").Replace("}", "");
                    string[] infs = inf.Split(',');
                    string inf2 = "{";
                    foreach (var item in infs)
                    {
                        string[] inf0 = item.Split(':');
                        inf2 += "\"" + inf0[0] + "\":\"" + inf0[1] + "\",";
                    }
                    inf2 += "}";
                    inf = inf2;
                }
                startInfo = new JSONObject(inf);              
                if (startInfo.ContainsKey("ip"))
                {
                    MyClient.IP = startInfo.GetString("ip");
                }
            }else if (str.Length > 1 && !string.IsNullOrEmpty(str[1]) && str[1].Contains("&"))
            {
                Debug.Log("启动参数&登录");
                // Query-style input is handled the same way. For example, ?u=x&p=y becomes
                // {"u":"x","p":"y",}.
                string inf = str[1].Replace("?", "");                 
                   inf = inf.Replace("{", "").Replace("}", "");
                string[] infs = inf.Split('&');
                string inf2 = "{";
                foreach (var item in infs)
                {
                    string[] inf0 = item.Split('=');
                    inf2 +="\"" + inf0[0] + "\":\"" + inf0[1] + "\",";
                }
                inf2 += "}";
                inf = inf2;
                startInfo = new JSONObject(inf);
                // Credentials come from the first key family present: UserID/UserPass, then
                // userid/password, then u/p.
                if(startInfo.ContainsKey("UserID"))
                {
                    startInfo.AddField("account", startInfo.GetString("UserID"));
                    startInfo.AddField("pwd", startInfo.GetString("UserPass"));
                }else if (startInfo.ContainsKey("userid"))
                {
                    startInfo.AddField("account", startInfo.GetString("userid"));
                    startInfo.AddField("pwd", startInfo.GetString("password"));
                }
                else
                {
                    startInfo.AddField("account", startInfo.GetString("u"));
                    startInfo.AddField("pwd", startInfo.GetString("p"));
                }
                if (startInfo.ContainsKey("ip"))
                {
                    MyClient.IP = startInfo.GetString("ip");
                }
            }
            else if (str.Length > 1 && !string.IsNullOrEmpty(str[1]) && str[1].Contains("|"))
            {
                Debug.Log("get");
                // In the pipe form, the third and fourth fields become account and pwd. Fewer than
                // four fields throws and ends up in the catch.
                string[] inf0 = str[1].Split('|');
                startInfo = new JSONObject();
                startInfo.AddField("account", inf0[2]);
                startInfo.AddField("pwd", inf0[3]);
            }
            else
            {
                Debug.LogError("未获取到第三方启动信息");
            }
        }
        catch (Exception e)
        {
            // Failures are only logged, so startInfo may be null or hold only the fields set
            // before the error.
            Debug.Log("获取启动信息出错 " + e);
        }
    }
    public static void OpenOther()
    {
        string pagkageName = "com.tencent.mm";
        try
        {
            // The plugin method openOtherApp is called on the current Unity activity. Other
            // platforms return without logging anything.
            if(Application.platform ==  RuntimePlatform.Android)
            {
                AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                jo.Call("openOtherApp",pagkageName);//调用插件的方法  
            }
            else
            {
                return;
            }           
            // This success message is logged only after the Java call returns without throwing.
            Debug.Log("打开 apk " + pagkageName + " 成功");
        }
        catch (Exception e)
        {
            Debug.Log("打开 apk " + pagkageName + " 失败");
            Debug.Log(e);
        }
    }
    public void PrintScreen(int type)
    {
        // Captures the whole screen into test.jpg in persistentDataPath, replacing any earlier
        // capture.
        StartCoroutine(CaptureByRect(new Rect(0, 0, Screen.width, Screen.height), Application.persistentDataPath + "/test.jpg", type));
    }
    IEnumerator CaptureByRect(Rect mRect,string mFileName,int type)
    {
        yield return new WaitForEndOfFrame();//务必在帧结束的时候截图，否则游戏画面还没由GPU推送给CPU的时候就回取图片，取到的话是一张黑图
        Texture2D tex = new Texture2D((int)mRect.width, (int)mRect.height, TextureFormat.ARGB32, false);
        // ReadPixels copies from the current render target into the CPU-side texture, and Apply is
        // needed before encoding.
        tex.ReadPixels(mRect, 0, 0);
        tex.Apply();
        byte[] bytes = tex.EncodeToJPG();

        File.WriteAllBytes(mFileName, bytes);
        yield return tex;
        CommonController.ShowMessage("截图成功，正在分享，请勿操作", 2);
    }
    #region 获取版本
    void GetVersion()
    {
        
    }
    #endregion
    //获取屏幕大小
    public void SetScreenSize()
    {
        CanvasScaler scaler = GetComponent<CanvasScaler>();
        // The aspect ratio is compared with 16:9 to decide whether the CanvasScaler matches height
        // or width. At 2400x1080 the ratio is 2.22, so screenSize becomes (1920,1080), matching is
        // set to height, and screenScale.x = 2400/(1080/720*1280) = 1.25.
        if ((float)(Screen.width * 1f / Screen.height) > (16f / 9f))
        {
            float width = Screen.height;
            float height = Screen.height * (16f / 9f);
            screenSize = new Vector2(height, width);
            Debug.Log("宽w   " + Screen.width + " h  " + Screen.height);
            scaler.matchWidthOrHeight = 1f;
            if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
            {
                screenScale = new Vector2((float)Screen.width / ((float)Screen.height / 720 * 1280), 1f);
            }
        }
        else
        {
            float width = Screen.width;
            // This is the narrower-than-16:9 case. At 1280x1024, screenSize becomes (1280,720) and
            // screenScale.y = 1024/720 ≈ 1.42.
            float height = Screen.width * (9f / 16f);
            screenSize = new Vector2(width, height);
            scaler.matchWidthOrHeight = 0f;
            screenScale = new Vector2(1f, (float)Screen.height / ((float)Screen.width / 1280 * 720));
        }
        if (Application.platform == RuntimePlatform.WindowsPlayer)
        {
            // The Windows standalone player always uses unit scale, whatever the branches above
            // set.
            screenScale = Vector2.one;
        }
          // These are ratios against the 1280x720 reference, so 1920x1080 gives (1.5,1.5).
          Manager.screenSize = new Vector2((float)Screen.width / 1280, (float)Screen.height / 720);
    }
    public void SetUrl(string content)
    {
        url = (Address.Contains("://") ? "" : "http://") + Address + "user=2";
        // In the update notes, '|' becomes a line break and double quotes are removed before
        // display.
        content = content.Replace("|", "\n").Replace("\"", "");
        Debug.Log("url  " + url);
        Debug.Log(" Application.platform " + Application.platform);
        if (Application.platform ==  RuntimePlatform.Android ||  Application.platform ==  RuntimePlatform.WindowsEditor)
        {
            AndroidUpdateController.ShowView(false);
            AndroidUpdateController.UI.SetShowUpInfo(content);
        }
    }
    /// <summary>
    /// 点击更新到商店
    /// </summary>
    public void OnClickSureUpdate()
    {
        Debug.Log("url  " + url);
        Application.OpenURL(url);
    }
    /// <summary>
    /// 被人挤掉
    /// </summary>
   public void ByLostOut()
    {
        // Type -1 is one of the two room types in which Update lets Escape offer to quit.
        RoomInfo.type = -1;
        zidong = false; 
        WindowsManager.CloseAll();
        LogController.ShowView(false);
        MyClient.ins.Close();
        CommonController.ShowPopNotice("你的账号在其它地方登陆！");

    }
    /// <summary>l
    /// 设置分辨率
    /// </summary>
    public void SetResuloTion()
    {
        if (Application.platform == RuntimePlatform.WindowsPlayer)
        {
            // This only applies to the Windows standalone player and defaults to 1120. The saved
            // width picks a windowed 16:9 size, and any other stored value leaves the resolution
            // unchanged.
            int screenR = PlayerPrefs.GetInt("screenResolution", 1120);
            Debug.Log("screenResolution: "+ screenR);
            if (screenR == 640)
            {
                Screen.SetResolution(640, 360, false);
                PlayerPrefs.SetInt("screenResolution", 640);
            }
            else if (screenR == 960)
            {
                Screen.SetResolution(960, 540, false);
                PlayerPrefs.SetInt("screenResolution", 960);
            }
            else if (screenR == 1120)
            {
                Screen.SetResolution(1120, 630, false);
                PlayerPrefs.SetInt("screenResolution", 1120);
            }
            else if (screenR == 1280)
            {
                Screen.SetResolution(1280, 720, false);
                PlayerPrefs.SetInt("screenResolution", 1280);
            }
        }
        // Screen-dependent scaling is recomputed after a possible resolution change, and Start
        // calls it again later.
        SetScreenSize();
    }
    void Start()
    {
        HeadManager.Create();
        SetResuloTion();
        // The LAN address type or the editor forces logging on. debugHelper was already handled in
        // Awake, so only DebugInfo is affected by this.
        if(AddRessType == AddRessEnum.局域网 || Application.platform == RuntimePlatform.WindowsEditor)
        {
            isShowLog = true;
        }
        if(isShowLog)
        {
            GetComponent<DebugInfo>().enabled = true;
        }
        // A launch IP was already written to MyClient.IP by GetStartInfo, and ChooseAddress would
        // overwrite it.
        if(startInfo==null|| !startInfo.ContainsKey("ip"))
        ChooseAddress();
        Application.targetFrameRate = 60;
        SetScreenSize();
          // Address is overwritten here regardless of any Inspector value, and SetUrl builds its
          // url from it.
          Address = "share.game-a.example/Share/index.aspx?";      
        Debug.Log(MyClient.IP);
        n = 0;
        e = 0;
        FaceManager.Create(); 
        SoundManager.Create();
        // -1 equals SleepTimeout.NeverSleep, which keeps the device screen on.
        Screen.sleepTimeout = -1;
        DontDestroyOnLoad(this.gameObject);
        // In local mode the client is created immediately and the version check is skipped.
        if (GetComponent<WindowsManager>().useLocal)
        {
            LogController.ShowView(false);
            MyClient.Create();
        }
        else
        {
            Debug.Log("正在检测版本。。。");
            CommonController.ShowMessage("正在检测版本。。。",1);
            StartCoroutine(Starts());
        }
    }
    IEnumerator Starts()
    {
        // A zero-second wait still defers the rest to a later frame.
        yield return new WaitForSeconds(0);
        CommonController.ShowMessage("正在检测版本。。。");
        UpdateAsset update = GetComponent<UpdateAsset>();
        // The client is created only after UpdateAsset.Starts has finished.
        yield return StartCoroutine(update.Starts());
        CommonController.ShowMessage("检测完成，开始游戏");
        Debug.Log("更新完成");
        LogController.ShowView(false);
        // This replaces any port ChooseAddress set, using Post (7777 unless changed in the
        // Inspector).
        MyClient.Port = Post;
        MyClient.Create();
    }
    //开始位置服务
    public void GetGps()
    {
        // Nothing happens, and n and e keep their values, when the user has location disabled.
        if (Input.location.isEnabledByUser)
        {
            StartCoroutine(IGetGps());
        }
    }
    IEnumerator IGetGps()
    {
        // Arguments are the desired accuracy and the update distance, both in metres.
        Input.location.Start(3, 3);    //开启定位服务。
        // This counts fixed steps. At Unity's default 0.02 s step, 500 steps is about 10 seconds.
        int maxWait = 500;
        // Wait until service initializes
        while (Input.location.status == LocationServiceStatus.Initializing && maxWait > 0)
        {
            yield return new WaitForFixedUpdate();
            maxWait--;
        }
        // A failed service reports coordinates as 0,0. Otherwise the last fix is read, and the
        // service is stopped after sending.
        if (Input.location.status == LocationServiceStatus.Failed)
        {
            Debug.Log("获取gps失败，发送0");
            n = 0;
            e = 0;
        }
        else
        {
            n = Input.location.lastData.latitude;
            e = Input.location.lastData.longitude;
        }
        SendGps();
        Input.location.Stop();
    }
    void SendGps()
    {        
    }
    public void StartHeart()
    {
        // Resets the heartbeat counter and records the local time as seconds since midnight. For
        // example, 13:05:09 gives 13*3600+5*60+9 = 47109.
        nowHearCount = hearCount;
        sendgps = 0f;
        string[] inf = DateTime.Now.ToString(@"HH\:mm\:ss").Split(':');
        nowtime = int.Parse(inf[0]) * 60 * 60 + int.Parse(inf[1]) * 60  + int.Parse(inf[2]);
    }
      public void SendHear()
    {        
    }
    public void SetZiDong(bool zidong)
    {
        Debug.Log("setzidong  " + zidong);
        this.zidong = zidong;
    }
    void FixedUpdate()
    {
        if (inGame)
        {
            // Runs only while inGame, at most every 0.5 s. When offline it returns before updating
            // time, so the check then repeats every fixed step until the network returns.
            if (Time.time - time >= 0.5f)
            {
               
                    if (Application.internetReachability == NetworkReachability.NotReachable)
                    {
                    Debug.Log("没有联网！！！");
                    return;
                }
                    time = Time.time;
            }
        }
    }

    void Update()
    {
        #region 系统快捷键
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // In room types 0 and -1, Escape toggles the quit prompt. In local mode on Windows the
            // same press also toggles zidong.
            if(RoomInfo.type == 0|| RoomInfo.type == -1)
            {
                if (CommonController.UI.popUp.gameObject.activeSelf)
                {
                    CommonController.UI.popUp.gameObject.SetActive(false);
                }
                else
                {
                    Debug.Log("show");
                    CommonController.ShowPopUp("是否退出游戏", Application.Quit);
                }
            }           
            if (WindowsManager.ins.useLocal)
            {
                if(Application.platform == RuntimePlatform.WindowsPlayer||Application.platform == RuntimePlatform.WindowsEditor)
                {
                    zidong = !zidong;
                    CommonController.ShowMessage(zidong? "开启自动": "关闭自动");
                }
            }
           
        }
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            // In the editor, Q closes the client connection.
            if(Input.GetKeyDown(KeyCode.Q))
            {
                MyClient.ins.Close();
            }           
        }
        #endregion
    }
    public void SaveTexturePath(string headurl, byte[] bytes)
    {
    }
    /// <summary>
    /// 获取本地头像路径
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    public string GetSpritePath(string str)
    {
        return null;
    }
    /// <summary>
    /// 选择地址
    /// </summary>
    void ChooseAddress()
    {     
        // The LAN option sets only the IP and keeps the current port. The other6688 option picks a
        // host from Application.productName and falls back to one default host, logging an error,
        // for unknown names.
        switch (AddRessType)
        {
            case AddRessEnum.局域网:
                MyClient.IP = "192.168.0.33";
                break;
            case AddRessEnum.远程6688:
                MyClient.IP = "203.0.113.10";
                MyClient.Port = 6688;
                break;
            case AddRessEnum.other6688:
                MyClient.Port = 6688;
                if (Application.productName == "开心乐园"|| Application.productName == "喜来乐"|| Application.productName == "好运连连")
                {
                    MyClient.IP = "server1.game-c.example";
                }
                else if (Application.productName == "千禾娱乐社区")
                {
                    MyClient.IP = "zl.game-d.example";
                }
                else if (Application.productName == "娱乐棋牌游戏")
                {
                    MyClient.IP = "203.0.113.11";
                }
                else if (Application.productName == "星空视频")
                {
                    MyClient.IP = "xk.game-d.example";
                }
                else if (Application.productName == "99娱乐车行" || Application.productName == "99娱乐水浒")
                {
                    MyClient.IP = "203.0.113.12";
                }
                else if (Application.productName == "水浒传")
                {
                    MyClient.IP = "www.game-e.example";
                }
                else if (Application.productName == "金宇娱乐")
                {
                    MyClient.IP = "jy.game-f.example";
                }
                else if (Application.productName == "英雄传奇")
                {
                    MyClient.IP = "www.game-g.example";
                }
                else
                {
                    Debug.LogError("未知地址");
                    MyClient.IP = "www.game-g.example";
                }
                break;          
        }    
        Debug.Log("设置IP： " + MyClient.IP);
        List<string> temp = new List<string>(){"www.game-g.example", "203.0.113.13", "ding.game-h.example", "game.game-i.example" };
        // Marks the IPs in this fixed set by turning on isMorePool.
        if (temp.Contains(MyClient.IP)|| MyClient.IP == "203.0.113.14" || MyClient.IP == "jy.game-f.example"|| MyClient.IP == "203.0.113.15" || MyClient.IP == "game.game-h.example")
        {
            isMorePool = true;
        }
    }
    
    public static string GetDoubStr(double value, int precision = 5)
    {
          // Formats with double's default ToString for the current culture.
          return value.ToString();
    }
    #region 用来给外部拉起时用  第三方平台时
    /// <summary>
    /// Finds this process's top-level window and sets its title, on Windows only.
    /// </summary>
    public void SetWinName(string name)
    {
        if (!OperatingSystem.IsWindows()) return;//user32 只在 Windows 系统上有
        // The process id is passed as lParam so that the callback can compare it with each
        // window's owner.
        IntPtr processHandle = new IntPtr(System.Diagnostics.Process.GetCurrentProcess().Id);
        EnumWindows(EnumWindCallback, processHandle);
        // If no window matched, myWindowHandle keeps whatever value it already had.
        SetWindowTextW(myWindowHandle, name);
    }
    [DllImport("user32", CharSet = CharSet.Unicode, EntryPoint = "SetWindowTextW")]
    private static extern bool SetWindowTextW(IntPtr hwnd, string title);

    [DllImport("user32", EntryPoint = "EnumWindows")]
    private static extern int EnumWindows(EnumWindowsCallBack lpEnumFunc, IntPtr lParam);
    
    [DllImport("user32", EntryPoint = "GetWindowThreadProcessId")]
    private static extern uint GetWindowThreadProcessId(IntPtr hWnd, ref IntPtr lpdwProcessId);
    private delegate bool EnumWindowsCallBack(IntPtr hwnd, IntPtr lParam);
    private IntPtr myWindowHandle;
    /// <summary>
    /// Returning false stops EnumWindows at the first window owned by this process. That handle is
    /// stored for SetWinName.
    /// </summary>
    private bool EnumWindCallback(IntPtr hwnd, IntPtr lParam)
    {
        IntPtr processId = IntPtr.Zero;
        GetWindowThreadProcessId(hwnd, ref processId);
        if (processId == lParam)
        {
            myWindowHandle = hwnd;
            return false;
        }
        return true;
    }
    #endregion
    public enum NetType
    {
        socket,
        websocket
    }
    /// <summary>
    /// The value selects a branch in ChooseAddress, and the LAN value also forces logging on in
    /// Start.
    /// </summary>
    public enum AddRessEnum
    {
        局域网=0,
        远程6688=1,
        other6688=2
    }
}

/*
 * Shows the download screen for a newer Android APK, downloads it and hands it to the installer.
 * Start builds the download URL from the update server, product name and GameManager.ins.date,
 * checks the remote size, then starts at once on LAN/Wi-Fi or asks first on mobile data.
 * SureUpdate starts a Downloader whose callbacks only set the isDone and error flags. Update polls
 * those flags each frame to drive the progress bar and speed text, and offers a retry on error.
 * When the download finishes, Update calls Apply, which asks the current Android activity to
 * install the saved file.
 */
using System.IO;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class AndroidUpdateUI : WindowBase
{
    long downLoadLength;
    public Text upinfo;
    bool isDone = false;
    bool error = false;
    public Slider slider;
    public Text protressText;
    float progress = 0;
    Downloader http;
    string savePath;
    string downUrl = "";
    /// <summary>
    /// Only read in Start, so it must be assigned before this window starts.
    /// </summary>
    public static string updateAddress = "https://update.example:6690"; // 安装包所在的更新服务器（启动时设置）
    float lastRecordprogress=0;
    float lastRecordTime=0;
    public Text loadSpeed;
    void Start()
    {
        downUrl = updateAddress + "/game/" + Application.productName + GameManager.ins.date + ".apk";
        savePath = Application.persistentDataPath + "/game";
        Debug.Log("下载地址：" + downUrl + "\n 保存地址：" + savePath);
        // A date of "-1" stops here, so no size check or download happens.
        if (GameManager.ins.date == "-1") return;
        Debug.Log("当前网络环境   " + Application.internetReachability);
        print("获取大小");
        downLoadLength = Downloader.GetLength(downUrl);
        // A size of zero or less is treated as a missing resource, and the download is never
        // started.
        if (downLoadLength <= 0)
        {
            CommonController.ShowMessage("下载失败，下载资源不存在", 99);
            return;
        }
        // Size in whole megabytes, used only for logging and the mobile-data prompt, so 5,767,168
        // bytes shows as 6.
        float length = Mathf.Round(downLoadLength / 1024f / 1024f);
        Debug.Log("需要下载的大小  " + downLoadLength + "b 合计" + length + "M");
        if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
        {
            SureUpdate();
        }
        else if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
        {
            // If the user declines on mobile data, Cancle quits the app.
            CommonController.ShowPopUp("本次更新大小为：" + length + "M，您当前为移动网络，请留意您的流量使用",SureUpdate, Cancle);
        }
    }
    public void SetShowUpInfo(string info)
    {
        upinfo.text = info;
    }
    /// <summary>
    /// Also used as the retry action, so it resets the flags and creates a new Downloader each
    /// time.
    /// </summary>
    void SureUpdate()
    {
        Debug.Log("开始下载，下载地址：" + downUrl + "\n 保存地址：" + savePath);
        trigger = false;
        isDone = false;
        error = false;
        http = new Downloader();
        http.DownLoad(downUrl, savePath, LoadLevel, LoadError);
        lastRecordTime = Time.time;
    }
    void Cancle()
    {
        Application.Quit();
    }
    void OnDisable()
    {
        print("OnDisable");
        if (http != null)
            http.Close();
    }
    void LoadLevel()
    {
        isDone = true;
    }
    void LoadError()
    {
        error = true;
    }
    /// <summary>
    /// True means Update does nothing; SureUpdate clears it, and it is set again after an error or
    /// on completion.
    /// </summary>
    private bool trigger = true;
    void Update()
    {
        if (!trigger)
        {
            if (!isDone)
            {
                slider.value = http.progress;
                string strProTemp = (slider.value * 100).ToString("0.0") + "%";
                protressText.text = strProTemp;
                if (error)
                {
                    CommonController.ShowPopUp("连接失败，重新连接", SureUpdate);
                    trigger = true;
                }
                // About once a second, the growth in the progress fraction times the total byte
                // count gives the bytes per interval. For example, 0.10 to 0.15 of 20,971,520
                // bytes is 1,048,576 bytes, shown as "1024k/s".
                if ((Time.time - lastRecordTime) > 1f)
                {
                    lastRecordTime = Time.time;
                    float dValue = http.progress - lastRecordprogress;
                    lastRecordprogress = http.progress;
                   long drDt = (long)(dValue * downLoadLength);
                    loadSpeed.text = ((int)(drDt / 1024)).ToString() + "k/s";
                }
            }
            else if (isDone)
            {
                trigger = true;
                CommonController.ShowMessage("下载完成", 2f);
                protressText.text = "100%";
                slider.value = 1;
                Apply();
            }
        }
    }
    public void Apply()
    {
        // The file name matches the one requested in Start, so savePath must be the folder the
        // Downloader writes into.
        string apkpath = (savePath + "/" + Application.productName + GameManager.ins.date + ".apk");
        Debug.Log("路径：" + apkpath);
        if (File.Exists(apkpath))
        {
            try
            {
                AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                // Calls a Java method named InstallApk on the current activity, and any failure
                // here is only logged.
                jo.Call("InstallApk", apkpath);
                Debug.Log("开始安装");
            }
            catch (System.Exception e)
            {
                Debug.LogError("  e " + e);
            }
        }
        else
        {
            CommonController.ShowMessage("未下载apk", 2f);
        }
    }
    public void OnClickShoudong()
    {
        Application.OpenURL("http://"+GameManager.ins.Address + "user=2");
            }

   
  
}

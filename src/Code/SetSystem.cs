/*
 * Runs the system settings panel: volume and brightness sliders, on/off toggles, window-size
 * choices and logout. Init wires the children once and loads current values from SoundManager and
 * PlayerPrefs into the widgets. On every call it then shows logout, and it shows the resolution
 * toggles only on Windows. Slider and toggle callbacks write straight back to SoundManager or
 * PlayerPrefs, using the same keys Init reads.
 */
using UnityEngine;
using Newtonsoft.Json;
using UnityEngine.UI;
using MY;
public class SetSystem : MonoBehaviour
{
    public Transform dzgrid;
    public Transform stocktoggle;

    public MyToggle game;
    public MyToggle moni;

    public Slider liang;
    public Slider music;
    public Slider sound;
    public GameObject soundkai;
    public GameObject soundguan;
    public GameObject musickai;
    public GameObject musicguan;
    public MyToggleOnOrOff shake;
    public MyToggleOnOrOff chupaiaction;
    public MyToggleOnOrOff noticeTing;
    public MyToggleOnOrOff danjichupai;

    public MyToggle t640;
    public MyToggle t960;
    public MyToggle t1120;
    public MyToggle t1280;

    public Button zhuxiao;

    public void Init()
    {
        // dzgrid doubles as the already-wired flag, so listeners are added once no matter how
        // often Init is called.
        if (dzgrid == null)
        {
            FindGetChild();
            sound.value = SoundManager.Sound;
            music.value = SoundManager.Music;
            // Assigning a slider value fires onValueChanged only when the value changes, so these
            // calls make sure the on/off icons match even when the stored value equals the
            // slider's current one.
            SetSound();
            SetMusic();
            shake.JustShow(SoundManager.shake);
            // mjchupaiAction defaults to off (0) and mjCanTing to on (1), matching what
            // OnClickToggle writes.
            chupaiaction.JustShow(PlayerPrefs.GetInt("mjchupaiAction", 0) == 1);
            noticeTing.JustShow(PlayerPrefs.GetInt("mjCanTing", 1) == 1);
            danjichupai.JustShow(false);

            // The default of 1 matches none of the four widths, so with nothing saved no
            // resolution toggle is marked.
            int resolution = PlayerPrefs.GetInt("screenResolution", 1);
            t640.JustShow(resolution == 640);
            t960.JustShow(resolution == 960);
            t1120.JustShow(resolution == 1120);
            t1280.JustShow(resolution == 1280);
        }
        zhuxiao.gameObject.SetActive(true);
        // Resolution choices appear only in the Windows editor or player; on other platforms the
        // toggles are hidden.
        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsPlayer)
        {
            t640.gameObject.SetActive(true);
            t960.gameObject.SetActive(true);
            t1120.gameObject.SetActive(true);
            t1280.gameObject.SetActive(true);
        }
        else
        {
            t640.gameObject.SetActive(false);
            t960.gameObject.SetActive(false);
            t1120.gameObject.SetActive(false);
            t1280.gameObject.SetActive(false);
        }
    }

    void FindGetChild()
    {
        dzgrid = transform.Find("dzgrid");
        stocktoggle = transform.Find("stocktoggle");
        var yinyue = transform.Find("yinpin").Find("yinyue");
        var yinxiao = transform.Find("yinpin").Find("yinxiao");
        var liangT = transform.Find("yinpin").Find("liang");
        liang = liangT.Find("liangSlider").GetComponent<Slider>();
        // Slider listeners ignore the passed value and reread the slider inside each setter.
        liang.onValueChanged.AddListener((value) => { SetLight(); });
        music = yinyue.Find("yinyueSlider").GetComponent<Slider>();
        music.onValueChanged.AddListener((value) => { SetMusic(); });
        sound = yinxiao.Find("yinxiaoSlider (1)").GetComponent<Slider>();
        sound.onValueChanged.AddListener((value) => { SetSound(); });
        soundkai = yinxiao.Find("kai").gameObject;
        soundguan = yinxiao.Find("guan").gameObject;
        musickai = yinyue.Find("kai").gameObject;
        musicguan = yinyue.Find("guan").gameObject;

        t640 = transform.Find("640").Find("Image").GetComponent<MyToggle>();
        t640.AddOnChooseListener(SetResolution640);
        t960 = transform.Find("960").Find("Image").GetComponent<MyToggle>();
        t960.AddOnChooseListener(SetResolution960);
        t1120 = transform.Find("1120").Find("Image").GetComponent<MyToggle>();
        t1120.AddOnChooseListener(SetResolution1120);
        t1280 = transform.Find("1280").Find("Image").GetComponent<MyToggle>();
        t1280.AddOnChooseListener(SetResolution1280);

        zhuxiao = transform.Find("zhuxiao").GetComponent<Button>();
        zhuxiao.onClick.AddListener(Zhuxiao);
        game = stocktoggle.transform.Find("game").GetComponent<MyToggle>();
        // game maps to mode 0 and moni to mode 1 in SetMoshi.
        game.AddOnChooseListener<int>(SetMoshi, 0);
        moni = stocktoggle.transform.Find("moni").GetComponent<MyToggle>();
        moni.AddOnChooseListener<int>(SetMoshi, 1);

    }
    /// <summary>
    /// Saves the mode in gameMS; only room type 7 has a controller asked to refresh.
    /// </summary>
    public void SetMoshi(int index)
    {
        PlayerPrefs.SetInt("gameMS", index);
        switch (RoomInfo.type)
        {
            case 7:
                StockGameController.UI.SetMS();
                break;
        }
    }

    /// <summary>
    /// Stores the slider value under light; the brightness call itself only shows a two-second
    /// notice.
    /// </summary>
    public void SetLight()
    {
        print("setLight");
        PlayerPrefs.SetFloat("light", liang.value);
        SetApplicationBrightnessTo(liang.value);
    }

    //设置背景音乐
    public void SetMusic()
    {
        // Zero shows the off icon and any other value the on icon, before the value is handed to
        // SoundManager.
        if (music.value == 0)
        {
            musickai.SetActive(false);
            musicguan.SetActive(true);
        }
        else
        {
            musickai.SetActive(true);
            musicguan.SetActive(false);
        }
        SoundManager.SetMusic(music.value);
    }

    //设置音效
    public void SetSound()
    {
        if (sound.value == 0)
        {
            soundguan.SetActive(true);
            soundkai.SetActive(false);
        }
        else
        {
            soundguan.SetActive(false);
            soundkai.SetActive(true);
        }
        SoundManager.SetSound(sound.value);
    }

    /// <summary>
    /// Shows a two-second notice and leaves the brightness as it is.
    /// </summary>
    void SetApplicationBrightnessTo(float Brightness)
    {
        CommonController.ShowMessage("目前设置亮度功能仅安卓手机可用", 2);
    }

    /// <summary>
    /// Reads the current activity window's screenBrightness over JNI and logs it; these
    /// AndroidJavaObject calls only work in an Android player.
    /// </summary>
    void GetActivity()
    {
        AndroidJavaObject currentActivity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject aj_Window = currentActivity.Call<AndroidJavaObject>("getWindow");
        AndroidJavaObject aj_LayoutParams = aj_Window.Call<AndroidJavaObject>("getAttributes");
        float a = aj_LayoutParams.Get<float>("screenBrightness");
        Debug.Log("当前activity亮度    " + a.ToString());
    }
    void GetSystem()
    {
        AndroidJavaObject currentActivity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject contentResolver = currentActivity.Call<AndroidJavaObject>("getContentResolver");
        // Reads the system-wide brightness setting as an integer and scales it to a float before
        // logging.
        float a = new AndroidJavaClass("android.provider.Settings$System").CallStatic<int>("getInt", contentResolver, "screen_brightness") / 256f;
        Debug.Log("system亮度    " + a.ToString());
    }

    public void SetFollowSystemLight()
    {
        SetApplicationBrightnessTo(-1);
        PlayerPrefs.SetFloat("light", -1);
    }


    /// <summary>
    /// Dispatches on the toggle GameObject's name, so scene objects must be named shake,
    /// chupaiaction, tingnotice or danjichupai; the last one only shows a notice and saves nothing.
    /// </summary>
    public void OnClickToggle(MyToggleOnOrOff toggle)
    {
        switch (toggle.name)
        {
            case "shake":
                SoundManager.SetShake(toggle.isOn);
                break;
            case "chupaiaction":
                PlayerPrefs.SetInt("mjchupaiAction", toggle.isOn ? 1 : 0);
                break;
            case "tingnotice":
                PlayerPrefs.SetInt("mjCanTing", toggle.isOn ? 1 : 0);
                break;
            case "danjichupai":
                CommonController.ShowMessage("该功能暂未开放", 2f);
                break;
        }
    }

    /// <summary>
    /// Each resolution setter switches to a windowed 16:9 size and saves the width, which Init
    /// compares against to mark the active toggle; e.g. 960 gives 960x540.
    /// </summary>
    public void SetResolution640()
    {
        Screen.SetResolution(640, 360, false);
        PlayerPrefs.SetInt("screenResolution", 640);
    }
    public void SetResolution960()
    {
        Screen.SetResolution(960, 540, false);
        PlayerPrefs.SetInt("screenResolution", 960);
    }
    public void SetResolution1120()
    {
        Screen.SetResolution(1120, 630, false);
        PlayerPrefs.SetInt("screenResolution", 1120);
    }
    public void SetResolution1280()
    {
        Screen.SetResolution(1280, 720, false);
        PlayerPrefs.SetInt("screenResolution", 1280);
    }

    /// <summary>
    /// Logs out: clears zidong and the Record pref, sets RoomInfo.type to -1 so no room-type switch
    /// branch matches, closes every window, shows the log view and closes the client connection.
    /// </summary>
    public void Zhuxiao()
    {
        Debug.Log("注销");
        GameManager.ins.zidong = false;
        PlayerPrefs.SetInt("Record", 0);
        RoomInfo.type = -1;
        WindowsManager.CloseAll(null);
        LogController.ShowView(false);
        MyClient.ins.Close();
    }
}

/*
 * Caches instantiated UI windows in a static dictionary keyed by WindowEnum strings and routes the
 * app between the hall, the individual games and the login view. OpenWindow returns the cached
 * clone or loads a prefab, from Resources or through UpdateAsset, instantiates it under windowRoot
 * and records it; the generic overload also activates it and brings it to the front. Close and
 * CloseAll destroy clones and drop their keys, and every transition method clears the open windows
 * before it shows the next view. All static helpers go through ins, which is only set in Awake.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WindowsManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake; Load and the generic OpenWindow dereference it, so calling them before
    /// this component wakes throws a NullReferenceException.
    /// </summary>
    public static WindowsManager ins = null;

    /// <summary>
    /// Keys are WindowEnum values and values are the instantiated clones, not prefabs; being
    /// static, the cache is shared by every caller.
    /// </summary>
    static public Dictionary<string,GameObject> windows = new Dictionary<string, GameObject>();

    public GameObject windowRoot;

    /// <summary>
    /// True loads prefabs from Resources under "Windows/"; false asks the UpdateAsset component on
    /// this same GameObject.
    /// </summary>
    public bool useLocal;

    void Awake() {
        ins = this;
    }

    /// <summary>
    /// Activating once and then setting the requested state lets the window's scripts run Awake
    /// even when it ends up hidden; SetAsFirstSibling puts it behind its siblings. A null result
    /// from OpenWindow throws here.
    /// </summary>
    public static void Load(string windowEnum,bool Setactive=false)
    {
        GameObject g = ins.OpenWindow(windowEnum);
        g.gameObject.SetActive(true);
        g.gameObject.SetActive(Setactive);
        g.transform.SetAsFirstSibling();
    }

    public GameObject OpenWindow(string windowEnum)
    {
        GameObject window = null;
        if (windows.ContainsKey(windowEnum))
        {
            // An entry whose GameObject was destroyed without going through Close counts as null
            // here; it is logged, removed and then loaded again below.
            if (windows[windowEnum].gameObject != null)
            {
                return windows[windowEnum];
            }
            else
            {
                Debug.LogError("不规范删除   " + windowEnum);
                windows.Remove(windowEnum);
            }
        }
        try
        {
            // Only the text before the first '.' becomes the path, while UpdateAsset also receives
            // the full key; e.g. "Hall/ShopUI" gives "Windows/Hall/ShopUI".
            string[] strings = windowEnum.Split('.');
            if (useLocal)
            {
		window = Resources.Load<GameObject>("Windows/" + strings[0]);
            }
            else
            {
                window = GetComponent<UpdateAsset>().Create(windowEnum, strings[0]);
                // A null result produces only a log and an on-screen message; window stays null
                // and the method returns null below.
                if (window == null)
                {
                    Debug.Log("热更没找到" + windowEnum + "     " + strings[0] + "使用本地资源");
                    CommonController.ShowMessage("查找热更资源出错  :" + windowEnum + "     " + strings[0], 2);
                }
            }

        }
        catch (Exception)
        {
            throw;
        }
        if (window != null)
        {
            window = Instantiate(window) as GameObject;
            // SetParent keeps the world transform by default, which is why scale and local
            // position are reset right after it.
            window.transform.SetParent(windowRoot.transform);
            window.transform.localScale = GameManager.screenScale;
            window.transform.localPosition = Vector3.zero;
            // The clone is cached under the full key, so a second call with the same key returns
            // it without loading again.
            windows[windowEnum] = window;
            return window;
        }
        else
        {
            Debug.LogError("查找错误    :" + windowEnum);
            return null;
        }
    }

    /// <summary>
    /// Returns the window's component of type T after activating it and moving it to the last
    /// sibling slot so it draws above other UI. A missing component logs an error and returns null,
    /// yet the window stays active and cached; a CanvasGroup is added on demand.
    /// </summary>
    static public T OpenWindow<T>(string windowEnum) where T:class
    {
        T t =  default(T);
        GameObject window = ins.OpenWindow(windowEnum);
        window.gameObject.SetActive(true);
        window.transform.SetAsLastSibling();
        t = window.GetComponent<T>();
            if (t != null)
            {
                if (window.GetComponent<CanvasGroup>() == null)
                {
                    window.AddComponent<CanvasGroup>();
                }
                return t;
            }
            else
            {
                Debug.LogError("该ui未挂载脚本:   " + windowEnum);
                return  default(T);
            }
    }

    /// <summary>
    /// The key is removed before Destroy, which Unity defers to the end of the frame; an unknown
    /// key only logs an error.
    /// </summary>
    public static void Close(string WindowEnum)
    {
        if (windows.ContainsKey(WindowEnum))
        {

            GameObject window = windows[WindowEnum];
            windows.Remove(WindowEnum);
            Destroy(window);
        }
        else
        {
            Debug.LogError("找不到要删除的窗口   :" + WindowEnum);
        }
    }

    /// <summary>
    /// Deactivates every cached window, commonui included, but keeps them all cached for reuse.
    /// </summary>
    public static void HideAll()
    {
        foreach (KeyValuePair<string, GameObject> temp in windows)
        {
            windows[temp.Key].SetActive(false);
        }
    }

    /// <summary>
    /// Each transition hides the log view, destroys the open windows, stores a per-game type code
    /// in RoomInfo and only then shows the game, so CloseAll cannot remove the newly opened view.
    /// </summary>
    public static void HallToChehang() {
        CommonController.ShowLog(false, false);
        CloseAll();
        RoomInfo.type = 1;
        CHGameController.ShowView();
    }

    public static void HallToNN()
    {
        CommonController.ShowLog(false, false);
        CloseAll();
        RoomInfo.type = 2;
        NNGameController.ShowView();
    }

    public static void HallToSHZ() {
        CommonController.ShowLog(false, false);
        CloseAll();
        RoomInfo.type = 3;
        SHZGameController.ShowView();
    }

    public static void HallToJH() {
        CommonController.ShowLog(false, false);
        CloseAll();
        RoomInfo.type = 4;
        JHGameController.ShowView();
    }

	/// <summary>
	/// Stock also calls its UI's Init after ShowView(true).
	/// </summary>
	public static void HallToStock()
	{
        CommonController.ShowLog(false, false);
        CloseAll();
        RoomInfo.type = 7;
        StockGameController.ShowView(true);
        StockGameController.UI.Init();
    }

    public static void HallToSCMJ()
    {
        CommonController.ShowLog(false, false);
        CloseAll();
        RoomInfo.type = 8;
        MJGameController.ShowView();
    }

    public static void HallToFish()
    {
        CommonController.ShowLog(false, false);
        CloseAll();
        RoomInfo.type = 9;
        FishGameController.ShowView();
    }

    public static void HallToDZ()
    {
        CommonController.ShowLog(false, false);
        CloseAll();
        RoomInfo.type = 6;
        DZGameController.ShowView();
    }

    public static void HallToWZ()
    {
        CommonController.ShowLog(false, false);
        CloseAll();
        RoomInfo.type = 50;
        WZGameController.ShowView();
    }

    public static void HallToPpc()
    {
        CommonController.ShowLog(false, false);
        CloseAll();
        RoomInfo.type = 11;
        PpcGameController.ShowView();
    }

    public static void HallToGzch()
    {
        CommonController.ShowLog(false, false);
        CloseAll();
        RoomInfo.type = 12;
        GzchGameController.ShowView();
    }

    public static void HallToPDK()
    {
        CommonController.ShowLog(false, false);
        CloseAll();
        RoomInfo.type = 5;
        PDKGameController.ShowView();
    }

    public static void HallToRed()
    {
        CommonController.ShowLog(false, false);
        CloseAll();
        RoomInfo.type = 99;
        RedSnatchController.ShowView();
    }

    /// <summary>
    /// Type 0 marks the hall. The shop's visibility is read before CloseAll destroys it, so an open
    /// shop is reopened with refreshed gold. When RoomInfo.tzgame is 99, a JoinRoom request with
    /// that game type is sent and tzgame is reset to 0 instead of showing the hall.
    /// </summary>
    public static void ToHall() {
        GameManager.ins.SetScreenSize();
        CommonController.ShowLog(false, false);
        RoomInfo.type = 0; //这里是加入的0
        if (ShopController.UI != null)
        {
            
            if (ShopController.UI.gameObject.activeSelf)
            {
                CloseAll();
                ShopController.ShowView(true);
                ShopController.UI.UpdateGold();
            }
            else
            {
                CloseAll();
            }
        }
        else
        {
            CloseAll();
        }
        RoomInfo.Init();

        if (RoomInfo.tzgame == 99)
        {
            JSONObject json = new JSONObject();
            json.AddField("gameType", RoomInfo.tzgame);
            MyClient.ins.Send(MsgEnum.JoinRoom, json);
            RoomInfo.tzgame = 0;
        }
        else
        {
            HallController.ShowView();
        }
    }

	/// <summary>
	/// Returns from the stock game to its scenario selection view and lets that view perform its
	/// own ToHall step.
	/// </summary>
	public static void StockToHall()
	{
		GameManager.ins.SetScreenSize();
        CommonController.ShowLog(false, false);
        RoomInfo.type = 0;
        CloseAll();
        RoomInfo.Init();
        StockScenarioSelectionController.ShowView();
		StockScenarioSelectionController.UI.ToHall();
    }

    /// <summary>
    /// Keys are gathered first because Close removes entries, and removing during the foreach would
    /// throw InvalidOperationException. commonui and the optional name stay cached but deactivated;
    /// e.g. CloseAll("Hall/HallUI") hides the hall and destroys the rest. Flash then clears the
    /// face and sound managers.
    /// </summary>
    static public void CloseAll( string name= null)
    {
        List<string> list = new List<string>();
        foreach (KeyValuePair<string, GameObject> temp in windows)
        {
            if (temp.Key != WindowEnum.commonui && temp.Key != name)
            {
                list.Add(temp.Key);
            }
            else
            {
                windows[temp.Key].gameObject.SetActive(false);
            }
        }
        foreach (string WindowEnum in list)
        {
            Close(WindowEnum);
        }
        Flash();
    }

    static public void Flash()
    {
        FaceManager.ClearAll();
        SoundManager.ClearAll();
    }

    /// <summary>
    /// Turns off zidong and sets type -1 before resetting room state, then clears the windows and
    /// shows the log view.
    /// </summary>
    static public void ToLog()
    {
        GameManager.ins.zidong = false;
        RoomInfo.type = -1;
        RoomInfo.Init();
        CloseAll();
        LogController.ShowView();
    }

}

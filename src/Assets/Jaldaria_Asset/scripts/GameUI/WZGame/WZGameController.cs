/*
 * Static access point for the WZGameUI window: ShowView opens it and stores the instance in UI,
 * CloseView closes it and clears UI, and HideView only deactivates it, so it needs a prior
 * ShowView.
 */
using UnityEngine;

public class WZGameController {
    public static WZGameUI UI;
    /// <summary>
    /// 显示界面
    /// </summary>
    public static void ShowView() {
        UI = WindowsManager.OpenWindow<WZGameUI>("Wz/WZGameUI");
    }
    /// <summary>
    /// 关闭
    /// </summary>
    public static void CloseView()
    {
        WindowsManager.Close("Wz/WZGameUI");
        UI = null;
    }
    /// <summary>
    /// 隐藏
    /// </summary>
    public static void HideView()
    {
        UI.gameObject.SetActive( false);
    }
}

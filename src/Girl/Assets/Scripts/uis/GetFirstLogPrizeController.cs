/*
 * Static helpers for the first login prize window: open it with a required effect flag, close it,
 * or hide it.
 */
using UnityEngine;

public class GetFirstLogPrizeController {
    public static GetFirstLogPrizeUI UI;

    /// <summary>
    /// Callers must pass showEffert, and it is overridden to false when the window is already
    /// active.
    /// </summary>
    public static void ShowView(bool showEffert)
    {

        if (UI != null && UI.gameObject.activeSelf)
        {
            showEffert = false;
        }

        UI = WindowsManager.OpenWindow<GetFirstLogPrizeUI>("GetFirstLogPrizeUI");
        UI.ShowEffert(showEffert);
    }
    public static void CloseView()
    {
        WindowsManager.Close("GetFirstLogPrizeUI");
        UI = null;
    }
    public static void HideView()
    {
        UI.gameObject.SetActive(false);
    }
}

/*
 * Static helpers for the DZ single result window: open it with an optional effect, close it, or
 * hide it.
 */
using UnityEngine;

public class DZSingleResultController
{
    public static DZSingleResultUI UI;
    public static void ShowView(bool showEffert = false)
    {

        if (UI != null && UI.gameObject.activeSelf)
        {
            showEffert = false;
        }

        UI = WindowsManager.OpenWindow<DZSingleResultUI>("Dz/DZSingleResultUI");
        UI.ShowEffert(showEffert);
    }
    public static void CloseView()
    {
        WindowsManager.Close("Dz/DZSingleResultUI");
        UI = null;

    }
    /// <summary>
    /// Only deactivates the window. UI must already be set by ShowView, and it stays set
    /// afterwards.
    /// </summary>
    public static void HideView()
    {
        UI.gameObject.SetActive(false);

    }


}

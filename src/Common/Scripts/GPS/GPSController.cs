/*
 * Static handle on the GpsUI window: ShowView skips the opening effect if the window is already
 * active, and HideView only deactivates it, so UI must be set first.
 */
using UnityEngine;

public class GPSController
{
    public static GpsUI UI;

    public static void ShowView(bool showEffert = false)
    {
        if (UI != null && UI.gameObject.activeSelf)
            showEffert = false;
        UI = WindowsManager.OpenWindow<GpsUI>("GpsUI");
        UI.ShowEffert(showEffert);
    }

    public static void CloseView()
    {
        WindowsManager.Close("GpsUI");
        UI = null;
    }

    public static void HideView()
    {
        UI.gameObject.SetActive(false);
    }

}

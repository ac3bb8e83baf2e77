/*
 * Static access to the main SHZGameUI window: ShowView opens it through WindowsManager and stores
 * it in UI, and CloseView closes it and clears UI.
 */
using UnityEngine;



public class SHZGameController
{
    public static SHZGameUI UI;

    public static void ShowView(bool showEffert = false)
    {
        if (UI != null && UI.gameObject.activeSelf) { showEffert = false; }

        UI = WindowsManager.OpenWindow<SHZGameUI>("Shz/SHZGameUI");
        UI.ShowEffert(showEffert);
    }

    public static void CloseView()
    {
        WindowsManager.Close("Shz/SHZGameUI");
        UI = null;
    }
    public static void HideView()
    {
        UI.gameObject.SetActive(false);
    }
}

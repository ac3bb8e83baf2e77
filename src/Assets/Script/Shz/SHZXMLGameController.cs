/*
 * Static access to the SHZXMLGameUI window: ShowView opens it through WindowsManager and stores it
 * in UI, and CloseView closes it and clears UI.
 */
using UnityEngine;



public class SHZXMLGameController
{
    public static SHZXMLGameUI UI;

    public static void ShowView(bool showEffert = false)
    {
        if (UI != null && UI.gameObject.activeSelf) { showEffert = false; }

        UI = WindowsManager.OpenWindow<SHZXMLGameUI>("Shz/SHZXMLGameUI");
        UI.ShowEffert(showEffert);
    }

    public static void CloseView()
    {
        WindowsManager.Close("Shz/SHZXMLGameUI");
        UI = null;
    }
    public static void HideView()
    {
        UI.gameObject.SetActive(false);
    }
}

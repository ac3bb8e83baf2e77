/*
 * Keeps a static handle to the bank window and opens, closes or hides it through WindowsManager.
 */
using UnityEngine;

public class BankController
{
    public static BankUI UI;
    public static void ShowView(bool showEffert = false)
    {
        // A window that is already visible reopens without its show effect.
        if (UI != null && UI.gameObject.activeSelf)
        {
            showEffert = false;
        }
        UI = WindowsManager.OpenWindow<BankUI>("BankUI");
        UI.ShowEffert(showEffert);
    }
    public static void CloseView()
    {
        WindowsManager.Close("BankUI");
        UI = null;
    }
    public static void HideView()
    {
        // Requires UI to have been set by ShowView; this only deactivates the window and leaves UI
        // set.
        UI.gameObject.SetActive(false);
    }
}

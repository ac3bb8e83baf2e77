/*
 * Static access to the SHZResultUI window: it is opened through WindowsManager, kept in UI, and UI
 * is cleared on close.
 */
using UnityEngine;


public class SHZResultController
{
	public static SHZResultUI UI;
    
	public static void ShowView(bool showEffert=false)
	{
        if (UI != null && UI.gameObject.activeSelf) { showEffert = false;}

		UI = WindowsManager.OpenWindow<SHZResultUI>( "Shz/SHZResultUI");
        UI.ShowEffert(showEffert);
	}

	public static void CloseView()
	{
		WindowsManager.Close ("Shz/SHZResultUI");
		UI = null;
	}
    public static void HideView()
    {
        UI.gameObject.SetActive(false);
    }
}

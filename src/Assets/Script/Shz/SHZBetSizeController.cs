/*
 * Static entry point for the SHZBetSizeUI window: it opens the window through WindowsManager,
 * keeps the reference in UI, and clears it on close.
 */
using UnityEngine;


public class SHZBetSizeController
{
	public static SHZBetSizeUI UI;
    
	public static void ShowView(bool showEffert=false)
	{
        // A window that is already visible is reopened without the show effect.
        if (UI != null && UI.gameObject.activeSelf) { showEffert = false;}

		UI = WindowsManager.OpenWindow<SHZBetSizeUI>( "Shz/SHZBetSizeUI");
        UI.ShowEffert(showEffert);
	}

	public static void CloseView()
	{
		WindowsManager.Close ("Shz/SHZBetSizeUI");
		UI = null;
	}
    public static void HideView()
    {
        UI.gameObject.SetActive(false);
    }
}

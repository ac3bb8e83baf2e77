/*
 * Opens, closes and hides the CZFL window under the Hall path, holding it in UI.
 */
using UnityEngine;

public class CZFLController {

	public static CZFLUI UI;
	public static void ShowView(bool showEffert = false)
	{
		
		if(UI!=null&&UI.gameObject.activeSelf)
		{
			showEffert = false;
		}
		
		UI = WindowsManager.OpenWindow<CZFLUI>("Hall/CZFLUI");
		UI.ShowEffert(showEffert);
	}
	public static void CloseView()
	{
		WindowsManager.Close("Hall/CZFLUI");
		// Clearing UI here lets ShowView treat the next open as fresh.
		UI = null;
		
	}
    public static void HideView()
    {
        UI.gameObject.SetActive(false);

    }


}

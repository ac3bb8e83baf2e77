/*
 * Opens, closes and hides the hall window under Hall/HallUI, tracking the instance in UI.
 */
using UnityEngine;

public class HallController  {
	public static HallUI UI;
	public static void ShowView(bool showEffert = false)
	{

		if(UI!=null&&UI.gameObject.activeSelf)
		{
			showEffert = false;
		}

		UI = WindowsManager.OpenWindow<HallUI>("Hall/HallUI");
		UI.ShowEffert(showEffert);
	}
	public static void CloseView()
	{
		WindowsManager.Close("Hall/HallUI");
        UI = null;
    }
    /// <summary>
    /// Requires UI from a prior ShowView, and keeps it after hiding.
    /// </summary>
    public static void HideView()
    {
        UI.gameObject.SetActive(false);

    }
}

/*
 * Opens, closes and hides the activity window through WindowsManager, holding it in the static UI
 * field.
 */
using UnityEngine;

public class ActivityController  {
	public static ActivityUI UI;
	public static void ShowView(bool showEffert = false)
	{

		// Forces showEffert off when the window is already active.
		if(UI!=null&&UI.gameObject.activeSelf)
		{
			showEffert = false;
		}

		UI = WindowsManager.OpenWindow<ActivityUI>("Hall/ActivityUI");
        UI.ShowEffert(showEffert);
	}
	public static void CloseView()
	{
		WindowsManager.Close("Hall/ActivityUI");
        UI = null;
    }
    public static void HideView()
    {
        UI.gameObject.SetActive(false);

    }

}

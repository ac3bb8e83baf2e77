/*
 * Static opener and closer for the agree window, which is opened under the "agreeui" key and
 * tracked in UI.
 */
using UnityEngine;

public class AgreeController  {
	public static AgreeUI UI;
	public static void ShowView(bool showEffert = false)
	{

		if(UI!=null&&UI.gameObject.activeSelf)
		{
			showEffert = false;
		}

		UI = WindowsManager.OpenWindow<AgreeUI>("agreeui");
		UI.ShowEffert(showEffert);
	}
	public static void CloseView()
	{
		WindowsManager.Close("agreeui");
		// UI is cleared after closing, so the next ShowView treats the window as not showing.
		UI = null;

	}
    public static void HideView()
    {
        UI.gameObject.SetActive(false);

    }
}

/*
 * Shows, closes or hides the Android update window, with the static UI field holding the window
 * that WindowsManager returned.
 */
using UnityEngine;

public class AndroidUpdateController  {
	public static AndroidUpdateUI UI;
	public static void ShowView(bool showEffert = false)
	{

		if(UI!=null&&UI.gameObject.activeSelf)
		{
			showEffert = false;
		}

		UI = WindowsManager.OpenWindow<AndroidUpdateUI>("AndroidUpdateUI");
        UI.ShowEffert(showEffert);
	}
	public static void CloseView()
	{
		WindowsManager.Close("AndroidUpdateUI");
        UI = null;
        UI = null;
    }
    /// <summary>
    /// Leaves UI set after hiding, so a later ShowView sees the window inactive and passes
    /// showEffert through unchanged.
    /// </summary>
    public static void HideView()
    {
        UI.gameObject.SetActive(false);

    }
}

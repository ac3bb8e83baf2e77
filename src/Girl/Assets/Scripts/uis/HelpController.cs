/*
 * Static helpers for the help window: open it with an optional effect, close it, or hide it,
 * holding it in UI.
 */
using UnityEngine;

public class HelpController :MonoBehaviour
{
	public static HelpUI UI;
	public static void ShowView(bool showEffert = false)
	{

		// A visible window is reopened with showEffert false.
		if(UI!=null&&UI.gameObject.activeSelf)
		{
			showEffert = false;
		}

		UI = WindowsManager.OpenWindow<HelpUI>("HelpUI");
        UI.ShowEffert(showEffert);
    }
	public static void CloseView()
	{
		WindowsManager.Close("HelpUI");
        UI = null;
    }
    public static void HideView()
    {
        UI.gameObject.SetActive(false);

    }



}

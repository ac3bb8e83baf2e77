/*
 * Static access to the bind window under Hall/BindUI: open it with an optional effect flag, close
 * it, or hide it.
 */
using UnityEngine;

public class BindController  {
	public static BindUI UI;
	public static void ShowView(bool showEffert = false)
	{

		// An already active window always gets showEffert false.
		if(UI!=null&&UI.gameObject.activeSelf)
		{
			showEffert = false;
		}

		UI = WindowsManager.OpenWindow<BindUI>("Hall/BindUI");
        UI.ShowEffert(showEffert);
	}
	public static void CloseView()
	{
		WindowsManager.Close("Hall/BindUI");
        UI = null;
    }
    public static void HideView()
    {
        UI.gameObject.SetActive(false);

    }
}

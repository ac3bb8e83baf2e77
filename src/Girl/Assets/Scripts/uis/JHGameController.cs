/*
 * Opens, closes and hides the JH game window under the Jh path, tracking it in UI.
 */
using UnityEngine;

public class JHGameController  {
	public static JHGameUI UI;
	public static void ShowView(bool showEffert = false)
	{
		// Hides the log first. This also creates the common overlay if it does not exist yet.
		CommonController.ShowLog(false,false);
		if(UI!=null&&UI.gameObject.activeSelf)
		{
			showEffert = false;
		}
		
		UI = WindowsManager.OpenWindow<JHGameUI>("Jh/JHGameUI");
		UI.ShowEffert(showEffert);
	}
	public static void CloseView()
	{
		WindowsManager.Close("Jh/JHGameUI");
		UI = null;
		
	}
    public static void HideView()
    {
        UI.gameObject.SetActive(false);

    }


}

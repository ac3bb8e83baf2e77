/*
 * Opens, closes and hides the free gold window under the Hall path, holding the instance in UI.
 */
using UnityEngine;

public class FreeGoldController {


	public static FreeGoldUI UI;
	
	/// <summary>
	/// The effect flag is required here, and it is forced to false if the window is already
	/// showing.
	/// </summary>
	public static void ShowView(bool showEffert)
	{
		
		if(UI!=null&&UI.gameObject.activeSelf)
		{
			showEffert = false;
		}
		
		UI = WindowsManager.OpenWindow<FreeGoldUI>("Hall/FreeGoldUI");
		UI.ShowEffert(showEffert);
	}
	public static void CloseView()
	{
		WindowsManager.Close("Hall/FreeGoldUI");
        UI = null;
        
    }
    public static void HideView()
    {
        UI.gameObject.SetActive(false);

    }

    
}

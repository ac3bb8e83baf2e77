/*
 * Opens, closes or hides the CH game window under the Ch path, tracking the current instance in
 * UI.
 */
using UnityEngine;

public class CHGameController  {
	public static CHGameUI UI;
	public static void ShowView(bool showEffert = false)
	{
		
		if(UI!=null&&UI.gameObject.activeSelf)
		{
			showEffert = false;
		}
		
		UI = WindowsManager.OpenWindow<CHGameUI>("Ch/CHGameUI");
		UI.ShowEffert(showEffert);
	}
	public static void CloseView()
	{
		WindowsManager.Close("Ch/CHGameUI");
		UI = null;
		
	}
    /// <summary>
    /// UI must already be set by ShowView, since it is used without a check.
    /// </summary>
    public static void HideView()
    {
        UI.gameObject.SetActive(false);

    }
    
}

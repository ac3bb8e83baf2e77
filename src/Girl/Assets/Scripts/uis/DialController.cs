/*
 * Opens, closes and hides the dial window, and keeps the opened instance in UI.
 */
using UnityEngine;

public class DialController  {
	public static DialUI UI;
	/// <summary>
	/// showEffert has no default here, so every caller must pass it.
	/// </summary>
	public static void ShowView(bool showEffert)
	{
		
		if(UI!=null&&UI.gameObject.activeSelf)
		{
			showEffert = false;
		}
		
		UI = WindowsManager.OpenWindow<DialUI>("DialUI");
		UI.ShowEffert(showEffert);
	}
	public static void CloseView()
	{
		WindowsManager.Close("DialUI");
		UI = null;
		
	}
    public static void HideView()
    {
        UI.gameObject.SetActive(false);

    }
    
    
}

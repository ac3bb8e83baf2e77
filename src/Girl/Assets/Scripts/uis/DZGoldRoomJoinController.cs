/*
 * Opens, closes or hides the DZ gold room join window, with the current instance held in UI.
 */
using UnityEngine;

public class DZGoldRoomJoinController  {
	public static DZGoldRoomJoinUI UI;
	public static void ShowView(bool showEffert = false)
	{
		
		if(UI!=null&&UI.gameObject.activeSelf)
		{
			showEffert = false;
		}
		
		UI = WindowsManager.OpenWindow<DZGoldRoomJoinUI>("Dz/DZGoldRoomJoinUI");
		UI.ShowEffert(showEffert);
	}
	public static void CloseView()
	{
		WindowsManager.Close("Dz/DZGoldRoomJoinUI");
		UI = null;
		
	}
    /// <summary>
    /// Deactivates the window only, and keeps UI so that it can be shown again later.
    /// </summary>
    public static void HideView()
    {
        UI.gameObject.SetActive(false);

    }
    
}

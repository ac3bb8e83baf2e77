/*
 * Opens, closes and hides the dissolve room window through WindowsManager, and keeps it in UI.
 */
using UnityEngine;

public class ApplyDissolveRoomController  {
	public static ApplyDissolveRoomUI UI;
	public static void ShowView(bool showEffert = false)
	{

		if(UI!=null&&UI.gameObject.activeSelf)
		{
			showEffert = false;
		}

		UI = WindowsManager.OpenWindow<ApplyDissolveRoomUI>("ApplyDissolveRoomUI");
        UI.ShowEffert(showEffert);
	}
	public static void CloseView()
	{
		WindowsManager.Close("ApplyDissolveRoomUI");
        // Nulling UI makes the next ShowView skip the active check and pass showEffert unchanged.
        UI = null;
    }
    public static void HideView()
    {
        UI.gameObject.SetActive(false);

    }
}

/*
 * Opens the PlayerUI window and stores it in UI; CloseView nulls UI after closing, HideView just
 * deactivates the window.
 */
using UnityEngine;

public class PlayerController
{
	public static PlayerUI UI = null;

	public static void ShowView(bool showEffert = false)
	{
		if (UI != null && UI.gameObject.activeSelf)
		{
			showEffert = false;
		}
		UI = WindowsManager.OpenWindow<PlayerUI>("PlayerUI");
		UI.ShowEffert(showEffert);
	}

	public static void CloseView()
	{
		WindowsManager.Close("PlayerUI");
		UI = null;
	}

	public static void HideView()
	{
		UI.gameObject.SetActive(false);
	}
}

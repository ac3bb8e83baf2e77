/*
 * Tracks the PlayCountTaskUI window in UI; ShowView passes showEffert unless the window is already
 * active, CloseView also clears the reference.
 */
using UnityEngine;

public class PlayCountTaskController
{
	public static PlayCountTaskUI UI = null;

	public static void ShowView(bool showEffert = false)
	{
		if (UI != null && UI.gameObject.activeSelf)
		{
			showEffert = false;
		}
		UI = WindowsManager.OpenWindow<PlayCountTaskUI>("PlayCountTaskUI");
		UI.ShowEffert(showEffert);
	}

	public static void CloseView()
	{
		WindowsManager.Close("PlayCountTaskUI");
		UI = null;
	}

	public static void HideView()
	{
		UI.gameObject.SetActive(false);
	}
}

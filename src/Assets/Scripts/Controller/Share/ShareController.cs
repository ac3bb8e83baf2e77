/*
 * Tracks the ShareUI window at "Hall/shareui"; ShowView drops the effect when it is already
 * active, CloseView nulls UI after closing.
 */
using UnityEngine;

public class ShareController
{
	public static ShareUI UI = null;

	public static void ShowView(bool showEffert = false)
	{
		if (UI != null && UI.gameObject.activeSelf)
		{
			showEffert = false;
		}
		UI = WindowsManager.OpenWindow<ShareUI>("Hall/shareui");
		UI.ShowEffert(showEffert);
	}

	public static void CloseView()
	{
		WindowsManager.Close("Hall/shareui");
		UI = null;
	}

	public static void HideView()
	{
		UI.gameObject.SetActive(false);
	}
}

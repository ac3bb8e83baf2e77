/*
 * Opens the MJGameUI window by the WindowEnum.mjgameui key and keeps it in UI; the effect flag is
 * dropped when that window is already active.
 */
using UnityEngine;

public class MJGameController
{
	public static MJGameUI UI = null;

	public static void ShowView(bool showEffert = false)
	{
		if (UI != null && UI.gameObject.activeSelf)
		{
			showEffert = false;
		}
		UI = WindowsManager.OpenWindow<MJGameUI>(WindowEnum.mjgameui);
		UI.ShowEffert(showEffert);
	}

	public static void CloseView()
	{
		WindowsManager.Close(WindowEnum.mjgameui);
		UI = null;
	}

	public static void HideView()
	{
		UI.gameObject.SetActive(false);
	}
}

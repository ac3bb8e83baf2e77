/*
 * Keeps the ZhanjiUI window at "Hall/zhanjiui" in UI; the effect flag is dropped when that window
 * is already active.
 */
using UnityEngine;

public class ZhanjiController
{
	public static ZhanjiUI UI = null;

	public static void ShowView(bool showEffert = false)
	{
		if (UI != null && UI.gameObject.activeSelf)
		{
			showEffert = false;
		}
		UI = WindowsManager.OpenWindow<ZhanjiUI>("Hall/zhanjiui");
		UI.ShowEffert(showEffert);
	}

	public static void CloseView()
	{
		WindowsManager.Close("Hall/zhanjiui");
		UI = null;
	}

	public static void HideView()
	{
		UI.gameObject.SetActive(false);
	}
}

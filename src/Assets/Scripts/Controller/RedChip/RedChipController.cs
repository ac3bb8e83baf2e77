/*
 * Keeps the RedChipUI window in UI; ShowView passes the effect flag only when the window is not
 * already active, CloseView clears UI.
 */
using UnityEngine;

public class RedChipController
{
	public static RedChipUI UI = null;

	public static void ShowView(bool showEffert = false)
	{
		if (UI != null && UI.gameObject.activeSelf)
		{
			showEffert = false;
		}
		UI = WindowsManager.OpenWindow<RedChipUI>("RedChipUI");
		UI.ShowEffert(showEffert);
	}

	public static void CloseView()
	{
		WindowsManager.Close("RedChipUI");
		UI = null;
	}

	public static void HideView()
	{
		UI.gameObject.SetActive(false);
	}
}

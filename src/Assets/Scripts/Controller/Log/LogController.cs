/*
 * Tracks the LogUI window in a static field: ShowView opens it through WindowsManager, CloseView
 * closes it and nulls UI, HideView only deactivates it.
 */
using UnityEngine;

public class LogController
{
	public static LogUI UI = null;

	public static void ShowView(bool showEffert = false)
	{
		if (UI != null && UI.gameObject.activeSelf)
		{
			showEffert = false;
		}
		UI = WindowsManager.OpenWindow<LogUI>("LogUI");
		UI.ShowEffert(showEffert);
	}

	public static void CloseView()
	{
		WindowsManager.Close("LogUI");
		UI = null;
	}

	public static void HideView()
	{
		UI.gameObject.SetActive(false);
	}
}

/*
 * Owns the SetUI window and shared static state: Lefttime starting at 0, shenqingzhe starting
 * empty, and a players list of AgreePlayer.
 */
using System.Collections.Generic;

public class SetController
{
	public static SetUI UI = null;

	public static int Lefttime = 0;

	public static string shenqingzhe = string.Empty;

	/// <summary>
	/// A single list shared by every reader; nothing here clears or replaces it.
	/// </summary>
	public static List<AgreePlayer> players = new List<AgreePlayer>();

	public static void ShowView(bool showEffert = false)
	{
		if (UI != null && UI.gameObject.activeSelf)
		{
			showEffert = false;
		}
		UI = WindowsManager.OpenWindow<SetUI>("SetUI");
		UI.ShowEffert(showEffert);
	}

	public static void CloseView()
	{
		WindowsManager.Close("SetUI");
		UI = null;
	}

	public static void HideView()
	{
		UI.gameObject.SetActive(false);
	}
}

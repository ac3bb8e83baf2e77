/// <summary>
/// Tracks the window opened under "rankui" as a RankUI; an already active window is reopened
/// without the effect.
/// </summary>
public class RankController
{
	public static RankUI UI = null;

	public static void ShowView(bool showEffert = false)
	{
		if (UI != null && UI.gameObject.activeSelf)
		{
			showEffert = false;
		}
		UI = WindowsManager.OpenWindow<RankUI>("rankui");
		UI.ShowEffert(showEffert);
	}

	public static void CloseView()
	{
		WindowsManager.Close("rankui");
		UI = null;
	}

	public static void HideView()
	{
		UI.gameObject.SetActive(false);
	}
}

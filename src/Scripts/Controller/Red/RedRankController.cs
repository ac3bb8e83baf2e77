/// <summary>
/// Opens, closes or hides the RedRankUI window at "Red/RedRankUI", keeping the instance in UI.
/// </summary>
public class RedRankController
{
	public static RedRankUI UI = null;

	public static void ShowView(bool showEffert = false)
	{
		if (UI != null && UI.gameObject.activeSelf)
		{
			showEffert = false;
		}
		UI = WindowsManager.OpenWindow<RedRankUI>("Red/RedRankUI");
		UI.ShowEffert(showEffert);
	}

	public static void CloseView()
	{
		WindowsManager.Close("Red/RedRankUI");
		UI = null;
	}

	/// <summary>
	/// Requires UI from an earlier ShowView.
	/// </summary>
	public static void HideView()
	{
		UI.gameObject.SetActive(false);
	}
}

/// <summary>
/// Keeps the RankTreasureUI window at "Hall/RankTreasureUI" in UI; ShowView requests the effect
/// only when the window is not already active.
/// </summary>
public class RankTreasureController
{
	public static RankTreasureUI UI = null;

	public static void ShowView(bool showEffert = false)
	{
		if (UI != null && UI.gameObject.activeSelf)
		{
			showEffert = false;
		}
		UI = WindowsManager.OpenWindow<RankTreasureUI>("Hall/RankTreasureUI");
		UI.ShowEffert(showEffert);
	}

	public static void CloseView()
	{
		WindowsManager.Close("Hall/RankTreasureUI");
		UI = null;
	}

	public static void HideView()
	{
		UI.gameObject.SetActive(false);
	}
}

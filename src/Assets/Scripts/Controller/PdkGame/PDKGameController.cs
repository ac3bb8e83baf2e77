/// <summary>
/// Keeps the PDKGameUI window in UI; the opening effect is only requested when the window is
/// missing or inactive.
/// </summary>
public class PDKGameController
{
	public static PDKGameUI UI = null;

	public static void ShowView(bool showEffert = false)
	{
		if (UI != null && UI.gameObject.activeSelf)
		{
			showEffert = false;
		}
		UI = WindowsManager.OpenWindow<PDKGameUI>("Pdk/PDKGameUI");
		UI.ShowEffert(showEffert);
	}

	public static void CloseView()
	{
		WindowsManager.Close("Pdk/PDKGameUI");
		UI = null;
	}

	public static void HideView()
	{
		UI.gameObject.SetActive(false);
	}
}

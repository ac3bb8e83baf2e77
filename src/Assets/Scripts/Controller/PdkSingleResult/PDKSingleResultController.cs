/// <summary>
/// Tracks the PDKSingleResultUI window at "Pdk/PDKSingleResultUI" in UI and opens, closes or hides
/// it through WindowsManager.
/// </summary>
public class PDKSingleResultController
{
	public static PDKSingleResultUI UI = null;

	public static void ShowView(bool showEffert = false)
	{
		if (UI != null && UI.gameObject.activeSelf)
		{
			// Forces the flag off when the window is already active.
			showEffert = false;
		}
		UI = WindowsManager.OpenWindow<PDKSingleResultUI>("Pdk/PDKSingleResultUI");
		UI.ShowEffert(showEffert);
	}

	public static void CloseView()
	{
		WindowsManager.Close("Pdk/PDKSingleResultUI");
		UI = null;
	}

	public static void HideView()
	{
		UI.gameObject.SetActive(false);
	}
}

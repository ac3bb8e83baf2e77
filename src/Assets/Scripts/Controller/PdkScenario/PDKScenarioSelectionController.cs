/// <summary>
/// Holds the PDKScenarioSelectionUI window at "Pdk/PDKScenarioSelectionUI"; CloseView clears UI,
/// while HideView only deactivates the window and leaves UI in place.
/// </summary>
public class PDKScenarioSelectionController
{
	public static PDKScenarioSelectionUI UI = null;

	public static void ShowView(bool showEffert = false)
	{
		if (UI != null && UI.gameObject.activeSelf)
		{
			showEffert = false;
		}
		UI = WindowsManager.OpenWindow<PDKScenarioSelectionUI>("Pdk/PDKScenarioSelectionUI");
		UI.ShowEffert(showEffert);
	}

	public static void CloseView()
	{
		WindowsManager.Close("Pdk/PDKScenarioSelectionUI");
		UI = null;
	}

	public static void HideView()
	{
		UI.gameObject.SetActive(false);
	}
}

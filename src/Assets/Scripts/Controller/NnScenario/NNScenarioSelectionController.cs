/// <summary>
/// Holds the NNScenarioSelectionUI window in UI; CloseView both closes it and nulls UI, while
/// HideView only deactivates its GameObject and keeps the reference.
/// </summary>
public class NNScenarioSelectionController
{
	public static NNScenarioSelectionUI UI = null;

	public static void ShowView(bool showEffert = false)
	{
		if (UI != null && UI.gameObject.activeSelf)
		{
			showEffert = false;
		}
		UI = WindowsManager.OpenWindow<NNScenarioSelectionUI>("Nn/NNScenarioSelectionUI");
		UI.ShowEffert(showEffert);
	}

	public static void CloseView()
	{
		WindowsManager.Close("Nn/NNScenarioSelectionUI");
		UI = null;
	}

	public static void HideView()
	{
		UI.gameObject.SetActive(false);
	}
}

/*
 * Static-only MonoBehaviour that tracks the StockScenarioSelectionUI window; CloseView closes it
 * and nulls UI, HideView just deactivates it.
 */
using UnityEngine;

public class StockScenarioSelectionController : MonoBehaviour
{
	public static StockScenarioSelectionUI UI = null;

	public static void ShowView(bool showEffert = false)
	{
		if (UI != null && UI.gameObject.activeSelf)
		{
			showEffert = false;
		}
		UI = WindowsManager.OpenWindow<StockScenarioSelectionUI>("Stock/StockScenarioSelectionUI");
		UI.ShowEffert(showEffert);
	}

	public static void CloseView()
	{
		WindowsManager.Close("Stock/StockScenarioSelectionUI");
		UI = null;
	}

	/// <summary>
	/// Needs a prior ShowView so that UI is set.
	/// </summary>
	public static void HideView()
	{
		UI.gameObject.SetActive(false);
	}
}

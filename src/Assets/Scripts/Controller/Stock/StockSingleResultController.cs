/*
 * Keeps the StockSingleResultUI window in UI using static methods; reopening an active window
 * passes false to ShowEffert.
 */
using UnityEngine;

public class StockSingleResultController : MonoBehaviour
{
	public static StockSingleResultUI UI = null;

	public static void ShowView(bool showEffert = false)
	{
		if (UI != null && UI.gameObject.activeSelf)
		{
			showEffert = false;
		}
		UI = WindowsManager.OpenWindow<StockSingleResultUI>("Stock/StockSingleResultUI");
		UI.ShowEffert(showEffert);
	}

	public static void CloseView()
	{
		WindowsManager.Close("Stock/StockSingleResultUI");
		UI = null;
	}

	/// <summary>
	/// Keeps UI set, unlike CloseView.
	/// </summary>
	public static void HideView()
	{
		UI.gameObject.SetActive(false);
	}
}

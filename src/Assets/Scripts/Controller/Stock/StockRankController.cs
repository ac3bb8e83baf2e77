/*
 * Opens the StockRankUI window through WindowsManager and keeps it in the static UI field,
 * requesting the effect only when it was not active.
 */
using UnityEngine;

public class StockRankController : MonoBehaviour
{
	public static StockRankUI UI = null;

	public static void ShowView(bool showEffert = false)
	{
		if (UI != null && UI.gameObject.activeSelf)
		{
			showEffert = false;
		}
		UI = WindowsManager.OpenWindow<StockRankUI>("Stock/StockRankUI");
		UI.ShowEffert(showEffert);
	}

	public static void CloseView()
	{
		WindowsManager.Close("Stock/StockRankUI");
		UI = null;
	}

	public static void HideView()
	{
		UI.gameObject.SetActive(false);
	}
}

/*
 * Static window holder for StockGameUI at "Stock/StockGameUI"; the MonoBehaviour base is not used
 * by these static methods.
 */
using UnityEngine;

public class StockGameController : MonoBehaviour
{
	public static StockGameUI UI = null;

	public static void ShowView(bool showEffert = false)
	{
		if (UI != null && UI.gameObject.activeSelf)
		{
			// Already visible, so no effect is requested.
			showEffert = false;
		}
		UI = WindowsManager.OpenWindow<StockGameUI>("Stock/StockGameUI");
		UI.ShowEffert(showEffert);
	}

	public static void CloseView()
	{
		WindowsManager.Close("Stock/StockGameUI");
		UI = null;
	}

	public static void HideView()
	{
		UI.gameObject.SetActive(false);
	}
}

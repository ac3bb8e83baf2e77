/*
 * Derives from MonoBehaviour but uses only static members to open, close or hide the
 * StockCustomsUI window and remember it in UI.
 */
using UnityEngine;

public class StockCustomsController : MonoBehaviour
{
	public static StockCustomsUI UI = null;

	public static void ShowView(bool showEffert = false)
	{
		if (UI != null && UI.gameObject.activeSelf)
		{
			showEffert = false;
		}
		UI = WindowsManager.OpenWindow<StockCustomsUI>("Stock/StockCustomsUI");
		UI.ShowEffert(showEffert);
	}

	public static void CloseView()
	{
		WindowsManager.Close("Stock/StockCustomsUI");
		UI = null;
	}

	public static void HideView()
	{
		UI.gameObject.SetActive(false);
	}
}

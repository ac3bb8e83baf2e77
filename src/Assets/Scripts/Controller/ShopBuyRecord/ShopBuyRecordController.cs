/*
 * Tracks the ShopBuyRecordUI window at "Hall/ShopBuyRecordUI"; CloseView clears UI, while HideView
 * keeps it and only deactivates the GameObject.
 */
using UnityEngine;

public class ShopBuyRecordController
{
	public static ShopBuyRecordUI UI = null;

	public static void ShowView(bool showEffert = false)
	{
		if (UI != null && UI.gameObject.activeSelf)
		{
			showEffert = false;
		}
		UI = WindowsManager.OpenWindow<ShopBuyRecordUI>("Hall/ShopBuyRecordUI");
		UI.ShowEffert(showEffert);
	}

	public static void CloseView()
	{
		WindowsManager.Close("Hall/ShopBuyRecordUI");
		UI = null;
	}

	public static void HideView()
	{
		UI.gameObject.SetActive(false);
	}
}

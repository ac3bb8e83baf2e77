/*
 * Keeps the ShopPlayerUI window at "Hall/ShopPlayerUI" in UI; the effect flag is forced off when
 * that window is already active.
 */
using UnityEngine;

public class ShopPlayerController
{
	public static ShopPlayerUI UI = null;

	public static void ShowView(bool showEffert = false)
	{
		if (UI != null && UI.gameObject.activeSelf)
		{
			showEffert = false;
		}
		UI = WindowsManager.OpenWindow<ShopPlayerUI>("Hall/ShopPlayerUI");
		UI.ShowEffert(showEffert);
	}

	public static void CloseView()
	{
		WindowsManager.Close("Hall/ShopPlayerUI");
		UI = null;
	}

	public static void HideView()
	{
		UI.gameObject.SetActive(false);
	}
}

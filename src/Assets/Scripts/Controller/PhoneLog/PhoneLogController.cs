/*
 * Keeps the PhoneLogUI window in UI; ShowView requests its effect unless that window is already
 * active, CloseView also clears the reference.
 */
using UnityEngine;

public class PhoneLogController
{
	public static PhoneLogUI UI = null;

	public static void ShowView(bool showEffert = false)
	{
		if (UI != null && UI.gameObject.activeSelf)
		{
			showEffert = false;
		}
		UI = WindowsManager.OpenWindow<PhoneLogUI>("PhoneLogUI");
		UI.ShowEffert(showEffert);
	}

	public static void CloseView()
	{
		WindowsManager.Close("PhoneLogUI");
		UI = null;
	}

	public static void HideView()
	{
		UI.gameObject.SetActive(false);
	}
}

/*
 * Static-only MonoBehaviour that tracks the RedSnatchUI window; reopening while active passes
 * false to ShowEffert.
 */
using UnityEngine;

public class RedSnatchController : MonoBehaviour
{
	public static RedSnatchUI UI = null;

	public static void ShowView(bool showEffert = false)
	{
		if (UI != null && UI.gameObject.activeSelf)
		{
			showEffert = false;
		}
		UI = WindowsManager.OpenWindow<RedSnatchUI>("Red/RedSnatchUI");
		UI.ShowEffert(showEffert);
	}

	public static void CloseView()
	{
		WindowsManager.Close("Red/RedSnatchUI");
		UI = null;
	}

	public static void HideView()
	{
		UI.gameObject.SetActive(false);
	}
}

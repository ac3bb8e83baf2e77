/*
 * Static-only MonoBehaviour that opens, closes or hides the PlayerSpeakUI window and remembers it
 * in UI.
 */
using UnityEngine;

public class PlayerSpeakController : MonoBehaviour
{
	public static PlayerSpeakUI UI = null;

	public static void ShowView(bool showEffert = false)
	{
		// Skips the effect when the window is already showing.
		if (UI != null && UI.gameObject.activeSelf)
		{
			showEffert = false;
		}
		UI = WindowsManager.OpenWindow<PlayerSpeakUI>("PlayerSpeakUI");
		UI.ShowEffert(showEffert);
	}

	public static void CloseView()
	{
		WindowsManager.Close("PlayerSpeakUI");
		UI = null;
	}

	public static void HideView()
	{
		UI.gameObject.SetActive(false);
	}
}

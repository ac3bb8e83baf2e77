/*
 * Opens, closes and hides the fish game window under the Fish path, tracking it in UI.
 */
using UnityEngine;

public class FishGameController :MonoBehaviour
{
	public static FishGameUI UI;
	public static void ShowView(bool showEffert = false)
	{
		// Reopening an active window turns showEffert off.
		if (UI != null && UI.gameObject.activeSelf)
		{
			showEffert = false;
		}

		UI = WindowsManager.OpenWindow<FishGameUI>("Fish/FishGameUI");
		UI.ShowEffert(showEffert);
	}
	public static void CloseView()
	{
		WindowsManager.Close("Fish/FishGameUI");
		UI = null;

	}
    public static void HideView()
    {
        UI.gameObject.SetActive(false);

    }

}

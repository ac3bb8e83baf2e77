/*
 * Opens, closes and hides the DZ game window under the Dz path, keeping it in UI.
 */
using UnityEngine;

public class DZGameController  {
	public static DZGameUI UI;
	public static void ShowView(bool showEffert = false)
	{

		if(UI!=null&&UI.gameObject.activeSelf)
		{
			showEffert = false;
		}

		UI = WindowsManager.OpenWindow<DZGameUI>("Dz/DZGameUI");
		UI.ShowEffert(showEffert);
	}
	/// <summary>
	/// Closes the window by its path and clears UI.
	/// </summary>
	public static void CloseView()
	{
		WindowsManager.Close("Dz/DZGameUI");
        UI = null;
    }
    public static void HideView()
    {
        UI.gameObject.SetActive(false);

    }
}

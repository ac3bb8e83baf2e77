/*
 * Opens, closes and hides the DZ scene window through WindowsManager, and holds it in UI.
 */
using UnityEngine;

public class DZSceneController {

	public static DZSceneUI UI;
	public static void ShowView(bool showEffert = false)
	{

		if(UI!=null&&UI.gameObject.activeSelf)
		{
			showEffert = false;
		}

		UI = WindowsManager.OpenWindow<DZSceneUI>("Dz/DZSceneUI");
		UI.ShowEffert(showEffert);
	}
	public static void CloseView()
	{
		WindowsManager.Close("Dz/DZSceneUI");
        UI = null;
    }
    /// <summary>
    /// Needs UI from an earlier ShowView, and leaves it set afterwards.
    /// </summary>
    public static void HideView()
    {
        UI.gameObject.SetActive(false);

    }
}

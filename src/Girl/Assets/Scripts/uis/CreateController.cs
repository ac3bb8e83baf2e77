/*
 * Opens, closes and hides the room creation window under Hall/CreateUI, tracking it in UI.
 */
using UnityEngine;

public class CreateController  {
	public static CreateUI UI;
	public static void ShowView(bool showEffert = false)
	{

		if(UI!=null&&UI.gameObject.activeSelf)
		{
			showEffert = false;
		}

		UI = WindowsManager.OpenWindow<CreateUI>("Hall/CreateUI");
		UI.ShowEffert(showEffert);
	}
	public static void CloseView()
	{
		WindowsManager.Close("Hall/CreateUI");
        UI = null;
    }
    /// <summary>
    /// Requires a prior ShowView, because UI is used without a null check.
    /// </summary>
    public static void HideView()
    {
        UI.gameObject.SetActive(false);

    }
}

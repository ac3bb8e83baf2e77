/*
 * Opens, closes and hides the prize window through WindowsManager, keeping the instance in UI.
 */
using UnityEngine;


public class GetPrizeController {
	public static GetPrizeUI UI ;

	public static void ShowView(bool showEffert = false)
	{
		
		if(UI!=null&&UI.gameObject.activeSelf)
		{
			showEffert = false;
		}
		
		UI = WindowsManager.OpenWindow<GetPrizeUI>("GetPrizeUI");
		UI.ShowEffert(showEffert);
	}
	/// <summary>
	/// Closes the window by its key and clears UI, so a later ShowView starts afresh.
	/// </summary>
	public static void CloseView()
	{
		WindowsManager.Close("GetPrizeUI");
        UI = null;
    }
    public static void HideView()
    {
        UI.gameObject.SetActive(false);

    }
}

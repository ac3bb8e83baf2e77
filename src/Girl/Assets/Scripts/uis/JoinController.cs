/*
 * Opens, closes and hides the room join window under Hall/JoinUI, holding it in UI.
 */
using UnityEngine;

public class JoinController  {

	public static JoinUI UI;
	public static void ShowView(bool showEffert = false)
	{

		if(UI!=null&&UI.gameObject.activeSelf)
		{
			showEffert = false;
		}

		UI = WindowsManager.OpenWindow<JoinUI>("Hall/JoinUI");
		UI.ShowEffert(showEffert);
	}
	/// <summary>
	/// Closes the window by its path and clears UI.
	/// </summary>
	public static void CloseView()
	{
		WindowsManager.Close("Hall/JoinUI");
        UI = null;
    }
    public static void HideView()
    {
        UI.gameObject.SetActive(false);

    }


}

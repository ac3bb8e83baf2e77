/*
 * Opens and closes the dissolve request window without ever calling ShowEffert, and holds static
 * values used with it.
 */
using UnityEngine;


public class ApplyDissolveController  {
	public static ApplyDissolveUI UI;
	public static int Lefttime=0;
	public static void ShowView()
	{
		UI = WindowsManager.OpenWindow<ApplyDissolveUI>("ApplyDissolveUI");
	}
	public static void CloseView()
	{
		WindowsManager.Close("ApplyDissolveUI");
		UI = null;

	}
    public static void HideView()
    {
        UI.gameObject.SetActive(false);

    }

	/// <summary>
	/// These statics persist across opens and closes, and nothing in this class changes them after
	/// initialisation.
	/// </summary>
	public static string shenqingzhe="";
	public static System.Collections.Generic.List<AgreePlayer> players = new System.Collections.Generic.List<AgreePlayer>();

}

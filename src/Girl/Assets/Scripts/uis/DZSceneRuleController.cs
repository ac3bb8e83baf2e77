/*
 * Opens, closes and hides the DZ scene rule window under the Dz path, tracking it in UI.
 */
using UnityEngine;

public class DZSceneRuleController
{


	public static DZSceneRuleUI UI;
	public static void ShowView(bool showEffert = false)
	{

		if(UI!=null&&UI.gameObject.activeSelf)
		{
			showEffert = false;
		}

		UI = WindowsManager.OpenWindow<DZSceneRuleUI>("Dz/DZSceneRuleUI");
		UI.ShowEffert(showEffert);
	}
	/// <summary>
	/// Clearing UI after closing makes the active check in ShowView see no window.
	/// </summary>
	public static void CloseView()
	{
		WindowsManager.Close("Dz/DZSceneRuleUI");
        UI = null;
    }
    public static void HideView()
    {
        UI.gameObject.SetActive(false);

    }

}

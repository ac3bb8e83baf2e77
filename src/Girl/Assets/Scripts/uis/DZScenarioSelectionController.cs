/*
 * Static helpers for the DZ scenario selection window: open it with an optional effect, close it,
 * or hide it.
 */
using UnityEngine;

public class DZScenarioSelectionController  {
	public static DZScenarioSelectionUI UI;
	public static void ShowView(bool showEffert = false)
	{
		
		// A visible window is reopened with showEffert false.
		if(UI!=null&&UI.gameObject.activeSelf)
		{
			showEffert = false;
		}
		
		UI = WindowsManager.OpenWindow<DZScenarioSelectionUI>("Dz/DZScenarioSelectionUI");
		UI.ShowEffert(showEffert);
	}
	public static void CloseView()
	{
		WindowsManager.Close("Dz/DZScenarioSelectionUI");
		UI = null;
		
	}
    public static void HideView()
    {
        UI.gameObject.SetActive(false);

    }
    
}

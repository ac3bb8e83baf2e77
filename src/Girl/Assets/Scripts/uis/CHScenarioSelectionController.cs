/*
 * Static helpers for the CH scenario selection window: open it with an optional effect, close it,
 * or hide it.
 */
using UnityEngine;

public class CHScenarioSelectionController  {
	public static CHScenarioSelectionUI UI;
	public static void ShowView(bool showEffert = false)
	{
		
		// A visible window is reopened with showEffert false, whatever the caller passed.
		if(UI!=null&&UI.gameObject.activeSelf)
		{
			showEffert = false;
		}
		
		UI = WindowsManager.OpenWindow<CHScenarioSelectionUI>("Ch/CHScenarioSelectionUI");
		UI.ShowEffert(showEffert);
	}
	public static void CloseView()
	{
		WindowsManager.Close("Ch/CHScenarioSelectionUI");
		UI = null;
		
	}
    public static void HideView()
    {
        UI.gameObject.SetActive(false);

    }
    
}

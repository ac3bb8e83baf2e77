/*
 * Static access to the SHZScenarioSelectionUI window. HideView only deactivates the window object
 * and leaves UI set, while CloseView closes the window and clears UI.
 */
using UnityEngine;


    public class SHZScenarioSelectionController
	{
		public static SHZScenarioSelectionUI UI;
	    
		public static void ShowView(bool showEffert=false)
		{
            if (UI != null && UI.gameObject.activeSelf) { showEffert = false;}

			UI = WindowsManager.OpenWindow<SHZScenarioSelectionUI>( "Shz/SHZScenarioSelectionUI");
            UI.ShowEffert(showEffert);
		}

		public static void CloseView()
		{
			WindowsManager.Close ("Shz/SHZScenarioSelectionUI");
			UI = null;
		}
	    public static void HideView()
	    {
	        UI.gameObject.SetActive(false);
	    }
	}

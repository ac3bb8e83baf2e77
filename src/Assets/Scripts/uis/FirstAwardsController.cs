/*
 * Static helpers that open, close and hide the first-award window under the Hall path, tracking it
 * in UI.
 */
using UnityEngine;

public class FirstAwardsController:MonoBehaviour  {
	public static FirstAwardUI UI;

	public static void ShowView(bool showEffert = false)
	{
		
		if(UI!=null&&UI.gameObject.activeSelf)
		{
			showEffert = false;
		}
		
		UI = WindowsManager.OpenWindow<FirstAwardUI>("Hall/FirstAwardUI");
        UI.ShowEffert(showEffert);
    }
    public static void CloseView()
    {
        WindowsManager.Close("Hall/FirstAwardUI");
        UI = null;
        
    }
    /// <summary>
    /// Only deactivates the object and leaves UI set, so ShowView must have run before this is
    /// called.
    /// </summary>
    public static void HideView()
    {
        UI.gameObject.SetActive(false);

    }

}

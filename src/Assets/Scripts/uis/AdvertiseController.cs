/*
 * Opens, closes and hides the advert window through WindowsManager, keeping the window it returns
 * in the static UI field.
 */
using UnityEngine;

public class AdvertiseController : MonoBehaviour {
	public static AdvertiseUI UI;

	public static void ShowView(bool showEffert = false)
	{
        // If the window is already visible, showEffert is forced to false, so reopening it never
        // asks for the effect again.
        if (UI != null && UI.gameObject.activeSelf)
        {
            showEffert = false;
        }
        UI = WindowsManager.OpenWindow<AdvertiseUI>("AdvertiseUI");
        UI.ShowEffert(showEffert);
    
    }
	public static void CloseView()
	{
		WindowsManager.Close("AdvertiseUI");
        UI = null;
    }
    public static void HideView()
    {
        UI.gameObject.SetActive(false);

    }
    

}

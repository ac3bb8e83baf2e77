/*
 * Static state for the final-result window: ShowView opens it and keeps the instance in UI,
 * CloseView clears UI, and ReadPlayerScore stores scores in info and opens the window when a
 * dissolve window exists, or when room status is 3 and no single-result window is visible.
 */
using UnityEngine;

public class DZAllResultController
{
    public static DZAllResultUI UI;
    public static DZAllResultInfo info;

    public static void ShowView(bool showEffert = false)
    {
        // An already visible window loses the effect.
        if (UI != null && UI.gameObject.activeSelf)
        {
            showEffert = false;
        }

        UI = WindowsManager.OpenWindow<DZAllResultUI>("Dz/DZAllResultUI");
        UI.ShowEffert(showEffert);
    }
    public static void CloseView()
    {
        WindowsManager.Close("Dz/DZAllResultUI");
        UI = null;

    }
    public static void HideView()
    {
        // Needs UI set by ShowView and not cleared by CloseView.
        UI.gameObject.SetActive(false);

    }


    public static void ReadPlayerScore(JSONObject data)
    {
        info = data.DeserializeObject<DZAllResultInfo>();

        if(ApplyDissolveController.UI !=null || (RoomInfo.status == 3 && (DZSingleResultController.UI == null || !DZSingleResultController.UI.gameObject.activeSelf)))
        {
            if (ApplyDissolveController.UI != null)
            {
                ApplyDissolveController.UI.HideWindow();
            }
            DZAllResultController.ShowView();
            DZAllResultController.UI.AllResult();
            
           
        }
    }

}

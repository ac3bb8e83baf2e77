/*
 * Opens and closes the admin window through WindowsManager and keeps its handle in the static
 * BackController.UI; BackGiveGoldItem shows one gold-transfer record row.
 */
using UnityEngine;
using UnityEngine.UI;


//管理后台


public class BackController
{
    public static BackUI UI;
    public static void ShowView(bool showEffert = false)
    {
        // The opening effect is skipped when the window is already visible.
        if (UI != null)
            if (UI.gameObject.activeSelf)
                showEffert = false;
        UI = WindowsManager.OpenWindow<BackUI>("BackUI");
        UI.ShowEffert(showEffert);
    }
    public static void CloseView()
    {
        WindowsManager.Close("BackUI");
        UI = null;
    }
    public static void HideView()
    {
        // Only deactivates the window; unlike CloseView, UI keeps its reference.
        UI.gameObject.SetActive(false);
    }
}

public class BackGiveGoldItem : MonoBehaviour
{
    public Text fromUID, toUID, count, remark, time;

    public void UpdateUI(JSONObject data)
    {
        gameObject.SetActive(true);
        fromUID.text = data.GetString("fromUID");
        toUID.text = data.GetString("toUID");
        // The stored count is shown in units of BackUI.oneKaGold.
        count.text = (data.GetInt64("count") / BackUI.oneKaGold).ToString();
        remark.text = data.GetString("remark");
        time.text = data.GetString("time");
    }
}

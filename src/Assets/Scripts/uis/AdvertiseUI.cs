/*
 * Awake finds the back button and wires it to HideWindow, so one click closes the window.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 广告弹窗（单局结算后弹出），点关闭关掉
/// </summary>
public class AdvertiseUI : WindowBase
{
    public Button back;

    void Awake()
    {
        back = transform.Find("back").GetComponent<Button>();
        back.onClick.AddListener(HideWindow);
    }
}

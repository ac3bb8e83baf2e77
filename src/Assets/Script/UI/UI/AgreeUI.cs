/*
 * Agreement window with two buttons: back only hides it, and the confirm button reports agreement
 * with the value 1 to LogController.UI and then hides it.
 */
using UnityEngine;
using UnityEngine.UI;
public class AgreeUI : WindowBase
{
    public Button hideButton, agreeButton;
    public void Awake()
    {
        FindGetChild();
    }
    void FindGetChild()
    {
        hideButton = transform.Find("back").GetComponent<Button>();
        hideButton.onClick.AddListener(HideWindow);
        agreeButton = transform.Find("Button").GetComponent<Button>();
        agreeButton.onClick.AddListener(OnClickAgree);
    }
    public void OnClickAgree()
    {
        LogController.UI.Agree(1);
        HideWindow();
    }
}

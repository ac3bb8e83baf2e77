/*
 * A bare window whose back button under bg/back hides it through HideWindow.
 */
using UnityEngine;
using UnityEngine.UI;

public class DZSceneUI : WindowBase {
    public Button backButton;

    void Awake() {
        FindGetChild();
    }

    void FindGetChild() {
        backButton = transform.Find("bg").Find("back").GetComponent<Button>();
        backButton.onClick.AddListener(HideWindow);
    }
}

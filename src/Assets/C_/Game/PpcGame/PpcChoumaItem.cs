/*
 * A chip button that, when clicked, becomes the selector's current chip and shows its highlight.
 */
using UnityEngine;
using UnityEngine.UI;

public class PpcChoumaItem : MonoBehaviour
{
    public Button bt;
    public Transform rotate;

    public int choumaCount;

    public void Init()
    {
        // A null rotate marks the first call, so the click listener is added only once.
        if (rotate == null)
        {
            rotate = transform.GetChild(0);

            bt = transform.GetComponent<Button>();

            bt.onClick.AddListener(ShowChoose);
        }

        bt.interactable = true;
        rotate.gameObject.SetActive(false);
    }

    public void ShowChoose()
    {
        PpcGameController.UI.choumas.Choose(this, choumaCount);

        bt.interactable = false;
        rotate.gameObject.SetActive(true);
    }
}

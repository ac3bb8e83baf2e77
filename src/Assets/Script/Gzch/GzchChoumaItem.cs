/*
 * A chosen item makes itself the panel's current selection, copies its own count to the panel, and
 * leaves only its own indicator visible.
 */
using UnityEngine;
using UnityEngine.UI;

public class GzchChoumaItem : MonoBehaviour
{
    public int choumaCount;
    private Transform rotate;

    public void Init()
    {
        // The null check lets the setup run once, so repeated Init calls do not stack listeners;
        // ShowChoose relies on rotate having been set here first.
        if (rotate == null)
        {
            rotate = transform.GetChild(0);
            transform.GetComponent<Button>().onClick.AddListener(ShowChoose);
        }
        rotate.gameObject.SetActive(false);
    }

    public void ShowChoose()
    {
        GzchGameController.UI.choumas.Choose();
        GzchGameController.UI.choumas.nowItem = transform.GetComponent<GzchChoumaItem>();
        GzchGameController.UI.choumas.choumaCount = choumaCount;
        rotate.gameObject.SetActive(true);
    }
}

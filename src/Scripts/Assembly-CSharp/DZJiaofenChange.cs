/*
 * Swaps visibility between the first and second child objects: enabling shows the first and hides
 * the second, and SetAn does the reverse.
 */
using UnityEngine;
using UnityEngine.UI;

public class DZJiaofenChange : MonoBehaviour
{

    public GameObject l, an;

    void OnEnable()
    {
        // Children are fetched only while l is unassigned, and an is set alongside it.
        if (l == null)
        {
            l = transform.GetChild(0).gameObject;
            an = transform.GetChild(1).gameObject;
        }

        l.SetActive(true);
        an.SetActive(false);

    }

    public void SetAn()
    {
        if (l == null)
        {
            l = transform.GetChild(0).gameObject;
            an = transform.GetChild(1).gameObject;
        }

        l.SetActive(false);
        an.SetActive(true);
    }
}

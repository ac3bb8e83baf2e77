/*
 * Shows one grid cell by activating itself and loading its Image sprite from Resources, with the
 * file chosen by index.
 */
using UnityEngine;
using UnityEngine.UI;


public class SHZActionItem : MonoBehaviour
{

    private PlayResourcesTexture pt;

    string path = "";
    int startWith = 0;
    public void PlayAction(int index, int type)
    {

        gameObject.SetActive(true);
        GetComponent<Image>().sprite = Resources.Load<Sprite>("shz/card/" + index.ToString() + "l");
    }
}

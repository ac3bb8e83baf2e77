/*
 * Collects the selectable item components from this object's children and switches them as a
 * group. Enabling restores the remembered selection, disabling resets every item, and Choose
 * clears every child's indicator before a single one is shown again.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GzchChouma : MonoBehaviour
{
    public List<GzchChoumaItem> items = new List<GzchChoumaItem>();
    public GzchChoumaItem nowItem;
    public int choumaCount;

    public void Awake()
    {
        // The list is filled from children only when it arrives empty; a list filled in the
        // inspector is kept as is, and nowItem is left unset here.
        if (items.Count == 0)
        {
            for (int i = 0; i < transform.childCount; i++)
            {
                items.Add(transform.GetChild(i).GetComponent<GzchChoumaItem>());
            }
            nowItem = items[0];
        }
    }

    public void SetCanXiazhu(bool can)
    {
        foreach (GzchChoumaItem item in items)
        {
            item.GetComponent<Button>().interactable = can;
        }
        if (can == false)
        {
            foreach (GzchChoumaItem item in items)
            {
                // Init registers each item's click listener the first time it runs, so this
                // disabling pass is also what wires the items up.
                item.GetComponent<GzchChoumaItem>().Init();
            }
        }
        else
        {
            nowItem.ShowChoose();
        }
    }

    public void Choose()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            // Each child must have at least one child of its own; that first grandchild is the
            // indicator that ShowChoose turns back on.
            transform.GetChild(i).GetChild(0).gameObject.SetActive(false);
        }
    }

}

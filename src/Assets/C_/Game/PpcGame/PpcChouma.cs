/*
 * Manages the chip selector: items are the chip buttons, and nowItem and choumaCount are the
 * current chip and its value. A chip's ShowChoose calls Choose, which resets every chip; the chip
 * then marks itself.
 */
using System.Collections.Generic;
using UnityEngine;

public class PpcChouma : MonoBehaviour
{
    public List<PpcChoumaItem> items = new List<PpcChoumaItem>();

    public PpcChoumaItem nowItem;

    public long choumaCount;
    public void Awake()
    {
        if (items.Count == 0)
        {
            for (int i = 0; i < transform.childCount; i++)
            {
                items.Add(transform.GetChild(i).GetComponent<PpcChoumaItem>());
            }

            // Set only when items was built from children, which needs at least one child.
            nowItem = items[0];
        }
    }

    public void SetCanXiazhu(bool can)
    {
        if (!can)
        {
            foreach (var item in items)
            {
                item.GetComponent<PpcChoumaItem>().Init();
            }
        }
        else
        {
            nowItem.ShowChoose();
        }
    }

    public void Choose(PpcChoumaItem ite, long count)
    {
        nowItem = ite;
        choumaCount = count;

        foreach (var item in items)
        {
            item.rotate.gameObject.SetActive(false);
            item.bt.interactable = true;
        }
    }
}

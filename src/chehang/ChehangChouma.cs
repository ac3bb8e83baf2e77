/*
 * Holds the chip buttons under this object and tracks which one is selected. SetChouMa collects
 * the children once and gives each its value from CHGameController.UI.choumas by child position.
 * SetCanXiazhu turns the row on or off and, when on, reselects the current chip (the first by
 * default). Choose switches the selection.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ChehangChouma : MonoBehaviour
{
    public List<ChehangChoumaItem> items = new List<ChehangChoumaItem>();

    public ChehangChoumaItem nowItem;
    public long choumaCount;


    public void SetChouMa(List<long> choumas)
    {
        if (items.Count == 0)
        {
            for (int i = 0; i < transform.childCount; i++)
            {
                items.Add(transform.GetChild(i).GetComponent<ChehangChoumaItem>());

                items[i].SetChouMa(i);
            }

        }
    }

    public void SetCanXiazhu(bool can)
    {
        foreach (ChehangChoumaItem item in items)
        {
            item.GetComponent<Button>().interactable = can;
        }

        if (can == false)
        {
            foreach (ChehangChoumaItem item in items)
            {
                item.GetComponent<ChehangChoumaItem>().Init();
            }
        }
        else
        {
            if (nowItem == null)
            {
                nowItem = items[0];
            }
            nowItem.ShowChoose();
            choumaCount = nowItem.choumaCount;
        }
    }

    public void Choose(ChehangChoumaItem item)
    {
        nowItem = item;
        foreach (ChehangChoumaItem it in items)
        {
            it.GetComponent<ChehangChoumaItem>().Init();
        }
        // A selected chip is marked by making its button non-interactable after all chips were
        // reset.
        item.ShowChoose();
    }

}

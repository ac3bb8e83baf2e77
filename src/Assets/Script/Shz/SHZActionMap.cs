/*
 * Collects its child cells at Awake and hides them; each PlayAction call then shows one cell.
 */
using System.Collections.Generic;
using UnityEngine;

public class SHZActionMap : MonoBehaviour
{
    public List<SHZActionItem> items = new List<SHZActionItem>();


    void Awake()
    {
        for (int i = 0; i < transform.childCount; ++i)
        {
            items.Add(transform.GetChild(i).GetComponent<SHZActionItem>());
        }
        Clear();
    }
    public void PlayAction(int x, int y, int index, int type)
    {
        gameObject.SetActive(true);
        // Cells are stored five per row, so x 1, y 2 gives child index 7.
        int f = x * 5 + y;
        
        items[f].PlayAction(index, type);
    }

    public void Clear()
    {
        foreach (SHZActionItem item in items)
        {
            item.gameObject.SetActive(false);
        }
    }
}

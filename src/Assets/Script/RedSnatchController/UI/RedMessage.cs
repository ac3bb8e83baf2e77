/*
 * Shows prize messages in three lists: the player's own awards, public broadcasts and a rotating
 * big-prize banner. Each public entry point first resolves the "self", "public" and "big" grids
 * and their "item" templates. It then sends each RedOpenRedInfo either to AddMessage, which routes
 * by isBroad, or to the banner list. The self and public lists draw pooled item copies from
 * GetItem and GetItems; the self pool is capped at 40. The banner items are cycled by the
 * ChangeMessage coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RedMessage : MonoBehaviour
{
    public Transform selfGrid;
    public Transform publicGrid;
    public Transform bigGrid;
    public RedMessageSelfItem selfitem;
    public RedMessagePublicItem publicitem;
    public RedMessageBigPrizeItem bigitem;
    /// <summary>
    /// Position in bigPrizeItems of the banner currently shown by ChangeMessage.
    /// </summary>
    int index;
    /// <summary>
    /// Next self item to hide once the self pool is full, advancing round-robin.
    /// </summary>
    int hidex = 0;
    public List<RedMessageSelfItem> selfitems = new List<RedMessageSelfItem>();
    public List<RedMessagePublicItem> publicitems = new List<RedMessagePublicItem>();
    public List<RedMessageBigPrizeItem> bigPrizeItems = new List<RedMessageBigPrizeItem>();

    /// <summary>
    /// Expects each of the "self", "public" and "big" children to hold a "grid" whose "item" child
    /// is the template that gets cloned.
    /// </summary>
    private void FindGetChild()
    {
        selfGrid = transform.Find("self").Find("grid").GetComponent<Transform>();
        publicGrid = transform.Find("public").Find("grid").GetComponent<Transform>();
        bigGrid = transform.Find("big").Find("grid").GetComponent<Transform>();
        selfitem = selfGrid.transform.Find("item").GetComponent<RedMessageSelfItem>();
        publicitem = publicGrid.transform.Find("item").GetComponent<RedMessagePublicItem>();
        bigitem = bigGrid.transform.Find("item").GetComponent<RedMessageBigPrizeItem>();
    }

    public void ShowBigPrizeRecord(List<RedOpenRedInfo> info)
    {
        // A null selfGrid means the children have not been looked up yet, so this lazy lookup is
        // repeated in every entry point.
        if (selfGrid == null)
        {
            FindGetChild();
        }
        foreach (RedOpenRedInfo x in info)
        {
            // Every record gets a fresh item, and all of them are placed at the grid origin on top
            // of one another.
            RedMessageBigPrizeItem item = GetBigItems();
            item.UpdateUI(x);
            item.transform.localPosition = Vector3.zero;
        }
        if (bigPrizeItems.Count == 0)
        {
            return;
        }
        bigPrizeItems[0].gameObject.SetActive(true);
        // The first banner is switched on here, and the coroutine then shows one item at a time.
        StartCoroutine(ChangeMessage());

    }

    /// <summary>
    /// Every 3 seconds it hides the current item and shows the next, wrapping around. For example,
    /// with 3 items and index 2, it hides [2], resets index to -1, shows [0] and leaves index at 0.
    /// </summary>
    private IEnumerator ChangeMessage()
    {
        while (true)
        {
            yield return new WaitForSeconds(3);
            bigPrizeItems[index].gameObject.SetActive(false);

            if (index >= bigPrizeItems.Count - 1)
            {
                index = -1;
            }
            bigPrizeItems[index + 1].gameObject.SetActive(true);
            index += 1;
        }


    }

    public void ShowAwardMessage(RedOpenRedInfo info)
    {
        if (selfGrid == null)
        {
            FindGetChild();
        }
        AddMessage(info);
    }

    public void ShowAllMessage(RedRoomInfo info)
    {
        if (selfGrid == null)
        {
            FindGetChild();
        }

        // Only public items are cleared before the room's prizeRecord is replayed; self items
        // stay.
        foreach (var x in publicitems)
        {
            x.gameObject.SetActive(false);
        }

        foreach (RedOpenRedInfo x in info.prizeRecord)
        {
            AddMessage(x);
        }
    }

    public void AddMessage(RedOpenRedInfo info)
    {
        // An isBroad of 0 sends the message to the self list, and any other value sends it to the
        // public list.
        if (info.isBroad == 0)
        {
            RedMessageSelfItem item = GetItem();
            item.UpdateUI(info);
            selfGrid.GetComponent<MY.MyGrideUpdate>().RePostion(true);
            Vector2 selfsize = selfGrid.GetComponent<RectTransform>().sizeDelta;
            Vector2 size = selfGrid.parent.GetComponent<RectTransform>().sizeDelta;
            // When the scaled content is taller than its parent, the grid is shifted so the newest
            // rows stay in view. For example, a height of 600 at scale 1 with a parent of 400
            // gives y = 600 − 200 = 400.
            if ((selfsize.y * selfGrid.localScale.y > size.y))
            {
                selfGrid.transform.localPosition = new Vector3(5, (selfsize.y * selfGrid.localScale.y) - size.y / 2);
            }
        }
        else
        {
            RedMessagePublicItem item = GetItems();
            item.UpdateUI(info);
            publicGrid.GetComponent<MY.MyGrideUpdate>().RePostion(true);
            Vector2 itemsize = publicGrid.GetComponent<RectTransform>().sizeDelta;
            Vector2 size = publicGrid.parent.GetComponent<RectTransform>().sizeDelta;
            if ((itemsize.y * publicGrid.localScale.y > size.y))
            {
                publicGrid.transform.localPosition = new Vector3(0, (itemsize.y * publicGrid.localScale.y) - size.y / 2);
            }
        }




        return;
    }

    RedMessageSelfItem GetItem()
    {
        // At 40 items the pool stops growing: the item at hidex is hidden, so the Find below
        // reuses it.
        if (selfitems.Count >= 40)
        {
            selfitems[hidex].gameObject.SetActive(false);
            hidex++;
            if (hidex >= selfitems.Count)
            {
                hidex = 0;
            }
        }
        RedMessageSelfItem go = selfitems.Find((RedMessageSelfItem a) => !a.gameObject.activeSelf);
        if (go == null)
        {
            go = Instantiate(selfitem);
            go.transform.SetParent(selfGrid);
            selfitems.Add(go);
        }
        go.gameObject.SetActive(true);
        // Moves the reused or new item to the end so the newest message appears last.
        go.transform.SetAsLastSibling();
        go.transform.localScale = Vector3.one;
        return go;
    }

    RedMessagePublicItem GetItems()
    {
        // The public pool has no cap and only grows when no inactive item is left.
        RedMessagePublicItem go = publicitems.Find((RedMessagePublicItem a) => !a.gameObject.activeSelf);
        if (go == null)
        {
            go = Instantiate(publicitem);
            go.transform.SetAsLastSibling();
            go.transform.SetParent(publicGrid);

            publicitems.Add(go);
        }
        go.gameObject.SetActive(true);
        go.transform.localScale = Vector3.one;
        return go;
    }

    RedMessageBigPrizeItem GetBigItems()
    {
        // Banner items are always new clones and are never reused.
        RedMessageBigPrizeItem go = Instantiate(bigitem);
        go.transform.SetAsLastSibling();
        go.transform.SetParent(bigGrid);
        bigPrizeItems.Add(go);
        go.transform.localScale = Vector3.one;
        return go;
    }
}

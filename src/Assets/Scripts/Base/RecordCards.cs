/*
 * Tracks the local player's card selection in a DZ game: record holds the selected card ids, while
 * cards holds the DZCard objects swept during the current press. Releasing the mouse moves every
 * swept card, then tests the selection against the last play on the table to decide whether the
 * play button is lit. A single instance is exposed through ins, which is set in Awake.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class RecordCards : MonoBehaviour
{

    public Color color;

    public static RecordCards ins;

    public bool mouseHaveDown;

    private void Awake()
    {
        ins = this;
    }

    public List<int> record;

    public void Add(int id)
    {
        if (record.Contains(id))
        {
            Debug.LogError("已包含");
        }
        record.Add(id);
    }

    public void AddCard(DZCard card)
    {
        if (!cards.Contains(card))
        {
            cards.Add(card);
        }
    }

    public void RemoveCard(DZCard card)
    {
        if (!cards.Contains(card))
        {
            Debug.LogError("不包含此牌");
        }
        cards.Remove(card);
    }

    public void Remove(int id)
    {
        if (record.Contains(id))
        {
            record.Remove(id);
        }
    }

    public void Clear()
    {
        record.Clear();
        cards.Clear();
    }

    void Update()
    {
        // Only a release that follows a press flagged in mouseHaveDown ends a sweep.
        if (Input.GetMouseButtonUp(0) && mouseHaveDown)
        {
            Up();
        }
    }

    public List<DZCard> cards = new List<DZCard>();
    public Vector2 stPos;
    private DZCore core;

    public List<CardsType> cardsType;
    public void Up()
    {
        foreach (DZCard card in cards)
        {
            card.ChangePos();
        }
        mouseHaveDown = false;
        cards.Clear();
        SetLiang();
    }

    public void SetLiang()
    {
        cardsType = DZCore.ins.CoreType(record, RoomInfo.laizi);
        DZPlayer p = DZGameController.UI.FindPlayerByID(GameManager.user.uid);
        // The button starts unlit, so it ends lit only if some candidate type qualifies.
        p.SetChupaiLiang(false);
        if (cardsType.Count == 0)
        {
            p.SetChupaiLiang(false);
            return;
        }
        if (cardsType.Count != 0)
        {
            // With no previous play to beat, any valid card type is enough to light the button.
            if (DZGameController.UI.RecordPlay.Count == 0)
            {
                p.SetChupaiLiang(true);
                return;
            }
            int type1 = -1;
            // Each candidate type is compared with the previous play and its type; the first one
            // that CoreBig rates above zero lights the button.
            for (int i = 0; i < cardsType.Count; i++)
            {
                type1 = (int)cardsType[i];
                if (DZCore.ins.CoreBig(record, DZGameController.UI.RecordPlay, type1, DZGameController.UI.RecordType, RoomInfo.laizi) > 0)
                {
                    p.SetChupaiLiang(true);
                    return;
                }
                else
                {
                    p.SetChupaiLiang(false);
                }
            }
        }

    }

    /// <summary>
    /// Cancels a sweep: the swept cards get their color and enter flag reset but are not moved, and
    /// record is left unchanged.
    /// </summary>
    public void MoreThan()
    {
        foreach (DZCard card in cards)
        {
            card.JustChangeColor(false);
            card.enter = false;
        }
        mouseHaveDown = false;
        cards.Clear();
    }
}

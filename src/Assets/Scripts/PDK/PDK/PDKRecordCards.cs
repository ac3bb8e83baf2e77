/*
 * Tracks the local player's card selection through one shared instance, ins, set in Awake. cardids
 * holds the selected ids without duplicates, and records holds the cards touched during a drag.
 * Releasing the mouse after a press makes Up flip each recorded card's position, clear records and
 * call SetLiang. SetLiang uses the PDKCore added in Awake to decide whether the selection can be
 * played.
 */
using System.Collections.Generic;
using UnityEngine;

public class PDKRecordcards : MonoBehaviour
{
    public static PDKRecordcards ins;
    public List<int> cardids = new List<int>();
    public List<CardsType> types = new List<CardsType>();
    List<PDKCard> records = new List<PDKCard>();
    PDKCore core;
    public Color color;
    public bool mouseHaveDown;
    public Vector2 stPos;
    private void Awake()
    {
        ins = this;
        core = gameObject.AddComponent<PDKCore>();
    }

    public void Add(int id)
    {
        if (!cardids.Contains(id))
        {
            cardids.Add(id);
        }
    }

    public void AddCard(PDKCard card)
    {
        if (!records.Contains(card))
        {
            records.Add(card);
        }
    }

    public void Remove(int id)
    {
        if (cardids.Contains(id))
        {
            cardids.Remove(id);
        }
    }

    public void RemoveCard(PDKCard card)
    {
        if (records.Contains(card))
        {
            records.Remove(card);
        }
    }

    public void Clear()
    {
        records.Clear();
        cardids.Clear();
    }
    float now;
    private void Update()
    {
        if (Input.GetMouseButtonUp(0) && mouseHaveDown)
        {
            Up();
        }
    }

    public void Up()
    {
        foreach (PDKCard card in records)
        {
            card.ChangePos();
        }
        mouseHaveDown = false;
        records.Clear();
        SetLiang();
    }

    public void SetLiang()
    {
        // An unrecognised selection turns the play control off. On an empty table any valid type
        // turns it on; otherwise CoreBig, given types[0], must return more than 0 against the last
        // recorded play.
        types = core.CoreType(cardids, RoomInfo.laizi);
        PDKPlayer player = PDKGameController.UI.FindPlayerByID(GameManager.user.uid);
        if (types.Count == 0)
        {
            player.SetChupaiLiang(false);
        }
        else if (types.Count != 0)
        {
            if (PDKGameController.UI.RecordPlay.Count == 0)
            {
                player.SetChupaiLiang(true);
            }
            else
            {
                if (core.CoreBig(cardids,PDKGameController.UI.RecordPlay,(int)types[0],PDKGameController.UI.RecordType,RoomInfo.laizi)>0)
                {
                    player.SetChupaiLiang(true);
                }
                else
                {
                    player.SetChupaiLiang(false);
                }
            }
        }
    }

    /// <summary>
    /// Ends a drag without applying it: recorded cards revert their colour and enter flag, and no
    /// SetLiang check runs.
    /// </summary>
    public void MoreThan()
    {
        foreach (PDKCard card in records)
        {
            card.JustChangeColor(false);
            card.enter = false;
        }
        mouseHaveDown =false;
        records.Clear();
    }
}

/*
 * Shows one chi/gang choice as a row of cards and sends that choice as an action request when
 * clicked.
 */
using UnityEngine;
using System.Collections.Generic;

public class NChiGangItem :MonoBehaviour
{
    List<int> chigang;
   public List<NMJCard> cards = new List<NMJCard>();
    MJActionType type;
    public void SetChiGang(List<int> chigang, MJActionType type)
    {
        this.type = type;
        this.chigang = chigang;
        // The card list is built once from the children, adding an NMJCard where one is missing,
        // so children and cards stay index-aligned.
        if (cards.Count == 0)
        {
            for (int i = 0; i < transform.childCount; i++)
            {
                if (transform.GetChild(i).GetComponent<NMJCard>() == null)
                {
                    transform.GetChild(i).gameObject.AddComponent<NMJCard>();
                }
                cards.Add(transform.GetChild(i).GetComponent<NMJCard>());
            }
        }
        // Shows one child per card value and hides the rest, then re-lays out the row.
        for (int i = 0; i < transform.childCount; i++)
        {
            if (i < chigang.Count)
            {
                cards[i].SetCard(chigang[i], null,false);
                cards[i].gameObject.SetActive(true);
            }
            else
                cards[i].gameObject.SetActive(false);
        }
        GetComponent<MY.MyGrideUpdate>().RePostion(true);

    }

    public void OnClick()
    {
        Debug.Log(type);

        // The stored list is sent along with its first card, so it must not be empty when clicked.
        MJGameController.UI.action.ActionReq(type, chigang, chigang[0]);
    }
}

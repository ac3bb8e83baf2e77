/*
 * Holds up to four meld groups for one player and fills them in call order. Init makes sure there
 * are four children by cloning the first, caches their NChiPengGang components once and resets
 * each group. SetChiPengGang either fills the next slot or, for an edge gang, finds the earlier
 * group by its first tile and redraws it. findchipenggangindex maps each slot to the tile ids
 * drawn there, which is what makes that lookup possible.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using MY;

public class NChipenggangs : MonoBehaviour
{
    public List<NChiPengGang> chipenggangs = new List<NChiPengGang>();
    //编杠人下标暂时分为两个,实际只有边杠的时候用
    public Dictionary<int, List<int>> findchipenggangindex = new Dictionary<int, List<int>>();

    /// <summary>
    /// Next slot to fill; it stops at 3, so any call after the fourth overwrites slot 3.
    /// </summary>
    int index;

    public void Init()
    {
        gameObject.SetActive(true);
        findchipenggangindex.Clear();
        index = 0;
        transform.GetChild(0).gameObject.SetActive(true);
        // Negative when there are more than four children, in which case nothing is cloned.
        var count = 4 - transform.childCount;
        for (var i = 0; i < count; i++)
        {
            var obj = Instantiate(transform.GetChild(0));
            obj.SetParent(transform);
            obj.transform.localScale = transform.GetChild(0).localScale;
            obj.transform.localRotation = new Quaternion(0, 0, 0, 0);
            obj.gameObject.SetActive(true);
        }
        transform.GetComponent<MyGrideUpdate>().RePostion(true);
        // Components are read only while the list is empty, so the list reflects the children
        // present at the first Init.
        if (chipenggangs.Count == 0)
        {
            for (int i = 0; i < transform.childCount; i++)
            {
                chipenggangs.Add(transform.GetChild(i).GetComponent<NChiPengGang>());
            }
        }

        foreach (var item in chipenggangs)
        {
            item.Init();
        }
    }

    public void SetChiPengGang(bool isResult, long uid, long otherid, int type, 
        List<int> cards, int operCard, bool addIndex = true, bool playSound = true )
    {
        if (addIndex)
        {
            chipenggangs[index].SetChipenggang(isResult, uid, otherid, type, cards,operCard, playSound);
            if (cards.Count > 1)
            {
                // Multi-tile lists are stored by reference, and Chi has already sorted this same
                // list in place, so the stored first id is the lowest tile.
                findchipenggangindex[index] = cards;
            }
            else
            {
                findchipenggangindex[index] = new List<int>();
                // A single id is expanded into copies: code 2 stores three, any other code four,
                // so id 7 for a gang becomes 7, 7, 7, 7.
                if (type == 2)
                {
                    findchipenggangindex[index].Add(cards[0]);
                    findchipenggangindex[index].Add(cards[0]);
                    findchipenggangindex[index].Add(cards[0]);
                }
                else
                {
                    findchipenggangindex[index].Add(cards[0]);
                    findchipenggangindex[index].Add(cards[0]);
                    findchipenggangindex[index].Add(cards[0]);
                    findchipenggangindex[index].Add(cards[0]);
                }
            }
            if (index < 3)
                index++;
        }
        else
        {
            // Edge-gang path: the first slot whose stored first id matches gets one more copy and
            // is redrawn with the new code, and index is not advanced.
            Debug.Log("边杠");
            foreach (var it in findchipenggangindex)
            {
                if (it.Value[0] == cards[0])
                {
                    findchipenggangindex[it.Key].Add(cards[0]);
                    chipenggangs[it.Key].SetChipenggang(isResult, uid, otherid, type, cards,operCard, playSound);
                    return;
                }
            }
            Debug.LogError("查询出错");
        }
    }

}

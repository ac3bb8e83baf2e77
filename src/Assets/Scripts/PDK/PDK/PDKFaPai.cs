/*
 * Deals the round's cards to three players with animation. StartFapai shows this object, gathers
 * its children as flying cards, lays them out through MyGrideUpdate and starts the Fapai
 * coroutine. The coroutine sends one card to each player in turn and clears isFapai when it
 * finishes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MY;
public class PDKFaPai : MonoBehaviour
{
    public bool isFapai;
    public List<Transform> childs = new List<Transform>();
    int x;
    int y;
    public void StartFapai(List<int> cards, List<int> c1, List<int> c2,List<PDKPlayer> players)
    {
        isFapai = true;

        gameObject.SetActive(true);
        x = 0;
        y = 0;
        childs.Clear();
        for (int i = 0; i < transform.childCount; i++)
        {
            childs.Add(transform.GetChild(i));
            transform.GetChild(i).gameObject.SetActive(true);
        }
        GetComponent<MyGrideUpdate>().disX = 12f;

        GetComponent<MyGrideUpdate>().RePostion(true);
        // Calling SetAsFirstSibling on each child in turn reverses the draw order; scales are
        // reset to 1.
        foreach (Transform item in childs)
        {
            item.SetAsFirstSibling();
            item.localScale = Vector3.one;
        }
        StartCoroutine(Fapai(cards, c1, c2,players));
    }

    IEnumerator Fapai(List<int> cards, List<int> c1, List<int> c2,List<PDKPlayer> players)
    {
        float delay = 0.016f;
        // Each pass gives hand slot x to players 0, 1 and 2 with a short wait after each card.
        // childs needs three entries per card, and c1 and c2 need at least as many entries as
        // cards.
        foreach (int item in cards)
        {
            //顺序应该为
            //1 4 
            //2 5
            //3 6
            
            childs[y].GetComponent<PDKRunCard>().MoveTo(players[0].handPoss[x],players[0], item);
            SoundManager.PlaySound("dzsound/common/sendpoker", 5f);
            y++;
            yield return new WaitForSeconds(delay);

            childs[y].GetComponent<PDKRunCard>().MoveTo(players[1].handPoss[x], players[1], c1[x]);
            y++;
            yield return new WaitForSeconds(delay);

            childs[y].GetComponent<PDKRunCard>().MoveTo(players[2].handPoss[x], players[2],c2[x]);
            y++;
            x++;
            yield return new WaitForSeconds(delay);
        }
        isFapai = false;

    }
}

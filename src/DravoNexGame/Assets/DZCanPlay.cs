/*
 * Shows one playable card combination as a row of DZCard views and, on click in room type 6, sends
 * it through players[0]. Init resets the grid, grows it by cloning its first child, fills the
 * slots, and stores the cards and type that the click later sends.
 */
using MY;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DZCanPlay : MonoBehaviour
{
    private List<int> cards = new List<int>();
    private List<int> rcards = new List<int>();
    private int type;

    public Transform grid;

    public Button button;

    public void Init(List<int> cards, List<int> rcards, int type)
    {
        // The grid and button are looked up, and the click listener added, only while grid is
        // still null, so repeated Init calls add no extra listeners.
        if (grid == null)
        {
            grid = transform.Find("grid");
            button = grid.Find("Button").GetComponent<Button>();
            button.onClick.AddListener(OnClick);
        }
        // Hides every slot so leftovers from an earlier, longer combination stay hidden.
        for (int i = 0; i < grid.transform.childCount; i++)
        {
            grid.transform.GetChild(i).gameObject.SetActive(false);
        }
        this.cards = new List<int>();
        this.rcards = new List<int>();
        this.cards.AddRange(cards);
        this.rcards.AddRange(rcards);
        this.type = type;

        // Example: 5 rcards with 3 children clones child 0 twice; a zero or negative difference
        // clones nothing.
        int num = rcards.Count - grid.transform.childCount;
        Debug.Log(cards.Count + "   x  " + num + "    childscount   " + grid.transform.childCount + "    type    " + type);
        for (int i = 0; i < num; i++)
        {
            Transform transform = UnityEngine.Object.Instantiate(grid.transform.GetChild(0));
            transform.SetParent(grid.transform);
            transform.transform.localScale = Vector3.one;
        }
        // The loop runs cards.Count times but reads rcards[i], so rcards needs at least as many
        // entries as cards.
        for (int i = 0; i < cards.Count; i++)
        {
            DZCard dZCard = grid.transform.GetChild(i).GetComponent<DZCard>();
            dZCard.gameObject.SetActive(true);
            dZCard.SetCard(rcards[i], null);
        }
        grid.GetComponent<MyGrideUpdate>().RePostion(true);
    }

    public void OnClick()
    {
        OnPointerClick();
    }

    public void OnPointerClick()
    {
        if (RoomInfo.type == 6)
        {
            DZGameController.UI.players[0].PlayCardReq(cards, type);
        }
    }
}

/*
 * Shows the flag when players[0] has any discard that leads to a win, and lists winning tiles in
 * the ting row. Awake must run first so both parts are found. Init hides both.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 听牌提示：flag是“听”的标志（手里有打出后能听的牌时显示），ting列出选中那张打出后能胡的牌
/// </summary>
public class SetTingHU : MonoBehaviour
{
    GameObject flag;
    Transform ting;

    void Awake()
    {
        flag = transform.Find("flag").gameObject;
        ting = transform.Find("ting");
    }

    public void Init()
    {
        CloseFlag();
        CloseTing();
    }

    public void ShowFlag()
    {
        MJPlayer self = MJGameController.UI.players[0];
        // The flag is on when GetHu returns at least one discard-draw pair for the current hand,
        // melds and void suit.
        flag.SetActive(MJGameController.UI.core.GetHu(self.GetHandCards(), RoomInfo.laizi, self.GetCPGS(), self.info.que).Count > 0);
    }

    public void CloseFlag()
    {
        flag.SetActive(false);
    }

    public void OpenTing(List<int> cards)
    {
        ting.gameObject.SetActive(true);
        // ting needs at least one child to use as a template. Clones are added until there are
        // enough, and surplus items are hidden rather than destroyed.
        while (ting.childCount < cards.Count)
        {
            Transform item = Instantiate(ting.GetChild(0));
            item.SetParent(ting);
            item.localScale = Vector3.one;
        }
        for (int i = 0; i < ting.childCount; i++)
        {
            ting.GetChild(i).gameObject.SetActive(i < cards.Count);
            if (i < cards.Count) ting.GetChild(i).GetComponent<NMJCard>().SetCard(cards[i], null, true);
        }
    }

    public void CloseTing()
    {
        ting.gameObject.SetActive(false);
    }
}

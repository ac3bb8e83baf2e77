/*
 * Shows one mahjong tile and, for the local player's hand, lets it be chosen and played by
 * clicking or by dragging it upward. SetCard binds the tile to a card id and player, sets its
 * sprite and lays it out by seat. OnPointerDown stores the tile's position in st and moves the
 * shared follow card there. The drag handlers then move the follow card. Both OnEndDrag and
 * OnPointerClick measure its vertical offset from st against a threshold of 20 pixels per 720
 * pixels of screen height.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class NMJCard : MJCardBase, IPointerDownHandler, IPointerClickHandler, IBeginDragHandler, IEndDragHandler, IDragHandler
{
    /// <summary>
    /// Passing false lifts the tile 20 units above its recorded stPos; passing true leaves it where
    /// it is.
    /// </summary>
    public void Down(bool dow = true)
    {
        if (!dow)
            transform.localPosition = new Vector3(transform.localPosition.x, stPos.y + 20, transform.localPosition.z);
    }

    /// <summary>
    /// Puts the tile back at the position stored by RecordPos and clears its selection flags.
    /// </summary>
    public void InitPos()
    {
        transform.localPosition = stPos;
        Choose = false;
        down = false;
        up = false;
    }

    public void MoveTo(Vector3 target)
    {
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (player == null)
            return;
        //上滑超过20pix打出,改为不超出20pix为不打出
        if ((follow.transform.position - st).y > 20 * Screen.height / 720f)
        {
            return;
        }
        // raycastTarget is only set true by SetCard for the local player's tiles inside handgrid.
        if (player.info.uid == GameManager.user.uid && GetComponent<Image>().raycastTarget)
        {
            // The first click raises and selects the tile and passes its id to SetTingHu; a click
            // on an already selected tile plays it.
            if (!Choose)
            {
                player.ReView();
                Down(false);
                Choose = true;
                player.SetTingHu(cardId);
            }
            else
            {
                PlayCard();
            }
        }
    }

    public void PlayCard()
    {
        // When RoomInfo.type is 2, a tile matching RoomInfo.laizi is refused before the turn
        // check.
        if (cardId == RoomInfo.laizi && RoomInfo.type == 2)
        {
            CommonController.ShowMessage("不能出癞子牌", 2f);
            return;
        }
        if (!MJGameController.UI.canPlay)
        {
            CommonController.ShowMessage("不该你出牌", 2f);
            return;
        }
        player.PlayCardReq(cardId);
    }

    public void RecordPos()
    {
        Choose = false;
        this.worldV3 = transform.position;
        this.stPos = transform.localPosition;
    }

    /// <summary>
    /// Type 1 swaps ids between the ranges below 10 and 21 to 29: 5 gives 25 and 23 gives 3, while
    /// 15 and 30 stay unchanged. Any other type gives -1.
    /// </summary>
    int Change(int cardid, int type = 0)
    {
        switch (type)
        {
            case 0: return cardid; //原作用，奇怪
            case 1: //普通换花牌
                if (cardid < 10)
                    return cardid + 20;
                else
                {
                    if (cardid > 20 && cardid < 30)
                        return cardid - 20;
                    else
                        return cardid;
                }
        }
        return -1;
    }

    void Init()
    {
        // The lookups run only while pizi is null, so follow is set on the first call, or on each
        // call if there is no pizi child.
        if (pizi == null)
        {
            var _p = transform.Find("pizi");
            if (_p!=null)
            {
                pizi = _p.gameObject;
                pizi.gameObject.SetActive(false);
            }
            follow = MJGameController.UI.followCard;
        }
    }

    //lai, true:显示癞子
	public void SetCard(int CardId, MJPlayer player = null, bool lai = false)
    {
        Init();

        cardId = CardId;
        //自己牌背景换色
        if (player != null && player.localIndex == 0)
        {
            this.player = player;
            GetComponent<Image>().color = Color.white;
            // Only tiles whose parent is named handgrid can receive pointer events.
            GetComponent<Image>().raycastTarget =
                player.localIndex == 0 && transform.parent.name == "handgrid";

            if (player.info.que >= 0)
            {
                // With que 10, ids 11 to 19 are dimmed to grey.
                if (CardId > player.info.que && CardId < player.info.que + 10)
                {
                    GetComponent<Image>().color = new Color(.8f, .8f, .8f, 1f);
                }
            }
        }
        else
        {
            GetComponent<Image>().raycastTarget = false;
        }

        if (card == null)
        {
            // A tile with no children keeps no sprite, and SetCard stops here.
            if (transform.childCount > 0)
            {
                card = transform.Find("card").GetComponent<Image>();
            }
            else
                return;
        }
        //癞子显示
        if (lai) {
            if (Laizi == null)
            {
                Laizi = transform.Find("laizi").gameObject;
            }
            Laizi.SetActive(cardId == RoomInfo.laizi);
        }
        card.sprite = Resources.Load<Sprite>("mjcards/" + Change(CardId, 1));
        //图片大小自适应
        card.SetNativeSize();
        card.gameObject.SetActive(true);
        //对应的图片为空的时候阳河麻将中的一条，三筒会出现这个问题
        if (card.sprite == null)
        {
            Debug.LogError(cardId);
        }
        if (transform.parent.gameObject.name != "handgrid")
            return;

        int id = 0;
        if (player != null)
        {
            id = player.localIndex;
        }

        // The scale is reset first, so seat 0 and any seat not matched below keep a scale of 1.
        card.transform.localScale = new Vector3(1f, 1f, 1f);

        if (id == 0)
        {
            card.transform.localPosition = new Vector3(0, -4.5f, 0);
        }

        if (id == 1 || id == 3)
        {
            card.transform.localPosition = new Vector3(0, 18f, 0);
            // On seats 1 and 3, ids below 30 are shrunk to 0.85.
            if (CardId < 30)
            {
                card.transform.localScale = new Vector3(.85f, .85f, 1f);
            }
            else
            {
                card.transform.localScale = new Vector3(1f, 1f, 1f);
            }
        }

        if (id == 2)
        {
            card.transform.localPosition = new Vector3(0, -7, 0);
            card.transform.localScale = new Vector3(.9f, .9f, 1f);
        }
    }

    public void SetGang(bool set)
    {
        if (gang == null)
        {
            gang = transform.Find("gangIcon");
        }
        if (gang != null)
        {
            if (false == set)
            {
                gang.gameObject.SetActive(false);
                // Hiding the gang icon also hides the laizi marker when that marker has been
                // found.
                if (Laizi != null)
                    Laizi.gameObject.SetActive(false);
            }
            else
            {
                gang.gameObject.SetActive(true);
            }
        }
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        // Passing no player leaves the follow card with raycastTarget off, so it cannot catch the
        // pointer during the drag.
        MJGameController.UI.followCard.SetCard(cardId, null,false);
        MJGameController.UI.followCard.gameObject.SetActive(true);
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        print("endDrag");
        follow.gameObject.SetActive(false);
        var off = (follow.transform.position - st).y;
        Debug.Log("大于" + (20 * Screen.height / 720f).ToString() + "就打出 " + off.ToString());
        if (off > 20 * Screen.height / 720f)
        {
            PlayCard();
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        // The follow card is drawn 50 pixels above the pointer.
        MJGameController.UI.followCard.transform.position = Input.mousePosition + new Vector3(0f, 50f);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // OnPointerDown runs before the drag starts, so the follow card starts at the tile and st
        // holds the origin that both offset checks measure from.
        st = follow.transform.position = transform.position;
    }
}

/*
 * Draws one poker card from an integer id and handles its selection in the hand. SetCard maps the
 * id to suit, rank and background sprites and decides whether the card takes pointer input. Only a
 * card in "handGrid" whose player has localIndex 0 gets raycasts and a record. The pointer
 * handlers then run a press-and-drag selection whose state lives in the parent's RecordCards.
 * ChangePos and UpOrDown move the card up or down by dis and add or remove its id in that record.
 * RecordPos must capture the laid-out position before ChangePos and RePos use startPos.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class DZCard : MonoBehaviour, IPointerEnterHandler, IPointerDownHandler, IPointerExitHandler
{
    [HideInInspector]
    public Vector2 startPos;

    public Transform dz;
    public Image hua1;
    public Image hua2;
    public Image num1;
    public Image num2;
    public bool isUp;
    public bool enter;

    public int cardId;
    public Image img;

    public RecordCards record;

    /// <summary>
    /// Vertical offset, in local units, of a raised card.
    /// </summary>
    public int dis = 25;

    private void OnEnable()
    {
        img = transform.GetComponent<Image>();
        // Child images are looked up only once; SetCard also calls this method when they are still
        // null.
        if (hua1 == null)
        {
            hua1 = transform.Find("hua1").GetComponent<Image>();
            hua2 = transform.Find("hua2").GetComponent<Image>();
            num1 = transform.Find("num1").GetComponent<Image>();
            num2 = transform.Find("num2").GetComponent<Image>();
        }
        if (dz == null)
        {
            dz = transform.Find("dz");
        }
        if (dz != null)
        {
            dz.gameObject.SetActive(false);
        }
        isUp = false;
    }

    public void SetLai(bool show)
    {
        if (show)
        {
            hua1.sprite = hua2.sprite = Resources.Load<Sprite>("pokerCards/hua");
        }
    }

    /// <summary>
    /// The press sets the shared drag flag and start point, then runs the enter logic so the
    /// pressed card itself is selected.
    /// </summary>
    public void OnPointerDown(PointerEventData eventData)
    {
        if (!img.raycastTarget)
            return;
        record.mouseHaveDown = true;
        record.stPos = transform.position;
        OnPointerEnter(null);
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (!img.raycastTarget)
            return;
        // Hovering without a press selects nothing; mouseHaveDown is set only by OnPointerDown.
        if (!record.mouseHaveDown)
            return;

        ChooseSound();
        enter = true;
        ChangeColor(true);
    }

    private void ChooseSound()
    {
        SoundManager.PlaySound("dzsound/common/choosepoker", 5);
    }

    /// <summary>
    /// Selecting registers the card with the parent's RecordCards before tinting it, and
    /// deselecting untints it before removing it.
    /// </summary>
    private void ChangeColor(bool addrecord)
    {
        if (addrecord)
        {
            transform.parent.GetComponent<RecordCards>().AddCard(this);
            JustChangeColor(true);
            return;
        }
        JustChangeColor(false);
        transform.parent.GetComponent<RecordCards>().RemoveCard(this);
    }

    public void JustChangeColor(bool change)
    {
        if (change)
        {
            img.color = record.color;
        }
        else
        {
            img.color = Color.white;
        }
        // Both rank images copy the card tint; the suit images are tinted too only for cards below
        // 65 whose rank matches RoomInfo.laizi modulo 13.
        if (num1 != null)
        {
            num2.color = (num1.color = img.color);
            if (cardId < 65 && cardId % 13 == RoomInfo.laizi % 13)
            {
                hua1.color = (hua2.color = num2.color);
            }
        }
    }

    /// <summary>
    /// Toggles between startPos and startPos raised by dis and keeps the record's id list in step.
    /// Example: startPos (100, -40) with dis 25 raises to (100, -15).
    /// </summary>
    public void ChangePos()
    {
        enter = false;
        JustChangeColor(false);
        if (!isUp)
        {
            transform.localPosition = new Vector3(startPos.x, startPos.y + (float)dis);
            isUp = true;
            record.Add(cardId);
        }
        else
        {
            transform.localPosition = startPos;
            isUp = false;
            record.Remove(cardId);
        }
    }

    public void UpOrDown(bool up = true)
    {
        if (up)
        {
            // Moves relative to the current position rather than startPos, so two up calls in a
            // row raise the card by twice dis.
            this.transform.localPosition += new Vector3(0, dis);

            record.Add(cardId);
            this.transform.parent.GetComponent<RecordCards>().AddCard(this);
            // ChangeColor(false) clears the tint and drops the card from the parent's drag list.
            this.ChangeColor(false);

            isUp = true;
        }
        else
        {
            this.transform.localPosition -= new Vector3(0, dis);

            record.Remove(cardId);
            this.transform.parent.GetComponent<RecordCards>().RemoveCard(this);
            this.ChangeColor(false);

            isUp = false;
        }

        // Runs after each move in either direction.
        RecordCards.ins.SetLiang();
    }

    public void SetCard(int card, DZPlayer player = null)
    {
        if (hua1 == null)
        {
            // Covers cards whose OnEnable has not run yet, so the child images exist before
            // sprites are set.
            OnEnable();
        }      

        cardId = card;

        // Ids 0 to 51 form four blocks of 13, each with its own suit sprite; the blocks using
        // "fang" and "hong" take "hong" rank sprites, and the "mei" and "hei" blocks take "hei"
        // rank sprites.
        if (cardId >= 0 && cardId < 13)
        {
            hua1.sprite = (hua2.sprite = Resources.Load<Sprite>("pokerCards/fang"));
            num1.sprite = (num2.sprite = Resources.Load<Sprite>("pokerCards/hong" + Change(cardId)));
        }
        else if (cardId >= 13 && cardId < 26)
        {
            hua1.sprite = (hua2.sprite = Resources.Load<Sprite>("pokerCards/mei"));
            num1.sprite = (num2.sprite = Resources.Load<Sprite>("pokerCards/hei" + Change(cardId)));
        }
        else if (cardId >= 26 && cardId < 39)
        {
            hua1.sprite = (hua2.sprite = Resources.Load<Sprite>("pokerCards/hong"));
            num1.sprite = (num2.sprite = Resources.Load<Sprite>("pokerCards/hong" + Change(cardId)));
        }
        else if (cardId >= 39 && cardId < 52)
        {
            hua1.sprite = (hua2.sprite = Resources.Load<Sprite>("pokerCards/hei"));
            num1.sprite = (num2.sprite = Resources.Load<Sprite>("pokerCards/hei" + Change(cardId)));
        }
        // Ids from 65 up hide the suit and rank images and show a whole-card sprite: 65 "xiao", 66
        // "da", 67 "d". Ids 0 to 64 use the "d" background with all four images shown, and
        // negative ids use the "-1" sprite.
        if (cardId >= 65)
        {
            hua1.gameObject.SetActive(false);
            hua2.gameObject.SetActive(false);
            num1.gameObject.SetActive(false);
            num2.gameObject.SetActive(false);
            if (cardId == 65)
            {
                base.GetComponent<Image>().sprite = Resources.Load<Sprite>("pokerCards/xiao");
            }
            else if (cardId == 66)
            {
                base.GetComponent<Image>().sprite = Resources.Load<Sprite>("pokerCards/da");
            }
            else if (cardId == 67)
            {
                base.GetComponent<Image>().sprite = Resources.Load<Sprite>("pokerCards/d");
            }
        }
        else if (cardId >= 0)
        {
            hua1.gameObject.SetActive(true);
            hua2.gameObject.SetActive(true);
            num1.gameObject.SetActive(true);
            num2.gameObject.SetActive(true);
            base.GetComponent<Image>().sprite = Resources.Load<Sprite>("pokerCards/d");
        }

        else if (cardId < 0)
        {
            hua1.gameObject.SetActive(false);
            hua2.gameObject.SetActive(false);
            num1.gameObject.SetActive(false);
            num2.gameObject.SetActive(false);
            base.GetComponent<Image>().sprite = Resources.Load<Sprite>("pokerCards/-1");
        }
        // Only in room type 6, an id below 52 whose id modulo 13 equals laizi gets the "hua" suit
        // sprite; SetLai(false) leaves the sprite as set above.
        if (cardId < 52 && RoomInfo.type == 6)
        {
            SetLai(RoomInfo.laizi >= 0 && card % 13 == RoomInfo.laizi);
        }
        // Ids 52 to 64 get no suit sprite above, so here they get "hua" and a "hong" rank.
        // Example: id 52 gives rank 3.
        if (cardId > 51 && cardId < 65)
        {
            SetLai(show: true);
            num1.sprite = (num2.sprite = Resources.Load<Sprite>("pokerCards/hong" + Change(cardId)));
        }
        else if (cardId == 65 || cardId == 66)
        {
            SetLai(show: false);
        }
        else if (cardId == 67)
        {
            hua1.gameObject.SetActive(true);
            hua2.gameObject.SetActive(true);
            num1.gameObject.SetActive(true);
            num2.gameObject.SetActive(true);
            num1.sprite = (num2.sprite = Resources.Load<Sprite>("pokerCards/hua"));
            SetLai(show: true);
        }
        if (dz != null)
        {
            // The dz marker shows only when a player is passed and its info.zhuang is 1.
            if (player != null && player.info.zhuang == 1)
            {
                dz.gameObject.SetActive(true);
            }
            else
            {
                dz.gameObject.SetActive(false);
            }
        }

        // Every other card turns off raycasts, so its pointer handlers do nothing.
        if (player != null && player.localIndex == 0 && this.transform.parent.gameObject.name == "handGrid")
        {
            record = this.transform.parent.GetComponent<RecordCards>();
            img.raycastTarget = true;
        }
        else
        {
            img.raycastTarget = false;
        }
    }

    private int Change(int cardId)
    {
        // Negative ids and ids from 65 up come back unchanged.
        if (cardId < 0)
        {
            return cardId;
        }
        if (cardId < 65)
        {
            // Rank is id modulo 13 plus 3, wrapped past 13. Examples: id 0 gives 3, id 10 gives
            // 13, id 11 gives 1, id 12 gives 2.
            int num = cardId % 13 + 3;
            if (num > 13)
            {
                num -= 13;
            }
            return num;
        }
        return cardId;
    }

    /// <summary>
    /// Call after layout so ChangePos and RePos return the card to its laid-out spot.
    /// </summary>
    public void RecordPos()
    {
        isUp = false;
        startPos = transform.localPosition;
    }

    public void RePos()
    {
        isUp = false;
        transform.localPosition = startPos;
    }

    /// <summary>
    /// An alternate exit handler that Unity does not call by this name. It picks the direction from
    /// the pointer's x against the drag start and does not scale the left edge to the screen width.
    /// </summary>
    public void OnPointerExit2(PointerEventData eventData)
    {
        if (!enter || !record.mouseHaveDown || Input.GetMouseButtonUp(0))
        {
            return;
        }
        Vector2 vector = Input.mousePosition;
        RectTransform component = GetComponent<RectTransform>();
        if (Mathf.Abs(vector.y - base.transform.position.y) > component.sizeDelta.y / 2f * ((float)Screen.height / 720f))
        {
            Debug.Log("point  " + vector + "  rect  " + transform.position + " r  " + component.sizeDelta.y / 2f * (Screen.height / 720));
            Debug.LogError("边界外");
            record.MoreThan();
        }
        else if (vector.x - record.stPos.x < 0f)
        {
            if (vector.x < base.transform.position.x - component.sizeDelta.x / 2f)
            {
                ChangeColor(true);
            }
            else
            {
                ChangeColor(false);
            }
        }
        else if (vector.x < base.transform.position.x - component.sizeDelta.x / 2f)
        {
            ChangeColor(false);
        }
        else
        {
            ChangeColor(true);
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        // Acts only while a drag that entered this card is still held; a release in this frame
        // skips it.
        if (!enter || !record.mouseHaveDown || Input.GetMouseButtonUp(0))
        {
            return;
        }

        Vector2 vector = Input.mousePosition;
        RectTransform component = GetComponent<RectTransform>();
        // Leaving far above or below the card ends the drag area through record.MoreThan. Half the
        // height is scaled from a 720-pixel reference. Example: height 200 at screen height 1080
        // gives 100 × 1.5 = 150 pixels.
        if (Mathf.Abs(vector.y - transform.position.y) >
            component.sizeDelta.y / 2f * ((float) Screen.height / 720f))
        {
            print("out  " + vector.y + "  t " + transform.position.y + "  r " +
                  (component.sizeDelta.y / 2f * ((float) Screen.height / 720f)));
            record.MoreThan();
        }
        else if (transform.position.x - record.stPos.x < 0f)
        {
            print("左    " + gameObject.name + "  " + vector.x + "   t   " + transform.position.x + "  r   " +
                  (component.sizeDelta.x / 2f * ((float) Screen.width / 1280f)));
            if (vector.x < transform.position.x - component.sizeDelta.x / 2f * ((float) Screen.width / 1280f))
            {
                ChangeColor(true);
            }
            else
            {
                ChangeColor(false);
            }
        }
        else if (transform.position.x - record.stPos.x > 0f)
        {
            if (vector.x < transform.position.x - component.sizeDelta.x / 2f * ((float) Screen.width / 1280f))
            {
                ChangeColor(false);
            }
            else
            {
                ChangeColor(true);
            }
        }
    }
}

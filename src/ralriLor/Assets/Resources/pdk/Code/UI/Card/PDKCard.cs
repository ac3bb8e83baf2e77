/*
 * Displays a playing card from a numeric id and lets the local player select hand cards by
 * pressing and dragging across them. SetCard draws the suit and rank images and enables raycasts
 * only for the local player's cards under handGrid, taking the PDKRecordcards on that parent as
 * the shared selection record. Pressing marks the record as dragging, entering a card highlights
 * it and adds it to the record, and leaving a card decides from the pointer and the drag start
 * whether it stays selected. ChangePos and UpOrDown raise or lower a card by dis and add or remove
 * its id in the record; RecordPos must run first so that startPos holds the resting position.
 * Setting roll spins the card about the y axis until it faces front again.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
public class PDKCard : PookCardBase, IPointerClickHandler, IPointerEnterHandler, IPointerDownHandler, IPointerExitHandler
{
    public Image hua1;
    public Image hua2;
    public Image num1;
    public Image num2;
    public Image img;
    public bool isUp = false;
    public bool enter = false;
    public bool roll;
    /// <summary>
    /// Height in local units by which a selected card is lifted above startPos.
    /// </summary>
    int dis = 27;

    /// <summary>
    /// Spin rate in degrees per second about the y axis while roll is set.
    /// </summary>
    float rollSpeed = -500;
    PDKRecordcards record;
    Vector2 startPos;
    private void OnEnable()
    {
        img = transform.GetComponent<Image>();//这句是重要的核心
    }

    private void Update()
    {
        if (roll)
        {
            transform.rotation *= Quaternion.Euler(0, rollSpeed * Time.deltaTime, 0);
            // These tests read the quaternion's y component, not an angle. While it lies between
            // -0.7 and 0 the face is redrawn every frame; once it reaches 0 or more the spin
            // stops, y is set to 0 with w set to 1, and the face is drawn once more.
            if (transform.rotation.y > -0.7f && transform.rotation.y < 0)
            {
                SetCard(cardId, false, player);
            }
            else if (transform.rotation.y >= 0)
            {
                roll = false;
                transform.rotation = new Quaternion(transform.rotation.x, 0f, transform.rotation.z, 1);
                SetCard(cardId, false, player);
            }



        }
    }

    /// <summary>
    /// 设置牌的ID
    /// </summary>
    /// <param name="cardid"></param>
    public void SetCard(int cardid, bool setLai, PlayerBase player)
    {
        cardId = cardid;
        this.player = player;
        ShowCard(cardid);

        // record is assigned only on this branch, and the down and enter handlers return early
        // when raycastTarget is off, so cards outside the local hand never reach it through the
        // pointer.
        if (player != null && player.localIndex == 0 && transform.parent.gameObject.name == "handGrid")
        {

            record = transform.parent.GetComponent<PDKRecordcards>();
            img.raycastTarget = true;
        }
        else
        {
            img.raycastTarget = false;
        }

    }

    private void ShowCard(int cardId)
    {
        // Init resets the card to the face background with all four pip images shown, so the -1
        // branch has to run after it to hide them.
        Init();
        // An id of -1 shows the card back with the pips hidden; ids outside -1 to 51 keep the
        // blank face set by Init.
        if (cardId == -1)
        {
            img.sprite = Resources.Load<Sprite>("pokerCards/-1");
            hua1.gameObject.SetActive(false);
            hua2.gameObject.SetActive(false);
            num1.gameObject.SetActive(false);
            num2.gameObject.SetActive(false);
        }
        // Each suit range covers 13 consecutive ids, and the rank sprite name joins a colour
        // prefix with the value from Change.
        if (cardId >= 0 && cardId < 13)  //方片
        {
            hua1.sprite = hua2.sprite = Resources.Load<Sprite>("pokerCards/fang");
            num1.sprite = num2.sprite = Resources.Load<Sprite>("pokerCards/hong" + Change(cardId));
        }
        else if (cardId >= 13 && cardId < 26) //梅花
        {
            hua1.sprite = hua2.sprite = Resources.Load<Sprite>("pokerCards/mei");
            num1.sprite = num2.sprite = Resources.Load<Sprite>("pokerCards/hei" + Change(cardId));
        }
        else if (cardId >= 26 && cardId < 39) //红桃
        {
            hua1.sprite = hua2.sprite = Resources.Load<Sprite>("pokerCards/hong");
            num1.sprite = num2.sprite = Resources.Load<Sprite>("pokerCards/hong" + Change(cardId));
        }
        else if (cardId >= 39 && cardId < 52)//黑桃
        {
            hua1.sprite = hua2.sprite = Resources.Load<Sprite>("pokerCards/hei");
            num1.sprite = num2.sprite = Resources.Load<Sprite>("pokerCards/hei" + Change(cardId));
        }
    }

    void Init()
    {
        // The child images are looked up by name only when hua1 is unassigned, so a card without
        // inspector references takes them from its children hua1, hua2, num1 and num2.
        img = transform.GetComponent<Image>();
        if (hua1 == null)
        {
            hua1 = transform.Find("hua1").GetComponent<Image>();
            hua2 = transform.Find("hua2").GetComponent<Image>();
            num1 = transform.Find("num1").GetComponent<Image>();
            num2 = transform.Find("num2").GetComponent<Image>();
        }

        img.sprite = Resources.Load<Sprite>("pokerCards/d");
        hua1.gameObject.SetActive(true);
        hua2.gameObject.SetActive(true);
        num1.gameObject.SetActive(true);
        num2.gameObject.SetActive(true);


        // Redrawing always clears isUp without moving the card.
        isUp = false;
    }

    /// <summary>
    /// Turns an id into a rank number by its position within the suit: positions 0 to 10 become 3
    /// to 13, and 11 and 12 become 1 and 2. Example: id 24 is position 11 and gives 1, and id 5
    /// gives 8. Ids of 52 or more are returned unchanged.
    /// </summary>
    int Change(int cardId)
    {
        if (cardId < 52)
        {
            int num = cardId % 13;
            if (num >= 0 && num <= 10)
            {
                num += 3;
                cardId = num;
            }
            else if (num >= 11 && num <= 12)
            {
                num -= 10;
                cardId = num;
            }
        }
        return cardId;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
    }

    public void OnPointerDown(PointerEventData eventData)
    {

        if (!img.raycastTarget)
            return;
        // Stores the drag start in the shared record and then runs the enter logic, so the pressed
        // card is highlighted as well.
        record.mouseHaveDown = true;
        record.stPos = transform.position;
        OnPointerEnter(null);
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        // Cards entered while no press is active are ignored.
        if (!img.raycastTarget || !record.mouseHaveDown)
            return;
        enter = true;
        ChangeColor(true);

    }


    public void OnPointerExit(PointerEventData eventData)
    {
        // Acts only while a drag is still held and this card was entered during it.
        if (enter && record.mouseHaveDown && Input.GetMouseButtonUp(0) == false)
        {
            Vector2 mousePos = Input.mousePosition;

            RectTransform rt = GetComponent<RectTransform>();
            // The card's half height is scaled from a 720-pixel reference height to screen pixels,
            // so a 200-unit card on a 1080-pixel screen allows 150 pixels. Leaving further than
            // that above or below hands control to record.MoreThan.
            if (Mathf.Abs(mousePos.y - transform.position.y) > (rt.sizeDelta.y / 2 * (Screen.height / 720.0f)))
            {
                print("out  " + mousePos.y + "  t "+ transform.position.y + "  r " + (rt.sizeDelta.y / 2 * (Screen.height / 720.0f)));
                record.MoreThan();
            }
            else
            {
                // Cards left of the drag start stay selected when the pointer exits more than a
                // quarter card width left of centre, scaled from a 1280-pixel reference width (30
                // pixels for a 120-unit card at 1280 wide). Cards to the right follow the mirrored
                // rule, so dragging back toward the start deselects them. A card level with the
                // start matches neither branch and keeps its state.
                if (transform.position.x - record.stPos.x < 0)
                {
                    print("左    " + gameObject.name + "  " + mousePos.x + "   t   " + transform.position.x + "  r   " + (rt.sizeDelta.x / 2 * (Screen.width / 1280.0f)));
                    if (mousePos.x < transform.position.x - rt.sizeDelta.x / 2 / 2 * (Screen.width / 1280.0f))
                    {
                        ChangeColor(true);
                    }
                    else
                    {
                        ChangeColor(false);
                    }
                }

                else if (transform.position.x - record.stPos.x > 0)
                {
                    print("you    " + gameObject.name + "  " + mousePos.x + "   t   " + transform.position.x + "  r   " + (rt.sizeDelta.x / 2 * (Screen.width / 1280.0f)));
                    if (mousePos.x < transform.position.x - rt.sizeDelta.x / 2 / 2 * (Screen.width / 1280.0f))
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
    }

    public void OnPointerExit2(PointerEventData eventData)
    {
        if (enter && record.mouseHaveDown && Input.GetMouseButtonUp(0) == false)
        {


            Vector2 mousePos = Input.mousePosition;

            RectTransform rt = GetComponent<RectTransform>();
            if (Mathf.Abs(mousePos.y - transform.position.y) > (rt.sizeDelta.y / 2 * (Screen.height / 720.0f)))
            {
                record.MoreThan();
            }
            else
            {

                if (mousePos.x - record.stPos.x < 0)
                {
                    if (mousePos.x < transform.position.x - rt.sizeDelta.x / 2)
                    {
                        ChangeColor(true);

                    }
                    else
                    {

                        ChangeColor(false);
                    }
                }

                else
                {
                    if (mousePos.x < transform.position.x - rt.sizeDelta.x / 2)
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
    }

    /// <summary>
    /// Toggles the card between startPos and startPos raised by dis, keeping the record's id list
    /// in step, and clears the drag highlight.
    /// </summary>
    public void ChangePos()
    {
        enter = false;
        JustChangeColor(false);
        if (isUp == false)
        {
            transform.localPosition = new Vector3(startPos.x, startPos.y + dis);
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

    public void RecordPos()
    {
        isUp = false;
        startPos = transform.localPosition;
    }

    public void RestorePos()
    {
        // A startPos.x of exactly 1 turns this into a no-op.
        if (startPos.x == 1)
            return;
        isUp = false;
        transform.localPosition = startPos;
    }

    /// <summary>
    /// Adds this card to or removes it from the record's card list, and sets the tint to match.
    /// </summary>
    public void ChangeColor(bool addrecord)
    {

        if (addrecord)
        {
            record.AddCard(this);
            JustChangeColor(true);
        }
        else
        {
            record.RemoveCard(this);
            JustChangeColor(false);
        }

    }

    public void JustChangeColor(bool change)
    {
        if (change)
        {
            // Selected cards take record.color; the pip images copy the card's tint so the whole
            // card changes together.
            img.color = record.color;
        }
        else
        {
            img.color = Color.white;
        }

        if (num1 != null)
        {
            num2.color = num1.color = img.color;
            hua1.color = hua2.color = img.color;
        }
    }

    /// <summary>
    /// Moves relative to the current position, not startPos, so two calls in the same direction
    /// move the card twice. The ChangeColor(false) after AddCard removes the card from the record's
    /// card list again and clears the tint, leaving only the id added.
    /// </summary>
    public void UpOrDown(bool up = false)
    {
        if (up)
        {
            transform.localPosition += new Vector3(0, dis);
            record.Add(cardId);
            record.AddCard(this);
            ChangeColor(false);
            isUp = true;
        }
        else
        {
            transform.localPosition -= new Vector3(0, dis);
            record.Remove(cardId);
            record.RemoveCard(this);

            ChangeColor(false);
            isUp = false;
        }
    }


}

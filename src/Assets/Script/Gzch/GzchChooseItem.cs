/*
 * A clickable betting slot that keeps this round's total bet and the local user's own bet, and
 * shows both through two number displays. Awake and Start wire up the child objects, and Init
 * resets the slot for each round. OnPointerClick checks that betting is allowed, then sends a bet
 * message in which only this slot's field carries the chip count. XiaZhu applies each bet to the
 * totals and, for the local user, deducts the currency. SetChoose starts a blink that runs until
 * CloseChoose clears the shan flag, and LateUpdate pulses the scale while the up/down flags are
 * set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class GzchChooseItem : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler
{
    public Transform icon;
    public Transform pos1;
    public Transform pos2;

    public List<UnityEngine.UI.Image> items = new List<UnityEngine.UI.Image>();
    public long all;
    public long self;
    public float limitScale = 1.1f;
    public float change = 0.005f;
    public NumSet allxiazhu;
    public NumSet selfXiazhu;
    public Sprite normal;
    public Sprite choose;
    public UnityEngine.UI.Image item;
    public UnityEngine.UI.Image jiesuan;

    public bool up;
    public bool down;
    public bool shan;

    /// <summary>
    /// Children are looked up only when icon is unassigned; the hierarchy must contain icon/item,
    /// bg/Image, allset, selfset and poss with at least two children, or the chained Find/GetChild
    /// calls throw on null.
    /// </summary>
    public void Awake()
    {
        if (icon == null)
        {
            icon = transform.Find("icon");
            item = icon.Find("item").GetComponent<UnityEngine.UI.Image>();
            jiesuan = transform.Find("bg").Find("Image").GetComponent<UnityEngine.UI.Image>();
            allxiazhu = transform.Find("allset").GetComponent<NumSet>();
            selfXiazhu = transform.Find("selfset").GetComponent<NumSet>();
            Transform posT = transform.Find("poss");
            pos1 = posT.GetChild(0);
            pos2 = posT.GetChild(1);
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        // After reparenting, the number displays are no longer children of this slot, so the scale
        // pulse in LateUpdate does not resize them and SetAsLastSibling does not reorder them.
        allxiazhu.transform.SetParent(GzchGameController.UI.num);
        selfXiazhu.transform.SetParent(GzchGameController.UI.num);
    }

    /// <summary>
    /// Per-round reset: totals go to zero, pooled icons are hidden, blinking and pulsing stop, the
    /// result image is hidden and both displays are cleared.
    /// </summary>
    public void Init()
    {
        all = 0;
        self = 0;
        ShowXiazhu(0);
        CloseChoose();
        transform.localScale = Vector3.one;
        jiesuan.gameObject.SetActive(false);
        allxiazhu.Set("",0,false,"NumBers/allNum2");
        selfXiazhu.Set("", 0, false, "NumBers/allNum");
    }

    /// <summary>
    /// Clears only the displays; all and self keep their values, so the next ShowXiazhuCount shows
    /// the old totals again.
    /// </summary>
    public void NumClear()
    {
        allxiazhu.Set("", 0, false, "NumBers/allNum2");
        selfXiazhu.Set("", 0, false, "NumBers/allNum");
    }

    public void SetChoose()
    {
        // shan must be set before the coroutine starts, because the loop exits at once when it is
        // false.
        shan = true;
        StartCoroutine(ShowShan());
        transform.SetAsLastSibling();
    }

    /// <summary>
    /// Each pass flips the result image and the shared core.pos object together, so both stay on
    /// for 0.5 s and off for 0.5 s. shan is checked only after each wait, so a stop leaves
    /// whichever state was last set.
    /// </summary>
    private IEnumerator ShowShan()
    {
        while (shan)
        {
            if (jiesuan.gameObject.activeSelf == false)
            {
                jiesuan.gameObject.SetActive(true);
                GzchGameController.UI.core.pos.gameObject.SetActive(true);
            }
            else if (jiesuan.gameObject.activeSelf == true)
            {
                jiesuan.gameObject.SetActive(false);
                GzchGameController.UI.core.pos.gameObject.SetActive(false);
            }
            yield return new WaitForSeconds(0.5f);
        }
    }

    public void CloseChoose()
    {
        // Clearing up and down stops LateUpdate from changing the scale, and the scale is then set
        // back to one.
        shan = false;
        up = false;
        down = false;
        transform.localScale = Vector3.one;
    }

    /// <summary>
    /// Ping-pong pulse: with change 0.005 and limitScale 1.1, x grows from 1.0 to 1.1 in about 20
    /// frames, then shrinks back in about 20. When up turns into down, the down branch runs in the
    /// same frame and shrinks the scale once.
    /// </summary>
    void LateUpdate()
    {
        if (up)
        {
            if (transform.localScale.x < limitScale)
            {
                transform.localScale += new Vector3(change, change, change);
            }
            else
            {
                up = false;
                down = true;
            }
        }
        if (down)
        {
            if (transform.localScale.x > 1)
            {
                transform.localScale -= new Vector3(change, change, change);
            }
            else
            {
                up = true;
                down = false;
            }
        }
    }

    /// <summary>
    /// A bet by the local user adds to both totals, shows both displays, deducts ingot in room type
    /// 2 or gold in any other type, and refreshes the gold display. Anyone else's bet adds only to
    /// all and shows only the total display.
    /// </summary>
    public void XiaZhu(long uid,long count)
    {
        // The effect plays only when count equals 500000000 exactly, whoever placed the bet.
        if (count == 500000000)
        {
            FaceManager.Playface("ppcWin", transform.position);
        }
        if (uid == GameManager.user.uid)
        {
            all += count;
            self += count;
            ShowXiazhu(1, 2);
            if (GzchGameController.UI.roomType == 2)
            {
                GameManager.user.ingot -= count;
            }
            else
            {
                GameManager.user.gold -= count;
            }
            GzchGameController.UI.userxiazhucount += (int)count;
            GzchGameController.UI.UpdateUserGold();
        }
        else
        {
            all += count;
            ShowXiazhu(1, 1);
        }

        ShowXiazhuCount();
    }

    //type 0 normal  1 choose count 1全部 2自己
    public void ShowXiazhu(int type, int count = 0)
    {
        if (type == 0)
        {
            foreach (UnityEngine.UI.Image item in items)
            {
                item.gameObject.SetActive(false);
            }
        }
        if (type == 1)
        {
            if (count == 1)
            {
                allxiazhu.gameObject.SetActive(true);
            }
            if (count == 2)
            {
                allxiazhu.gameObject.SetActive(true);
                selfXiazhu.gameObject.SetActive(true);
            }
        }
    }

    void ShowXiazhuCount()
    {
        allxiazhu.Set("", all,false, "NumBers/allNum2");
        // The self display is left untouched until the local user has bet, so it keeps the cleared
        // state from Init.
        if (self!=0)
        {
            selfXiazhu.Set("", self, false, "NumBers/allNum");
        }
    }

    UnityEngine.UI.Image GetIcon()
    {
        // Pool lookup: the first inactive image is reused; only when all are active is the item
        // template cloned under icon and added to the list.
        UnityEngine.UI.Image go = items.Find((UnityEngine.UI.Image go) => { return !go.gameObject.activeSelf; });
        if (go == null)
        {
            go = Instantiate(item);
            go.transform.SetParent(icon);
            go.transform.localScale = Vector3.one;
            items.Add(go);
        }
        go.gameObject.SetActive(true);
        return go;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
    }

    public void OnPointerUp(PointerEventData eventData)
    {
    }

    public void OnPointerClick(PointerEventData eventData)
    {

        // Checks run in this order: betting state 1, enough gold in room type 0 or enough ingot in
        // room type 2, and the user is not the banker. Other room types skip the balance check.
        if (GzchGameController.UI.state != 1)
        {
            CommonController.ShowMessage("当前不是下注时间", 2);
            return;
        }

        if (GzchGameController.UI.roomType == 0 && GameManager.user.gold < GzchGameController.UI.choumas.nowItem.choumaCount)
        {
            CommonController.ShowMessage("金币不足", 2);
            return;
        }

        if (GzchGameController.UI.roomType == 2 && GameManager.user.ingot < GzchGameController.UI.choumas.nowItem.choumaCount)
        {
            CommonController.ShowMessage("元宝不足", 2);
            return;
        }

        if (RoomInfo.nowBankerUID == GameManager.user.uid)
        {
            CommonController.ShowMessage("自己做庄不能下注", 2);
            return;
        }

        // ind is this slot's position in gzchChoose.items, and index 0 maps to field "1". If the
        // slot is not in that list, ind is -1, no case matches and every field stays 0.
        int ind = GzchGameController.UI.gzchChoose.items.IndexOf(this);
        // All eight fields are preset to 0, so the message always carries every slot; the switch
        // then overwrites only this slot's field. For example, the third slot (ind 2) sets "3".
        JSONObject json = new JSONObject();
        json.AddField("1", 0);
        json.AddField("2", 0);
        json.AddField("3", 0);
        json.AddField("4", 0);
        json.AddField("5", 0);
        json.AddField("6", 0);
        json.AddField("7", 0);
        json.AddField("8", 0);

        if (GzchGameController.UI.choumas.nowItem.choumaCount == 0)
        {
            Debug.LogError("下注筹码不能为0");
            CommonController.ShowMessage("下注筹码不能为0", 2);
        }

        switch (ind + 1)
        {
            case 1:
                json.SetField("1", GzchGameController.UI.choumas.choumaCount);
                break;
            case 2:
                json.SetField("2", GzchGameController.UI.choumas.choumaCount);
                break;
            case 3:
                json.SetField("3", GzchGameController.UI.choumas.choumaCount);
                break;
            case 4:
                json.SetField("4", GzchGameController.UI.choumas.choumaCount);
                break;
            case 5:
                json.SetField("5", GzchGameController.UI.choumas.choumaCount);
                break;
            case 6:
                json.SetField("6", GzchGameController.UI.choumas.choumaCount);
                break;
            case 7:
                json.SetField("7", GzchGameController.UI.choumas.choumaCount);
                break;
            case 8:
                json.SetField("8", GzchGameController.UI.choumas.choumaCount);
                break;
        }

        json.AddField("isRobot", GameManager.user.isRobot);
        json.AddField("GameId", (RoomInfo.nowRound));
        json.AddField("roomType", GzchGameController.UI.roomType);

        // Sending changes no local total or balance; those change only when XiaZhu runs.
        MyClient.ins.Send(MsgEnum.CH_GZ_Bet, json);
    }
}

/*
 * Drives one betting area of the table. It counts the total staked on the area and the local
 * user's own stake, and shows both through two number widgets. A click only sends a CH_PPC_Bet
 * request after the state, balance and banker checks; the counters and the balance change only
 * when XiaZhu is called. Init resets the area for a new round. SetChoose starts a half-second
 * blink of the result image together with PpcGameController.UI.core.t, and CloseChoose stops that
 * blink and the scale pulse that LateUpdate runs while up or down is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PpcChooseItem : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler
{
    /// <summary>
    /// Pool of icon images under icon: GetIcon reuses an inactive entry or appends a clone of item,
    /// and ShowXiazhu(0) hides every entry.
    /// </summary>
    public List<Image> items = new List<Image>();

    [HideInInspector]
    public Transform icon;

    [HideInInspector]
    public Transform pos1;

    [HideInInspector]
    public Transform pos2;

    /// <summary>
    /// Total staked on this area by all players this round, the local user included; Init sets it
    /// back to 0.
    /// </summary>
    public long all;

    /// <summary>
    /// The local user's share of all; it only grows in XiaZhu and is reset by Init.
    /// </summary>
    public long self;

    public NumSet allxiazhu;

    public NumSet selfXiazhu;

    public Sprite normal;

    public Sprite choose;

    public Image item;

    public Image jiesuan;

    public bool up;

    public bool down;

    /// <summary>
    /// Upper bound of the pulse in LateUpdate; the lower bound is fixed at 1.
    /// </summary>
    public float limitScale = 1.1f;

    public float change = 0.005f;

    /// <summary>
    /// Keeps the ShowShan loop running; once cleared, the loop ends at its next check after the
    /// current 0.5 second wait.
    /// </summary>
    public bool shan;
    public void Awake()
    {
        // Child lookups run only when icon was not assigned, and they expect children "icon/item",
        // "bg/Image", "allset", "selfset" and "poss" with at least two children.
        if (icon == null)
        {
            icon = transform.Find("icon");
            item = icon.Find("item").GetComponent<Image>();

            jiesuan = transform.Find("bg").Find("Image").GetComponent<Image>();

            allxiazhu = transform.Find("allset").GetComponent<NumSet>();
            selfXiazhu = transform.Find("selfset").GetComponent<NumSet>();

            Transform poss = transform.Find("poss");

            pos1 = poss.GetChild(0);
            pos2 = poss.GetChild(1);

        }
    }

    void Start()
    {
        // SetParent with one argument keeps world position, so both number widgets stay over this
        // area after moving under PpcGameController.UI.num.
        allxiazhu.transform.SetParent(PpcGameController.UI.num);
        selfXiazhu.transform.SetParent(PpcGameController.UI.num);
    }

    public void Init()
    {
        all = 0;
        self = 0;

        ShowXiazhu(0);

        CloseChoose();
        transform.localScale = Vector3.one;

        jiesuan.gameObject.SetActive(false);
    }

    public void SetChoose()
    {
        shan = true;
        // The blink keeps going until CloseChoose clears shan.
        StartCoroutine(ShowShan());

        // Moving to the last sibling draws this area above the other areas under the same parent.
        transform.SetAsLastSibling();
    }

    IEnumerator ShowShan()
    {
        while (shan)
        {
            // Each pass flips the result image and copies its new state onto core.t, so both stay
            // on for 0.5 s and then off for 0.5 s.
            if (!jiesuan.gameObject.activeSelf)
            {
                jiesuan.gameObject.SetActive(true);

                PpcGameController.UI.core.t.gameObject.SetActive(true);
            }
            else
            {
                if (jiesuan.gameObject.activeSelf)
                {
                    jiesuan.gameObject.SetActive(false);

                    PpcGameController.UI.core.t.gameObject.SetActive(false);
                }
            }

            yield return new WaitForSeconds(0.5f);
        }
    }

    public void CloseChoose()
    {
        shan = false;
        up = false;
        down = false;
        transform.localScale = Vector3.one;
    }

    /// <summary>
    /// Pulses the scale between 1 and limitScale by change per frame; with 1.1 and 0.005 that is 20
    /// frames growing and 20 shrinking. The code here only swaps up and down, so the pulse starts
    /// when another caller sets one of them.
    /// </summary>
    void LateUpdate()
    {
        if (up)
        {
            if (transform.localScale.x < limitScale)
            {
                transform.localScale = transform.localScale + new Vector3(change, change, change);
            }
            else
            {
                up = false;
                // Because the down block below runs in the same frame, the first shrink step
                // happens right when the limit is reached.
                down = true;
            }
        }

        if (down)
        {
            if (transform.localScale.x > 1f)
            {
                transform.localScale = transform.localScale - new Vector3(change, change, change);
            }
            else
            {
                up = true;
                down = false;
            }
        }
    }

    public void XiaZhu(long uid, long count)
    {
        // A stake of exactly 50000000 plays the "ppcWin" face effect at this area's position.
        if (count == 50000000)
        {
            FaceManager.Playface("ppcWin", transform.position, 1);
        }

        if (uid == GameManager.user.uid)
        {
            all += count;
            self += count;
            ShowXiazhu(1, 2);
            // Room type 2 takes the stake from ingot, and every other room type takes it from
            // gold.
            if (PpcGameController.UI.roomType == 2)
            {
                GameManager.user.ingot -= count;
            }
            else
            {
                GameManager.user.gold -= count;
            }

            // The stake is narrowed to int before it is added to the user's round total.
            PpcGameController.UI.userxiazhucount += (int)count;

            PpcGameController.UI.UpdateUserGold();
        }
        else
        {
            // Bets from other players raise only the total, and only the total label is switched
            // on.
            all += count;
            ShowXiazhu(1, 1);
        }

        ShowXiazhuCount();
    }

    /// <summary>
    /// Type 0 hides both labels and every pooled icon. Type 1 with count 1 shows the total label,
    /// and with count 2 it shows both labels. Any other values change nothing.
    /// </summary>
    public void ShowXiazhu(int type, int count = 0)
    {
        if (type == 0)
        {
            allxiazhu.gameObject.SetActive(false);
            selfXiazhu.gameObject.SetActive(false);

            foreach (var item in items)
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
        allxiazhu.Set("", all, false, "NumBers/allNum");

        // The own label is written only when self is nonzero, so it keeps its earlier text until
        // the user has bet this round.
        if (self != 0)
        {
            selfXiazhu.Set("", self, false, "NumBers/selfNum");
        }
    }

    /// <summary>
    /// Returns the first inactive icon, or a new clone of item parented under icon at unit scale,
    /// and activates it.
    /// </summary>
    Image GetIcon()
    {
        Image v = items.Find((Image go) =>
        {
            return !go.gameObject.activeSelf;
        });

        if (v == null)
        {
            v = GameObject.Instantiate(item);
            v.transform.SetParent(icon);
            v.transform.localScale = Vector3.one;

            items.Add(v);
        }

        v.gameObject.SetActive(true);

        return v;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
    }

    public void OnPointerUp(PointerEventData eventData)
    {
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // The checks run in order: betting state 1, then enough gold in room type 0 or enough
        // ingot in room type 2 for the selected chip, then the user must not be the current
        // banker. The first check that fails shows its message and stops.
        if (PpcGameController.UI.state != 1)
        {
            CommonController.ShowMessage("当前不是下注时间", 2f);
            return;
        }
        if (PpcGameController.UI.roomType == 0
        && GameManager.user.gold < PpcGameController.UI.choumas.nowItem.choumaCount)
        {
            CommonController.ShowMessage("金币不足", 2f);
            return;
        }
        if (PpcGameController.UI.roomType == 2
        && GameManager.user.ingot < PpcGameController.UI.choumas.nowItem.choumaCount)
        {
            CommonController.ShowMessage("元宝不足", 2f);
            return;
        }
        if (RoomInfo.nowBankerUID == GameManager.user.uid)
        {
            CommonController.ShowMessage("自己做庄不能下注", 2f);
            return;
        }
        // The area's position in the controller's ppcChoose list picks the field. If the area is
        // not in that list, IndexOf gives -1, no case matches, and all eight fields stay 0.
        int index = PpcGameController.UI.ppcChoose.items.IndexOf(this);

        JSONObject j = new JSONObject();

        // All eight area fields are sent, with only the clicked area carrying the chip amount.
        j.AddField("1", 0);
        j.AddField("2", 0);
        j.AddField("3", 0);
        j.AddField("4", 0);
        j.AddField("5", 0);
        j.AddField("6", 0);
        j.AddField("7", 0);
        j.AddField("8", 0);
        if (PpcGameController.UI.choumas.nowItem.choumaCount == 0)
        {
            Debug.LogError("下注筹码不能为0");
            CommonController.ShowMessage("下注筹码不能为0", 2f);
        }
        // Index 0 maps to key "1": for example, the third area (index 2) sets "3" to
        // choumas.choumaCount.
        switch (index + 1)
        {
            case 1:
                {
                    j.SetField("1", PpcGameController.UI.choumas.choumaCount);
                }
                break;

            case 2:
                {
                    j.SetField("2", PpcGameController.UI.choumas.choumaCount);
                }
                break;

            case 3:
                {
                    j.SetField("3", PpcGameController.UI.choumas.choumaCount);
                }
                break;

            case 4:
                {
                    j.SetField("4", PpcGameController.UI.choumas.choumaCount);
                }
                break;

            case 5:
                {
                    j.SetField("5", PpcGameController.UI.choumas.choumaCount);
                }
                break;
            case 6:
                {
                    j.SetField("6", PpcGameController.UI.choumas.choumaCount);
                }
                break;

            case 7:
                {
                    j.SetField("7", PpcGameController.UI.choumas.choumaCount);
                }
                break;

            case 8:
                {
                    j.SetField("8", PpcGameController.UI.choumas.choumaCount);
                }
                break;
        }

        // The robot flag, the current round id and the room type travel with the bet in the same
        // message.
        j.AddField("isRobot", GameManager.user.isRobot);
        j.AddField("GameId", RoomInfo.nowRound);

        j.AddField("roomType", PpcGameController.UI.roomType);

        MyClient.ins.Send(MsgEnum.CH_PPC_Bet, j);
    }
}

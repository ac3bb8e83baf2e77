/*
 * Drives one betting area on the table. It keeps the local player's stake and the total stake for
 * this area, scatters pooled chip images when a bet is recorded, and blinks or pulses the area
 * when it is chosen. On click it sends a bet message through MyClient. Awake resolves child
 * references, Start moves the number displays under a shared container, and Init resets each
 * round. XiaZhu accumulates bets and ShowXiazhuCount pushes the totals to the displays. State is
 * shared with CHGameController.UI, RoomInfo and GameManager.user.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ChehangChooseItem : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler , IPointerEnterHandler, IPointerExitHandler
{
    /// <summary>
    /// Pool of chip images under icon; GetIcon reuses inactive ones and Init hides them all.
    /// </summary>
    public List<Image> items = new List<Image>();
    public Transform icon;
    public Transform pos1;
    public Transform pos2;
    public NumSet zhuangxiazhu;
    public NumSet allxiazhu;
    public NumSet selfXiazhu;

    public Image jiesuan;

    public Image item;


    /// <summary>
    /// Pulse bounds: LateUpdate grows the scale by change per frame up to limitScale, so going from
    /// 1 to 1.1 takes about 20 frames each way at 0.005.
    /// </summary>
    public float limitScale = 1.1f;
    public float change = 0.005f;
  

    /// <summary>
    /// These flags drive the LateUpdate pulse; with both false the area stays still.
    /// </summary>
    public bool up;
    public bool down;


    public void Awake()
    {
        // This only runs when icon was not assigned in the inspector, and then the named children
        // must exist, since each lookup is dereferenced right away.
        if (icon == null)
        {
            icon = transform.Find("icon");
            item = icon.Find("item").GetComponent<Image>();
            jiesuan = transform.Find("bg").GetComponent<Image>();

            zhuangxiazhu = transform.Find("zhuangsetNum").GetComponent<NumSet>();
            allxiazhu = transform.Find("allsetNum").GetComponent<NumSet>();
            selfXiazhu = transform.Find("selfsetNum").GetComponent<NumSet>();
            pos1 = transform.Find("poss").Find("pos");
            pos2 = transform.Find("poss").Find("pos2");
                Transform num = selfXiazhu.transform;
                Transform num2 = allxiazhu.transform;
                Transform num3 = zhuangxiazhu.transform;
                num3.localScale = num2.localScale = num.localScale = new Vector3(0.66f, 0.72f);
         
        }

      


    }
    private void Start()
    {

        // Start runs after Awake, so these references are already set; once reparented, the
        // numbers no longer inherit this area's pulsing scale.
        zhuangxiazhu.transform.SetParent(CHGameController.UI.num);
        allxiazhu.transform.SetParent(CHGameController.UI.num);
        selfXiazhu.transform.SetParent(CHGameController.UI.num);
       
        
        
    }

    /// <summary>
    /// Resets the per-round tallies all and self (zhuang and bei are left as is), stops
    /// highlighting, hides every pooled chip and restores both number displays to zero.
    /// </summary>
    public void Init()
    {
        all = 0;
        self = 0;

        CloseChoose();
        transform.localScale = Vector3.one;

       jiesuan.gameObject.SetActive(false);
        foreach (Image item in items)
        {
            item.gameObject.SetActive(false);
        }

        zhuangxiazhu.gameObject.SetActive(false);
        selfXiazhu.gameObject.SetActive(true);
        selfXiazhu.Set("", 0, false, "NumBers/WhiteNum");
      
        allxiazhu.Set("", 0, false, "NumBers/YellowNum");
    }

    public void NumClear()
    {
        selfXiazhu.Set("", 0, false, "NumBers/WhiteNum");
        allxiazhu.Set("", 0, false, "NumBers/YellowNum");
    }

    /// <summary>
    /// While true, ShowShan keeps toggling the jiesuan image; CloseChoose clears it.
    /// </summary>
    public bool shan;
    public void SetChoose()
    {
        shan = true;
        StartCoroutine(ShowShan());
    }

    /// <summary>
    /// Toggles every 0.5 s, so one full blink takes 1 s; shan is rechecked after each wait, so the
    /// loop exits without a further toggle once cleared.
    /// </summary>
    IEnumerator ShowShan()
    {
        while (shan)
        {

            jiesuan.gameObject.SetActive(!jiesuan.gameObject.activeSelf);
            yield return new WaitForSeconds(0.5f);
        }

    }

    public void CloseChoose()
    {
        shan = false;
        jiesuan.gameObject.SetActive(false);
        up = false;
        down = false;
        transform.localScale = Vector3.one;
    }

    /// <summary>
    /// Ping-pong pulse: up grows x until it reaches limitScale, then down shrinks it back to 1 and
    /// flips again; on the switching frame the down block runs at once and takes one step back.
    /// </summary>
    private void LateUpdate()
    {
        if (up)
        {
            if (this.transform.localScale.x < limitScale)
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
            if (this.transform.localScale.x > 1)
            {
                this.transform.localScale -= new Vector3(change, change, change);
            }
            else
            {
                up = true;
                down = false;
            }
        }
    }


    public long zhuang;
    public long all;
    public long self;
    public int bei;
    /// <summary>
    /// Records one chip of index choumaindex placed here by user uid; the amount comes from
    /// CHGameController.UI.choumas.
    /// </summary>
    public void XiaZhu(long uid, int choumaindex)
    {
        if (CHGameController.UI.IsChoumaDh == false)
        {
            Image os = GetIcon();
            // Integer Random.Range excludes the max, so chips land at x in -30..29 and y in
            // -50..49 around the icon.
            int xx = UnityEngine.Random.Range(-30, 30);
            int yy = UnityEngine.Random.Range(-50, 50);
            os.transform.localPosition = new Vector2(xx, yy);
            os.sprite = Resources.Load<Sprite>("chehang/" + choumaindex.ToString());
            if (CHGameController.UI.betterBet.isOn)
            {
                // With betterBet on, each chip image is hidden again after 2 s and returns to the
                // pool.
                StartCoroutine(WaitHide(os.gameObject, 2));
            }
        }


        // For the local user, a choumas value of 100 adds 100 to all and to self and takes 100
        // from ingot when roomType is 2, otherwise from gold; other users only raise all.
        if (uid == GameManager.user.uid)
        {
            all += CHGameController.UI.choumas[choumaindex];
            self += CHGameController.UI.choumas[choumaindex];
            if (CHGameController.UI.roomType == 2)
            {
                GameManager.user.ingot -= CHGameController.UI.choumas[choumaindex];
            }
            else
            {
                GameManager.user.gold -= CHGameController.UI.choumas[choumaindex];
            }
            // The running bet count is an int, so the long chip value is narrowed here.
            CHGameController.UI.userxiazhucount += (int)CHGameController.UI.choumas[choumaindex];
            CHGameController.UI.UpdateUserGold();
        }
        else
        {
            all += CHGameController.UI.choumas[choumaindex];
        }
        
    }

    IEnumerator WaitHide(GameObject obj, float delay)
    {
        yield return new WaitForSeconds(delay);
        obj.SetActive(false);
    }
    /// <summary>
    /// Picks the display by the sign of self; a negative value is shown with a "-" prefix string.
    /// </summary>
    public void ShowXiazhuCount()
    {
        if (self > 0)
        {
            selfXiazhu.Set("", self, true, "NumBers/WhiteNum");
        }
        else if (self == 0)
        {
            selfXiazhu.Set("", self, false, "NumBers/WhiteNum");
        }
        else if (self < 0)
        {
            selfXiazhu.Set("-", self, true, "NumBers/WhiteNum");
        }
       
        allxiazhu.Set("", all, true, "NumBers/YellowNum");
    }



    /// <summary>
    /// Returns the first inactive pooled image, or clones the item template when all are in use, so
    /// the pool only grows.
    /// </summary>
    private Image GetIcon()
    {
        Image o = items.Find(delegate (Image go) { return !go.gameObject.activeSelf; });
        if (o == null)
        {
            o = Instantiate(item);
            o.transform.SetParent(icon);
            // SetParent keeps the world transform by default, so the clone's local scale is reset
            // to one.
            o.transform.localScale = Vector3.one;
            items.Add(o);
        }

        o.gameObject.SetActive(true);
        return o;
    }

    private Texture2D ClickedCursorImg;
    public void OnPointerDown(PointerEventData eventData)
    {
        
    }
    public void OnPointerUp(PointerEventData eventData)
    {


    }

    /// <summary>
    /// Checks run in order: betting state 1, balance for room types 0 (gold) and 2 (ingot) against
    /// the selected chip, then that the local user is not the banker; each failure shows a message
    /// and returns.
    /// </summary>
    public void OnPointerClick(PointerEventData eventData)
    {
        if (CHGameController.UI.state != 1)
        {
            //当前不是下注时间
            CommonController.ShowMessage("当前不是下注时间", 2f);
            return;
        }
        if (CHGameController.UI.roomType == 0 && GameManager.user.gold < CHGameController.UI.chouma.nowItem.choumaCount)
        {
            CommonController.ShowMessage("金币不足", 2f);
            return;
        }
        if (CHGameController.UI.roomType == 2 && GameManager.user.ingot < CHGameController.UI.chouma.nowItem.choumaCount)
        {
            CommonController.ShowMessage("元宝不足", 2f);
            return;
        }
        if (RoomInfo.nowBankerUID == GameManager.user.uid)
        {
            //自己做庄不能下注
            CommonController.ShowMessage("自己做庄不能下注", 2f);
            return;
        }
        
        // Position of this area in the chooser list; it is zero-based, while the message keys are
        // "1" to "8".
        int index = CHGameController.UI.chchoose.items.IndexOf(this);

        JSONObject xiazhu = new JSONObject();
        
      
        // All eight areas are always present in the message; only the clicked one gets the chip
        // amount, and an index outside 0..7 leaves every key at 0.
        xiazhu.AddField("1", 0);
        xiazhu.AddField("2", 0);
        xiazhu.AddField("3", 0);
        xiazhu.AddField("4", 0);
        xiazhu.AddField("5", 0);
        xiazhu.AddField("6", 0);
        xiazhu.AddField("7", 0);
        xiazhu.AddField("8", 0);
        
        if (CHGameController.UI.chouma.nowItem.choumaCount == 0)
        {
            Debug.LogError("下注筹码不能为0");
                CommonController.ShowMessage("下注筹码不能为0", 2f);
            
        }

        switch (index + 1)
        {
            case 1:
                xiazhu.SetField("1", CHGameController.UI.chouma.choumaCount);
                break;
            case 2:
                xiazhu.SetField("2", CHGameController.UI.chouma.choumaCount);
                break;
            case 3:
                xiazhu.SetField("3", CHGameController.UI.chouma.choumaCount);
                break;
            case 4:
                xiazhu.SetField("4", CHGameController.UI.chouma.choumaCount);
                break;
            case 5:
                xiazhu.SetField("5", CHGameController.UI.chouma.choumaCount);
                break;
            case 6:
                xiazhu.SetField("6", CHGameController.UI.chouma.choumaCount);
                break;
            case 7:
                xiazhu.SetField("7", CHGameController.UI.chouma.choumaCount);
                break;
            case 8:
                xiazhu.SetField("8", CHGameController.UI.chouma.choumaCount);
                break;
            default:
                break;
        }

        // Identifies the sender type, the current round and the room type alongside the bet.
        xiazhu.AddField("isRobot", GameManager.user.isRobot);
        xiazhu.AddField("GameId", RoomInfo.nowRound);
        xiazhu.AddField("roomType", CHGameController.UI.roomType);
        MyClient.ins.Send(MsgEnum.CH_ZB_Bet, xiazhu);
        
    }

    /// <summary>
    /// Only on Windows editor or player: while betting (state 1) with IsChoumaTb set, hovering
    /// swaps the cursor for the current chip image.
    /// </summary>
    public void OnPointerEnter(PointerEventData eventData)
    {
        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsPlayer)
        {
            if (CHGameController.UI.state == 1 && CHGameController.UI.IsChoumaTb == true)
            {
                ChangeCI();
            }
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsPlayer)
        {
            CancleCI();
        }
    }

    public void ChangeCI()
    {
        // Loads the chip texture by the selected chip's index and uses its top-left corner as the
        // hotspot.
        ClickedCursorImg = Resources.Load<Texture2D>("chehang2/" + CHGameController.UI.chouma.nowItem.index.ToString());
        Cursor.SetCursor(ClickedCursorImg, Vector2.zero, CursorMode.ForceSoftware);
    }

    public void CancleCI()
    {
        // A null texture restores the default system cursor.
        Cursor.SetCursor(null, Vector2.zero, CursorMode.ForceSoftware);
    }
}

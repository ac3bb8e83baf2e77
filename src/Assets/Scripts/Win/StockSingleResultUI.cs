/*
 * Fills the result screen for a single stock game. StockSingleResultUI looks up its child objects
 * the first time ResPlayerScore runs. At that point it picks one of three layouts from
 * RoomInfo.roomType and RoomInfo.difen and wires the buttons. Each call then fills the stock name,
 * the time range and the colored period change. It also passes each player record to a
 * StockSingleResultItem row, which fills in the name, the avatar, the colored profit figures and
 * the win or loss badge. If the game UI has its auto-exit flag set, the screen leaves the room as
 * soon as it is filled.
 */
using UnityEngine;
using UnityEngine.UI;

public class StockSingleResultItem : MonoBehaviour
{
    public RawImage head;
    public Image win;
    public Image fail;
    public Text nameText;
    public Text uidText;
    public Text zylcountText;
    public Text zylText;
    public Text ylText;
    public Text ksText;
    public int iswin;

    /// <summary>
    /// Binds the fields by child name, so renaming a child in the prefab makes Find return null.
    /// </summary>
    void FindGetChild()
    {
        head = transform.Find("head").GetComponent<RawImage>();
        win = transform.Find("win").GetComponent<Image>();
        fail = transform.Find("fail").GetComponent<Image>();
        nameText = transform.Find("name").GetComponent<Text>();
        uidText = transform.Find("uid").GetComponent<Text>();
        zylcountText = transform.Find("zylcount").GetComponent<Text>();
        zylText = transform.Find("zyl").GetComponent<Text>();
        ylText = transform.Find("yl").GetComponent<Text>();
        ksText = transform.Find("ks").GetComponent<Text>();
    }

    /// <summary>
    /// Looks up the children on the first use only, and then resets both badges so that a reused
    /// row shows no stale result.
    /// </summary>
    public void UpdateUI(StockPlayerInfo info)
    {
        if(zylcountText == null)
        {
            FindGetChild();
        }
        iswin = info.isWinner;
        win.gameObject.SetActive(false);
        fail.gameObject.SetActive(false);
        nameText.text = info.nickName;
        uidText.text = info.uid.ToString();
        string url = info.headUrl;
        // A value with five or more characters is treated as a remote address: quotes are stripped
        // and the image is loaded by HeadManager. A shorter value is used as a suffix for a
        // built-in avatar under Resources/heads.
        if (info.headUrl.Length >= 5)
        {
            info.headUrl = info.headUrl.Replace("\"", "");
            HeadManager.ins.GetHead(head, info.headUrl);
        }
        else
        {
            head.texture = Resources.Load<Texture>("heads/head" + url);
        }

        // A zero rate is black, a gain is red, and a loss is deep green. The rate is stored as a
        // fraction, so 0.1234 becomes "12.34%". The amount is cut to an int.
        if(info.allyingli == 0)
        {
            zylcountText.text = "总盈利：" + MyText.SetBlack(((int)info.allyingliCount).ToString());
            zylText.text = "总盈利率：" + MyText.SetBlack((System.Math.Round((double)(info.allyingli * 100), 2)).ToString() + "%");
        }
        else if(info.allyingliCount > 0 || info.allyingli > 0)
        {
            zylcountText.text = "总盈利：" + MyText.SetRed(((int)info.allyingliCount).ToString());
            zylText.text = "总盈利率：" + MyText.SetRed((System.Math.Round((double)(info.allyingli * 100), 2)).ToString() + "%");
        }
        else if(info.allyingliCount < 0 || info.allyingli < 0)
        {
            zylcountText.text = "总盈利：" + MyText.SetGreenDeep(((int)info.allyingliCount).ToString());
            zylText.text = "总盈利率：" + MyText.SetGreenDeep((System.Math.Round((double)(info.allyingli * 100), 2)).ToString() + "%");
        }
        ylText.text = "盈利次数：" + MyText.SetRed(info.wincount.ToString()+" 次");
        ksText.text = "亏损次数：" + MyText.SetGreenDeep(info.failcount.ToString()+" 次");
        // Win and loss badges appear only when the room type is 2 and the base score is 0. A
        // winner flag other than 0 or 1 shows neither badge.
        if (RoomInfo.roomType == 2 && RoomInfo.difen == 0)
        {
            if (info.isWinner == 1)
            {
                win.gameObject.SetActive(true);
            }
            if (info.isWinner == 0)
            {
                fail.gameObject.SetActive(true);
            }
        }
        
    }
}

public class StockSingleResultUI : WindowBase
{
    public GameObject drill;
    public GameObject gold;
    public GameObject athletics;
    public Text nameText;
    public Text timeText;
    public Text zfText;
    public Transform playerGrid;
    public Button leaveroom;
    public Button share;
    public Button replay;
    public Button restart;
    public Button back;

    /// <summary>
    /// The branches test RoomInfo only on this first call, so the chosen panel stays in use for
    /// later results. If no branch matches, the text fields keep their inspector values. The
    /// listeners are added here, and this runs only while drill is null, so each button gets one
    /// handler.
    /// </summary>
    void FindGetChild()
    {
        drill = transform.Find("xl").gameObject;
        gold = transform.Find("gold").gameObject;
        athletics = transform.Find("jj").gameObject;

        if (RoomInfo.roomType == 0 && RoomInfo.difen == 0)
        {
            drill.SetActive(true);
            nameText = transform.Find("xl").Find("Text").Find("name").GetComponent<Text>();
            timeText = transform.Find("xl").Find("Text").Find("time").GetComponent<Text>();
            zfText = transform.Find("xl").Find("Text").Find("zf").GetComponent<Text>();
            playerGrid = transform.Find("xl").Find("player").GetComponent<Transform>();
        }
        if (RoomInfo.roomType == 0 && RoomInfo.difen != 0)
        {
            gold.SetActive(true);
            nameText = transform.Find("gold").Find("Text").Find("name").GetComponent<Text>();
            timeText = transform.Find("gold").Find("Text").Find("time").GetComponent<Text>();
            zfText = transform.Find("gold").Find("Text").Find("zf").GetComponent<Text>();
            playerGrid = transform.Find("gold").Find("player").GetComponent<Transform>();
        }
        if (RoomInfo.roomType == 2 && RoomInfo.difen == 0)
        {
            athletics.SetActive(true);
            nameText = transform.Find("jj").Find("Text").Find("name").GetComponent<Text>();
            timeText = transform.Find("jj").Find("Text").Find("time").GetComponent<Text>();
            zfText = transform.Find("jj").Find("Text").Find("zf").GetComponent<Text>();
            playerGrid = transform.Find("jj").Find("player").GetComponent<Transform>();
        }

        leaveroom = transform.Find("Button").Find("quit").GetComponent<Button>();
        leaveroom.GetComponent<Button>().onClick.AddListener(OnClickLeaveRoom);
        share = transform.Find("Button").Find("share").GetComponent<Button>();
        share.onClick.AddListener(OnClickShare);
        replay = transform.Find("Button").Find("replay").GetComponent<Button>();
        replay.GetComponent<Button>().onClick.AddListener(HideWindow);
        restart = transform.Find("Button").Find("restart").GetComponent<Button>();
        restart.GetComponent<Button>().onClick.AddListener(OnClickReStart);
        back = transform.Find("bg").Find("back").GetComponent<Button>();
        back.onClick.AddListener(HideWindow);
    }

    /// <summary>
    /// Searches for a new room at the current base score. Room type 0 uses the gold room request
    /// and type 2 uses the other request. Any other type sends nothing.
    /// </summary>
    public void OnClickReStart()
    {
        JSONObject data = new JSONObject();
        data.AddField("difen", RoomInfo.difen);
        if(RoomInfo.roomType == 0)
        {
            MyClient.ins.Send(MsgEnum.StockGetGoldRooms, data);
        }
        if(RoomInfo.roomType == 2)
        {
            MyClient.ins.Send(MsgEnum.StockGetIntogRooms, data);
        }
    }
    public void OnClickLeaveRoom()
    {
        WindowsManager.ToHall();
    }

    public void OnClickShare()
    {
        GameManager.ins.PrintScreen(1);
    }

    /// <summary>
    /// The period change uses the same sign-to-color rule and percent rounding as the player rows.
    /// </summary>
    public void ResPlayerScore(StockSingleResultInfo info, float time)
    {
        if(drill == null)
        {
            FindGetChild();
        }
        nameText.text = info.name + "(" +info.number +")";
        timeText.text = info.startTime + "  —  " + info.endTime;
        if(info.tqzf == 0)
        {
            zfText.text = "同期涨幅：" + MyText.SetBlack((System.Math.Round((double)(info.tqzf * 100), 2)).ToString() + "%");
        }
        else if(info.tqzf > 0)
        {
            zfText.text = "同期涨幅：" + MyText.SetRed((System.Math.Round((double)(info.tqzf * 100), 2)).ToString() + "%");
        }
        else if(info.tqzf < 0)
        {
            zfText.text = "同期涨幅：" + MyText.SetGreenDeep((System.Math.Round((double)(info.tqzf * 100),2)).ToString()+"%");
        }
        
        
        // Rows beyond the player count are hidden, so the grid needs at least one child per
        // player.
        for(int i=0; i < playerGrid.childCount; i++)
        {
            if(i < info.players.Count)
            {
                playerGrid.GetChild(i).gameObject.SetActive(true);
                playerGrid.GetChild(i).GetComponent<StockSingleResultItem>().UpdateUI(info.players[i]);
            }
            else
            {
                playerGrid.GetChild(i).gameObject.SetActive(false);
            }
        }

        // The leave call runs after the rows are filled, so the screen is complete when the player
        // leaves.
        if(StockGameController.UI.isZidongTuichu)
        {
            StockGameController.UI.OnClickLeaveRoom();
        }
    }
}

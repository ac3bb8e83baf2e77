/*
 * Result window for one hand. ReadPlayerScore binds the child widgets on first use, sorts players
 * by hand score, fills one row per player, sets the local player's banner, sound and currency, and
 * chooses which buttons show. Update runs the continue countdown each frame. The buttons lead to
 * leaving, a screenshot, readying up, the overall results or the chest. Advertise offers the shop
 * when the local player cannot pay the table fee.
 */
using MY;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class PDKSingleResultUI : WindowBase
{
    public Text zhadantext;
    public Text difentext;
    public Text taifeitext;
    public Text timetext;
    public GameObject win;
    public GameObject fail;


    public Button quit;
    public Button share;
    public Button nextgame;
    public Button allresult;
    public Button red;

    public Transform playerGrid;
    public Transform buttonGrid;

    /// <summary>
    /// Seconds left on the continue countdown, set in ReadPlayerScore and lowered by SurplusTime.
    /// </summary>
    private float nowtime;

    private void FindGetChild()
    {
        // A null zhadantext is the signal that lookups and click listeners are not yet set, so the
        // listeners are added once per instance.
        if (zhadantext == null)
        {
            zhadantext = transform.Find("zhadan/Text").GetComponent<Text>();
            difentext = transform.Find("difen/Text").GetComponent<Text>();
            taifeitext = transform.Find("taifei/Text").GetComponent<Text>();
            win = transform.Find("bg/win").gameObject;
            fail = transform.Find("bg/fail").gameObject;

            playerGrid = transform.Find("players");
            buttonGrid = transform.Find("button");

            quit = buttonGrid.Find("quit").GetComponent<Button>();
            CommonController.AddOnClickListener(quit, OnClink, 1);

            share = buttonGrid.Find("share").GetComponent<Button>();
            CommonController.AddOnClickListener(share, OnClink, 2);

            nextgame = buttonGrid.Find("continue").GetComponent<Button>();
            CommonController.AddOnClickListener(nextgame, OnClink, 3);

            allresult = buttonGrid.Find("allresult").GetComponent<Button>();
            CommonController.AddOnClickListener(allresult, OnClink, 4);

            red = transform.Find("baoxiang/button").GetComponent<Button>();
            CommonController.AddOnClickListener(red, OnClink, 5);


            timetext = nextgame.transform.Find("Text").GetComponent<Text>();


        }
    }

    private void Update()
    {
        SurplusTime();
    }
    public void SurplusTime()
    {
        // The label truncates the seconds, e.g. 4.7 shows 4; once nowtime reaches zero or slightly
        // below, the decrement stops and the cast shows 0.
        timetext.text = "继续" + ((int)nowtime).ToString() + "s";
        if (nowtime > 0)
        {
            nowtime -= Time.deltaTime;
        }
    }

    public void OnClink(int type)
    {
        switch (type)
        {
            case 1:
                PDKGameController.UI.ReqLeaveRoom();
                break;
            case 2:
                GameManager.ins.PrintScreen(1);
                break;
            case 3:
                ContinueGame();
                break;
            case 4:
                PDKAllResultController.ShowView(false);
                HideWindow();
                PDKAllResultController.UI.AllResult();
                break;
            case 5:
                PDKGameController.UI.OnClickLeaveRoom();
                RoomInfo.tzgame = 99;
                break;
            default:
                break;
        }
    }
    public void ReadPlayerScore(PDKSingleResultInfo info, float time)
    {
        if (zhadantext == null)
            FindGetChild();

        if (RoomInfo.roomType == 1)
        {
            red.transform.parent.gameObject.SetActive(false);
        }


        Advertise();

        List<PDKPlayerInfo> playerss = new List<PDKPlayerInfo>();
        foreach (var item in info.players)
        {
            playerss.Add(item);
        }
        //冒泡排序
        for (int i = 0; i < playerss.Count - 1; i++)
        {
            // Each later player with a higher tempScore is swapped forward, which leaves the list
            // in descending score order, e.g. 3, -1, 5 becomes 5, 3, -1.
            for (int j = i + 1; j < playerss.Count; j++)
            {
                if (playerss[i].tempScore < playerss[j].tempScore)
                {
                    PDKPlayerInfo tempindo = playerss[i];
                    playerss[i] = playerss[j];
                    playerss[j] = tempindo;
                }
            }
        }

        // The sorted list replaces info.players, so the rows filled below follow this order.
        info.players = playerss;

        // The countdown starts from what remains, e.g. allTime 15 and time 3 gives 12 seconds.
        nowtime = info.allTime - time;

        difentext.text = info.difen.ToString();
        zhadantext.text = info.bombCount.ToString();
        taifeitext.text = RoomInfo.baseCost.ToString();
        foreach (var item in info.players)
        {
            if (item.uid == GameManager.user.uid)
            {
                PDKGameController.UI.FindPlayerByID(item.uid).SetHeadTanCore(true,info.leftTime,info.allTime);
                GameManager.user.gold = item.gold;
                GameManager.user.ingot = item.ingot;
                // The banner depends on whether the local player emptied their hand, while the
                // sound depends on the sign of tempScore.
                win.gameObject.SetActive(item.nowHandCard.Count == 0);
                fail.gameObject.SetActive(item.nowHandCard.Count > 0);
                if (item.tempScore >= 0)
                {
                    SoundManager.PlaySound("dzsound/common/gamewin", 5);
                }
                else
                {
                    SoundManager.PlaySound("dzsound/common/gamelose", 5);
                }
            }
        }

        // Clones the first row until there are as many rows as players; the first child must exist
        // as the template. When players are fewer, num is negative, the loop is skipped, and the
        // extra rows are hidden below.
        int num = info.players.Count - playerGrid.childCount;
        for (int i = 0; i < num; i++)
        {
            Transform todoitem = Instantiate(playerGrid.GetChild(0));
            todoitem.SetParent(playerGrid);
            todoitem.transform.localScale = Vector3.one;
        }


        for (int i = 0; i < playerGrid.childCount; i++)
        {
            if (i < info.players.Count)
            {
                playerGrid.GetChild(i).GetComponent<PDKSingleResultItem>().Set(info.players[i]);
            }
            else
            {
                playerGrid.GetChild(i).gameObject.SetActive(false);
            }
        }
        playerGrid.GetComponent<MyGrideUpdate>().RePostion(true);

        // Quit is hidden in room type 1; continue stays while rounds remain; overall results
        // appears only in room type 1 after the last round, e.g. round 8 of 8.
        quit.gameObject.SetActive(!(info.roomType == 1));
        nextgame.gameObject.SetActive(info.nowRound < info.maxRound);
        allresult.gameObject.SetActive(info.roomType == 1 && info.nowRound == info.maxRound);

        buttonGrid.GetComponent<MyGrideUpdate>().RePostion(true);

        if (PDKGameController.UI.isZidongTuichu)
        {
            PDKGameController.UI.ReqLeaveRoom();
        }
    }

    /// <summary>
    /// The fee check runs before ready is sent with 1, and ready is sent whether or not the shop
    /// popup appears.
    /// </summary>
    public void ContinueGame()
    {
        Advertise();
        PDKGameController.UI.OnClickReady(1);
    }

    IEnumerator IsAdvertise()
    {
        yield return new WaitForSeconds(2);
        Advertise();
    }

    /// <summary>
    /// Only the local player's entry in srinfo is checked: gold is compared against
    /// RoomInfo.baseCost for room type 0 and ingot for room type 2, so any other room type never
    /// prompts.
    /// </summary>
    public void Advertise()
    {
        foreach (var item in PDKGameController.UI.srinfo.players)
        {
            if (item.uid == GameManager.user.uid)
            {
                if ((RoomInfo.roomType == 0 && item.gold < RoomInfo.baseCost) ||
                (RoomInfo.roomType == 2 && item.ingot < RoomInfo.baseCost))
                {
                    CommonController.ShowPopUp("台费不足，是否前往商城购买", ToShop, null);
                    return;
                }
            }
        }
    }

    public void ToShop()
    {
        ShopController.ShowView(true);
        ShopController.UI.UpdateGold();
    }

    public void ShowAdvertise()
    {
        AdvertiseController.ShowView(true);
    }
}

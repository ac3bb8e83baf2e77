/*
 * Builds the per-hand result panel of a DZ game. ReadPlayerScore is the entry point: it finds the
 * child widgets on first use, updates each seat's balances through DZGameController.UI, sorts the
 * players by score, fills one row per player and shows the buttons that fit the room and round.
 * Update then counts down the continue timer that ReadPlayerScore set. Button clicks go through
 * OnClink by index, and ContinueGame runs the table-fee check in Advertise before sending the
 * ready request. Screenshot capture writes the screen to a JPG and then shows a sharing notice.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using MY;
using UnityEngine;
using UnityEngine.UI;

public class DZSingleResultUI : WindowBase {

    public Transform playerGrid;
    public Transform buttonGrid;

    public Text difentext;
    public Text taifeitext;
    public Text rzhatext;
    public Text yzhatext;
    public Text ylzhatext;
    public Text timetext;


    public GameObject sheng;
    public GameObject fu;

    public Button quit;
    public Button share;
    public Button nextgame;
    public Button allresult;
    public Button red;

    public DZChun chun;
    public DZChun fanchun;

    public DZSingleResultItem item;

    private void FindGetChild()
    {
        // The null check on playerGrid makes the lookup run once, so later calls reuse the cached
        // references.
        if (playerGrid == null)
        {
            playerGrid = transform.Find("players");
            buttonGrid = transform.Find("button");

            Transform message = transform.Find("message");
            difentext = message.Find("difen").Find("Text").GetComponent<Text>();
            taifeitext = message.Find("taifei").Find("Text").GetComponent<Text>();
            rzhatext = message.Find("zhadan").Find("Text").GetComponent<Text>();
            yzhatext = message.Find("zhadan1").Find("Text").GetComponent<Text>();
            ylzhatext = message.Find("zhadan2").Find("Text").GetComponent<Text>();
            sheng = transform.Find("bg").Find("win").gameObject;
            fu = transform.Find("bg").Find("fail").gameObject;
            quit = buttonGrid.Find("quit").GetComponent<Button>();
            // These numbers are the codes OnClink switches on: quit 1, share 2, continue 3, all
            // results 4 and the baoxiang button 5.
            CommonController.AddOnClickListener(quit, OnClink, 1);
            share = buttonGrid.Find("fenxiang").GetComponent<Button>();
            CommonController.AddOnClickListener(share, OnClink, 2);
            nextgame = buttonGrid.Find("continue").GetComponent<Button>();
            CommonController.AddOnClickListener(nextgame, OnClink, 3);
            allresult = buttonGrid.Find("allresult").GetComponent<Button>();
            CommonController.AddOnClickListener(allresult, OnClink, 4);
            red = transform.Find("baoxiang").Find("button").GetComponent<Button>();
            CommonController.AddOnClickListener(red, OnClink, 5);
            chun = transform.Find("chuntian").GetComponent<DZChun>();
            fanchun = transform.Find("fanchun").GetComponent<DZChun>();
            item = playerGrid.Find("player").GetComponent<DZSingleResultItem>();
            timetext = nextgame.transform.Find("Text").GetComponent<Text>();

        }
    }

    private void Update() {
        SurplusTime();
    }
    private float nowtime;
    private int roomType;
    public void ReadPlayerScore(DZSingleResultInfo info,float time)
    {
        if(playerGrid == null)
        {
            FindGetChild();
        }
        if (RoomInfo.roomType == 1)
        {
            red.transform.parent.gameObject.SetActive(false);
        }
        RoomInfo.status = 3;
        // isChuantian 1 shows chun, 2 shows fanchun, and any positive value plays the star sound.
        chun.gameObject.SetActive(info.isChuantian == 1);
        fanchun.gameObject.SetActive(info.isChuantian == 2);
        if (info.isChuantian > 0) SoundManager.PlaySound("dzsound/upstar", 5f);
        Advertise();

        // The countdown starts at the round's total time minus the time passed in by the caller;
        // SurplusTime lowers it each frame.
        nowtime = info.allTime - time;

        difentext.text = info.difen.ToString();
        rzhatext.text = info.rz.ToString();
        yzhatext.text = info.yz.ToString();
        ylzhatext.text = info.lz.ToString();
        taifeitext.text = RoomInfo.baseCost.ToString();
        List<DZPlayerInfo> infoos = new List<DZPlayerInfo>();
        foreach (DZPlayerInfo temp in info.players)
        {
            // Each seat's displayed gold, card and ingot values are refreshed before the list is
            // sorted.
            DZGameController.UI.FindPlayerByID(temp.uid).UpdateGoldOrScore(temp.gold, temp.card, temp.ingot);
            infoos.Add(temp);
        }
        // Exchange sort into descending tempScore: [-5, 10, 0] becomes [10, -5, 0] after the first
        // pass and [10, 0, -5] after the second.
        for (int i = 0; i < infoos.Count - 1; i++)
        {
            for (int j = i + 1; j < infoos.Count; j++)
            {
                if (infoos[i].tempScore < infoos[j].tempScore)
                {

                    DZPlayerInfo temp = infoos[i];
                    infoos[i] = infoos[j];
                    infoos[j] = temp;

                }
            }
        }
        info.players = infoos;
        foreach (DZPlayerInfo playerInfo in info.players)
        {
            // Only the local player's entry sets the win or lose banner and sound; a score of
            // exactly 0 counts as a win.
            if (playerInfo.uid == GameManager.user.uid)
            {
                DZGameController.UI.FindPlayerByID(playerInfo.uid).SetHeadTanCore(true, info.leftTime,info.allTime);
                GameManager.user.gold = playerInfo.gold;
                GameManager.user.ingot = playerInfo.ingot;

                sheng.gameObject.SetActive(playerInfo.tempScore >= 0);
                fu.gameObject.SetActive(playerInfo.tempScore < 0);
                if (playerInfo.tempScore >= 0)
                    SoundManager.PlaySound("dzsound/common/gamewin", 5f);
                else
                    SoundManager.PlaySound("dzsound/common/gamelose", 5f);
            }
        }

        // When there are more players than rows, the extra rows are cloned from the first child; a
        // negative count skips the loop, and any surplus rows are hidden below.
        int count = info.players.Count - playerGrid.childCount;
        for (int i = 0; i < count; i++)
        {
            Transform _item = Instantiate(playerGrid.GetChild(0));
            _item.SetParent(playerGrid);

            _item.transform.localScale = Vector3.one;
        }

        for (int i = 0; i < playerGrid.childCount; i++)
        {
            if (i < info.players.Count)
                playerGrid.GetChild(i).GetComponent<DZSingleResultItem>().Set(info.players[i], info.roomType);
            else
                playerGrid.GetChild(i).gameObject.SetActive(false);
        }

        playerGrid.GetComponent<MyGrideUpdate>().RePostion(true);

        // Quit is hidden in room type 1, continue shows while rounds remain, and the all-results
        // button appears only in room type 1 after the last round.
        quit.gameObject.SetActive(!(info.roomType == 1));
        nextgame.gameObject.SetActive(info.nowRound < info.maxRound);
        allresult.gameObject.SetActive(info.roomType == 1 && info.nowRound == info.maxRound);

        buttonGrid.GetComponent<MyGrideUpdate>().RePostion(true);
        // Automatic exit takes priority over automatic continue when both flags are set.
        if (DZGameController.UI.isZidongTuichu)
        {
            DZGameController.UI.ReqLeaveRoom();
        }
        else if (GameManager.ins.zidong)
        {
            CommonController.UI.DelayDo(Random.Range(0.001f, 3f), ContinueGame);
            ContinueGame();
        }
    }

    public void SurplusTime()
    {
        // The label truncates toward zero, so 7.9 seconds shows as 7; the countdown stops going
        // down once it is no longer positive.
        timetext.text = "继续"+((int)nowtime).ToString() + "s";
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
                DZGameController.UI.ReqLeaveRoom();
                break;
            case 2:
                GameManager.ins.PrintScreen(1);
                break;
            case 3:
                ContinueGame();
                break;
            case 4:
                DZAllResultController.ShowView(false);
                DZAllResultController.UI.AllResult();
                HideWindow();
                break;
            case 5:
                DZGameController.UI.OnClickLeaveRoom();
                RoomInfo.tzgame = 99;
                break;
            default:
                break;
        }
    }

    public void ContinueGame()
    {
        Advertise();
        DZGameController.UI.FindPlayerByID(GameManager.user.uid).ReqReady(1);
    }

    public void Advertise()
    {
        foreach (DZPlayerInfo info in DZGameController.UI.srinfo.players)
        {
            if(info.uid == GameManager.user.uid)
            {
                // Gold is checked in room type 0 and ingot in room type 2; other room types never
                // prompt. The balance comes from srinfo on DZGameController.UI, not from the info
                // passed to ReadPlayerScore.
                if ((info.gold < RoomInfo.baseCost && RoomInfo.roomType==0)|| (info.ingot < RoomInfo.baseCost && RoomInfo.roomType == 2))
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

    IEnumerator CaptureByRect(Rect mRect, string mFileName, bool isWeixin)
    {
        yield return new WaitForEndOfFrame();//连同（包括UI）一起截取
        Texture2D mTexture = new Texture2D((int)mRect.width, (int)mRect.height, TextureFormat.RGB24, false);
        //读取屏幕像素信息并储存为纹理数据，  
        mTexture.ReadPixels(mRect, 0, 0);
        //应用  
        mTexture.Apply();
        //将图片信息编码为字节信息  
        byte[] bytes = mTexture.EncodeToJPG();
        //保存  
        File.WriteAllBytes(mFileName, bytes);
        yield return mTexture;
        CommonController.ShowMessage("截图成功，正在分享，请勿操作",2);
        ShareImToWeChatMoments(isWeixin);
    }

    public void Shoot()
    {
        ShootWeixin(true);
    }

    public void ShootByXianliao()
    {
        ShootWeixin(false);
    }

    void ShootWeixin(bool isWeixin)
    {
        // Both share entry points capture the full screen to test.jpg under persistentDataPath and
        // differ only in the flag handed on to ShareImToWeChatMoments, which only shows a notice.
        StartCoroutine(CaptureByRect(new Rect(0, 0, Screen.width, Screen.height), Application.persistentDataPath + "/test.jpg", isWeixin));
    }
    
    public void ShareImToWeChatMoments(bool isWeixin)
    {
        CommonController.ShowMessage("分享功能仅在安卓手机上可用", 2f);
    }
}

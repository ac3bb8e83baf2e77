/*
 * Per-round result window. Awake finds its widgets and wires the quit, share and continue buttons.
 * Get fills one row per player, marks the local player's outcome, puts their row first and re-lays
 * out the grids, and may auto-continue or auto-leave. Update drives the clock and the next-round
 * countdown shown on the continue button. Sharing captures the screen to a JPG in persistent
 * storage and then shows a message.
 */
using DraveRia;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System.IO;

public class MJSingleResultUI : WindowBase
{
    List<MJSingleResultItem> items = new List<MJSingleResultItem>();
   
    public Transform grid;

    public Transform btgrid;

    public MJSingleResultItem playeritem;


    public GameObject win;
    public GameObject lose;
    public GameObject ping;
   
  

  
    public Text countText,timeText, lefttimeText;
    public Button  quit,share , share1 , jixu ;


    void Awake()
    {
        grid = transform.Find("grid");
        playeritem = grid.Find("player").GetComponent<MJSingleResultItem>();

        var obj = transform.Find("obj");
        win = obj.transform.Find("win").gameObject;
        lose = obj.transform.Find("lose").gameObject;
        ping = obj.transform.Find("ping").gameObject;
        
        countText = transform.Find("count").Find("count").GetComponent<Text>();

        timeText = transform.Find("time").GetComponent<Text>();
        btgrid = transform.Find("button");

        quit = btgrid.Find("quit").GetComponent<Button>();
        quit.onClick.AddListener(MJGameController.UI.OnClickLeaveRoom);

  
        
        share = btgrid.Find("share").GetComponent<Button>();
        share.onClick.AddListener(Shoot);

        share1 = btgrid.Find("share1").GetComponent<Button>();

        jixu = btgrid.Find("jixu").GetComponent<Button>();
        jixu.onClick.AddListener(OnClickContinue);

        lefttimeText = jixu.transform.Find("Text").GetComponent<Text>();
    }

    float lefttime = 0;

    void Update()
    {
        var t = System.DateTime.Now.ToLocalTime();
        timeText.text = t.ToString("HH:mm:ss");

        // Counts down while above 0.1 s and rounds up, so 2.3 s left shows 3s; from 0.1 s down the
        // label reads 0s.
        if (lefttime > 0.1f)
        {
            lefttime -= Time.deltaTime;

            int sec = (int)System.Math.Ceiling(lefttime);
            lefttimeText.text = "下一局(" + sec + "s)";
        }
        else
            lefttimeText.text = "下一局(0s)";
    }
    public void Get(SCMJSingleResultInfo info)
    {
        // leftTime is used as seconds by Update.
        lefttime = info.leftTime;

        win.SetActive(false);
        lose.SetActive(false);
        ping.SetActive(false);

        MJGameController.UI.followCard.gameObject.SetActive(false);
        MJGameController.UI.laizi.gameObject.SetActive(false);

    

        countText.text = "第" + RoomInfo.nowRound + "局";


        int sub = 0;

        // Number of extra rows needed; the hidden template row counts as an existing child, and a
        // negative result creates nothing.
        sub = info.players.Count - grid.transform.childCount;

        // The template is hidden and its clones start hidden too; UpdateUI activates each row it
        // fills.
        playeritem.gameObject.SetActive(false);
        items.Clear();

        for (int i = 0; i < sub; i++)
        {
            Component item = Instantiate(playeritem);
            item.transform.SetParent(grid.transform);
            item.transform.localScale = Vector3.one;

        }
  
        // Rows are taken in the grid's current child order, so the template can itself become a
        // player row.
        for (int i = 0; i < info.players.Count; i++)
            items.Add(grid.transform.GetChild(i).GetComponent<MJSingleResultItem>());
        for (int i = 0; i < grid.transform.childCount; i++)
        {
            if (i < info.players.Count)
            {
                items[i].UpdateUI(info.players[i], info);

                // Only the local player's score picks the banner: positive shows win, zero shows
                // draw, negative shows lose.
                if(info.players[i].uid==GameManager.user.uid)
                {
                    if(info.players[i].tempScore>0)
                    {
                        win.SetActive(true);
                    }
                    else if(info.players[i].tempScore==0)
                    {
                        ping.SetActive(true);
                    }
                    else if (info.players[i].tempScore < 0)
                    {
                        lose.SetActive(true);
                    }
                }

               
            }


            else
                grid.transform.GetChild(i).gameObject.SetActive(false);
        }


        // The local player's row is moved to the top before the grid is repositioned.
        foreach (var item in items)
        {
            if(item.info.uid== GameManager.user.uid)
            {
                item.transform.SetAsFirstSibling();
            }
        }

        grid.GetComponent<MY.MyGrideUpdate>().RePostion(true);

        // Quit is hidden in roomType 1, and the button grid is then laid out again to close the
        // gap.
        quit.gameObject.SetActive(RoomInfo.roomType != 1);

        btgrid.GetComponent<MY.MyGrideUpdate>().RePostion(true);

        
        // With auto mode on, the player is readied and the window closes at once; auto-leave also
        // requests leaving the room.
        if(GameManager.ins.zidong)
        {
            OnClickContinue();
        }

        if(MJGameController.UI.isZidongTuichu)
        {
            MJGameController.UI.ReqLeaveRoom();
        }
    }

    /// <summary>
    /// Sends ready state 1 and hides this window.
    /// </summary>
    public void OnClickContinue()
    {
        MJGameController.UI.ReqReady(1);
        this.gameObject.SetActive(false);
    }



    IEnumerator CaptureByRect(Rect mRect, string mFileName ,bool isWeixin)
    {
        // Waits for the end of the frame so ReadPixels reads a fully rendered frame.
        yield return new WaitForEndOfFrame();
       
        Texture2D tex = new Texture2D((int)mRect.width, (int)mRect.height, TextureFormat.RGB24, false);//创建一个RGB24格式,无MIPMAP,宽高为参数大小的纹理
        tex.ReadPixels(mRect, 0, 0);
        tex.Apply();
        byte[] bytes = tex.EncodeToJPG();
        File.WriteAllBytes(mFileName, bytes);

        yield return tex;

        CommonController.ShowMessage("截图成功，正在分享，请勿操作", 2f);
        ShaerImToWeChatMoments(isWeixin);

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
        // Captures the whole screen to test.jpg under Application.persistentDataPath, overwriting
        // any earlier capture.
        StartCoroutine(CaptureByRect(new Rect(0, 0, Screen.width, Screen.height), Application.persistentDataPath + "/test.jpg", isWeixin));
        
    }

    /// <summary>
    /// Only shows a message and does not send the image anywhere.
    /// </summary>
    public void ShaerImToWeChatMoments(bool isWeixin)
    {
        CommonController.ShowMessage("分享功能仅在安卓手机上可用", 2f);
    }
}

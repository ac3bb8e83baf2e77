/*
 * Shows the end-of-game summary for a mahjong room and lets the player share or copy it. Get must
 * run first: it reads the static result info, fills one cloned row per player, moves the current
 * user's row to the top, sets club or room labels and draws a QR code of the share address. It
 * also builds the content text that OnClickCopyResult copies. ShootWeixin captures the screen to a
 * JPG in a coroutine before the share step runs.
 */
using DraveRia;
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using System.IO;
using ZXing;
using ZXing.Common;
using ZXing.QrCode;

public class MjAllResultUI : AllResultUIBase
{
    public MjAllResultItem item;
    /// <summary>
    /// Rows known to this window, both cloned and reused, so the current user's row can be found
    /// after they are filled.
    /// </summary>
    List<MjAllResultItem> items =new List<MjAllResultItem>();
    public MY.MyGrideUpdate grid;

    public Text lable, room, gameType, roomCount;

    public RawImage erweimaimg;

    /// <summary>
    /// Summary text built by Get and copied by OnClickCopyResult; Get appends to it.
    /// </summary>
    string content = "";

    public Text julebu, leader;
    public void Get()
    {
        SetJulebu();
        gameType.text = "四川麻将";

        // The round count shows maxRound once the last round is reached, otherwise nowRound - 1;
        // for example max 8 and now 5 gives 4 rounds.
        if (RoomInfo.nowRound == RoomInfo.maxRound)
            roomCount.text = "共" + RoomInfo.maxRound + "局";
        else
            roomCount.text = "共" + (RoomInfo.nowRound - 1) + "局";

        SCMJAllResultInfo info = MJAllResultController.info;
        List<SCMJPlayerInfo> playerInfos = info.players;

        content += "玩法：武汉晃晃";
        content += "(共" + info.nowRound + "局)";
        if (!string.IsNullOrEmpty(RoomInfo.curClubName))
        {
            // The club line is put in front of the rules and round text.
            content = "亲友圈:" + RoomInfo.curClubName + "\r\n" + content;
        }
        content += "\r\n时间：" + System.DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss");
        foreach (SCMJPlayerInfo item in playerInfos)
        {
            content += "\r\n" + GetNameByLength(item.nickName) + item.allScore;
        }

        // Clones are made only for players beyond the existing child count; for example 4 players
        // and 2 children gives 2 clones, and a negative value makes none.
        int sub = playerInfos.Count - grid.transform.childCount;

        // The template is hidden before cloning, so clones start inactive and only rows given a
        // player are shown below.
        item.gameObject.SetActive(false);

        for (int i = 0; i < sub; i++)
        {
            MjAllResultItem root = Instantiate(item);
            root.transform.SetParent(grid.transform);
            root.transform.localScale = Vector3.one;
            items.Add(root);
        }

    



        for (int i = 0; i < grid.transform.childCount; i++)
        {
            MjAllResultItem row = grid.transform.GetChild(i).GetComponent<MjAllResultItem>();
            // Children past the player count, or without a row component, are hidden.
            if (i < playerInfos.Count && row != null)
            {
                if (!items.Contains(row))
                    items.Add(row);
                row.gameObject.SetActive(true);
                row.UpdateUI(playerInfos[i]);
            }
            else
                grid.transform.GetChild(i).gameObject.SetActive(false);
        }

        foreach (var item in items)
        {
            if(item.data.uid==GameManager.user.uid)
            {
                // The current user's row is moved to the first sibling before RePostion lays out
                // the grid.
                item.transform.SetAsFirstSibling();
            }
        }


        grid.RePostion(true);


        lable.text = info.end_time;

        Swanp();

        // The labels are set again with the club and leader names from the result info, replacing
        // the RoomInfo values set at the start.
        SetJulebu(info.clubName, info.leader);

        info = null;
    }

    public static System.DateTime GetTime(string timeStamp)
    {
        DateTime dtStart = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
        // Appending seven zeros multiplies the seconds by 10^7 to get 100 ns ticks; for example
        // "1" becomes 10,000,000 ticks, one second after the epoch.
        long lTime = long.Parse(timeStamp + "0000000");
        TimeSpan toNow = new TimeSpan(lTime);
        return dtStart.Add(toNow);
    }


    public void SetJulebu(string clubName, string leadername)
    {
        julebu.gameObject.SetActive(true);
        leader.gameObject.SetActive(true);
        room.gameObject.SetActive(true);
        // The branch follows RoomInfo.curClubName even though the shown names come from the
        // arguments.
        if (!string.IsNullOrEmpty(RoomInfo.curClubName))
        {
            julebu.text = "俱乐部：" + clubName;
            leader.text = "主席：" + leadername;
            room.text = "俱乐部房间";
            room.gameObject.SetActive(false);
        }
        else
        {
            julebu.text = "";
            leader.text = "";
            julebu.gameObject.SetActive(false);
            leader.gameObject.SetActive(false);
            room.text = "房间号：" + RoomInfo.roomNum;
        }
        room.transform.parent.GetComponent<MY.MyGrideUpdate>().RePostion(true);
    }



    public void SetTime()
    {
        string timestr = System.DateTime.Now.ToString();
        Debug.Log(System.DateTime.Now.ToString());
        // Splits the culture-formatted current time on space, '/' and ':', so it needs the date
        // first with '/' separators and the time second.
        string[] total = timestr.Split(' ');
        string[] timetotalstr = total[1].Split(':');
        string[] totalstr = total[0].Split('/');
        string day = totalstr[2];
        string month = totalstr[0];
        string year = totalstr[1];
        string hour = timetotalstr[0];
        string min = timetotalstr[1];
        string sec = timetotalstr[2];
        string ALLtime = day + "-" + month + "-" + year + " " + hour + ":" + min;
        MonoBehaviour.print(ALLtime);
        lable.text = ALLtime;
    }

    //返回大厅
    public void OnClickContinue()
    {
       
        // If the hall UI already exists, only this window is closed; otherwise the scene goes to
        // the hall.
        if(HallController.UI!=null)
        {
            HideWindow();
        }
        else
         WindowsManager.ToHall();
    }



    IEnumerator CaptureByRect(Rect mRect, string mFileName,bool isWeixin)
    {
        // Waiting for the end of the frame lets ReadPixels read the fully rendered screen.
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


    public void ShootWeixin(bool isWeixin)
    {

        // The full screen is captured and saved to the app's persistent data folder.
        StartCoroutine(CaptureByRect(new Rect(0, 0, Screen.width, Screen.height), Application.persistentDataPath + "/test.jpg",isWeixin));

    }
    private void ShaerImToWeChatMoments(bool isWeixin)
    {
        CommonController.ShowMessage("分享功能仅在安卓手机上可用", 2f);
    }

    void Swanp()
    {
        JsonData jsonData = JsonMapper.ToObject(GameManager.LogInfo);

        string sUrl = GameManager.ShareAddress;
        Texture2D hr_QRCode2       = new Texture2D(256, 256);
        // With no share address the QR image is left unchanged.
        if(string.IsNullOrEmpty(sUrl))
        {
            return;
        }
        Color32[] _QR2              = Encode(sUrl, hr_QRCode2.width , hr_QRCode2.height );
        hr_QRCode2.SetPixels32(_QR2);
        hr_QRCode2.Apply();
        var bytes                   = hr_QRCode2.EncodeToJPG();

        erweimaimg.texture = hr_QRCode2;
    }


    private static Color32[] Encode(string textForEncoding,
      int width, int height)
    {
        var writer = new BarcodeWriter
        {
            Format = BarcodeFormat.QR_CODE,
            Options = new QrCodeEncodingOptions
            {
                Height = height,
                Width = width
            }
        };
       
        // ZXing's Write returns width times height colors, which match the 256x256 texture passed
        // to SetPixels32.
        return writer.Write(textForEncoding);
    }

    public void SetJulebu()
    {
        julebu.gameObject.SetActive(true);
        leader.gameObject.SetActive(true);
        room.gameObject.SetActive(true);
        if (!string.IsNullOrEmpty(RoomInfo.curClubName))
        {
            julebu.text = "俱乐部：" + RoomInfo.curClubName;
            leader.text = "主席：" + RoomInfo.curClubLeader;
            room.text = "俱乐部房间";
            room.gameObject.SetActive(false);
        }
        else
        {
            julebu.text = "";
            leader.text = "";
            julebu.gameObject.SetActive(false);
            leader.gameObject.SetActive(false);
            room.text = "房间号：" + RoomInfo.roomNum;
        }
        room.transform.parent.GetComponent<MY.MyGrideUpdate>().RePostion(true);
    }


    public void OnClickCopyResult()
    {
        // Copies the text built in Get, so it is empty if Get has not run.
        CopyResult(content);
    }
}

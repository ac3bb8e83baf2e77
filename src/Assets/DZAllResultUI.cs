/*
 * Shows the final summary of a finished room and lets the player return to the hall or share a
 * screenshot. AllResult lazily binds the child widgets, fills the room texts from
 * DZAllResultController.info and sizes the player rows to match. Sharing starts a screenshot
 * coroutine and, in the same call, draws a QR code of the share address into erweimaimg.
 */
using LitJson;
using MY;
using System;
using System.Collections;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using ZXing;
using ZXing.QrCode;

public class DZAllResultUI : WindowBase
{
    /// <summary>
    /// Row container; its first child is the template that extra rows are cloned from.
    /// </summary>
    public Transform players;

    public Text fanghaotext, fangzhutext, jushutext, difentext, zhadantext;

    public Button share, back;

    public RawImage erweimaimg;

    private void FindGetChild()
    {
        players = transform.Find("players");
        fanghaotext = transform.Find("room").Find("room").GetComponent<Text>();
        fangzhutext = transform.Find("banker").Find("banker").GetComponent<Text>();
        jushutext = transform.Find("jushu").Find("jushu").GetComponent<Text>();
        difentext = transform.Find("difen").Find("difen").GetComponent<Text>();
        zhadantext = transform.Find("zhadan").Find("zhadan").GetComponent<Text>();

        back = transform.Find("button").Find("toback").GetComponent<Button>();
        // The ids 1 and 2 passed here are the cases that OnClink switches on.
        CommonController.AddOnClickListener(back, OnClink, 1);
        share = transform.Find("button").Find("share").GetComponent<Button>();
        CommonController.AddOnClickListener(share, OnClink, 2);
    }

    public void AllResult()
    {
        // players stays null until FindGetChild has run, so the lookups happen only on the first
        // call.
        if (players == null)
        {
            FindGetChild();
        }

        fanghaotext.text = DZAllResultController.info.roomNum.ToString();
        jushutext.text = DZAllResultController.info.maxRound.ToString();
        difentext.text = DZAllResultController.info.difen.ToString();
        zhadantext.text = DZAllResultController.info.bombCount.ToString();

        // If several players are marked as owner, the last one wins; if none is, the banker text
        // keeps its earlier value.
        foreach (DZPlayerInfo item in DZAllResultController.info.players)
        {
            if (item.isHouseOwner == 1)
            {
                fangzhutext.text = item.nickName;
            }
        }

        // Needs at least one child to clone. With 4 players and 2 rows, 2 clones are added; with
        // fewer players, num is negative and nothing is cloned.
        int num = DZAllResultController.info.players.Count - players.childCount;
        for (int i = 0; i < num; i++)
        {
            Transform transform = UnityEngine.Object.Instantiate(players.GetChild(0));
            transform.SetParent(players);
            transform.transform.localScale = Vector3.one;
        }
        // Rows are never destroyed, so surplus rows from a larger earlier room are hidden instead.
        for (int j = 0; j < players.childCount; j++)
        {
            if (j < DZAllResultController.info.players.Count)
            {
                players.GetChild(j).gameObject.SetActive(true);
                players.GetChild(j).GetComponent<DZAllResultItem>().Set(DZAllResultController.info.players[j]);
            }
            else
            {
                players.GetChild(j).gameObject.SetActive(false);
            }
        }
        players.GetComponent<MyGrideUpdate>().RePostion(true);
    }

    public void OnClink(int type)
    {
        switch (type)
        {
            case 1:
                WindowsManager.ToHall();
                break;

            case 2:
                ShootWeixin(true);
                break;
        }
    }

    /// <summary>
    /// 时间戳转DateTime
    /// </summary>
    public static DateTime GetTime(string timeStamp)
    {
        DateTime dtStart = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
        // Seven appended zeros turn seconds into 100-nanosecond ticks: "60" becomes 600000000
        // ticks, which is 60 seconds.
        long lTime = long.Parse(timeStamp + "0000000");
        TimeSpan toNow = new TimeSpan(lTime);
        return dtStart.Add(toNow);
    }

    private IEnumerator CaptureByRect(Rect mRect, string mFileName, bool isWeixin)
    {
        // Waits until the frame has rendered so ReadPixels copies the finished screen.
        yield return new WaitForEndOfFrame();
        Texture2D mT2d = new Texture2D((int)mRect.width, (int)mRect.height, TextureFormat.ARGB32, false);
        // Copies the rectangle from the current render target into the texture at (0,0); Apply
        // then uploads it.
        mT2d.ReadPixels(mRect, 0, 0);
        mT2d.Apply();
        byte[] pngData = mT2d.EncodeToJPG();
        File.WriteAllBytes(mFileName, pngData);
        yield return mT2d;

        CommonController.ShowMessage("截图成功，正在分享，请勿操作", 2);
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

    public void ShootWeixin(bool isWeixin)
    {
        StartCoroutine(CaptureByRect(new Rect(0, 0, Screen.width, Screen.height), Application.persistentDataPath + "/test.jpg", isWeixin));
        // Runs before the coroutine resumes at end of frame, so the QR texture is assigned within
        // the frame that gets captured.
        Swanp();
    }

    private void ShaerImToWeChatMoments(bool isWeixin)
    {
        CommonController.ShowMessage("分享功能仅在安卓手机上可用", 2);
    }

    private void Swanp()
    {
        JsonData logInfo = JsonMapper.ToObject(GameManager.LogInfo);
        Texture2D encoded;
        string downUrl = GameManager.ShareAddress + "?uid=" + GameManager.user.uid.ToString();

        // The 256x256 size is passed to Encode, so the returned pixel array matches the texture
        // for SetPixels32.
        encoded = new Texture2D(256, 256);
        Debug.Log("erweima " + downUrl);

        if (string.IsNullOrEmpty(downUrl))
        {
            return;
        }
        var color32 = Encode(downUrl, encoded.width, encoded.height);

        encoded.SetPixels32(color32);
        encoded.Apply();
        encoded.EncodeToJPG();
        erweimaimg.texture = encoded;
    }

    private static Color32[] Encode(string textForEncoding, int width, int height)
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
        // ZXing renders the text as a QR code and returns width times height colours.
        return writer.Write(textForEncoding);
    }
}

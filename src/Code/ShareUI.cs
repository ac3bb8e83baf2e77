/*
 * Runs the share window: shows the player's referral code, wires the bind and share buttons, and
 * on first Init writes a QR code of a download link to a JPG in persistent storage. Swanp builds
 * the link, Encode renders it into pixels with ZXing, and the texture is saved to disk. A separate
 * coroutine can save a full-screen capture the same way.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using ZXing;
using ZXing.Common;
using ZXing.QrCode;
public class ShareUI : WindowBase
{
    public Text tuijianma;
    public Button bdbutton;
    public Button xianliaoButton;
    public Button friendButton;
    public Button weixinButton;
    public Button back;
    public RawImage erweimaimg;

    public string Lastresult;

    public void Init()
    {
        // tuijianma acts as the once-only flag, so the QR file is regenerated only the first time
        // the window is set up.
        if (tuijianma == null)
        {
            FindGetChild();
            Swanp();
        }
    }

    void FindGetChild()
    {
        tuijianma = transform.Find("tuijian").Find("uid").Find("Text").GetComponent<Text>();
        tuijianma.text = "推荐码：" + GameManager.user.uid.ToString();
        bdbutton = transform.Find("tuijian").Find("Image").Find("bangding").GetComponent<Button>();
        bdbutton.onClick.AddListener(OnClickBD);
        xianliaoButton = transform.Find("grid").Find("sharexianliao").GetComponent<Button>();
        xianliaoButton.onClick.AddListener(ShareToXianliao);
        friendButton = transform.Find("grid").Find("WeChatMoments").GetComponent<Button>();
        weixinButton = transform.Find("grid").Find("weichatShare").GetComponent<Button>();
        weixinButton.onClick.AddListener(ShareToFriends);
        back = transform.Find("bg").Find("back").GetComponent<Button>();
        back.onClick.AddListener(HideWindow);
    }

    private void OnDestroy()
    {
    }


    void Swanp()
    {
        Lastresult = "http://game.example:85/AppDown/index.aspx?user=" + GameManager.user.uid.ToString();
        Texture2D encoded = new Texture2D(256, 256);
        if (string.IsNullOrEmpty(Lastresult))
        {
            return;
        }
        // Encode returns width*height pixels (256*256 here), matching the texture so SetPixels32
        // fills it exactly; Apply uploads them before encoding.
        var color32 = Encode(Lastresult, encoded.width, encoded.height);
        encoded.SetPixels32(color32);
        encoded.Apply();

        var data = encoded.EncodeToJPG();
        // Overwrites any earlier file of the same name on each first setup.
        File.WriteAllBytes(Application.persistentDataPath + "/推荐二维码.jpg", data);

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

        return writer.Write(textForEncoding);
    }


    /// <summary>
    /// Shows the loading indicator and sends an empty GetBindInfo request over MyClient.
    /// </summary>
    public void OnClickBD()
    {
        CommonController.ShowLog(true, false);
        var info = new JSONObject();
        MyClient.ins.Send(MsgEnum.GetBindInfo, info);
    }

    public void ShareToXianliao()
    {
        CommonController.ShowMessage("分享功能仅在手机上可用", 2);
    }

    public void ShareToFriends()
    {
        CommonController.ShowMessage("分享功能仅在手机上可用", 2);
    }

    private System.Collections.IEnumerator CaptureByRect(Rect mRect, string mFileName)
    {
        // Waiting for the end of the frame lets ReadPixels read a fully rendered frame from the
        // active render target.
        yield return new WaitForEndOfFrame();
        // The rect size is truncated to int for the texture, and ReadPixels copies the rect into
        // the texture's origin.
        Texture2D textRead = new Texture2D((int)mRect.width, (int)mRect.height, TextureFormat.ARGB32, false);
        textRead.ReadPixels(mRect, 0, 0);
        textRead.Apply();
        byte[] bytes = textRead.EncodeToJPG();
        File.WriteAllBytes(mFileName, bytes);
        yield return textRead;
    }

    public void Shoot()
    {
        StartCoroutine(CaptureByRect(new Rect(0, 0, Screen.width, Screen.height), Application.persistentDataPath + "/test.jpg"));
    }

    public void GetSharePraice()
    {

    }

}

/*
 * Loads an image from a URL in a coroutine and shows it on the img UI Image as a sprite, and holds
 * a static helper that renders text as a QR code through ZXing's BarcodeWriter. The coroutine must
 * be started with StartCoroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using System.Security.Cryptography;
using BestHTTP;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.IO;
using System.Net.Sockets;
using ZXing;
using ZXing.QrCode;

public class BarcodeCam : MonoBehaviour {
    public Image img;
    public int count = 1;
   public Texture2D encoded;
    public string Lastresult;

    void Start() {

    }
    /// <summary>
    /// The yield suspends the coroutine until the WWW request finishes. The error string then picks
    /// the branch: only the failure branch logs the error and passes it to
    /// CommonController.ShowMessage.
    /// </summary>
    IEnumerator Get(string url) {
        Debug.Log(url);
        WWW hs_get = new WWW(url);
        yield return hs_get;
        if (hs_get != null && string.IsNullOrEmpty(hs_get.error))
        {
            var texture = hs_get.texture;
            Texture2D t2d = hs_get.texture;
            // The sprite covers the whole texture, from (0,0) to its width and height, and its
            // pivot of (0.5,0.5) is the texture's centre.
            img.sprite = Sprite.Create(t2d, new Rect(0, 0, t2d.width, t2d.height), new Vector2(0.5f,0.5f));
        }
        else
        {
            var texture = hs_get.texture;
            Texture2D t2d = hs_get.texture;
            img.sprite = Sprite.Create(t2d, new Rect(0, 0, t2d.width, t2d.height), new Vector2(0.5f, 0.5f));
            Debug.LogError(hs_get.error);
            CommonController.ShowMessage(hs_get.error, 2);
        }

    }
    /// <summary>
    /// The pixels come back as a flat array; for example, 256 by 256 gives 65536 Color32 values,
    /// sized for a texture of the same dimensions.
    /// </summary>
    private static Color32[] Encode(string textForEncoding, int width, int height) {
        var writer = new BarcodeWriter {
            Format = BarcodeFormat.QR_CODE,
            Options = new QrCodeEncodingOptions {
                Height = height,
                Width = width
            }
        };
        return writer.Write(textForEncoding);
    }
}

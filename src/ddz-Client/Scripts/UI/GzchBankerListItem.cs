/*
 * Fills one list row from JSON player data with a nickname, a gold amount and an avatar. An avatar
 * value longer than five characters is treated as a URL and loaded by GetImage. A shorter value
 * picks a bundled texture under "heads/head". GetImage checks the in-memory cache in GameManager
 * first, then a saved file path, and otherwise downloads the image and stores it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine.UI;

public class GzchBankerListItem : MonoBehaviour
{
    public RawImage head;
    public Text user;
    public Text coin;

    public void UpdateUI(JSONObject data)
    {
        gameObject.SetActive(true);
        user.text = data.GetString("nickName");
        coin.text = data.GetInt64("gold").ToString();
        string url = data.GetString("headUrl");
        // The literal text "null" falls back to bundled head 1.
        if (url == "null")
        {
            url = "1";
        }


        // The name and gold are already set at this point, so a row without a head image still
        // shows them.
        if (head==null) 
        {
            return;
        }

        // For example, "3" loads "heads/head3" and an empty value loads "heads/head1".
        if (url.Length > 5)
        {
            url = url.Replace("\"", "");
            StartCoroutine(GetImage(url));
        }
        else
        {
            if (url == "")
            {
                url = "1";
            }

            head.texture = Resources.Load<Texture>("heads/head" + url);
        }
    }

    IEnumerator GetImage(string url)
    {
        // Cache lookups and downloads both use the https form of the address.
        url = url.Replace("http://", "https://");
        if (GameManager.ins.TextureS.ContainsKey(url))
        {
            head.texture = GameManager.ins.TextureS[url] as Texture;
            yield break;
        }
        string savePath = GameManager.ins.GetSpritePath(url);
        if (!string.IsNullOrEmpty(savePath))
        {
            // When a saved file exists, the image is read from disk and the save step below is
            // skipped, so that texture is not added to TextureS.
            url = "file://" + savePath;
        }
        WWW www = new WWW(url);
        yield return www;
        // On a failed load the head keeps whatever texture it showed before.
        if (!string.IsNullOrEmpty(www.error))
            yield break;
        head.texture = www.texture as Texture;
        if (string.IsNullOrEmpty(savePath))
        {
            GameManager.ins.SaveTexturePath(url, www.bytes);
            GameManager.ins.TextureS[url] = www.texture;
        }
    }
}

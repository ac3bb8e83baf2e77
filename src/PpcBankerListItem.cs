/*
 * Renders the banker list. ShowList hides the template and every grid row, then reuses existing
 * rows by index or clones the template for extra entries, filling each from one JSON object.
 * UpdateUI shows the nickname and gold and picks the head image. GetImage loads remote heads
 * through GameManager's texture cache and saved files.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class PpcBankerListItem : MonoBehaviour
{
    public RawImage head;
    public Text user;
    public Text coin;
    //庄家列表（碰碰车、贵州车行）：格子里已有的条目复用，不够再复制一个
    public static void ShowList(Transform grid, PpcBankerListItem item, JSONObject data)
    {
        // Hiding every row first keeps rows left from a longer earlier list hidden, and UpdateUI
        // reactivates each row that is used.
        item.gameObject.SetActive(false);
        for (int i = 0; i < grid.childCount; i++)
        {
            grid.GetChild(i).gameObject.SetActive(false);
        }
        List<JSONObject> bankers = data.ToArrayJson();
        for (int i = 0; i < bankers.Count; i++)
        {
            // For example, 5 bankers with 3 existing rows reuses rows 0 to 2 and clones the
            // template twice.
            PpcBankerListItem it = i < grid.childCount ? grid.GetChild(i).GetComponent<PpcBankerListItem>() : Instantiate(item);
            it.transform.SetParent(grid);
            it.transform.localScale = Vector3.one;
            it.UpdateUI(bankers[i]);
        }
    }
    public void UpdateUI(JSONObject data)
    {
        gameObject.SetActive(true);
        user.text = data.GetString("nickName");
        coin.text = data.GetInt64("gold").ToString();
        string  headUrl =  data.GetString("headUrl");
        // The literal "null" and, further down, an empty string both fall back to preset head 1.
        if (headUrl == "null")
        {
            headUrl = "1";
        }
        // The name and gold texts are filled even when no head image is assigned.
        if (head == null) { return; }
        if (headUrl.Length > 5)
        { 
            headUrl = headUrl.Replace("\"", "");
            StartCoroutine(GetImage(headUrl));
        }
        else
        {
            if (headUrl == "") { headUrl = "1"; }
            head.texture = (Texture)Resources.Load("heads/head" + headUrl);
        }
    }

    IEnumerator GetImage(string url)
    {
        url = url.Replace("http://", "https://");
        if (GameManager.ins.TextureS.ContainsKey(url))
        {
            head.texture = (Texture)GameManager.ins.TextureS[url];
        }
        else
        {
            var savePath = GameManager.ins.GetSpritePath(url);
            if (!string.IsNullOrEmpty(savePath))
            {
                url = "file://" + savePath;
            }

            WWW www = new WWW(url);

            yield return www;
            // On a download error the coroutine stops and the current texture stays.
            if (!string.IsNullOrEmpty(www.error))
                yield break;

            head.texture = www.texture;
            // Only network downloads are saved to disk and cached in TextureS.
            if (string.IsNullOrEmpty(savePath))
            {
                GameManager.ins.SaveTexturePath(url, www.bytes);
                GameManager.ins.TextureS[url] = www.texture;
            }
        }
    }
}

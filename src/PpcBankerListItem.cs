using System.Collections;
using UnityEngine;
using UnityEngine.UI;


public class PpcBankerListItem : MonoBehaviour
{
    public RawImage head;
    public Text user;
    public Text coin;
    public void UpdateUI(JSONObject data)
    {
        gameObject.SetActive(true);
        user.text = data.GetString("nickName");
        coin.text = data.GetInt64("gold").ToString();
        string  headUrl =  data.GetString("headUrl");
        if (headUrl == "null")
        {
            headUrl = "1";
        }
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
        url = url.Replace("http", "https");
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

            head.texture = www.texture;
            if (string.IsNullOrEmpty(savePath))
            {
                GameManager.ins.SaveTexturePath(url, www.bytes);
                GameManager.ins.TextureS[url] = www.texture;
            }
        }
    }
}

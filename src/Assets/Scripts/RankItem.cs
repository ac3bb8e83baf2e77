/*
 * Fills one leaderboard row from a RankInfoItem. The rank shows as a number sprite for ranks up to
 * 10, as text above that, "未上榜" from 9999, and "-" when the board's sumType is "lose". One
 * background child is chosen by rank. The avatar comes either from HeadManager for URLs of 5 or
 * more characters or from a built-in head resource.
 */
using BestHTTP;
using MY;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RankItem : MonoBehaviour
{
    public Text rankText;
    public Image rank;
    public RawImage head;
    public Text count;
    public Text nickanme;
    public Transform rankBG;

    public void UpdateUI(RankInfo rankInfo, RankInfo.RankInfoItem info)
    {
        gameObject.SetActive(true);
        if (info.rank <= 10)
        {
            rank.gameObject.SetActive(true);
            rankText.gameObject.SetActive(false);
            rank.sprite = Resources.Load<Sprite>("RankNumber/" + info.rank);
        }
        else
        {
            rankText.gameObject.SetActive(true);
            rank.gameObject.SetActive(false);
            rankText.text = info.rank.ToString();
            if (info.rank >= 9999)
            {
                rankText.text = "未上榜";
            }
        }
        if (rankInfo.sumType == "lose")
        {
            rankText.gameObject.SetActive(true);
            rank.gameObject.SetActive(false);
            rankText.text = "-";
        }

        var url = info.headUrl;

        rank.SetNativeSize();
        count.text = info.prize.ToString();
        nickanme.text = info.nickName;
        // Ranks 1, 2 and 3 pick backgrounds 0–2; every rank from 4 up shares background 3.
        int rankNumber = info.rank - 1;
        if(rankNumber>3)
        {
            rankNumber = 3;
        }
        SetBgIndex(rankNumber);
        // Short values are built-in head numbers, e.g. "3" loads heads/head3.
        if (url.Length >= 5)
        {
            url = url.Replace("\"", "");
            HeadManager.ins.GetHead(head, url);
        }
        else
        {
            head.texture= Resources.Load<Texture>("heads/head" + url);  
        }
    }
    /// <summary>
    /// Loads an avatar by checking GameManager's in-memory texture cache first, then a saved file
    /// path, and finally downloading. Only downloaded images are written to disk and cached.
    /// </summary>
    IEnumerator GetImage(string url)
    {
        url = url.Replace("http://", "https://");
        if (GameManager.ins.TextureS.ContainsKey(url))
        {
            head.texture = GameManager.ins.TextureS[url];
            yield break;
        }
        var savePath = GameManager.ins.GetSpritePath(url);      
        if (!string.IsNullOrEmpty(savePath))
        {
            url = "file://" + savePath;
        }
        var www = new WWW(url);
        yield return www;
        head.texture = www.texture;
        if (string.IsNullOrEmpty(savePath))
        {
            GameManager.ins.SaveTexturePath(url, www.bytes);
            GameManager.ins.TextureS[url] = www.texture;
        }

    }
    /// <summary>
    /// Hides every background child, then shows only the one at index.
    /// </summary>
    private void SetBgIndex(int index)
    {
        for (int i = 0; i < rankBG.childCount; i++)
        {
            rankBG.GetChild(i).gameObject.SetActive(false);
        }
        rankBG.GetChild(index).gameObject.SetActive(true);
    }

}

/*
 * Fills one ranking-list row from a RedRankInfoItem: shows the rank as a sprite or as text, sets
 * the prize and nickname, turns on one background child picked by rank, and loads the avatar.
 * UpdateUI finds the child widgets by name on its first call. The avatar comes from Resources for
 * short values; otherwise GetImage tries GameManager's texture cache, then a saved file path, then
 * the network.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class RedRankItem : MonoBehaviour {

    public Text rankText;
    public Image rank;
    public RawImage head;
    public Text count;
    public Text nickanme;
    public Transform rankBG;

    void FindGetChild()
    {
        rankText = transform.Find("Text").GetComponent<Text>();
        nickanme = transform.Find("nickname").GetComponent<Text>();
        count = transform.Find("Text1").GetComponent<Text>();
        rank = transform.Find("rank").GetComponent<Image>();
        head = transform.Find("head").GetComponent<RawImage>();
        rankBG = transform.Find("bg");
    }


    public void UpdateUI(RedRankInfo.RedRankInfoItem info)
    {
        if (rankText == null)
        {
            FindGetChild();
        }
        

        if (rankText == null)
        {
            FindGetChild();
        }

        gameObject.SetActive(true);


        

        // Ranks up to 10 use the sprite "RankNumber/<rank>"; higher ranks show the number as text,
        // and 9999 or above shows a fixed label instead.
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
            rankText.text = info.rank.ToString ();
            if (info.rank >= 9999)
            {
                rankText.text = "未上榜";
            }
        }

        // Values longer than five characters are treated as remote URLs, with quotes stripped;
        // shorter ones select "heads/head<value>" under Resources.
        string url = info.headUrl;

        rank.SetNativeSize();

        count.text = info.prize.ToString();
        nickanme.text = info.nickName;
        // Rank minus one, capped at 3: rank 1 gives 0, rank 3 gives 2, and rank 7 gives 3.
        int ri = info.rank - 1;
        if(ri>3)
        {
            ri = 3;
        }
        SetBgIndex(ri);
        //头像
        
        if (url.Length > 5)
        {
            url = url.Replace("\"", "");
            StartCoroutine(GetImage(url));
        }
        else
        {
            head.texture = Resources.Load<Texture >("heads/head" + url);
        }

    }

    IEnumerator GetImage(string url)
    {
        // The https form is the key for both the cache lookup and the later save.
        url = url.Replace("http://", "https://");
        if (GameManager.ins.TextureS.ContainsKey (url))
        {

            head.texture = (Texture)GameManager.ins.TextureS[url];
        }
        else
        {

            string savePath = GameManager.ins.GetSpritePath(url);
            if (!string.IsNullOrEmpty(savePath))
            {
                url = "file://" + savePath;
            }

            WWW www = new WWW(url);
            yield return www;
            if (!string.IsNullOrEmpty(www.error))
                yield break;


            head.texture = www.texture;


            // Only a network download is saved and cached, keyed by the https URL, because
            // savePath was empty.
            if (string.IsNullOrEmpty(savePath))
            {
                GameManager.ins.SaveTexturePath(url, www.bytes);
                GameManager.ins.TextureS[url] = www.texture;
            }
        }
    }


    void SetBgIndex(int index)
    {
        for (int i = 0; i < rankBG.childCount; i++)
        {
            rankBG.GetChild(i).gameObject.SetActive(false);
        }
        // Only the chosen child stays visible, so the index must be below childCount.
        rankBG.GetChild(index).gameObject.SetActive(true);

    }
}

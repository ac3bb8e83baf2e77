/*
 * Fills one row of a final results panel from a DZPlayerInfo. Set resolves its child widgets on
 * first use, then shows the owner marker, name, ID, bomb count, signed total score and a win or
 * fail badge, and loads the avatar. GetImage is a coroutine that fetches an avatar through
 * GameManager's texture cache and saved-file path.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class DZAllResultItem : MonoBehaviour
{
    public RawImage head;
    public NumSet defen;
    public Image fangzhu;
    public Text uidtext;
    public Text nametext;
    public Text zhadantext;
    public GameObject win;
    public GameObject fail;

    /// <summary>
    /// Paths must match the child hierarchy, because a missing child makes Find return null and the
    /// chained call throw.
    /// </summary>
    private void FindGetChild()
    {
        head = transform.Find("head").GetComponent<RawImage>();
        defen = transform.Find("num").GetComponent<NumSet>();
        fangzhu = transform.Find("fangzhu").GetComponent<Image>();
        uidtext = transform.Find("uid").GetComponent<Text>();
        nametext = transform.Find("nickname").GetComponent<Text>();
        zhadantext = transform.Find("zhadan").Find("zhadan").GetComponent<Text>();

        win = transform.Find("winning").Find("win").gameObject;
        fail = transform.Find("winning").Find("fail").gameObject;
    }

    public void Set(DZPlayerInfo info)
    {
        // head stands in for every field, so if it is unassigned all references are looked up here
        // once.
        if (head == null)
        {
            FindGetChild();
        }

        fangzhu.gameObject.SetActive(info.isHouseOwner == 1);
        nametext.text = info.nickName;
        uidtext.text = "ID:" + info.uid;
        zhadantext.text = info.allBomb.ToString();
        // A score of zero counts as a win and gets "+".
        defen.Set(info.allScore >= 0 ? "+" : "-", info.allScore);
        win.gameObject.SetActive(info.allScore >= 0);
        fail.gameObject.SetActive(info.allScore < 0);

        Debug.Log("info.uid:" + info.uid + "        info.tempScore:" + info.tempScore + "        info.allScore:" + info.allScore);

        string headStr = info.headUrl;
        // Shorter strings select a bundled head, so "3" loads heads/head3; longer ones are URLs
        // with quotes removed.
        if (headStr.Length >= 5)
        {
            headStr = headStr.Replace("\"", "");
            HeadManager.ins.GetHead(head, headStr);
        }
        else
        {
            head.texture = Resources.Load<Texture>("heads/head" + headStr);
        }
    }

    IEnumerator GetImage(string url)
    {
        if (!url.Contains("https"))
        {
            url = url.Replace("http://", "https://");
        }
        if (GameManager.ins.TextureS.ContainsKey(url))
        {
            head.texture = (Texture)GameManager.ins.TextureS[url];
            yield break;
        }
        var savePath = GameManager.ins.GetSpritePath(url);
        if (!string.IsNullOrEmpty(savePath))
        {
            // A file already saved for this URL is read from disk instead of the network.
            url = "file://" + savePath;
        }
        WWW www = new WWW(url);
        yield return www;
        head.texture = www.texture;
        // Only network downloads are written to disk.
        if (string.IsNullOrEmpty(savePath))
        {
            GameManager.ins.SaveTexturePath(url, www.bytes);
        }
        GameManager.ins.TextureS[url] = www.texture;
    }
}

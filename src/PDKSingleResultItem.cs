/*
 * Shows one player's row in a per-round result list from a PDKPlayerInfo. Set resolves the child
 * widgets by path on first use, then derives visibility and colour from the hand-card count, where
 * an empty hand marks the winner in yellow. The head comes from HeadManager for long head strings,
 * or from a built-in resource for short ones. GetImage is a coroutine that loads a head texture
 * through GameManager's in-memory cache and saved files.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PDKSingleResultItem : MonoBehaviour
{
    public Text nametext;
    public Text shoupaitext;
    public Text zhadantext;
    public Text defentext;
    public RawImage head;
    public Image win;
    public Image self;
    public Image gold;
    public GameObject beiguan;
    public GameObject baopei;
    /// <summary>
    /// The paths must match the prefab hierarchy, because a missing child makes Find return null
    /// and the GetComponent call after it throws.
    /// </summary>
    private void FindGetChild()
    {
        nametext = transform.Find("name").GetComponent<Text>();
        shoupaitext = transform.Find("winning/shoupai").GetComponent<Text>();
        zhadantext = transform.Find("zhadan").GetComponent<Text>();
        defentext = transform.Find("defen/defen").GetComponent<Text>();
        head = transform.Find("head").GetComponent<RawImage>();
        win = transform.Find("winning/win").GetComponent<Image>();
        self = transform.Find("bg/self").GetComponent<Image>();
        gold = transform.Find("defen/gold").GetComponent<Image>();
        beiguan = transform.Find("beiguan").gameObject;
        baopei = transform.Find("baopei").gameObject;
    }
    public void Set(PDKPlayerInfo info)
    {
        // nametext serves as the marker that the fields are resolved, so the lookup runs only
        // while it is unassigned.
        if (nametext == null)
            FindGetChild();

        gameObject.SetActive(true);
        // The hand count drives three cases: 0 shows win and hides the count, 16 shows beiguan,
        // and any other positive count shows the count text.
        beiguan.gameObject.SetActive(info.nowHandCard.Count == 16);
        baopei.gameObject.SetActive(info.baopei == 1);
        win.gameObject.SetActive(info.nowHandCard.Count == 0);
        shoupaitext.gameObject.SetActive(info.nowHandCard.Count > 0);
        self.gameObject.SetActive(info.uid == GameManager.user.uid);
        // gold is hidden when roomType is 1, but its sprite is still loaded from redtype/ plus the
        // type, so roomType 2 loads redtype/2.
        gold.gameObject.SetActive(!(RoomInfo.roomType == 1));
        gold.sprite = (Sprite)Resources.Load("redtype/" + RoomInfo.roomType.ToString());
        nametext.text = info.nickName;
        defentext.text = info.tempScore.ToString();
        zhadantext.text = info.tempBomb.ToString() + "炸";

        // With an empty hand the count text keeps its old value, but it was hidden above.
        if (info.nowHandCard.Count > 0)
        {
            shoupaitext.text = info.nowHandCard.Count.ToString() + "张";
        }

        if (info.nowHandCard.Count == 0)
        {
            nametext.color = Color.yellow;
            defentext.color = Color.yellow;
            zhadantext.color = Color.yellow;
            shoupaitext.color = Color.yellow;
        }
        else
        {
            nametext.color = Color.white;
            defentext.color = Color.white;
            zhadantext.color = Color.white;
            shoupaitext.color = Color.white;
        }

        // Strings of five or more characters are treated as URLs, and the quotes are stripped on
        // the passed info itself. Shorter strings name a built-in head, so "3" loads heads/head3.
        if (info.headUrl.Length >= 5)
        {
            info.headUrl = info.headUrl.Replace("\"", "");


            HeadManager.ins.GetHead(head, info.headUrl);
        }
        else
            head.texture = (Texture)Resources.Load("heads/head" + info.headUrl);

    }

    IEnumerator GetImage(string url)
    {
        if (!url.Contains("https"))
            url = url.Replace("http://", "https://");
        if (GameManager.ins.TextureS.ContainsKey(url))
        {
            head.texture = (Texture)GameManager.ins.TextureS[url];
        }
        else
        {
            // A path from GetSpritePath switches the load to that local file, and only a network
            // download is written to disk afterwards. The texture is stored in TextureS under the
            // final url, which is the file URL when a saved copy was used.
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
            }
            GameManager.ins.TextureS[url] = www.texture;
        }
    }
}

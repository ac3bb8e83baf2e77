/*
 * Shows one player's head, nickname and dissolve-vote state from a PlayerBaseInfo. Child
 * references are looked up by name the first time UpdateUI runs if they are not already set. Head
 * images go to HeadManager for URLs and to bundled resources otherwise.
 */
using MY;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class JiesanItem : MonoBehaviour
{
    public RawImage head;
    public Image agree, disagree, wait;
    public Text nickname;
    void FindGetChild()
    {
        head = transform.GetComponent<RawImage>();
        agree = transform.Find("agree").GetComponent<Image>();
        disagree = transform.Find("disagree").GetComponent<Image>();
        wait = transform.Find("wait").GetComponent<Image>();
        nickname = transform.Find("nickname").GetComponent<Text>();
    }
    public void UpdateUI(PlayerBaseInfo info)
    {
        // A null head is taken to mean the child references were never found, so they are looked
        // up once here.
        if (head == null)
            FindGetChild();
        gameObject.SetActive(true);
        nickname.text = info.nickName;
        // All three indicators are cleared first, so a value outside -1, 0, 1 and 2 shows none of
        // them.
        agree.gameObject.SetActive(false);
        disagree.gameObject.SetActive(false);
        wait.gameObject.SetActive(false);
        switch (info.applyDissolve)
        {
            case -1:
                wait.gameObject.SetActive(true);
                break;
            case 0:
                disagree.gameObject.SetActive(true);
                break;
            case 1:
            case 2:
                agree.gameObject.SetActive(true);
                break;
        }
        string headUrl = info.headUrl;

        // A string of five characters or more is passed on as a URL; shorter values load a bundled
        // head such as "heads/head3".
        if (headUrl.Length >= 5)
        {
            headUrl = headUrl.Replace("\"", "");
            HeadManager.ins.GetHead(head, headUrl);
        }
        else
        {
            head.texture = Resources.Load<Texture>("heads/head" + info.headUrl);
        }
    }
    /// <summary>
    /// Checks the TextureS cache, then a saved local file, then the network; a failed load leaves
    /// the head unchanged.
    /// </summary>
    IEnumerator GetImage(string url)
    {
        if (!url.Contains("https"))
        {
            url = url.Replace("http://", "https://");
        }
        if (GameManager.ins.TextureS.ContainsKey(url))
            head.texture = GameManager.ins.TextureS[url] as Texture;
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
            if (string.IsNullOrEmpty(savePath))
            {
                GameManager.ins.SaveTexturePath(url, www.bytes);
            }
            GameManager.ins.TextureS[url] = www.texture;
        }

    }
}

/*
 * Fills one final-result row from a player's info, showing name, uid, bomb count, signed total
 * score, a win or fail marker and a head image.
 */
using UnityEngine;
using UnityEngine.UI;

public class PDKAllResultItem : MonoBehaviour
{
    public RawImage head;
    public NumSet defen;
    public Text uidtext;
    public Text nametext;
    public Text zhadantext;
    public GameObject win;
    public GameObject fail;
    public void Set(PDKPlayerInfo info)
    {
        nametext.text = info.nickName;
        uidtext.text = info.uid.ToString();
        zhadantext.text = info.allBomb.ToString();
        // A score of zero counts as a win and takes the "+" sign.
        defen.Set(info.allScore >= 0 ? "+" : "-", info.allScore);
        win.gameObject.SetActive(info.allScore >= 0);
        fail.gameObject.SetActive(info.allScore < 0);
        Debug.Log("info.uid:" +
            info.uid.ToString() + "        info.tempScore:" +
            info.tempScore.ToString() + "        info.allScore:" +
            info.allScore.ToString());

        string url = (info.headUrl);
        // Values of five or more characters are fetched remotely after stripping quotes; shorter
        // ones name a local resource, so "3" loads "heads/head3".
        if (url.Length >= 5)
            {url = (url.Replace("\"", ""));
                HeadManager.ins.GetHead(head,url);
            }
        else
            head.texture = (Texture)Resources.Load("heads/head" + url);
    }
}

/*
 * Fills one row of a stock ranking list from a RankInfo.RankInfoItem. UpdateUI binds the child
 * widgets on its first call, shows the rank as a sprite or as text, and picks a background. It
 * then loads the avatar and writes the play count, prize and a percentage.
 */
using UnityEngine;
using UnityEngine.UI;
using MY;
using System;

public class StockRankItem : MonoBehaviour
{
    public Text rankText;
    public Text nickanme;
    public Text count;
    public Text prizecount;
    public Text yingli;
    public Image rank;
    public RawImage head;
    public Transform rankBG;




    #region  private method 

    /// <summary>
    /// Looks up the child widgets by fixed names, so a renamed or missing child makes GetComponent
    /// fail on a null result.
    /// </summary>
    void FindGetChild() {
        rankText = transform.Find("Text").GetComponent<Text>();
        nickanme = transform.Find("nickname").GetComponent<Text>();
        count = transform.Find("Text1").GetComponent<Text>();
        prizecount = transform.Find("Text2").GetComponent<Text>();
        yingli = transform.Find("Text3").GetComponent<Text>();
        rank = transform.Find("rank").GetComponent<Image>();
        head = transform.Find("head").GetComponent<RawImage>();
        rankBG = transform.Find("bg");
    }

    #endregion

    public void UpdateUI(RankInfo.RankInfoItem info)
    {
        // A null rankText means the children have not been bound yet.
        if (rankText == null)
        {
            FindGetChild();

        }
        gameObject.SetActive(true);
        // Ranks of 10 or below load the sprite "RankNumber/<rank>" in place of the text.
        if (info.rank <= 10)
        {
            rank.gameObject.SetActive(true);
            rankText.gameObject.SetActive(false);
            rank.sprite = Resources.Load<Sprite>("RankNumber/" + info.rank.ToString());
        }
        else
        {
            rankText.gameObject.SetActive(true);
            rank.gameObject.SetActive(false);
            rankText.text = info.rank.ToString();
            // Ranks of 9999 or above show a fixed label instead of the number.
            if (info.rank >= 9999)
            {
                rankText.text = "未上榜";
            }
        }

        string headUrl = info.headUrl;

        rank.SetNativeSize();
        

        // Rank 1 gives index 0, rank 2 gives 1, rank 3 gives 2, and every later rank shares index
        // 3.
        int bgIndex = info.rank - 1;
        if (bgIndex > 3)
        {
            bgIndex = 3;
        }
        SetBgIndex(bgIndex);
        // Values of five or more characters go to HeadManager with their quotes removed. Shorter
        // ones name a built-in "heads/head<value>" texture.
        if (headUrl.Length >= 5)
        {
            headUrl = headUrl.Replace("\"", "");
            HeadManager.ins.GetHead(head, headUrl);
        }
        else
        {
            head.texture = Resources.Load<Texture>("heads/head" + headUrl);
        }

        nickanme.text = info.nickName;
        if (info.playCount != 0)
        {
            count.text = info.playCount.ToString();
            prizecount.text = info.prize.ToString();
            // For example, prize 50000 and playCount 10 give 50000 / 10 / 1000 = 5, shown as "5%".
            yingli.text = (Math.Round(info.prize / info.playCount / 1000d, 2)).ToString() + "%";
        }
        else
        {
            count.text = info.playCount.ToString();
            prizecount.text = info.prize.ToString();
            yingli.text = "0%";
        }
    }



    /// <summary>
    /// Hides every background child and then shows only the one at index, which must be below
    /// childCount.
    /// </summary>
    void SetBgIndex(int index) {
        for (int i = 0; i < rankBG.childCount; i++)
        {
            rankBG.GetChild(i).gameObject.SetActive(false);
        }
        rankBG.GetChild(index).gameObject.SetActive(true);
    }

}

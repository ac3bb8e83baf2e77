/*
 * Fills one rank row: Init finds the head image and three labels among the children if they are
 * unassigned, then UpdateUI writes a RankInfo.RankInfoItem into them.
 */
using UnityEngine;
using UnityEngine.UI;
using System;


public class StockRankPlayer : MonoBehaviour
{
    public RawImage head;
    public Text nameText;
    public Text ylText;
    public Text zylText;


    #region public method
    public void Init() {
        if (head == null)
        {
            FindGetChild();
        }

    }
    #endregion
    #region private method 
    void FindGetChild() {
        head = transform.Find("head").Find("head").GetComponent<RawImage>();
        nameText = transform.Find("name").GetComponent<Text>();
        ylText = transform.Find("yl").GetComponent<Text>();
        zylText = transform.Find("ylcount").GetComponent<Text>();

    }

    #endregion
    public void UpdateUI(RankInfo.RankInfoItem info)
    {
        string headUrl = info.headUrl;
        // Five or more characters go to HeadManager as a URL with double quotes stripped; shorter
        // values name a bundled texture, e.g. "3" loads heads/head3.
        if (headUrl.Length >= 5)
        {
            headUrl = headUrl.Replace("\"", "");
            HeadManager.ins.GetHead(head, headUrl);
        }
        else
        {
            head.texture = Resources.Load<Texture>("heads/head" + headUrl);
        }
        nameText.text = info.nickName;
        // E.g. 12340 shows "12340" and "12.34%"; 25000000 shows "2500万" and "25000%", with no
        // rounding in that branch.
        if (info.prize < 10000000)
        {
            zylText.text = info.prize.ToString();
            ylText.text = (Math.Round(info.prize / 1000d, 2)).ToString() + "%";
        }
        else {
            zylText.text = (info.prize / 10000d).ToString()+"万";
            ylText.text = (info.prize / 1000d).ToString() + "%";
        }
    }
}

/*
 * Fills one player's row of the final match summary: name, id, counts of discards-into-wins,
 * self-draws and wins, house-owner flag, colored total score and avatar.
 */
using DraveRia;
using UnityEngine;
using UnityEngine.UI;

public class MjAllResultItem:MonoBehaviour
{
    public Image fangzhu;
    public RawImage head;

    public Text nickname;

    public Text id;
    public Text score;
    public Text minggang;
    public Text angang;
    public Text zimo;
    public Text dianpao;

    public Text hu;
    public Text fafen;
    public Text paijudefen;
    public GameObject bgself, bgother, bgselfhead;


    public NumSet numSet;

    public SCMJPlayerInfo data;

    public void UpdateUI(SCMJPlayerInfo info)
    {
        data = info;

        gameObject.SetActive(true);
        nickname.text = info.nickName;

        id.text = "ID：" + info.uid;

        dianpao.text = "点炮次数：" + info.dpc;
        zimo.text = "自摸次数：" + info.zmc;
        hu.text = "胡牌次数：" + info.hc;

        fangzhu.gameObject.SetActive(info.isHouseOwner==1 ? true : false);

        score.text =(MyText.SetColor("FFE300FF", info.allScore + ""));

        bgother.SetActive(false);
        bgself.SetActive(false);
        bgselfhead.SetActive(false);
        Debug.LogError("设置分数");
        string headString = info.headUrl;
        // Values of five or more characters are loaded remotely after stripping quotes; shorter
        // ones name a bundled texture, e.g. "3" loads heads/head3 from Resources.
        if (headString.Length >= 5)
        {
            headString = headString.Replace("\"", "");
            HeadManager.ins.GetHead(head, headString);
        }
        else
        {
            head.texture = Resources.Load<Texture>("heads/head" + headString);
        }



    }

}

/*
 * Plays a run of bonus spins from one SHZPrizeInfo. ResXMLInfo resets the counters and fills the
 * bet, gold, remaining and win texts. After a 2 s wait, StartRoll hands the current prize to
 * allroll and asks core to spin to its symbol, passing itself so core can call OnFinish when the
 * light stops. OnFinish adds the prize to the win, lights the matching SpriteChange when the rate
 * is positive, moves to the next prize and waits again. StartRoll ends the loop once leftCount is
 * 0 by hiding the view and calling XMLEnd.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SHZXMLGameUI : WindowBase
{
    public Text alltext;
    public Text wintext;
    public Text bettext;
    public Text leftCounText;
    public SHZXmlWhile core;
    int leftCount;
    SHZPrizeInfo info;
    double alldifen;
    double nowWin;
    int nowIndex;
    public Transform spriteChanges;
    public SHZXMLAllRoll allroll;
    public void ResXMLInfo(SHZPrizeInfo info)
    {
        nowIndex = 0;
        nowWin = 0;
        this.info = info;
        leftCount = info.xmlprize.leftCount;
        bettext.text = GameManager.GetDoubStr(info.betScore * info.betLineCount, 5);
        alltext.text = GameManager.GetDoubStr(GameManager.user.gold, 5);
        leftCounText.text = GameManager.GetDoubStr(leftCount, 5);
        wintext.text = GameManager.GetDoubStr(nowWin, 5);
        StartCoroutine(WaitContinue());
    }
    void StartRoll()
    {
        for (int i = 0; i < spriteChanges.childCount; i++)
        {
            spriteChanges.GetChild(i).GetComponent<SpriteChange>().enabled = false;
        }
        if (leftCount == 0)
        {
            gameObject.SetActive(false);
            SHZGameController.ShowView(false);
            SHZGameController.UI.XMLEnd();
            return;
        }
        allroll.OnStart(info.xmlprize.prizes[nowIndex]);
        core.SRoll(ChangeIndex(info.xmlprize.prizes[nowIndex].index), this);
    }
    int ChangeIndex(int x)
    {
        // Mirrors the prize index for core: 0 stays 0, 1 becomes 6 and 6 becomes 1.
        return (7 - x) % 7;
    }
    public void OnFinish()
    {
        // Only a symbol-0 result uses up a remaining spin, so prizes needs an entry for every spin
        // until the count reaches 0.
        if (info.xmlprize.prizes[nowIndex].index == 0)
        {
            leftCount--;
        }
        nowWin += info.xmlprize.prizes[nowIndex].prize;
        leftCounText.text = GameManager.GetDoubStr(leftCount, 5);
        wintext.text = GameManager.GetDoubStr(nowWin, 5);
        // Prize index n lights child n − 1.
        if (info.xmlprize.prizes[nowIndex].rate > 0)
            spriteChanges.GetChild(info.xmlprize.prizes[nowIndex].index - 1).GetComponent<SpriteChange>().enabled = true;
        nowIndex++;
        StartCoroutine(WaitContinue());
    }
    IEnumerator WaitContinue()
    {
        yield return new WaitForSeconds(2f);
        StartRoll();
    }
    // Use this for initialization
    void Start()
    {
        allroll.Init(this);
    }

    void OnEnable()
    {

    }
}

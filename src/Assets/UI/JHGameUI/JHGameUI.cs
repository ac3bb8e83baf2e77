using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Runs the window for the wheel-betting game and follows the round phases the server sends.
/// ResStartBet resets the bet panel, wheel and table, opens betting and counts down once per
/// second, and betting closes when four seconds are left. ResEndBet stores the result, spins the
/// wheel if the player saw the betting phase, and counts down to the next round. OnFinish credits
/// the win, announces it and updates a rolling record of up to 100 rounds. JHBet and JHBetItem read
/// canBet and refuse bets while it is false.
/// </summary>
public class JHGameUI : WindowBase
{
    public Transform HundredRecordGrid;
    List<int> JHHundredRecord = new List<int>();//历史100局记录，存中奖下标
    public Text speakText;
    /// <summary>
    /// Time.time after which the message banner is hidden.
    /// </summary>
    float speakTime;
    int leftTime;
    int speakLong = 5;
    public Text onlineText;
    public Text leftBetOrStartText;
    public Text selfGoldText;
    public Text lastAllBetText;
    public Text lastAllWinText;
    public Text bigWinText;
    public JHPrizeRecord record;
    public JianghuWhile jhwhile;
    public JHTableInfo betTable;
    public JHBet jhbet;
    public bool canBet;
    /// <summary>
    /// -1 before any round, 1 during betting, and 2 after the result arrives.
    /// </summary>
    public int state = -1;
    /// <summary>
    /// Result of the latest round. OnFinish reads it and ResStartBet shows its totals at the next
    /// start, so ResEndBet must set it first.
    /// </summary>
    JHEndBet lastEndInfo;

    public void Speak(string str, int delay = 3)
    {
        // A null message hides the banner at once by moving the deadline to now.
        if (str == null)
        {
            speakTime = Time.time;
            speakText.transform.parent.gameObject.SetActive(false);
            return;
        }
        // Example: Speak at time 10 with the default delay keeps the banner up until Update sees a
        // time past 13.
        speakTime = Time.time + delay;
        speakText.transform.parent.gameObject.SetActive(true);
        speakText.text = str;
    }

    private void Update()
    {
        if (Time.time - speakTime > 0)
        {
            speakText.transform.parent.gameObject.SetActive(false);
        }
    }

    void Awake()
    {
        record.HideAll();
    }

    void Start()
    {
        Clear();
        SoundManager.PlayMusic("jh/铁血丹心");
    }

    void Clear()
    {
        bigWinText.transform.parent.gameObject.SetActive(false);
        jhwhile.Init(this);
        betTable.Init();
        // JHBet.Init runs here, before the new round opens, and that is when it saves the ended
        // round's stakes for re-betting.
        jhbet.Init(this);
        lastAllBetText.text = "0";
        lastAllWinText.text = "0";
    }

    public void ResSelfInfo(JSONObject data)
    {
        Debug.Log("江湖转转开始信息");
        selfGoldText.text = GameManager.user.gold.ToString();
        long count = 0;
        try
        {
            count = data.GetInt64("onceMaxBet");
            // Only a positive value replaces the per-area limit; zero or a negative value keeps
            // the current one.
            if (count > 0)
            {
                jhbet.onceMaxBet = count;
            }
        }
        catch (System.Exception)
        {
            throw;
        }
    }

    public void OnClickRank()
    {
        RankController.ShowView(false);
    }

    public void OnClickEmail()
    {
        EmailController.ShowView(true);
    }

    public void ResStartBet(JSONObject data)
    {
        Clear();
        if (lastEndInfo != null)
        {
            lastAllBetText.text = lastEndInfo.allBet.ToString();
            lastAllWinText.text = lastEndInfo.selfWin.ToString();
        }
        // Stops any countdown still running from the previous phase before a new one starts.
        StopAllCoroutines();
        canBet = true;
        state = 1;
        JHStartBet startBet = data.DeserializeObject<JHStartBet>();
        record.Show(startBet.prizeRecord);
        leftTime = startBet.leftTime;
        onlineText.text = startBet.nowPlayerCount.ToString();
        leftBetOrStartText.text = "下注时间：" + leftTime;
        StartCoroutine(WaitStart());
    }

    IEnumerator WaitStart()
    {
        while (leftTime > 0)
        {
            // The counter drops before it is shown, so a leftTime of 15 shows 14 at once and
            // reaches 0 after 15 seconds.
            leftTime--;
            leftBetOrStartText.text = "下注时间：" + leftTime;
            if (leftTime < 10)
            {
                SoundManager.PlaySound("jh/倒计时", 5);
            }
            // Betting closes for the last five shown values, 4 down to 0, and the cutoff message
            // is repeated each second with a one-second delay.
            if (leftTime <= 4)
            {
                canBet = false;
                Speak("下注截止，" + MyText.SetRed(leftTime.ToString()) + "秒后为您开奖", 1);
            }
            yield return new WaitForSeconds(1);
        }
        speakLong = 0;
    }

    public void ResEndBet(JSONObject data)
    {
        StopAllCoroutines();
        canBet = false;
        lastEndInfo = data.DeserializeObject<JHEndBet>();
        leftTime = lastEndInfo.leftTime;
        leftBetOrStartText.text = "开奖时间：" + leftTime;
        // Only a player who was present for the betting phase sees the wheel spin; a player who
        // joined later gets a waiting message and the prize record instead.
        if (state == 1)
        {
            jhwhile.SRoll(lastEndInfo.prizeIndex);
        }
        else
        {
            Speak("当局比赛结束，请等待下局开始：" + MyText.SetRed(leftTime.ToString()) + " 秒");
            record.Show(lastEndInfo.prizeRecord);
        }
        state = 2;
        StartCoroutine(WaitEnd());
    }

    IEnumerator WaitEnd()
    {
        while (leftTime > 0)
        {
            leftTime--;
            leftBetOrStartText.text = "开奖时间：" + leftTime;
            yield return new WaitForSeconds(1);
        }
    }

    #region Res
    //有人下注
    public void OnResBet(JSONObject data)
    {
        JHBetInfo info = data.DeserializeObject<JHBetInfo>();
        if (info.uid == GameManager.user.uid)
        {
            // A confirmed bet of this player's own closes betting for them for the rest of the
            // round, and the sum of all areas is taken off local gold.
            canBet = false;
            Speak("押注成功");
            long count = 0;
            foreach (var item in info.betinfo.Keys)
            {
                count += info.betinfo[item];
            }
            GameManager.user.gold -= count;
            selfGoldText.text = GameManager.user.gold.ToString();
        }
        // Every player's bet, this player's included, is added to the shared table.
        betTable.AddAllBetInfo(info);
    }

    public void OnFinish()
    {
        // Gold is credited before the result is checked, so a win of zero adds nothing.
        GameManager.user.gold += lastEndInfo.selfWin;
        selfGoldText.text = GameManager.user.gold.ToString();
        if (lastEndInfo.selfWin <= 0)
        {
            // The consolation message appears only if the player staked something.
            if(lastEndInfo.allBet != 0)
                Speak("每个赢家都有运气不好的时候，别灰心，您是最棒的！", 5);
            return;
        }
        string peopleName = "";
        float rate = -1;
        if(lastEndInfo.prizeIndex == 8)
        {
            SoundManager.PlaySound("jh/武林秘籍", 5);
        }
        else if (lastEndInfo.prizeIndex == 9)
        {
            SoundManager.PlaySound("jh/葵花宝典", 5);
        }
        // Type 1 names the winning single area and its rate; the rates for 0–9 repeat the labels
        // set in JHBet.Awake.
        if (lastEndInfo.selffBetType == 1)
        {
            switch (lastEndInfo.prizeIndex)
            {
                case 0:
                    peopleName = "郭靖";
                    rate = 10f;
                    break;
                case 1:
                    peopleName = "黄蓉";
                    rate = 25f ;
                    break;
                case 2:
                    peopleName = "杨过";
                    rate = 15f ;
                    break;
                case 3:
                    peopleName = "小龙女";
                    rate = 25f ;
                    break;
                case 4:
                    peopleName = "段誉";
                    rate = 20f ;
                    break;
                case 5:
                    peopleName = "王语嫣";
                    rate = 20f ;
                    break;
                case 6:
                    peopleName = "乔峰";
                    rate = 10f ;
                    break;
                case 7:
                    peopleName = "阿朱";
                    rate = 30f ;
                    break;
                case 8:
                    peopleName = "武林秘籍";
                    rate = 50f ;
                    FaceManager.PlayfaceAtLocalPos("武林秘籍", Vector3.zero, 15);
                    break;
                case 9:
                    peopleName = "葵花宝典";
                    rate = 40f ;
                    FaceManager.PlayfaceAtLocalPos("葵花宝典", Vector3.zero, 15);
                    break;
                case 10:
                    peopleName = "小郭靖";
                    rate = 2f ;
                    break;
                case 11:
                    peopleName = "小黄蓉";
                    rate = 5f ;
                    break;
                case 12:
                    peopleName = "小杨过";
                    rate = 3f ;
                    break;
                case 13:
                    peopleName = "小小龙女";
                    rate = 5f ;
                    break;
                case 14:
                    peopleName = "小段誉";
                    rate = 4f ;
                    break;
                case 15:
                    peopleName = "小王语嫣";
                    rate = 4f ;
                    break;
                case 16:
                    peopleName = "小乔峰";
                    rate = 2f ;
                    break;
                case 17:
                    peopleName = "小阿朱";
                    rate = 6f ;
                    break;
                default:
                    break;
            }
            Speak("恭喜您压中了" + MyText.SetRed(peopleName) + "角色，赔率是 " + MyText.SetRed(rate.ToString()) + " 获奖金币数：" + MyText.SetRed(lastEndInfo.selfWin.ToString()), 5);
        }
        else if(lastEndInfo.selffBetType == 2)
        {
            // Type 2 groups prize indexes into four camps. Each camp covers two single indexes and
            // the matching two from 10 upward, for example 0, 1, 10 and 11.
            switch (lastEndInfo.prizeIndex)
            {
                case 0:
                case 1:
                case 10:
                case 11:
                    peopleName = "东邪";
                    rate = 2.2f ;
                    break;
                case 2:
                case 3:
                case 12:
                case 13:
                    peopleName = "西毒";
                    rate = 2.2f ;
                    break;
                case 4:
                case 5:
                case 14:
                case 15:
                    peopleName = "南帝";
                    rate = 2.5f ;
                    break;
                case 6:
                case 7:
                case 16:
                case 17:
                    peopleName = "北丐";
                    rate = 2.8f ;
                    break;
                case 8:
                case 9:
                    break;
                default:
                    break;
            }
            // Prize 8 or 9 belongs to no camp, so the message reports the returned stake instead
            // of a rate.
            if (lastEndInfo.prizeIndex == 8 || lastEndInfo.prizeIndex == 9)
            {
                Speak("出奖武林秘籍，返还所有押注金币：" + MyText.SetRed(lastEndInfo.selfWin.ToString()), 5);
            }
            else
            {
                Speak("恭喜您压中了" + MyText.SetRed(peopleName) + "阵营，赔率是 " + MyText.SetRed(rate.ToString()) + " 获奖金币数：" + MyText.SetRed(lastEndInfo.selfWin.ToString()), 5);
            }
        }

        // A win of 100000 or more also opens the big-win panel, which shows the stake on the
        // winning area.
        if (lastEndInfo.selfWin >= 100000)
        {
            ShowBigWin(lastEndInfo.prizeBet, lastEndInfo.selfWin, peopleName, rate);
        }

        //统计百次获奖记录

        if (JHHundredRecord.Count == 100)
        {
            JHHundredRecord.RemoveAt(0);
        }
        JHHundredRecord.Add(lastEndInfo.prizeIndex);
        UpdateJHHundredRecord();
    }
    public void ChangeGold(long count)
    {
        // Shows gold with the pending, unconfirmed stake as a negative suffix.
        selfGoldText.text = GameManager.user.gold.ToString() + "(-" + count + ")";
    }
    #endregion

    public void OnclickQuit()
    {
        // Leaving is blocked during the betting phase once betting has closed for this player,
        // whether by a confirmed bet or by the countdown cutoff.
        if (state == 1 && !canBet)
        {
            CommonController.ShowMessage("本局有下注，请等待开奖完成后再离开房间");
            return;
        }
        JSONObject o = new JSONObject();
        o.AddField("gameType", RoomInfo.type);
        MyClient.ins.Send(MsgEnum.LeaveRoom, o);
    }

    public void ShowBigWin(long prizebet, long win, string peopleName, float rate)
    {
        bigWinText.transform.parent.gameObject.SetActive(true);
        bigWinText.text = "本局您对 " + MyText.SetBlue(peopleName) + " 的押注金额是：" + MyText.SetBlue(prizebet.ToString()) + " 金币，获得 " + MyText.SetBlue(rate.ToString()) + " 倍的奖励，共 " + MyText.SetBlue(win.ToString()) + " 金币！";
    }
    public void OnClickSet()
    {
        SetController.ShowView(true);
    }

    public void ResJHHundredRecord(JSONObject data)
    {
        // Replaces the local history with the server's list.
        JHHundredRecord = data.GetField("record").ToArrayInt();
        UpdateJHHundredRecord();
    }

    void UpdateJHHundredRecord()
    {
        for (int i = 0; i < 10; i++)
        {
            // Indexes are grouped by remainder modulo 10, so 10–17 count together with 0–7. For
            // example, a history of 0, 10 and 3 shows 2 in child 0 and 1 in child 3.
            int count = JHHundredRecord.FindAll(go => go % 10 == i).Count;
            HundredRecordGrid.GetChild(i).GetComponent<Text>().text = count.ToString();
        }
    }

    public void OnClickReBet()
    {
        jhbet.ReBet();//填回上轮的押注，再按确认押注
    }
}

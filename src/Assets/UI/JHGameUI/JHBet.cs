/*
 * Tracks one player's bets on a wheel-betting table and passes them to the game window and the
 * server. An 18-key dictionary holds the stakes. Keys 0–9 are single areas shown by children of
 * itemsgrid, and keys 10–17 are group areas shown by children of groupGrid. JHBetItem children
 * call AddInfo and ClearInfo as the player bets, and each change refreshes the per-area labels and
 * the pending deduction through JHGameUI.ChangeGold. SureBet sends the whole dictionary, and Init
 * keeps the finished round's dictionary so that ReBet can replay it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class JHBet : MonoBehaviour
{
    /// <summary>
    /// Stake per area key. ClearBetInfo replaces this dictionary rather than emptying it, so an
    /// older reference to it keeps its contents.
    /// </summary>
    private Dictionary<int, long> record = new Dictionary<int, long>();
    /// <summary>
    /// Stakes of the previous round, or null when that round had none; ReBet refuses while this is
    /// null.
    /// </summary>
    private Dictionary<int, long> lastRecord;
    /// <summary>
    /// Per-area ceiling checked in JHBetItem.Bet; JHGameUI.ResSelfInfo overwrites it with the
    /// server's value when that value is positive.
    /// </summary>
    public long onceMaxBet = 5000000;
    public Transform itemsgrid;
    public Transform selfBet;
    public Transform groupGrid;
    [HideInInspector]
    public JHGameUI baseui;
    public Button reBet;

    public GameObject group;
    public GameObject singleGrid;

 

    void Awake()
    {
        for (int i = 0; i < itemsgrid.childCount; i++)
        {
            JHBetItem betItem = itemsgrid.GetChild(i).GetComponent<JHBetItem>();
            // Children are numbered in reverse: with ten children the first gets index 9 and the
            // last index 0, and that number also picks the sprite and the rate label.
            betItem.index = 9 - i;
            betItem.transform.GetChild(0).GetComponent<Image>().sprite = Resources.Load<Sprite>("jh/" + (9 - i).ToString());
            // These multipliers match the single-bet rates that JHGameUI.OnFinish reports for
            // prize indexes 0–9, so a change here needs the same change there.
            switch (9 - i)
            {
                case 0:
                    betItem.nowRate.text = "10×";
                    break;
                case 1:
                    betItem.nowRate.text = "25×";
                    break;
                case 2:
                    betItem.nowRate.text = "15×";
                    break;
                case 3:
                    betItem.nowRate.text = "25×";
                    break;
                case 4:
                    betItem.nowRate.text = "20×";
                    break;
                case 5:
                    betItem.nowRate.text = "20×";
                    break;
                case 6:
                    betItem.nowRate.text = "10×";
                    break;
                case 7:
                    betItem.nowRate.text = "30×";
                    break;
                case 8:
                    betItem.nowRate.text = "50×";
                    break;
                case 9:
                    betItem.nowRate.text = "40×";
                    break;
                default:
                    break;
            }
        }
    }

    public void Init(JHGameUI baseui)
    {
        this.baseui = baseui;
        lastRecord = null;
        // This is read before ClearBetInfo runs, so it measures the round that just ended.
        reBet.interactable = GetAllBet() != 0;
        if (GetAllBet() != 0)
        {
            // The old stakes survive in this reference because ClearBetInfo assigns a new
            // dictionary instead of emptying this one.
            lastRecord = record;
        }
        ClearBetInfo();
    }

    private void ClearBetInfo()
    {
        record = new Dictionary<int, long>();
        // Seeding all 18 keys lets AddInfo read record[index] without a missing-key exception.
        for (int i = 0; i < 18; i++)
        {
            record[i] = 0;
        }
        for (int i = 0; i < itemsgrid.childCount; i++)
        {
            itemsgrid.GetChild(i).GetComponent<JHBetItem>().Init(this);
        }
        for (int i = 0; i < groupGrid.childCount; i++)
        {
            groupGrid.GetChild(i).GetComponent<JHBetItem>().Init(this);
        }
        for (int i = 0; i < selfBet.childCount; i++)
        {
            selfBet.GetChild(i).GetComponent<Text>().text = "0";
        }
    }

    private void UpdateSelfBet()
    {
        // Only the ten single areas have a label under selfBet; group stakes appear only in the
        // total passed to ChangeGold.
        for (int i = 0; i < 10; i++)
        {
            selfBet.GetChild(i).GetComponent<Text>().text = record[i].ToString();
        }
        baseui.ChangeGold(GetAllBet());
    }

    /// <summary>
    /// 获取玩家总押注
    /// </summary>
    /// <returns></returns>
    private long GetAllBet()
    {
        long count = 0;
        foreach (var key in record.Keys)
        {
            count += record[key];
        }
        return count;
    }

    /// <summary>
    /// 获取玩家单押总注
    /// </summary>
    private long GetSingleBet(Dictionary<int, long> record)
    {
        long count = 0;
        foreach (var key in record.Keys)
        {
            // Keys below 10 are the single areas and GetGroupBet takes the rest, so the two sums
            // add up to GetAllBet for the same dictionary.
            if (key < 10)
            {
                count += record[key];
            }
        }
        return count;
    }

    /// <summary>
    /// 获取玩家全押总注
    /// </summary>
    private long GetGroupBet(Dictionary<int, long> record)
    {
        long count = 0;
        foreach (var key in record.Keys)
        {
            if (key >= 10)
            {
                count += record[key];
            }
        }
        return count;
    }

    public void AddInfo(int index, long count)
    {
        long count1 = 0;
        // The index must be one of the seeded keys 0–17, or this read throws.
        count1 = record[index];
        record[index] = count1 + count;
        UpdateSelfBet();
    }

    public void ClearInfo(int index)
    {
        // The key check lets any index be cleared without adding a new entry.
        if (record.ContainsKey(index))
        {
            record[index] = 0;
        }
        UpdateSelfBet();
    }

    /// <summary>
    /// 确认押注
    /// </summary>
    public void SureBet()
    {
        if (!baseui.canBet)
        {
            baseui.Speak("现在不是押注阶段，请等待下一局");
            return;
        }
        // Compares the whole pending stake with local gold; the gold is deducted only later, in
        // JHGameUI.OnResBet, when the server echoes this player's bet.
        if (GetAllBet() > GameManager.user.gold)
        {
            CommonController.ShowMessage("金币不足");
            return;
        }
        JHBetInfo info = new JHBetInfo();
        info.uid = GameManager.user.uid;
        // The live dictionary is assigned here, not a copy of it.
        info.betinfo = record;
        MyClient.ins.Send(MsgEnum.JHPlayerBet, info);
    }

    public void ReBet()
    {
        if (lastRecord == null)
        {
            baseui.Speak("上轮没有押注");
            return;
        }
        if (!baseui.canBet)
        {
            baseui.Speak("现在不是押注阶段，请等待下一局");
            return;
        }
        // Totals the replayed stake so that the gold check covers all of it before any area is
        // filled.
        long count = 0;
        foreach (var key in lastRecord.Keys)
        {
            count += lastRecord[key];
        }
        if (count > GameManager.user.gold)
        {
            CommonController.ShowMessage("金币不足");
            return;
        }
        // Disabling the button stops a second replay from this control; Init turns it back on at
        // the next round start only if a stake exists.
        reBet.interactable = false;

        Dictionary<int, long> rec = lastRecord;
        // Any group stake restores the group panel; otherwise the single panel is used.
        // OnClickGroup and OnClickSingle clear the record first, which is why record is reassigned
        // afterwards.
        if (GetGroupBet(rec) > 0)
        {
            OnClickGroup();
            foreach (var item in rec)
            {
                if (item.Value != 0)
                {
                    int index = item.Key;

                    // Group keys 10, 12, 14 and 16 are translated to group children 0 to 3.
                    if (index == 10)
                        index = 0;
                    else if (index == 12)
                        index = 1;
                    else if (index == 14)
                        index = 2;
                    else if (index == 16)
                        index = 3;

                    JHBetItem group = groupGrid.GetChild(index).GetComponent<JHBetItem>();
                    group.betGold.text = item.Value.ToString();
                    group.nowBet = item.Value;
                }
            }
        }
        else
        {
            OnClickSingle();
            foreach (var item in rec)
            {
                if (item.Value != 0)
                {
                    // Single keys map back through the reversed numbering from Awake: key 0 is
                    // child 9 and key 9 is child 0.
                    JHBetItem single = itemsgrid.GetChild(9 - item.Key).GetComponent<JHBetItem>();
                    single.betGold.text = item.Value.ToString();
                    single.nowBet = item.Value;
                }
            }
        }
        // From here record and lastRecord are the same dictionary, so later AddInfo calls change
        // both.
        record = lastRecord;

        UpdateSelfBet();

    }

    public void OnClickSingleAllAdd(int count)
    {
        // A zero or negative amount wipes every stake instead of placing a bet.
        if (count <= 0)
        {
            ClearBetInfo();
            return;
        }
        // Example: with ten single areas and count 100, the current total plus 1000 must not
        // exceed gold. Each area can still refuse its share in JHBetItem.Bet if that share would
        // pass the per-area ceiling.
        if (GameManager.user.gold < GetAllBet() + itemsgrid.childCount * count)
        {
            baseui.Speak("金币不足");
            return;
        }
        for (int i = 0; i < itemsgrid.childCount; i++)
        {
            itemsgrid.GetChild(i).GetComponent<JHBetItem>().Bet(count);
        }
    }

    public void OnClickGroup()
    {
        // While betting is closed, the panel only switches and the recorded stakes stay as they
        // are.
        if (baseui.canBet)
        {
            ClearBetInfo();
        }
        group.SetActive(true);
        singleGrid.SetActive(false);
    }

    public void OnClickSingle()
    {
        if (baseui.canBet)
        {
            ClearBetInfo();
        }
        singleGrid.SetActive(true);
        group.SetActive(false);
    }
}

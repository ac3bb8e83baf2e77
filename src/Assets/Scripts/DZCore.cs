/*
 * Finds every combination in a hand that can beat a given play in a card game that uses laizi
 * (wild) cards, reads whole card sets as play types, rewrites played sets so laizis show what they
 * stand for, and compares two plays. Cards are ints: value % 13 is the rank 0–12, values below 52
 * are real cards, 52–64 are rank + 52 substitutes written in place of a laizi, and 65 and 66 are
 * two top cards that together make wangza, 66 ranking higher. Get fills the shared fields (natural
 * hand, laizis, laizi rank, play copy, curtype) and Core dispatches to one Find method, then the
 * bomb and wangza searches, all appending through AddCanPlay into canplay. CoreType(List, int),
 * CoreChu and CoreBig work only on their arguments and the helpers: they classify a set, normalise
 * it, and compare two normalised plays. Rank 12 never joins straights, pair runs or planes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;

public class DZCore : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, giving other code a static handle; each Awake overwrites it, so with several
    /// DZCore components the last one awakened wins.
    /// </summary>
    public static DZCore ins;

    /// <summary>
    /// Hand for the current Get call with every laizi card removed, so the Find methods see only
    /// natural cards, 65 and 66, and add laizis only where they pad a group on purpose; Findliandui
    /// reassigns it to a rank-sorted copy.
    /// </summary>
    List<int> handcards = new List<int>();//卡牌
    /// <summary>
    /// Copy of the play to beat, in the caller's order; most Find methods treat PlayCards[0] % 13
    /// as the rank they must exceed.
    /// </summary>
    List<int> PlayCards = new List<int>();//要大的牌
    /// <summary>
    /// Hand cards below 52 whose rank equals lai; padding loops take them from index 0, while run
    /// and plane builders count down from the end.
    /// </summary>
    List<int> laizis = new List<int>();//癞子
    /// <summary>
    /// Laizi rank for the current call, or -2 when there is none; -2 % 13 is -2 in C#, so no card
    /// ever matches it.
    /// </summary>
    int lai = -2;

    /// <summary>
    /// First card of each plane offered during the current FindFeiji, so ADDFeiji skips a second
    /// plane that starts on the same card.
    /// </summary>
    List<int> feijiRecord = new List<int>();

    /// <summary>
    /// Result list shared by all Find methods; Get clears it and returns this same object, so a
    /// caller holding an earlier result sees it cleared and refilled by the next call.
    /// </summary>
    public List<CanPlayInfo> canplay = new List<CanPlayInfo>();

    /// <summary>
    /// Created only on first access through GetFirstChu.
    /// </summary>
    private DZFirstChu FirstChu;
    /// <summary>
    /// Type of the play being beaten, set by CoreType(int); Core switches on it and FindZhadan and
    /// FindshuangWangza read it.
    /// </summary>
    CardsType curtype;
    /// <summary>
    /// 下一个人牌的数量
    /// </summary>
    int nextPlayerCardsCount; 
    /// <summary>
    /// Creates the DZFirstChu on first access and returns that same instance afterwards.
    /// </summary>
    public DZFirstChu GetFirstChu
    {
        get
        {
            if (FirstChu == null)
            {
                FirstChu = new DZFirstChu();
            }
            return FirstChu;
        }
    }

    private void Awake()
    {
        // Any later DZCore Awake replaces this reference.
        ins = this;
    }

    public void StartS()
    {
        List<int> ss = new List<int>();

        ss.Add(1);
        ss.Add(2);
        ss.Add(2);
        ss.Add(3);
        ss.Add(3);
        ss.Add(5);
        ss.Add(7);
        ss.Add(8);
        ss.Add(8);
        ss.Add(9);
        ss.Add(9);
        ss.Add(11);
        ss.Add(11);
        ss.Add(11);
        ss.Add(0);
        ss.Add(0);
        ss.Add(0);

        List<int> aa = new List<int>();

        aa.Add(1);
        aa.Add(2);
        aa.Add(3);
        aa.Add(4);
        aa.Add(5);
        aa.Add(6);
        aa.Add(7);
        aa.Add(8);
        aa.Add(9);
        aa.Add(10);


    }

    /// <summary>
    /// 构造形态
    /// </summary>
    void CoreType(int type)
    {
        // Maps the numeric type code used by callers (1–14, the same codes CoreChu and CoreBig
        // take) to curtype; any other value hits default and leaves curtype as the previous call
        // set it.
        switch (type)
        {
            case 1:
                curtype = CardsType.danzhang;//单
                break;
            case 2:
                curtype = CardsType.duizi;//对子
                break;
            case 3:
                curtype = CardsType.santiao;//3条
                break;
            case 4:
                curtype = CardsType.zhadan;//炸弹
                break;
            case 5:
                curtype = CardsType.lianpai;//连牌: 33444556 或者AAA222
                break;
            case 6:
                curtype = CardsType.liandui;//连队 3344455566
                break;
            case 7:
                curtype = CardsType.sandaiyi;//3带一
                break;
            case 8:
                curtype = CardsType.sandaier;//3带2
                break;
            case 9:
                curtype = CardsType.feiji; // 飞机
                break;
            case 10:
                curtype = CardsType.wangza;//王炸
                break;
            case 11:
                curtype = CardsType.feijidaiyi;//飞机带一张
                break;
            case 12:
                curtype = CardsType.feijidaier;//飞机带二张
                break;
            case 13:
                curtype = CardsType.sidaier;//4带2
                break;
            case 14:
                curtype = CardsType.sidaierdui;//4带2对
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 值越大 list构成数量越多
    /// </summary>
    int GetMaxCount(List<int> cards, bool Count = true)
    {
        // Counts cards per rank 0–12 among values up to 64, so 65 and 66 never count; ties keep
        // the lowest rank because the test is strict. With Count true the size of the largest
        // group is returned, otherwise its rank; with nothing countable the results are 0 and -1.
        // Example: [5, 18, 31, 7] holds three cards of rank 5, giving 3, or 5 when Count is false.
        int maxCount = 0;
        int value = -1;
        for (int i = 0; i < 13; i++)
        {
            int temp = (cards.FindAll(go => go <= 64 && go % 13 == i)).Count;
            if (temp > maxCount)
            {
                maxCount = temp;//最大
                value = i;
            }
        }
        if (Count)
        {
            return maxCount;
        }
        else
        {
            return value;
        }
    }

    /// <summary>
    /// Entry point: returns the candidates from hand that beat play. playType is the numeric type
    /// code, lai any card of the laizi rank or a negative value for none, and nextPlayerCardsCount
    /// steers FindDanzhang's order. Candidates come out in the order the Find methods add them:
    /// plays of the same type first, then bombs, then wangza.
    /// </summary>
    public List<CanPlayInfo> Get(List<int> hand, List<int> play, int playType, int lai,int nextPlayerCardsCount)
    {
        this.nextPlayerCardsCount = nextPlayerCardsCount;
        if (lai >= 0) {
            // Only the rank is kept, so any card of the laizi rank, or a substitute value of that
            // rank, works as the argument.
            this.lai = lai % 13;
        } else {
            this.lai = -2;
        }

        // Both lists are reset before the empty-play check; canplay is also the object returned.
        canplay.Clear();
        laizis.Clear();


        // Sorts the caller's list in place, by value rather than by rank; the Find methods regroup
        // by rank with % 13 themselves.
        hand.Sort();//从小到大
        // With no play to beat nothing is searched and the empty list is returned; handcards and
        // PlayCards keep the values of the previous call.
        if (play.Count == 0) {
            
            return canplay;
        }

        // Only values below 52 count as laizis; substitute values 52–64 of the laizi rank stay in
        // the hand as ordinary cards.
        foreach (int temp in hand)
        {
            if (temp % 13 == this.lai && temp < 52) {
                laizis.Add(temp);
            }
        }

        // CopyTo clears handcards first, so nothing from the previous call survives.
        CopyTo(hand, handcards);

        // Removing laizis here is what lets each Find method decide for itself where a laizi may
        // pad a group.
        foreach (int temp in laizis)
        {
            if (handcards.Contains(temp))
            {
                handcards.Remove(temp);
            }
        }

        // PlayCards is not sorted here, so PlayCards[0] is whatever card the caller placed first.
        CopyTo(play, PlayCards);

        // curtype must be set before Core runs, since Core dispatches on it.
        CoreType(playType);
        handcards.Sort();
        Core();

        // Fallbacks for a single, run only while canplay is empty: FindDuijiedan breaks up larger
        // groups, and if that also fails a laizi is offered as itself when its rank beats the play
        // and the play isn't 65 or 66. Example: play rank 4, laizi rank 9, no higher natural card
        // and no bomb: the laizi card is the only candidate.
        if (curtype == CardsType.danzhang && canplay.Count == 0)
        {
            FindDuijiedan();//找对给单
        }

        if (curtype == CardsType.danzhang && canplay.Count == 0 && laizis.Count != 0 && PlayCards[0]<65 && laizis[0] %13 > PlayCards[0] % 13)
        {
            AddCanPlay(new List<int>() { laizis[0] }, CardsType.danzhang);
        }

        return canplay;
    }

    /// <summary>
    /// 拆牌找单张
    /// </summary>
    public void FindDuijiedan()
    {
        // No natural card is offered against 65 or 66 here.
        if (PlayCards[0] >= 65)
        {
            return;
        }
        // Offers the first card of every higher rank whatever the group size, so pairs, triples
        // and fours are split; ranks ascend, so the lowest split comes first.
        for (int i = PlayCards[0] % 13 + 1; i < 13; i++)//寻找>play[0]%13的 i
        {
            List<int> temp = handcards.FindAll(go => go < 65 && go % 13 == i);
            // temp holds every natural card of rank i; one card is enough.
            if (temp.Count >= 1)//对子或者3个
            {
                AddCanPlay(new List<int>() { temp[0] }, CardsType.danzhang);//添加一张
            }
        }
    }

    /// <summary>
    /// 找单 双（3）的手牌
    /// </summary>
    public void FinddanDui()
    {
        List<int> temp = new List<int>();
        //找单
        List<List<int>> findList = new List<List<int>>();

        //找出手牌中比当前面值大的牌
        for (int i = PlayCards[0] % 13 + 1; i < 13; i++)//寻找>play[0]%13的 i
        {
            temp = handcards.FindAll(go => go < 65 && go % 13 == i);//对子或者3个
            // Ranks above the play's rank with one to three natural cards; fours are left whole
            // for FindZhadan.
            if (temp.Count > 0 && temp.Count < 4)
            {
                findList.Add(temp);
            }
        }

        //抽出对子与3个
        foreach (List<int> ff in findList)
        {
            // Natural pairs are offered first, lowest rank first, then single-plus-laizi pairs,
            // then pairs cut from triples, which sets the preference order of the candidates.
            if (ff.Count == 2)
            {
                AddCanPlay(ff, CardsType.duizi);
            }
        }

        //凑对子
        if (laizis.Count > 0)
        {
            foreach (List<int> ff in findList)
            {
                if (ff.Count == 1)
                {
                    // Every candidate reuses laizis[0]; they are alternatives, so only one of them
                    // is ever played.
                    AddCanPlay(new List<int>() { ff[0], laizis[0] }, CardsType.duizi);
                }
            }
        }

        //拆3
        foreach (List<int> ff in findList)
        {
            if (ff.Count == 3)
            {
                // The third card of the triple stays in hand.
                AddCanPlay(new List<int>() { ff[0], ff[1] }, CardsType.duizi);
            }
        }
    }



    /// <summary>
    /// 求单牌
    /// </summary>
    int GetDan(List<int> rHands)
    {
        // Picks one kicker from rHands while keeping groups intact where it can: the lowest lone
        // card first, then 65 or 66 only if the other is not also held, then the first card of the
        // lowest pair, then of the lowest triple, and -1 if nothing fits. Fours and the 65–66 pair
        // are never broken. Example: [3, 16, 9, 66] returns 9; [3, 16, 65, 66] returns 3.
        List<int> temp = new List<int>();
        for (int i = 0; i < 13; i++)
        {
            temp = rHands.FindAll(go => go < 65 && go % 13 == i);
            if (temp.Count == 1)
            {
                return temp[0];
            }
        }
        if (rHands.Contains(65) && !rHands.Contains(66))
        {
            return 65;
        }
        if (rHands.Contains(66) && !rHands.Contains(65))
        {
            return 66;
        }
        for (int i = 0; i < 13; i++)
        {
            temp = rHands.FindAll(go => go < 65 && go % 13 == i);
            if (temp.Count == 2)
            {
                return temp[0];
            }
        }
        for (int i = 0; i < 13; i++)
        {
            temp = rHands.FindAll(go => go < 65 && go % 13 == i);
            if (temp.Count == 3)
            {
                return temp[0];
            }
        }
        return -1;
    }

    List<int> GetDui(List<int> rHands, List<int> rLaizis)
    {
        // Picks one pair for an attachment: the lowest natural pair, else two cards of the lowest
        // triple, else the lowest single matched with rLaizis[0]. In the last case that laizi is
        // removed from the caller's rLaizis, so repeated calls on the same list never reuse it.
        // Returns an empty list when nothing fits; fours and values of 65 and up are skipped.
        List<int> temp = new List<int>();
        for (int i = 0; i < 13; i++)
        {
            temp = rHands.FindAll(go => go < 65 && go % 13 == i);
            if (temp.Count == 2)
            {
                return temp;
            }
        }
        for (int i = 0; i < 13; i++)
        {
            temp = rHands.FindAll(go => go < 65 && go % 13 == i);
            if (temp.Count == 3)
            {
                return new List<int>() { temp[0], temp[1] };
            }
        }
        for (int i = 0; i < 13; i++)
        {
            // With no laizi left, a single can't be made into a pair.
            if (rLaizis.Count < 1)
            {
                break;
            }
            temp = rHands.FindAll(go => go < 65 && go % 13 == i);
            if (temp.Count == 1)
            {
                temp.Add(rLaizis[0]);
                rLaizis.Remove(rLaizis[0]);
                return temp;
            }
        }
        return new List<int>();
    }

    /// <summary>
    /// 找连队
    /// </summary>
    public void Findliandui()
    {
        // Consecutive pairs are not searched when the hand holds fewer cards than the play or the
        // play's last card already has rank 11, the top rank a run may reach.
        if (handcards.Count < PlayCards.Count || PlayCards[PlayCards.Count - 1] % 13 == 11)
        {
            return;
        }
        List<int> trems = new List<int>();//计算可用的牌
        List<List<int>> find = new List<List<int>>();
        List<int> findCards = new List<int>();//计算的牌
        //找出trems
        for (int i = PlayCards[0] % 13 + 1; i < 12; i++)//寻找>play[0]%13的 i
        {
            // trems collects natural cards of each rank above the play's lowest rank up to 11,
            // skipping fours; the loop builds it in ascending rank order, grouped by rank.
            findCards = handcards.FindAll(go => go < 65 && go % 13 == i);
            if (findCards.Count <= 3 && findCards.Count > 0)
            {
                trems.AddRange(findCards);
            }
        }
        // Number of pairs the answer needs, e.g. a 6-card play needs 3 pairs.
        int smartCount = (PlayCards.Count) / 2;//需要找到n连队
        handcards = Sort(handcards);

        int index = 0;
        int temp = -1;
        // Each distinct rank in trems is tried as the bottom of a run with a fresh laizi count.
        // Walking up: two or more cards give a pair, extras skipped; one card is paired with a
        // laizi; a missing rank takes two laizis. Example: play of 3 pairs, hand ranks 5,5,6,7,7
        // plus one laizi L: starting at 5 gives 5,5 then 6,L then 7,7, which makes 3 pairs and is
        // offered.
        for (int i = 0; i < trems.Count; i++)
        {
            // temp holds the start card of the last attempt; its initial -1 never matches a rank,
            // and afterwards positions sharing that rank are skipped.
            if (temp % 13 != trems[i] % 13)
            {
                temp = trems[i];
                List<int> canplay = new List<int>();
                // Local lai counts the laizis still free in this attempt and indexes laizis from
                // the end.
                int lai = laizis.Count;
                index = i;
                // j walks upward by rank while index points at the first card of rank j in trems.
                for (int j = (trems[index] % 13); j < trems[trems.Count - 1] + 1; j++)
                {
                    int cun = trems.FindAll(go => go % 13 == j).Count;
                    if (cun >= 2)
                    {
                        // Two cards of rank j form the pair; the loop below steps index past any
                        // further copies so it lands on the next rank.
                        canplay.Add(trems[index]);
                        index++;
                        if (index >= trems.Count)
                        {
                            break;
                        }
                        canplay.Add(trems[index]);
                        index++;
                        for (int k = 2; k < cun; k++)
                        {
                            index++;
                        }
                    }
                    else if (cun == 1)
                    {
                        // A lone card takes a laizi from the end of laizis; with none left the
                        // attempt stops.
                        canplay.Add(trems[index]);
                        index++;
                        if (lai >= 1)
                        {
                            lai--;
                            canplay.Add(laizis[lai]);
                        }
                        else
                        {
                            break;
                        }

                    }
                    // Each pair adds two cards, so Count / 2 is the number of pairs built so far.
                    if (canplay.Count / 2 == smartCount)
                    {
                        AddCanPlay(canplay, CardsType.liandui);
                        break;
                    }
                    // Out of natural cards: up to two more pairs made only of laizis extend the
                    // run upward.
                    if (index >= trems.Count)
                    {
                        //如果赖子数量足够 应该继续往下走
                        if (lai >= 2)
                        {
                            lai--;
                            canplay.Add(laizis[lai]);
                            lai--;
                            canplay.Add(laizis[lai]);
                            if (canplay.Count / 2 == smartCount)
                            {
                                AddCanPlay(canplay, CardsType.liandui);
                                break;
                            }
                        }

                        if (lai == 2)
                        {
                            lai--;
                            canplay.Add(laizis[lai]);
                            lai--;
                            canplay.Add(laizis[lai]);
                            if (canplay.Count / 2 == smartCount)
                            {
                                AddCanPlay(canplay, CardsType.liandui);
                                break;
                            }
                        }
                        break;
                    }
                    bool iii = false;
                    // Fills the ranks between j and the next natural rank with two laizis each;
                    // with one or none left the attempt ends.
                    for (int g = lai; g > 0; g--)
                    {
                        if (j == (trems[index] % 13 - 1))
                        {
                            break;
                        }
                        if (lai <= 1)
                        {
                            iii = true;
                            break;
                        }
                        lai--;
                        canplay.Add(laizis[lai]);
                        lai--;
                        canplay.Add(laizis[lai]);
                        j++;
                    }
                    if (iii)
                    {
                        break;
                    }
                    if (canplay.Count / 2 == smartCount)
                    {
                        AddCanPlay(canplay, CardsType.liandui);
                        break;
                    }
                    // The next natural rank isn't adjacent and no laizi remains, so this start
                    // can't produce a run.
                    if ((j != (trems[index] % 13 - 1)) && lai == 0)
                    {
                        break;
                    }

                }
            }
        }
    }
    /// <summary>
    /// Checks whether a whole set is a run of consecutive pairs, laizis allowed, and returns it
    /// ordered pair by pair, or an empty list. Sets holding 65 or 66, an odd count, fewer than 6
    /// cards, or a natural rank-12 card fail. The walk matches Findliandui's: natural pairs,
    /// singles completed by a laizi, two laizis per missing rank, spare laizis appended as top
    /// pairs.
    /// </summary>
    public List<int> CoreLiandui(List<int> handCards, int lai)
    {

        if (handCards.FindAll(go => go >= 65).Count > 0 || handCards.Count % 2 != 0 || handCards.Count < 6)
        {
            return new List<int>();
        }
        // count pairs are expected, e.g. 8 cards mean 4 pairs.
        int count = handCards.Count / 2;
        List<int> hands = new List<int>();
        CopyTo(handCards, hands);
        List<int> lais = new List<int>();

        //清除癞子
        foreach (int temp in handCards)
        {
            // Any value of the laizi rank counts as a laizi here, as 65 and 66 were already
            // rejected.
            if (temp % 13 == lai % 13)
            {
                hands.Remove(temp);
                lais.Add(temp);
            }
            else if (temp % 13 == 12)
            {
                return new List<int>();
            }
        }
        // Sort orders by rank, so equal ranks sit together and index moves through them in step
        // with i.
        hands = Sort(hands);

        int index = 0;
        List<int> outedcards = new List<int>();
        int laiCount = lais.Count;
        // i starts at the lowest natural rank; a laizi rank of 12 is caught by the first branch
        // above, so only natural rank-12 cards end the check.
        for (int i = (hands[index] % 13); i < hands[hands.Count - 1] + 1; i++)
        {
            int cun = hands.FindAll(go => go % 13 == i).Count;
            if (cun >= 2)
            {
                outedcards.Add(hands[index]);
                index++;
                if (index >= hands.Count)
                {
                    break;
                }
                outedcards.Add(hands[index]);
                index++;
                for (int k = 2; k < cun; k++)
                {
                    index++;
                }
            }
            else if (cun == 1)
            {
                outedcards.Add(hands[index]);
                index++;
                if (laiCount >= 1)
                {
                    laiCount--;
                    outedcards.Add(lais[laiCount]);
                }
                else
                {
                    break;
                }

            }
            // Success once the collected cards number as many as the input, i.e. count pairs.
            if (outedcards.Count / 2 == count)
            {

                return outedcards;
            }
            if (index >= hands.Count)
            {
                //如果赖子数量足够 应该继续往下走
                if (laiCount >= 2)
                {
                    laiCount--;
                    outedcards.Add(lais[laiCount]);
                    laiCount--;
                    outedcards.Add(lais[laiCount]);
                    if (outedcards.Count / 2 == count)
                    {

                        return outedcards;
                    }
                }

                if (laiCount == 2)
                {
                    laiCount--;
                    outedcards.Add(lais[laiCount]);
                    laiCount--;
                    outedcards.Add(lais[laiCount]);
                    if (outedcards.Count / 2 == count)
                    {

                        return outedcards;
                    }
                }
                break;
            }
            // Each missing rank between i and the next natural card costs two laizis; with one or
            // none left the set fails.
            for (int g = laiCount; g > 0; g--)
            {
                if (i == (hands[index] % 13 - 1))
                {
                    break;
                }
                if (laiCount <= 1)
                {
                    return new List<int>();
                }
                laiCount--;
                outedcards.Add(lais[laiCount]);
                laiCount--;
                outedcards.Add(lais[laiCount]);
                i++;
            }
            if (outedcards.Count / 2 == count)
            {

                return outedcards;
            }
            if ((i != (hands[index] % 13 - 1)) && laiCount == 0)
            {

                return new List<int>();
            }
        }
        return new List<int>();
    }

    #region 连牌
    /// <summary>
    /// 寻找连牌
    /// </summary>
    public void FindLianPai()
    { 
        // No straight beats one whose last card already has rank 11.
        if (PlayCards[PlayCards.Count - 1] % 13 == 11)
        {
            return;
        }
        // The answer must have the same length as the play.
        int playCardsCount = PlayCards.Count;//前一家牌数量
        List<int> trems = new List<int>();
        List<int> findCards = new List<int>();//找到的所有可以计算的牌
        for (int i = PlayCards[0] % 13 + 1; i < 12; i++)//寻找>play[0]%13的 i
        {
            // Natural cards of ranks above the play's lowest up to 11, fours excluded; only one
            // card per rank is used later.
            findCards = handcards.FindAll(go => go < 65 && go % 13 == i);
            if (findCards.Count <= 3 && findCards.Count > 0)
            {
                trems.AddRange(findCards);
            }
        }


        // Sort regroups by rank; the build loop already produced ascending ranks.
        trems = Sort(trems);
        int index = 0;
        int temp = -1;

        // Tries each distinct rank as the start: one card per rank, one laizi per missing rank,
        // and once natural cards run out, laizis appended at the top until the length matches.
        // Example: a 5-card play starting at rank 0, hand ranks 1,2,4,5 and one laizi W: starting
        // at 1 gives 1,2,W,4,5, which is offered.
        for (int i = 0; i < trems.Count; i++)
        {
            if (temp % 13 != trems[i] % 13)
            {
                temp = trems[i];
                List<int> canplay = new List<int>();
                int lai = laizis.Count;
                index = i;

                for (int j = (trems[index] % 13); j < trems[trems.Count - 1] + 1; j++)
                {
                    int cun = trems.FindAll(go => go % 13 == j).Count;
                    if (cun >= 1)
                    {
                        canplay.Add(trems[index]);
                    }
                    // index skips every copy of rank j so it points at the next rank's first card.
                    index++;
                    for (int x = 1; x < cun; x++)
                    {
                        index++;
                    }

                    // The straight is complete at the play's length; one candidate per start is
                    // offered, then the next start is tried.
                    if (canplay.Count == playCardsCount)
                    {
                        AddCanPlay(canplay, CardsType.lianpai);
                        break;
                    }
                    // At the top of the natural cards, laizis extend the straight upward one at a
                    // time until the length is reached.
                    if (index >= trems.Count)
                    {
                        for (int x = lai; x > 0; x--)
                        {
                            lai--;
                            canplay.Add(laizis[lai]);
                            if (canplay.Count == playCardsCount)
                            {
                                AddCanPlay(canplay, CardsType.lianpai);
                                break;
                            }
                        }
                        break;
                    }
                    bool iii = false;
                    // One laizi per missing rank until j reaches the rank just below trems[index].
                    for (int g = lai; g > 0; g--)
                    {
                        if (j == (trems[index] % 13 - 1))
                        {
                            break;
                        }
                        if (lai < 1)
                        {
                            iii = true;
                            break;
                        }
                        lai--;
                        canplay.Add(laizis[lai]);
                        j++;
                    }
                    if (iii)
                    {
                        break;
                    }
                    if (canplay.Count == playCardsCount)
                    {
                        AddCanPlay(canplay, CardsType.lianpai);
                        break;
                    }
                    if ((j != (trems[index] % 13 - 1)) && lai == 0)
                    {
                        break;
                    }
                }
            }
        }
    }
    /// <summary>
    /// 顺子的寻找
    /// </summary>
    public List<int> CoreLian(List<int> handCards, int lai)
    {

        // Checks a whole set as one straight with laizis allowed and returns it in rank order with
        // laizis where they fill gaps or extend the top; an empty list means no straight. Sets
        // holding 65 or 66, fewer than 5 cards, or a natural rank-12 card fail.
        if (handCards.FindAll(go => go >= 65).Count > 0 || handCards.Count < 5)
        {
            return new List<int>();
        }
        // count is the full input size, so every card must end up in the straight.
        int count = handCards.Count;
        List<int> hands = new List<int>();
        CopyTo(handCards, hands);
        List<int> lais = new List<int>();

        //清除癞子
        foreach (int temp in handCards)
        {
            // Any value of the laizi rank counts as a laizi here; a natural rank-12 card logs and
            // ends the check.
            if (temp % 13 == lai % 13)
            {
                hands.Remove(temp);
                lais.Add(temp);
            }
            else if (temp % 13 == 12)
            {
                Debug.Log("有不为2的癞子");
                return new List<int>();
            }
        }
        hands = Sort(hands);

        int index = 0;
        List<int> outedcards = new List<int>();
        int laiCount = lais.Count;
        for (int i = (hands[index] % 13); i < hands[hands.Count - 1] + 1; i++)
        {
            int cun = hands.FindAll(go => go % 13 == i).Count;
            if (cun >= 1)
            {
                outedcards.Add(hands[index]);
            }
            index++;
            for (int x = 1; x < cun; x++)
            {
                index++;
            }

            if (outedcards.Count == count)
            {
                return outedcards;
            }
            if (index >= hands.Count)
            {
                // Leftover laizis are appended above the top natural card until the length is met;
                // if they run out first the set fails.
                for (int x = laiCount; x > 0; x--)
                {
                    laiCount--;
                    outedcards.Add(lais[laiCount]);
                    if (outedcards.Count == count)
                    {
                        return outedcards;
                    }
                }
                break;
            }
            for (int g = laiCount; g > 0; g--)
            {
                if (i == (hands[index] % 13 - 1))
                {
                    break;
                }
                if (laiCount < 1)
                {
                    return new List<int>();
                }
                laiCount--;
                outedcards.Add(lais[laiCount]);
                i++;
            }
            if (outedcards.Count == count)
            {
                return outedcards;
            }
            if ((i != (hands[index] % 13 - 1)) && laiCount == 0)
            {
                return new List<int>();
            }
        }
        return new List<int>();
    }
    #endregion

    #region 炸弹
    /// <summary>
    /// 寻找炸弹
    /// </summary>
    public void FindZhadan()
    {
        List<int> sm = new List<int>();

        // When the play holds two values above 64, i.e. wangza, only a bomb of four laizis is
        // offered.
        if (PlayCards.FindAll(go=>go>64).Count==2)
        {
            if (laizis.Count == 4)
            {
                AddCanPlay(laizis, CardsType.zhadan);
            }
            return;
        }
        int canZhadan = -1;
        // canZhadan classifies a bomb play by how many values of 52 and up it holds, the form
        // CoreChu gives laizis: -1 play isn't a bomb, 1 all natural, 2 all four substituted, 0 a
        // mix. With 2 no bomb is added here.
        if (curtype == CardsType.zhadan)
        {
            int wangCount = PlayCards.FindAll(go => go >= 52).Count;

            if (wangCount == 0)//普通炸弹 -1,0是军，无法变化成大王
            {
                canZhadan = 1;
            }
            else if (wangCount == 4)
            {
                canZhadan = 2;
            }
            else
            {
                canZhadan = 0;//1是因为有大王 2癞子炸弹都大王6666 
            }
        }


        // A non-bomb play is beaten by any bomb, natural or padded with laizis up to four. Against
        // a mixed bomb a padded bomb needs a higher rank, while a natural four wins at any rank.
        if (canZhadan <= 0)
        {
            //找手牌中是否有>playCards的炸弹
            for (int i = 0; i < 13; i++)
            {
                sm = handcards.FindAll(go => go < 65 && go % 13 == i);
                // A rank qualifies when its natural cards plus all laizis reach four; ranks with
                // no natural card are skipped, as the all-laizi bomb is added separately.
                if (sm.Count > 0 && sm.Count + laizis.Count >= 4)
                {
                    if (canZhadan < 0)
                    {
                        List<int> temp = new List<int>();
                        CopyTo(sm, temp);
                        foreach (int lai in laizis)
                        {
                            // Pads with laizis only up to four, so a natural four takes none.
                            if (temp.Count == 4)
                            {
                                break;
                            }
                            temp.Add(lai);
                        }
                        AddCanPlay(temp, CardsType.zhadan);
                    }
                    else if (canZhadan == 0)
                    {
                        if (sm[0] % 13 > PlayCards[0] % 13)  //普通炸弹的癞子>手牌炸弹
                        {
                            List<int> temp = new List<int>();
                            CopyTo(sm, temp);
                            foreach (int lai in laizis)
                            {
                                if (temp.Count == 4)
                                {
                                    break;
                                }
                                temp.Add(lai);
                            }
                            AddCanPlay(temp, CardsType.zhadan);
                        }
                        // A natural four beats a mixed bomb even at a lower rank, which matches
                        // CoreBig's ordering.
                        if (sm.Count == 4)//纯血的炸弹
                        {
                            List<int> temp = new List<int>();//可添加可不添加
                            CopyTo(sm, temp);
                            AddCanPlay(temp, CardsType.zhadan);
                        }
                    }
                }

            }

            //癞子炸
            if (laizis.Count == 4)
            {
                AddCanPlay(laizis, CardsType.zhadan);
            }
        }


        //找癞子是否可炸
        //上家为大于4的普通炸弹 并且手里有癞子炸弹
        if (canZhadan == 1)
        {
            // Against an all-natural bomb only a higher natural four or the four-laizi bomb
            // qualifies.
            for (int i = 0; i < 13; i++)
            {
                sm = handcards.FindAll(go => go < 65 && go % 13 == i);
                if (sm.Count == 4 && sm[0] % 13 > PlayCards[0] % 13)//普通炸弹
                {
                    AddCanPlay(sm, CardsType.zhadan);
                }
            }
            //癞子炸弹
            if (laizis.Count == 4)
            {
                AddCanPlay(laizis, CardsType.zhadan);
            }
        }

    }

    public void FindSilaizi()
    {
        // Looks in handcards for four cards of the laizi rank and offers them as a bomb.
        List<int> temp = handcards.FindAll(go => go < 65 && go % 13 == lai % 13);
        if (temp.Count == 4)
        {
            AddCanPlay(temp, CardsType.zhadan);
        }
    }

    public bool CoreZhadan(List<int> cards, int laiziCunt)
    {
        // cards are the non-laizi part and laiziCunt the laizi count; the set is a bomb when the
        // total is four, nothing is 65 or above, and the largest natural group plus the laizis
        // makes four. Example: [8, 21, 34] with one laizi has a group of 3, so true; ranks 3 and 4
        // with two laizis have a group of 1, so false.
        if (cards.FindAll(go => go >= 65).Count > 0 || cards.Count + laiziCunt != 4)
        {
            return false;
        }
        List<int> temp = new List<int>();
        CopyTo(cards, temp);
        int maxCount = GetMaxCount(temp);
        if (maxCount == 4)
        {
            return true;
        }
        if (laiziCunt == 1)
        {
            if (maxCount == 3)
            {
                return true;
            }
        }
        else if (laiziCunt == 2)
        {
            if (maxCount == 2)
            {
                return true;
            }
        }
        else if (laiziCunt >= 3)
        {
            return true;
        }
        return false;
    }
    #endregion

    #region 三带
    /// <summary>
    /// 找三带
    /// </summary>
    public void FindSandaisan()
    {
        // Builds triples across all ranks without comparing to the play: natural triples first,
        // then smaller groups padded with laizis.
        List<int> temp = new List<int>();

        List<List<int>> find = new List<List<int>>();

        for (int i = 0; i < 13; i++)
        {
            temp = handcards.FindAll(go => go < 65 && go % 13 == i);
            if (temp.Count > 0 && temp.Count < 4)
            {
                find.Add(temp);
            }
        }
        foreach (List<int> f in find)
        {
            if (f.Count == 3)
            {
                AddCanPlay(f, CardsType.santiao);
            }
        }
        foreach (List<int> f in find)
        {
            // Groups of one or two are padded with laizis, stopping as soon as three cards are
            // held.
            if (f.Count != 3 && f.Count + laizis.Count >= 3)
            {
                List<int> ff = new List<int>();
                CopyTo(f, ff);
                foreach (int ll in laizis)
                {
                    ff.Add(ll);
                    if (ff.Count == 3)
                    {
                        break;
                    }
                }
                AddCanPlay(ff, CardsType.santiao);
            }
        }
    }
    #endregion
    #region 三带一
    /// <summary>
    /// 对王炸
    /// </summary>
    public void FindshuangWangza()
    {
        List<int> temp = new List<int>();
        // A play of four laizi-rank cards is not answered with wangza; with no laizi rank, lai %
        // 13 is -2 and matches nothing.
        if (curtype == CardsType.zhadan && PlayCards.FindAll(go => go % 13 == lai % 13).Count == 4)
        {
            Debug.Log("上加纯癞炸");
            return;
        }
        // Both 65 and 66 must be held; laizi removal never touches them.
        temp = handcards.FindAll(go => go >= 65);
        if (temp.Count == 2)
        {
            AddCanPlay(temp, CardsType.wangza);
        }

    }
    /// <summary>
    /// 找单张
    /// </summary>
    public void FindDanzhang()
    {
        // Values below 65 are ordinary singles: every rank held exactly once and higher than the
        // play is offered, lowest first, so pairs and larger stay whole here.
        if (PlayCards[0] < 65)
        {
            List<int> temp = new List<int>();
            for (int i = 0; i < 13; i++)
            {
                temp = handcards.FindAll(go => go < 65 && go % 13 == i);
                if (temp.Count == 1 && temp[0] % 13 > PlayCards[0] % 13)
                {
                    AddCanPlay(new List<int>() { temp[0] }, CardsType.danzhang);
                }
            }
            // A lone 65 or 66 beats any ordinary single; when both are held neither is offered,
            // leaving them for wangza.
            temp = handcards.FindAll(go => go >= 65);
            if (temp.Count == 1)
            {
                AddCanPlay(new List<int>() { temp[0] }, CardsType.danzhang);
            }
            // When the next player has one card left, the singles found so far are reversed so the
            // highest comes first; bombs are added later by Core and stay at the end.
            if (nextPlayerCardsCount == 1)
            {
                canplay.Reverse();
            }
        }
        else if (PlayCards[0] == 65)
        {
            // Against 65 only 66 wins; List.Find returns 0 when absent, hence the > 0 test.
            // Against 66 nothing is offered.
            int card = handcards.Find(go => go == 66);
            if (card > 0)
            {
                AddCanPlay(new List<int>() { card }, CardsType.danzhang);
            }
        }
    }
    /// <summary>
    /// 找三条
    /// </summary>
    public void FindSanTiao()
    {
        List<int> temp = new List<int>();

        List<List<int>> find = new List<List<int>>();
        //找3种
        for (int i = PlayCards[0] % 13 + 1; i < 13; i++)//寻找>play[0]%13的 i
        {
            temp = handcards.FindAll(go => go < 65 && go % 13 == i);//对子或者3个
            // Ranks above the play's rank with one to three natural cards; candidates come as
            // natural triples, then pairs plus one laizi, then singles plus two laizis.
            if (temp.Count > 0 && temp.Count < 4)
            {
                find.Add(temp);
            }
        }

        foreach (List<int> f in find)
        {
            if (f.Count == 3)
            {
                AddCanPlay(f, CardsType.santiao);
            }
        }


        foreach (List<int> f in find)
        {
            if (f.Count == 2 && f.Count + laizis.Count >= 3)//赖子可补
            {
                List<int> ff = new List<int>();
                CopyTo(f, ff);
                foreach (int ll in laizis)
                {
                    ff.Add(ll);
                    if (ff.Count == 3)
                    {
                        break;
                    }
                }
                AddCanPlay(ff, CardsType.santiao);
            }
        }

        foreach (List<int> f in find)
        {
            if (f.Count < 2 && f.Count + laizis.Count >= 3)//赖子可补
            {
                List<int> ff = new List<int>();
                CopyTo(f, ff);
                foreach (int ll in laizis)
                {
                    ff.Add(ll);
                    if (ff.Count == 3)
                    {
                        break;
                    }
                }
                AddCanPlay(ff, CardsType.santiao);
            }
        }
    }
    /// <summary>
    /// 找3带1
    /// </summary>
    public void FindSanDaiyi()
    {
        List<int> temp = new List<int>();

        List<List<int>> find = new List<List<int>>();

        for (int i = PlayCards[0] % 13 + 1; i < 13; i++)
        {
            temp = handcards.FindAll(go => go < 65 && go % 13 == i);//对子或者3个
            if (temp.Count > 0 && temp.Count < 4)
            {
                find.Add(temp);
            }
        }

        // Natural triples: every card of the triple's rank leaves a hand copy, GetDan picks the
        // kicker from what is left, and CopyTo then overwrites that copy with the triple before
        // the kicker is added. Example: a triple of rank 9 with a pair of rank 3 and a single of
        // rank 6 also in hand gives the 6 as kicker.
        foreach (List<int> f in find)//找 3带1
        {
            if (f.Count == 3)
            {
                List<int> hands = new List<int>();
                CopyTo(handcards, hands);

                foreach (int h in handcards)
                {
                    if (h % 13 == f[0] % 13)
                    {
                        hands.Remove(h);
                    }
                }

                // The kicker is chosen after the whole rank is removed, so it can't be a card of
                // the triple's rank.
                int dan = GetDan(hands);
                if (dan != -1)
                {
                    CopyTo(f, hands);
                    hands.Add(dan);
                    AddCanPlay(hands, CardsType.sandaiyi);
                }
            }
        }

        // Pairs, then singles, are padded to three with laizis; the kicker comes from natural
        // cards, so a laizi never serves as the single.
        foreach (List<int> f in find)
        {
            if (f.Count == 2 && f.Count + laizis.Count >= 3)
            {
                List<int> ff = new List<int>();
                CopyTo(f, ff);
                foreach (int ll in laizis)
                {
                    if (ff.Count == 3)
                    {
                        break;
                    }
                    ff.Add(ll);
                }
                List<int> hands = new List<int>();
                CopyTo(handcards, hands);

                // Only cards of ff leave the copy; laizis aren't in handcards, so removing them
                // changes nothing.
                foreach (int h in ff)
                {
                    hands.Remove(h);
                }

                int dan = GetDan(hands);
                if (dan != -1)
                {
                    ff.Add(dan);
                    AddCanPlay(ff, CardsType.sandaiyi);
                }
            }
        }

        foreach (List<int> f in find)
        {
            if (f.Count < 2 && f.Count + laizis.Count >= 3)
            {
                List<int> ff = new List<int>();
                CopyTo(f, ff);
                foreach (int ll in laizis)
                {
                    if (ff.Count == 3)
                    {
                        break;
                    }
                    ff.Add(ll);
                }
                List<int> hands = new List<int>();
                CopyTo(handcards, hands);

                foreach (int h in ff)
                {
                    hands.Remove(h);
                }
                int dan = GetDan(hands);
                if (dan != -1)
                {
                    ff.Add(dan);
                    AddCanPlay(ff, CardsType.sandaiyi);
                }

            }
        }
    }

    public bool CoreSandaiyi(List<int> cards, int laiziCunt)
    {
        // cards are the non-laizi part; four cards in total are needed and four laizis alone are
        // refused. A natural triple, a pair plus one laizi, or any set with two or more laizis
        // passes. Example: [5, 18, 31, 66] has a group of 3, so true; ranks 2, 5, 9 with one laizi
        // have a group of 1, so false.
        if ((cards.Count + laiziCunt) != 4 || laiziCunt == 4)
        {
            return false;
        }
        List<int> temp = new List<int>();
        CopyTo(cards, temp);
        int maxCount = GetMaxCount(temp);
        if (maxCount == 3)
        {
            return true;
        }
        if (laiziCunt == 1)
        {
            if (maxCount == 2)
            {
                return true;
            }
        }
        else if (laiziCunt >= 2)
        {
            return true;
        }
        return false;
    }
    #endregion
    #region 3带2

    /// <summary>
    /// 找3带2
    /// </summary>
    public void FindSanDaiEr()
    {
        List<int> temp = new List<int>();

        List<List<int>> find = new List<List<int>>();
        //找3种
        for (int i = PlayCards[0] % 13 + 1; i < 13; i++)//寻找>play[0]%13的 i
        {
            // Ranks above the play's rank with one to three natural cards.
            temp = handcards.FindAll(go => go < 65 && go % 13 == i);//对子或者3个
            if (temp.Count >= 1 && temp.Count < 4)
            {
                find.Add(temp);
            }
        }

        foreach (List<int> f in find)
        {
            // FL is the laizi list minus those used to complete the triple; GetDui may take one
            // more from it for the pair, so a candidate never uses the same laizi twice.
            if (f.Count == 3)
            {
                List<int> ff = new List<int>();
                CopyTo(f, ff);

                List<int> FL = new List<int>();
                CopyTo(laizis, FL);
                // For a natural triple this loop stops at once, leaving every laizi in FL for the
                // pair.
                foreach (int ll in laizis)
                {
                    if (ff.Count == 3)
                    {
                        break;
                    }
                    FL.Remove(ll);
                    ff.Add(ll);
                }
                List<int> hands = new List<int>();
                CopyTo(handcards, hands);

                foreach (int h in ff)
                {
                    hands.Remove(h);
                }
                List<int> duis = GetDui(hands, FL);
                // GetDui returns an empty list on failure, so two cards mean a pair was found.
                if (duis.Count > 1)
                {
                    ff.AddRange(duis);
                    AddCanPlay(ff, CardsType.sandaier);
                }

            }
        }


        foreach (List<int> f in find)
        {
            if (f.Count == 2 && f.Count + laizis.Count >= 3)
            {
                List<int> ff = new List<int>();
                CopyTo(f, ff);

                List<int> FL = new List<int>();
                CopyTo(laizis, FL);

                foreach (int ll in laizis)
                {
                    if (ff.Count == 3)
                    {
                        break;
                    }
                    FL.Remove(ll);
                    ff.Add(ll);
                }
                List<int> hands = new List<int>();
                CopyTo(handcards, hands);

                foreach (int h in ff)
                {
                    hands.Remove(h);
                }
                List<int> duis = GetDui(hands, FL);
                if (duis.Count > 1)
                {
                    ff.AddRange(duis);
                    AddCanPlay(ff, CardsType.sandaier);
                }
            }
        }

        foreach (List<int> f in find)
        {
            // This pass also covers pairs already handled above; the repeated result is dropped by
            // AddCanPlay.
            if (f.Count <= 2 && f.Count + laizis.Count >= 3)
            {
                List<int> ff = new List<int>();
                CopyTo(f, ff);

                List<int> FL = new List<int>();
                CopyTo(laizis, FL);

                foreach (int ll in laizis)
                {
                    if (ff.Count == 3)
                    {
                        break;
                    }
                    FL.Remove(ll);
                    ff.Add(ll);
                }
                List<int> hands = new List<int>();
                CopyTo(handcards, hands);

                foreach (int h in ff)
                {
                    hands.Remove(h);
                }
                List<int> duis = GetDui(hands, FL);
                if (duis.Count > 1)
                {
                    ff.AddRange(duis);
                    AddCanPlay(ff, CardsType.sandaier);
                }
            }
        }
    }

    /// <summary>
    /// 得到数量最多的组成
    /// </summary>
    public List<int> GetMaxCountList(List<int> cards)
    {
        List<int> temp = new List<int>();
        // Returns a copy of the largest same-rank group among values below 64, so 64, 65 and 66
        // are ignored; ties keep the lowest rank. Example: [4, 17, 9, 22, 35] gives the rank-9
        // group [9, 22, 35].
        for (int i = 0; i < 13; i++)
        {
            List<int> list = cards.FindAll(go => go < 64 && go % 13 == i);

            if (list.Count > temp.Count)
            {
                CopyTo(list, temp);
            }
        }
        return temp;
    }

    public bool CoreSanDaier(List<int> cards, int laiziCount)
    {
        // cards are the non-laizi part; the largest natural group is removed, and it and what
        // remains must complete a triple and a pair with the laizis. Example with no laizi: [7,
        // 20, 33, 9, 22] leaves [9, 22] of one rank after the rank-7 triple, so true.
        if (cards.Count + laiziCount != 5)
        {
            return false;
        }
        List<int> maxCountList = new List<int>();
        List<int> temp = new List<int>();
        CopyTo(cards, temp);
        maxCountList = GetMaxCountList(temp);
        foreach (int templl in maxCountList)
        {
            temp.Remove(templl);
        }
        if (laiziCount == 0)
        {
            if (maxCountList.Count == 3 && temp[0] % 13 == temp[1] % 13)
            {
                return true;
            }
        }
        else if (laiziCount == 1)
        {
            // One laizi: with a natural triple it pairs the lone leftover card; with a pair, the
            // other two naturals must form a pair.
            if (maxCountList.Count == 3)
            {
                return true;
            }
            else if (maxCountList.Count == 2 && temp[0] % 13 == temp[1] % 13)
            {
                return true;
            }
        }
        else if (laiziCount == 2)
        {
            // Two laizis need a natural group of at least two; three different naturals fail.
            if (maxCountList.Count >= 2)
            {
                return true;
            }
        }
        else if (laiziCount == 3 || laiziCount == 4)
        {
            // Three or four laizis complete any remainder.
            return true;
        }
        return false;
    }
    #endregion
    #region 飞机
    /// <summary>
    /// Reads the play's shape: natural triples of ranks 0–11 are appended to playcards in rank
    /// order, and once two or more are collected with the first two adjacent, the leftover count
    /// gives the kind: 0 no attachments, 1 one single per triple, 2 one pair per triple; -1 if none
    /// matches. Example: triples of ranks 3 and 4 plus two singles: after rank 4, 8 − 6 = 2
    /// leftovers equal 6 / 3, so 1.
    /// </summary>
    public int CoreFeijiType(ref List<int> playcards)
    {
        int cunlen = 0;
        for (int i = 0; i < 12; i++)
        {
            // Reads the field PlayCards; the parameter receives only the triple cards.
            List<int> findList = PlayCards.FindAll(go => go % 13 == i);
            if (findList.Count == 3)
            {
                cunlen += 3;
                playcards.Add(findList[0]);
                playcards.Add(findList[1]);
                playcards.Add(findList[2]);
            }
            // The check runs after every rank, so a shape is accepted as soon as the triples found
            // so far account for the leftovers.
            if (playcards.Count % 3 == 0 && playcards.Count >= 6 && playcards[0] % 13 == playcards[3] % 13 - 1)
            {
                // Leftovers are all cards outside the triples found so far.
                int countSub = PlayCards.Count - cunlen;
                if (countSub == 0)
                {
                    return 0;

                }
                else if (countSub == (cunlen / 3))
                {
                    return 1;
                }
                else if (countSub == ((2 * cunlen) / 3))
                {
                    return 2;
                }
            }
        }
        return -1;
    }
    /// <summary>
    /// 飞机的寻找
    /// </summary>
    public void FindFeiji()
    {
        // feijiRecord dedupes only within one search.
        feijiRecord.Clear();
        List<int> playcards = new List<int>();
        // type is the attachment kind and playcards the play's triples; -1 means the play isn't
        // read as a plane and nothing is searched.
        int type = CoreFeijiType(ref playcards);
        if (type == -1)
        {
            return;
        }
        List<int> temp = new List<int>();
        List<List<int>> find = new List<List<int>>();
        //找3种
        for (int i = playcards[0] % 13 + 1; i < 12; i++)//寻找>play[0]%13的 i
        {
            // Groups of one to three natural cards per rank above the play's lowest triple, up to
            // rank 11, in ascending rank order.
            temp = handcards.FindAll(go => go < 65 && go % 13 == i);//对子或者3个
            if (temp.Count > 0 && temp.Count < 4)
            {
                find.Add(temp);
            }
        }
        // Each group is tried as the lowest triple. Groups are topped up to three with laizis (fff
        // gathers the cards, lai counts free laizis, FL mirrors those still unused); when fff
        // holds as many cards as the play's triples, ADDFeiji adds attachments. Running out of
        // laizis clears fff and restores the counts.
        for (int i = 0; i < find.Count; i++)
        {
            List<int> fff = new List<int>();
            int lai = laizis.Count;
            List<int> FL = new List<int>();
            CopyTo(laizis, FL);
            for (int j = i; j < find.Count; j++)
            {
                if (j != find.Count - 1)
                {
                    // The next group is one rank up, so this group joins the plane.
                    if (find[j][0] % 13 == (find[j + 1][0] % 13 - 1))
                    {
                        for (int k = 0; k < 3; k++)
                        {
                            if (find[j].Count > k)
                            {
                                fff.Add(find[j][k]);
                            }
                            else
                            {
                                if (lai > 0)
                                {
                                    lai--;
                                    fff.Add(laizis[lai]);
                                    // FL drops one entry per laizi used, keeping it in step with
                                    // lai.
                                    FL.RemoveAt(FL.Count - 1);
                                }
                                else
                                {
                                    // Not enough laizis to complete this group: the partial plane
                                    // is discarded and the counts restored.
                                    fff.Clear();
                                    CopyTo(laizis, FL);
                                    lai = laizis.Count;
                                }
                            }
                        }
                        if (fff.Count == playcards.Count)
                        {
                            List<int> addList = new List<int>();
                            CopyTo(fff, addList);
                            // A copy goes to ADDFeiji because fff is reused.
                            ADDFeiji(addList, type, playcards, FL);
                            fff.Clear();
                            lai = laizis.Count;
                            break;
                        }
                        // At the second-to-last group the last group is added too, as no later j
                        // handles it.
                        if (j == find.Count - 2)
                        {
                            for (int k = 0; k < 3; k++)
                            {
                                if (find[j + 1].Count > k)
                                {
                                    fff.Add(find[j + 1][k]);
                                }
                                else
                                {
                                    if (lai > 0)
                                    {
                                        lai--;
                                        fff.Add(laizis[lai]);
                                        FL.RemoveAt(FL.Count - 1);
                                    }
                                    else
                                    {
                                        fff.Clear();
                                        lai = laizis.Count;
                                        CopyTo(laizis, FL);
                                    }
                                }
                            }
                        }
                        if (fff.Count == playcards.Count)
                        {
                            List<int> addList = new List<int>();
                            CopyTo(fff, addList);
                            ADDFeiji(addList, type, playcards, FL);
                            break;
                        }
                        else
                        {
                            continue;
                        }
                    }
                    else
                    {
                        // Not adjacent: the group still joins, and three free laizis form a whole
                        // triple for the missing rank; the chain continues only when exactly one
                        // rank is missing.
                        for (int k = 0; k < 3; k++)
                        {
                            if (find[j].Count > k)
                            {
                                fff.Add(find[j][k]);
                            }
                            else
                            {
                                if (lai > 0)
                                {
                                    lai--;
                                    fff.Add(laizis[lai]);
                                    FL.RemoveAt(FL.Count - 1);
                                }
                                else
                                {
                                    fff.Clear();
                                    lai = laizis.Count;
                                    CopyTo(laizis, FL);
                                }
                            }
                        }
                        if (fff.Count == playcards.Count)
                        {
                            List<int> addList = new List<int>();
                            CopyTo(fff, addList);
                            ADDFeiji(addList, type, playcards, FL);
                            break;
                        }
                        else if (lai >= 3)
                        {
                            for (int k = 0; k < 3; k++)
                            {
                                lai--;
                                fff.Add(laizis[lai]);
                                FL.RemoveAt(FL.Count - 1);
                            }

                            if (fff.Count == playcards.Count)
                            {
                                List<int> addList = new List<int>();
                                CopyTo(fff, addList);
                                ADDFeiji(addList, type, playcards, FL);
                                break;
                            }
                            else if (find[j][0] % 13 == (find[j + 1][0] % 13 - 2))
                            {
                                continue;
                            }
                            else
                            {
                                fff.Clear();
                                lai = laizis.Count;
                                break;
                            }
                        }
                        else
                        {
                            fff.Clear();
                            lai = laizis.Count;
                            break;
                        }
                    }
                }
                else//如果是最后2个数值 1 2连了
                {
                    // Last group: start afresh and, only for a two-triple play whose last group
                    // has two or more cards, add a triple of three laizis to it.
                    fff.Clear();
                    lai = laizis.Count;
                    CopyTo(laizis, FL);

                    if (playcards.Count == 6 && find[find.Count - 1].Count > 1)
                    {
                        for (int k = 0; k < 3; k++)
                        {
                            if (find[j].Count > k)
                            {
                                fff.Add(find[j][k]);
                            }
                            else
                            {
                                if (lai > 0)
                                {
                                    lai--;
                                    fff.Add(laizis[lai]);
                                    FL.RemoveAt(FL.Count - 1);
                                }
                                else
                                {
                                    fff.Clear();
                                    lai = laizis.Count;
                                    CopyTo(laizis, FL);
                                }
                            }
                        }
                        if (lai >= 3)
                        {
                            for (int k = 0; k < 3; k++)
                            {
                                lai--;
                                fff.Add(laizis[lai]);
                                FL.RemoveAt(FL.Count - 1);
                            }
                            if (fff.Count == playcards.Count)
                            {
                                List<int> addList = new List<int>();
                                CopyTo(fff, addList);
                                ADDFeiji(addList, type, playcards, FL);
                                fff.Clear();
                                lai = laizis.Count;
                                break;
                            }
                        }
                    }
                    fff.Clear();
                    lai = laizis.Count;
                }
            }
        }
    }
    /// <summary>
    /// 记录添加的飞机
    /// </summary>
    public void ADDFeiji(List<int> adds, int type, List<int> PlayCards, List<int> rLais)
    {
        // Skips a plane whose first card was already offered in this search; the card is recorded
        // only after a successful add.
        if (feijiRecord.Contains(adds[0]))
        {
            return;
        }
        if (type == 0)//无带
        {
            feijiRecord.Add(adds[0]);
            AddCanPlay(adds, CardsType.feiji);
            return;
        }
        //带单
        List<int> othor = new List<int>();
        // Attachments come from natural cards not already in the plane.
        CopyTo(handcards, othor);

        foreach (int h in adds)
        {
            if (othor.Contains(h))
            {
                othor.Remove(h);
            }
        }

        if (type == 1)
        {
            List<int> danCards = new List<int>();
            // The parameter PlayCards hides the field and holds only the play's triple cards, so
            // PlayCards.Count / 3 is the number of triples and therefore of attachments.
            for (int i = 0; i < (PlayCards.Count / 3); i++)
            {
                int dan = GetDan(othor);
                if (dan == -1)
                {
                    return;
                }
                danCards.Add(dan);
                othor.Remove(dan);
            }
            adds.AddRange(danCards);
            AddCanPlay(adds, CardsType.feijidaiyi);
            feijiRecord.Add(adds[0]);

            return;
        }
        if (type == 2)
        {
            List<int> duiCards = new List<int>();
            for (int i = 0; i < (PlayCards.Count / 3); i++)
            {
                // rLais are the laizis not used in the triples; GetDui removes any it consumes, so
                // later pairs can't reuse them.
                List<int> dui = GetDui(othor, rLais);
                if (dui.Count < 2)
                {
                    return;
                }
                duiCards.AddRange(dui);
                foreach (int d in dui)
                {
                    othor.Remove(d);
                }
            }
            adds.AddRange(duiCards);
            AddCanPlay(adds, CardsType.feijidaier);
            feijiRecord.Add(adds[0]);
        }

    }

    /// <summary>
    /// 飞机的寻找
    /// </summary>
    public FeijiType CoreFeijiSize(List<int> hCards, int laizi)
    {
        // Tries to read a whole set as a plane. Laizis are set aside, natural cards are grouped by
        // rank 0–11, and chains grow downward from each group, highest start first, each group
        // topped to three with laizis. Whenever six or more triple cards are gathered, attachment
        // types 0, 1 and 2 are tried in order through CoreFeijiSizeByType; the first fit returns
        // type, triple card count and cards (triples, then attachments). null means no reading
        // fits.
        List<int> tTemp = new List<int>();
        List<List<int>> find = new List<List<int>>();
        List<int> hands = new List<int>();
        CopyTo(hCards, hands);
        List<int> lais = new List<int>();
        // Laizis are values below 65 of the laizi rank; they leave hands and go to lais.
        foreach (int go in hCards)
        {
            if (go % 13 == laizi % 13 && go < 65)
            {
                hands.Remove(go);
                lais.Add(go);
            }
        }
        // Rank 12 and the values 65 and 66 never join a plane; groups of four are allowed, but
        // only three of their cards are taken.
        for (int i = 0; i < 12; i++)
        {
            tTemp = hands.FindAll(go => go < 65 && go % 13 == i);//对子或者3个
            if (tTemp.Count >= 1)
            {
                find.Add(tTemp);
            }
        }
        for (int i = find.Count - 1; i >= 0; i--)
        {
            List<int> fff = new List<int>();
            int lai = lais.Count;
            List<int> FL = new List<int>();
            CopyTo(lais, FL);
            for (int j = i; j >= 0; j--)
            {
                if (j != 0)
                {
                    // The previous group is one rank lower, so this group joins; after a failed
                    // attempt the chain keeps growing, trying longer planes.
                    if (find[j][0] % 13 == find[j - 1][0] % 13 + 1)
                    {
                        for (int k = 0; k < 3; k++)
                        {
                            if (find[j].Count > k)
                            {
                                fff.Add(find[j][k]);
                            }
                            else
                            {
                                if (lai > 0)
                                {
                                    lai--;
                                    fff.Add(lais[lai]);
                                    FL.RemoveAt(FL.Count - 1);
                                }
                                else
                                {
                                    fff.Clear();
                                    CopyTo(lais, FL);
                                    lai = lais.Count;
                                }
                            }
                        }
                        if (fff.Count >= 6)
                        {

                            for (int k = 0; k < 3; k++)//类型
                            {
                                // k is the attachment type; fff.Count is passed as the number of
                                // triple cards and FL as the laizis still free.
                                List<int> sss = CoreFeijiSizeByType(hCards, fff, k, fff.Count, FL);
                                if (sss != null)
                                {
                                    FeijiType ft = new FeijiType();
                                    ft.type = k;
                                    ft.feicount = fff.Count;
                                    fff.AddRange(sss);
                                    ft.cards = fff;
                                    return ft;
                                }
                            }
                        }
                        // At j == 1 the lowest group is added here, since the j == 0 branch starts
                        // afresh.
                        if (j == 1)
                        {
                            for (int k = 0; k < 3; k++)
                            {
                                if (find[j - 1].Count > k)
                                {
                                    fff.Add(find[j - 1][k]);
                                }
                                else
                                {
                                    if (lai > 0)
                                    {
                                        lai--;
                                        fff.Add(lais[lai]);
                                        FL.RemoveAt(FL.Count - 1);
                                    }
                                    else
                                    {
                                        fff.Clear();
                                        lai = lais.Count;
                                        CopyTo(lais, FL);
                                    }
                                }
                            }
                            if (fff.Count >= 6)
                            {

                                for (int k = 0; k < 3; k++)
                                {
                                    List<int> sss = CoreFeijiSizeByType(hCards, fff, k, fff.Count, FL);
                                    lai = FL.Count;
                                    if (sss != null)
                                    {
                                        FeijiType ft = new FeijiType();
                                        ft.type = k;
                                        ft.feicount = fff.Count;
                                        fff.AddRange(sss);
                                        ft.cards = fff;
                                        return ft;
                                    }
                                }
                            }



                            // Three free laizis can form one more triple below the chain.
                            if (lai >= 3)
                            {
                                lai--;
                                fff.Add(lais[lai]);
                                FL.RemoveAt(FL.Count - 1);
                                lai--;
                                fff.Add(lais[lai]);
                                FL.RemoveAt(FL.Count - 1);
                                lai--;
                                fff.Add(lais[lai]);
                                FL.RemoveAt(FL.Count - 1);

                                if (fff.Count >= 6)
                                {

                                    for (int k = 0; k < 3; k++)
                                    {
                                        List<int> sss = CoreFeijiSizeByType(hCards, fff, k, fff.Count, FL);
                                        lai = FL.Count;
                                        if (sss != null)
                                        {
                                            FeijiType ft = new FeijiType();
                                            ft.type = k;
                                            ft.feicount = fff.Count;
                                            fff.AddRange(sss);
                                            ft.cards = fff;
                                            return ft;
                                        }
                                    }
                                }
                            }

                        }

                        //如果没找到 则从TEMP开始
                    }
                    else
                    {
                        // Gap to the next lower group: this group joins, and with three free
                        // laizis a laizi triple covers exactly one missing rank, after which the
                        // lower group is added when it is the last; otherwise the attempt resets.
                        for (int k = 0; k < 3; k++)
                        {
                            if (find[j].Count > k)
                            {
                                fff.Add(find[j][k]);
                            }
                            else
                            {
                                if (lai > 0)
                                {
                                    lai--;
                                    fff.Add(lais[lai]);
                                    FL.RemoveAt(FL.Count - 1);
                                }
                                else
                                {
                                    fff.Clear();
                                    lai = lais.Count;
                                    CopyTo(lais, FL);
                                }
                            }
                        }
                        if (fff.Count >= 6)
                        {

                            for (int k = 0; k < 3; k++)//类型
                            {
                                List<int> sss = CoreFeijiSizeByType(hCards, fff, k, fff.Count, FL);
                                lai = FL.Count;
                                if (sss != null)
                                {
                                    FeijiType ft = new FeijiType();
                                    ft.type = k;
                                    ft.feicount = fff.Count;
                                    fff.AddRange(sss);
                                    ft.cards = fff;
                                    return ft;
                                }
                            }
                        }


                        if (lai >= 3)
                        {
                            lai--;
                            fff.Add(lais[lai]);
                            FL.RemoveAt(FL.Count - 1);
                            lai--;
                            fff.Add(lais[lai]);
                            FL.RemoveAt(FL.Count - 1);
                            lai--;
                            fff.Add(lais[lai]);
                            FL.RemoveAt(FL.Count - 1);
                            if (fff.Count >= 6)
                            {

                                for (int k = 0; k < 3; k++)//类型
                                {
                                    List<int> sss = CoreFeijiSizeByType(hCards, fff, k, fff.Count, FL);
                                    lai = FL.Count;
                                    if (sss != null)
                                    {
                                        FeijiType ft = new FeijiType();
                                        ft.type = k;
                                        ft.feicount = fff.Count;
                                        fff.AddRange(sss);
                                        ft.cards = fff;
                                        return ft;
                                    }
                                }
                            }


                            if (find[j][0] % 13 == find[j - 1][0] % 13 + 2)
                            {
                                for (int k = 0; j == 1 && k < 3; k++)
                                {
                                    if (find[j - 1].Count > k)
                                    {
                                        fff.Add(find[j - 1][k]);
                                    }
                                    else
                                    {
                                        if (lai > 0)
                                        {
                                            lai--;
                                            fff.Add(lais[lai]);
                                            FL.RemoveAt(FL.Count - 1);
                                        }
                                        else
                                        {
                                            fff.Clear();
                                            CopyTo(lais, FL);
                                            lai = lais.Count;
                                        }

                                    }
                                }
                                // Fewer than two triples so far: go on to the next lower group.
                                if (fff.Count < 6)
                                {
                                    continue;
                                }
                                for (int k = 0; k < 3; k++)//类型
                                {
                                    List<int> sss = CoreFeijiSizeByType(hCards, fff, k, fff.Count, FL);
                                    if (sss != null)
                                    {
                                        FeijiType ft = new FeijiType();
                                        ft.type = k;
                                        ft.feicount = fff.Count;
                                        fff.AddRange(sss);
                                        ft.cards = fff;
                                        return ft;
                                    }
                                }
                            }
                            else
                            {
                                fff.Clear();
                                lai = lais.Count;
                                CopyTo(lais, FL);
                            }

                        }
                        else
                        {
                            fff.Clear();
                            lai = lais.Count;
                            CopyTo(lais, FL);
                        }

                    }
                }
                else if (j == 0)
                {
                    // The lowest group alone starts afresh and can make a plane only with three
                    // spare laizis as a second triple.
                    fff.Clear();
                    lai = lais.Count;
                    FL = new List<int>();
                    CopyTo(lais, FL);
                    for (int k = 0; k < 3; k++)
                    {
                        if (find[j].Count > k)
                        {
                            fff.Add(find[j][k]);
                        }
                        else
                        {
                            if (lai > 0)
                            {
                                lai--;
                                fff.Add(lais[lai]);
                                FL.RemoveAt(FL.Count - 1);
                            }
                            else
                            {
                                fff.Clear();
                                CopyTo(lais, FL);
                                lai = lais.Count;
                            }
                        }
                    }
                    if (lai >= 3)
                    {
                        lai--;
                        fff.Add(lais[lai]);
                        FL.RemoveAt(FL.Count - 1);
                        lai--;
                        fff.Add(lais[lai]);
                        FL.RemoveAt(FL.Count - 1);
                        lai--;
                        fff.Add(lais[lai]);
                        FL.RemoveAt(FL.Count - 1);
                        if (fff.Count >= 6)
                        {

                            for (int k = 0; k < 3; k++)//类型
                            {
                                List<int> sss = CoreFeijiSizeByType(hCards, fff, k, fff.Count, FL);
                                if (sss != null)
                                {
                                    FeijiType ft = new FeijiType();
                                    ft.type = k;
                                    ft.feicount = fff.Count;
                                    fff.AddRange(sss);
                                    ft.cards = fff;
                                    return ft;
                                }
                            }
                        }
                    }
                    fff.Clear();
                    CopyTo(lais, FL);
                    lai = lais.Count;
                }
            }
        }

        return null;
    }

    public List<int> CoreFeijiSizeByType(List<int> handcards, List<int> adds, int type, int PlayCards, List<int> rLais)
    {
        // Works on a copy of rLais so GetDui's removals don't reach the caller's FL.
        List<int> hsaLais = new List<int>();
        CopyTo(rLais, hsaLais);
        // The parameter handcards hides the field and is the whole set, laizis included; PlayCards
        // here is the number of triple cards. Type 0 fits only when the triples are the whole set,
        // returning an empty list; every failure returns null.
        if (type == 0)//无带
        {
            if (handcards.Count == adds.Count)
            {
                return new List<int>();
            }
        }
        else
        {
            // others is the set minus the triple cards; it still holds unused laizis, which can
            // serve as singles or pair cards.
            List<int> others = new List<int>();
            CopyTo(handcards, others);

            foreach (int h in adds)
            {
                if (others.Contains(h))
                {
                    others.Remove(h);
                }
            }

            if (type == 1)
            {
                List<int> danCards = new List<int>();
                for (int i = 0; i < (PlayCards / 3); i++)
                {
                    int dan = GetDan(others);
                    if (dan == -1)
                    {
                        return null;
                    }
                    danCards.Add(dan);
                    others.Remove(dan);
                }
                // The singles must use up every leftover card. Example: triples of ranks 3 and 4
                // plus cards of ranks 8 and 10: two singles, 8 and 10, cover the 8 − 6 leftovers.
                if (danCards.Count == (handcards.Count - adds.Count))
                {
                    return danCards;
                }
                return null;
            }
            if (type == 2)
            {
                List<int> duiCards = new List<int>();

                for (int i = 0; i < (PlayCards / 3); i++)
                {
                    List<int> dui = GetDui(others, hsaLais);
                    if (dui.Count < 2)
                    {
                        return null;
                    }
                    duiCards.AddRange(dui);
                    foreach (int d in dui)
                    {
                        others.Remove(d);
                    }
                }
                // Pairs must likewise consume all leftovers, e.g. two triples need four leftover
                // cards forming two pairs.
                if (duiCards.Count == handcards.Count - adds.Count)
                {
                    return duiCards;
                }
                return null;
            }

        }
        return null;
    }
    #endregion

    #region 4带2

    /// <summary>
    /// 找4带2
    /// </summary>
    public void FindSiDaiEr()
    {
        List<int> temp = new List<int>();

        List<List<int>> find = new List<List<int>>();

        //找3种
        for (int i = PlayCards[0] % 13 + 1; i < 13; i++)//寻找>play[0]%13的 i
        {
            temp = handcards.FindAll(go => go < 65 && go % 13 == i);//对子或者3个
            // Every rank above the play's rank with any natural count, fours included; each group
            // is padded with laizis to four.
            if (temp.Count > 0)
            {
                find.Add(temp);
            }
        }

        foreach (List<int> f in find)
        {
            if (f.Count + laizis.Count >= 4)
            {
                List<int> ff = new List<int>();
                CopyTo(f, ff);

                foreach (int ll in laizis)
                {
                    if (ff.Count == 4)
                    {
                        break;
                    }
                    ff.Add(ll);
                }
                List<int> hands = new List<int>();
                CopyTo(handcards, hands);

                foreach (int h in ff)
                {
                    hands.Remove(h);
                }
                // Both kickers come from natural cards; the second GetDan runs after the first
                // kicker is removed, so it may take the other card of a pair.
                int dan = GetDan(hands);
                if (dan != -1)
                {
                    hands.Remove(dan);
                    int dan1 = GetDan(hands);
                    if (dan1 != -1)
                    {
                        ff.Add(dan);
                        ff.Add(dan1);
                        AddCanPlay(ff, CardsType.sidaier);
                    }

                }
            }
        }
    }
    public List<int> CoreSiDaiEr(List<int> cards, int lai)
    {
        // Reads a 6-card set as four-with-two and returns the four first, its missing cards
        // written as rank + 52, then the rest; an empty list means no fit. Example: ranks
        // 5,5,5,8,9 plus one laizi give 5,5,5,57,8,9.
        if (cards.Count != 6)
        {
            return new List<int>();
        }
        List<int> temp = new List<int>();
        CopyTo(cards, temp);
        List<int> los = new List<int>();
        // Values below 65 of the laizi rank go to los.
        foreach (int cc in cards)
        {
            if (cc % 13 == lai % 13 && cc < 65)
            {
                temp.Remove(cc);
                los.Add(cc);
            }
        }
        // Largest natural group; if it plus the laizis is short of four the set fails. With no
        // natural card at all no branch below matches and the result is empty.
        List<int> ThisMax = GetMaxCountList(temp);
        if (ThisMax.Count + los.Count < 4)
        {
            return new List<int>();
        }
        // otherRemed holds the natural cards outside the largest group.
        List<int> otherRemed = GetRest(temp, ThisMax);

        List<int> FLL = new List<int>();

        // Four naturals need no laizi, so any laizis follow as attachments.
        if (ThisMax.Count == 4)
        {
            FLL.AddRange(ThisMax);
            FLL.AddRange(los);    //必定无赖子
            FLL.AddRange(otherRemed);
        }
        else if (ThisMax.Count == 3)
        {
            FLL.AddRange(ThisMax);
            // One laizi completes the triple, written as the triple's rank + 52; it is dropped
            // from los and any others stay as attachments.
            FLL.Add((ThisMax[0] % 13) + 52);
            los.RemoveAt(0);
            FLL.AddRange(los);
            FLL.AddRange(otherRemed);
        }
        else if (ThisMax.Count == 2)
        {
            // Two-card group: if the other two naturals form a higher pair, that pair becomes the
            // four and ThisMax the attachments; otherwise ThisMax becomes the four.
            if (otherRemed.Count == 2 && otherRemed[0] % 13 == otherRemed[1] % 13)
            {
                if (otherRemed[0] % 13 > ThisMax[0] % 13)
                {
                    FLL.AddRange(otherRemed);
                    int valuee = otherRemed[0] % 13 + 52;
                    FLL.AddRange(new List<int>() { valuee, valuee });
                    los.RemoveAt(0);
                    los.RemoveAt(0);
                    FLL.AddRange(los);
                    FLL.AddRange(ThisMax);
                }
                else
                {
                    FLL.AddRange(ThisMax);
                    int valuee = ThisMax[0] % 13 + 52;
                    FLL.AddRange(new List<int>() { valuee, valuee });
                    los.RemoveAt(0);
                    los.RemoveAt(0);
                    FLL.AddRange(los);
                    FLL.AddRange(otherRemed);
                }
            }
            else
            {
                FLL.AddRange(ThisMax);    //必定无赖子
                int valuee = ThisMax[0] % 13 + 52;
                FLL.AddRange(new List<int>() { valuee, valuee });
                los.RemoveAt(0);
                los.RemoveAt(0);
                FLL.AddRange(los);
                FLL.AddRange(otherRemed);
            }
        }
        else if (ThisMax.Count == 1)
        {
            // Only single naturals: the highest-ranked one plus three substitutes make the four.
            int max = GetMax(temp);
            FLL.Add(max);
            int value = max % 13 + 52;
            FLL.AddRange(new List<int>() { value, value, value });
            los.RemoveAt(0);
            los.RemoveAt(0);
            los.RemoveAt(0);
            FLL.AddRange(los);

            List<int> otherRemed2 = GetRest(temp, new List<int>() { max });
            FLL.AddRange(otherRemed2);
        }
        return FLL;
    }

    public List<int> GetRest(List<int> a, List<int> b)
    {
        // Keeps the items of a that don't occur in b, in order; every occurrence of a matching
        // value is dropped.
        List<int> temp = new List<int>();
        foreach (int aa in a)
        {
            if (!b.Contains(aa))
            {
                temp.Add(aa);
            }
        }
        return temp;
    }
    #endregion

    #region 4带2对
    public void FindSiDaierdui()
    {
        List<int> temp = new List<int>();

        List<List<int>> find = new List<List<int>>();

        //找3种
        for (int i = PlayCards[0] % 13 + 1; i < 13; i++)//寻找>play[0]%13的 i
        {
            temp = handcards.FindAll(go => go < 65 && go % 13 == i);//对子或者3个
            if (temp.Count > 0)
            {
                find.Add(temp);
            }
        }

        foreach (List<int> f in find)
        {
            // Pads the group to four with laizis, leaving the rest in FL; both pairs come from
            // GetDui, the second after the first is removed, and FL may lend a laizi to each.
            if (f.Count + laizis.Count >= 4)
            {
                List<int> ff = new List<int>();
                CopyTo(f, ff);
                List<int> FL = new List<int>();
                CopyTo(laizis, FL);
                foreach (int ll in laizis)
                {
                    if (ff.Count == 4)
                    {
                        break;
                    }
                    FL.Remove(ll);
                    ff.Add(ll);
                }
                List<int> hands = new List<int>();
                CopyTo(handcards, hands);

                foreach (int h in ff)
                {
                    hands.Remove(h);
                }
                List<int> temp1 = GetDui(hands, FL);
                if (temp1.Count > 1)//证明对子存在
                {
                    foreach (int ttemp in temp1)
                    {
                        hands.Remove(ttemp);
                    }
                    List<int> temp2 = GetDui(hands, FL);
                    if (temp2.Count > 1)
                    {
                        ff.AddRange(temp1);
                        ff.AddRange(temp2);
                        AddCanPlay(ff, CardsType.sidaierdui);
                    }
                }

            }
        }
    }
    public List<int> CoreSiDaiErDui(List<int> cards, int lai)
    {
        // Reads an 8-card set as four-with-two-pairs. Laizis are set aside and the natural cards
        // split into the three largest groups max1, max2, max3 by repeated GetMaxCountList; each
        // branch, chosen by laizi count and group sizes, lists the four first and fills missing
        // cards as rank + 52. An empty list means no branch matched. Example: ranks 6,6,6,9,9,11
        // plus two laizis give 6,6,6,58,9,9,11,63.
        if (cards.Count != 8)
        {
            return new List<int>();
        }
        List<int> lais = new List<int>();
        foreach (int cc in cards)
        {
            if (cc % 13 == lai % 13 && cc < 65)
            {

                lais.Add(cc);
            }
        }

        // max1Remains is the natural part; each GetRest removes the group just taken before the
        // next largest is found.
        List<int> max1Remains = GetRest(cards, lais);
        List<int> max1 = GetMaxCountList(max1Remains);
        List<int> otherRemed = GetRest(max1Remains, max1);
        List<int> max2 = GetMaxCountList(otherRemed);
        List<int> otherRemed2 = GetRest(otherRemed, max2);
        List<int> max3 = GetMaxCountList(otherRemed2);

        List<int> FLL = new List<int>();

        // No laizi: only a natural four with two natural pairs fits.
        if (lais.Count == 0)
        {
            if (max1.Count == 4 && max2.Count == 2 && max3.Count == 2)
            {
                FLL.AddRange(max1);
                FLL.AddRange(max2);
                FLL.AddRange(max3);
            }
        }
        else if (lais.Count == 1)
        {
            // One laizi: it completes a triple into the four, or, beside a natural four, pairs the
            // lone card of the third group.
            if (max1.Count == 3)
            {
                if (max2.Count == 2 && max3.Count == 2)
                {
                    FLL.AddRange(max1);
                    FLL.Add((max1[0]) % 13 + 52);
                    FLL.AddRange(max2);
                    FLL.AddRange(max3);
                }
            }
            else if (max1.Count == 4)
            {
                if (max2.Count == 2)
                {
                    FLL.AddRange(max1);
                    FLL.AddRange(max2);
                    FLL.AddRange(max3);
                    FLL.Add((max3[0]) % 13 + 52);
                }
                else if (max2.Count == 3)
                {
                    if (max1[0] % 13 > max2[0] % 13)
                    {
                        FLL.AddRange(max1);
                        FLL.Add(max1[0] % 13 + 52);
                        FLL.AddRange(max2);
                        FLL.Add(max2[0] % 13 + 52);
                    }
                    else
                    {
                        FLL.AddRange(max2);
                        FLL.Add(max2[0] % 13 + 52);
                        FLL.AddRange(max1);
                        FLL.Add(max1[0] % 13 + 52);
                    }
                }
            }
        }
        else if (lais.Count == 2)
        {
            // Two laizis: depending on group sizes they complete the four, the pairs, or one of
            // each; beside a natural four and a pair, two substitutes of the pair's rank form the
            // second pair.
            if (max1.Count == 2)
            {
                if (max2.Count == 2 && max3.Count == 2)
                {
                    // The highest-ranked natural group becomes the four, completed with two
                    // substitutes, and the other groups follow as pairs.
                    int max = GetMax(max1Remains);
                    List<int> M = max1Remains.FindAll(go => go % 13 == max % 13);

                    FLL.AddRange(M);
                    FLL.Add(M[0] % 13 + 52);
                    FLL.Add(M[0] % 13 + 52);
                    if (M[0] % 13 != max1[0] % 13)
                    {
                        FLL.AddRange(max1);
                    }
                    if (M[0] % 13 != max2[0] % 13)
                    {
                        FLL.AddRange(max2);
                    }
                    if (M[0] % 13 != max3[0] % 13)
                    {
                        FLL.AddRange(max3);
                    }
                }
            }
            else if (max1.Count == 3)
            {
                if (max2.Count == 2)
                {
                    FLL.AddRange(max1);
                    FLL.Add((max1[0]) % 13 + 52);
                    FLL.AddRange(max2);
                    FLL.AddRange(max3);
                    FLL.Add((max3[0]) % 13 + 52);
                }
                else if (max2.Count == 3)
                {
                    FLL.AddRange(max1);
                    FLL.Add(max1[0] % 13 + 52);
                    FLL.AddRange(max2);
                    FLL.Add(max2[0] % 13 + 52);
                }
            }
            else if (max1.Count == 4)
            {
                if (max2.Count == 2)
                {
                    if ((max1[0]) % 13 > (max2[0]) % 13)
                    {
                        FLL.AddRange(max1);
                        FLL.AddRange(max2);
                        FLL.Add(max2[0] % 13 + 52);
                        FLL.Add(max2[0] % 13 + 52);
                    }
                    else
                    {
                        FLL.AddRange(max2);
                        FLL.Add(max2[0] % 13 + 52);
                        FLL.Add(max2[0] % 13 + 52);
                        FLL.AddRange(max1);
                    }
                }
                else if (max2.Count == 1)
                {
                    FLL.AddRange(max1);
                    FLL.AddRange(max2);
                    FLL.Add(max2[0] % 13 + 52);
                    FLL.AddRange(max3);
                    FLL.Add(max3[0] % 13 + 52);
                }
            }
        }
        else if (lais.Count == 3)
        {
            if (max1.Count == 2)
            {
                if (max2.Count == 2)
                {
                    int max = GetMax(max1Remains);
                    List<int> M = max1Remains.FindAll(go => go % 13 == max % 13);
                    FLL.AddRange(M);
                    // Substitutes of M's rank top M up to four cards.
                    for (int i = 0; i < (4 - M.Count); i++)
                    {
                        FLL.Add(M[0] % 13 + 52);
                    }
                    if (M[0] % 13 != max1[0] % 13)
                    {
                        FLL.AddRange(max1);
                    }
                    if (M[0] % 13 != max2[0] % 13)
                    {
                        FLL.AddRange(max2);
                    }
                    if (M[0] % 13 != max3[0] % 13)
                    {
                        FLL.AddRange(max3);
                    }
                    // If a pair is still one card short, a substitute of max3's rank completes it.
                    if (FLL.Count == 7)
                    {
                        FLL.Add(max3[0] % 13 + 52);
                    }

                }
            }
            else if (max1.Count == 3)
            {
                if (max2.Count == 1)
                {
                    FLL.AddRange(max1);
                    FLL.Add((max1[0]) % 13 + 52);
                    FLL.AddRange(max2);
                    FLL.Add((max2[0]) % 13 + 52);
                    FLL.AddRange(max3);
                    FLL.Add((max3[0]) % 13 + 52);
                }
                if (max2.Count == 2)
                {
                    int max = max1[0] % 13 > max2[0] % 13 ? max1[0] : max2[0];
                    List<int> M = max1Remains.FindAll(go => go % 13 == max % 13);
                    FLL.AddRange(M);
                    for (int i = 0; i < (4 - M.Count); i++)
                    {
                        FLL.Add(M[0] % 13 + 52);
                    }
                    if (M[0] % 13 != max1[0] % 13)
                    {
                        FLL.AddRange(max1);
                    }
                    if (M[0] % 13 != max2[0] % 13)
                    {
                        FLL.AddRange(max2);
                    }
                    if (FLL.Count == 6)
                    {
                        FLL.AddRange(lais);
                    }
                    else if (FLL.Count == 7)
                    {
                        FLL.Add(max1[0] % 13 + 52);
                    }
                }
                if (max2.Count == 3)
                {
                    if (max1[0] % 13 > max2[0] % 13)
                    {
                        FLL.AddRange(max1);
                        FLL.Add((max1[0]) % 13 + 52);
                        FLL.AddRange(max2);
                        FLL.Add((max2[0]) % 13 + 52);
                    }
                    else
                    {
                        FLL.AddRange(max2);
                        FLL.Add((max2[0]) % 13 + 52);
                        FLL.AddRange(max1);
                        FLL.Add((max1[0]) % 13 + 52);
                    }
                }
            }
            else if (max1.Count == 4)
            {
                if (max1[0] % 13 > max2[0] % 13)
                {
                    FLL.AddRange(max1);
                    FLL.AddRange(max2);
                    FLL.Add(max2[0] % 13 + 52);
                    FLL.Add(max2[0] % 13 + 52);
                    FLL.Add(max2[0] % 13 + 52);
                }
                else
                {
                    FLL.AddRange(max2);
                    FLL.Add(max2[0] % 13 + 52);
                    FLL.Add(max2[0] % 13 + 52);
                    FLL.Add(max2[0] % 13 + 52);
                    FLL.AddRange(max1);
                }
            }
        }
        else if (lais.Count == 4)
        {
            if (max1.Count == 2)
            {
                if (max2.Count == 1)
                {
                    int max = GetMax(max1Remains);
                    List<int> M = max1Remains.FindAll(go => go % 13 == max % 13);

                    FLL.AddRange(M);
                    for (int i = 0; i < (4 - M.Count); i++)
                    {
                        FLL.Add(M[0] % 13 + 52);
                    }
                    if (M[0] % 13 != max1[0] % 13)
                    {
                        FLL.AddRange(max1);
                    }
                    if (M[0] % 13 != max2[0] % 13)
                    {
                        FLL.AddRange(max2);
                        FLL.Add((max2[0]) % 13 + 52);
                    }
                    if (M[0] % 13 != max3[0] % 13)
                    {
                        FLL.AddRange(max3);
                        FLL.Add((max3[0]) % 13 + 52);
                    }
                }
                else if (max2.Count == 2)
                {
                    // Four laizis with two natural pairs: the laizis are written as four 64s (rank
                    // 12 + 52) and placed first.
                    FLL.Add(64);
                    FLL.Add(64);
                    FLL.Add(64);
                    FLL.Add(64);
                    FLL.AddRange(max1);  //务必必须判利是否有上家
                    FLL.AddRange(max2);

                }
            }
        }
        return FLL;
    }
    #endregion
    ///                                         其他核心
    #region 启动
    public void Core()
    {
        // Each play type first searches its own shape, then bombs, then wangza, which fixes the
        // candidate order; a wangza play only looks for bombs, which FindZhadan limits to the
        // four-laizi bomb. All three plane types share FindFeiji, which reads the attachment kind
        // from the play itself.
        switch (curtype)
        {
            case CardsType.danzhang:
                FindDanzhang();
                FindZhadan();
                FindshuangWangza();
                break;
            case CardsType.duizi:
                FinddanDui();
                FindZhadan();
                FindshuangWangza();
                break;
            case CardsType.santiao:
                FindSanTiao();
                FindZhadan();
                FindshuangWangza();
                break;

            case CardsType.zhadan:
                FindZhadan();
                FindshuangWangza();
                break;
            case CardsType.liandui:
                Findliandui();
                FindZhadan();
                FindshuangWangza();
                break;
            case CardsType.wangza:
                FindZhadan();
                break;
            case CardsType.lianpai:
                FindLianPai();
                FindZhadan();
                FindshuangWangza();
                break;

            case CardsType.sandaiyi:
                FindSanDaiyi();
                FindZhadan();
                FindshuangWangza();
                break;
            case CardsType.sandaier:
                FindSanDaiEr();
                FindZhadan();
                FindshuangWangza();
                break;
            case CardsType.feiji:
            case CardsType.feijidaiyi:
            case CardsType.feijidaier:
                FindFeiji();
                FindZhadan();
                FindshuangWangza();
                break;
            case CardsType.sidaier:
                FindSiDaiEr();
                FindZhadan();
                FindshuangWangza();
                break;
            case CardsType.sidaierdui:
                FindSiDaierdui();
                FindZhadan();
                FindshuangWangza();
                break;
            default:
                break;
        }
    }



    /// <summary>
    /// 压牌判输
    /// </summary>
    public bool CoreRemoveNextCanOnce(List<int> AllCards, List<int> playCards, int laizi)
    {
        // True when the cards left after playing playCards form at least one recognised type, so
        // they can all go in one play. An empty remainder matches nothing and gives false.
        // Example: five cards with a bomb of four played leave one card, a danzhang, so true.
        List<int> remains = new List<int>();
        if (CoreRemoveNextCanOnce(ref remains, AllCards, playCards, laizi).Count > 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 压牌计算
    /// </summary>
    public List<CardsType> CoreRemoveNextCanOnce(ref List<int> left, List<int> AllCards, List<int> playCards, int laizi)
    {
        // Removes each card of AllCards found in playCards, copies the remainder into left (CopyTo
        // clears left first) and classifies it.
        List<int> temp = new List<int>();
        CopyTo(AllCards, temp);
        foreach (int card in AllCards)
        {
            if (playCards.Contains(card))
            {
                temp.Remove(card);
            }
        }
        CopyTo(temp, left);
        return CoreType(temp, laizi);
    }



    /// <summary>
    /// 复制
    /// </summary>
    public void CopyTo(List<int> from, List<int> to)
    {
        // to is cleared first, so its previous contents are lost; passing the same list as both
        // arguments leaves it empty.
        to.Clear();
        foreach (int temp in from)
        {
            to.Add(temp);
        }
    }

    /// <summary>
    /// 添加可出牌
    /// </summary>
    public void AddCanPlay(List<int> cards, CardsType type)
    {
        //添加不重复的
        foreach (CanPlayInfo info in canplay)
        {
            // A candidate is dropped when an entry of the same type has all its cards contained in
            // the new list. The list is stored by reference, so callers pass a fresh list or one
            // they won't change.
            if (info.type == type)
            {
                bool sameCard = true;
                foreach (int ii in info.cards)
                {
                    if (!cards.Contains(ii))
                    {
                        sameCard = false;
                        break;
                    }
                }
                if (sameCard)
                {
                    return;
                }
            }
        }
        Dictionary<int, List<int>> mahjongResult = new Dictionary<int, List<int>>();
        mahjongResult[(int)type] = cards;

        CanPlayInfo canCard = new CanPlayInfo();
        canCard.type = type;
        canCard.cards = cards;
        canplay.Add(canCard);
    }


    /// <summary>
    /// 计算各种手牌 组成
    /// </summary>
    public List<CardsType> CoreType(List<int> handcardsss, int lai)
    {
        // Lists every play type a whole set can form, and several can apply: [7, 20, 33] plus one
        // laizi is both sandaiyi and zhadan. lai may be any card of the laizi rank; values below
        // 65 of that rank count as laizis and are removed from huijiaHands, which the checks below
        // use.
        List<int> handcards = new List<int>();
        CopyTo(handcardsss, handcards);
        List<int> huijiaHands = new List<int>();
        CopyTo(handcards, huijiaHands);
        // lai becomes a rank; a negative value matches no card.
        lai %= 13;
        foreach (int go in handcards)
        {
            if (go % 13 == lai && go < 65)
            {
                huijiaHands.Remove(go);
            }
        }
        // Number of laizis in the set.
        int laiCount = handcards.Count - huijiaHands.Count;

        List<CardsType> list = new List<CardsType>();
        int count = handcards.Count;
        if (count == 1)//单张
        {
            list.Add(CardsType.danzhang);
        }
        else if (count == 2)
        {
            // Two cards form a pair when one is a laizi and the other below 65, when both are
            // laizis, or when both share a rank; 65 with 66 is wangza.
            if (huijiaHands.Count == 1 && huijiaHands[0] < 65)
            {
                list.Add(CardsType.duizi);
            }
            else if (huijiaHands.Count == 0)
            {
                print("两个癞子");
                list.Add(CardsType.duizi);
            }
            else if (huijiaHands.Count == 2)
            {
                if (huijiaHands[0] % 13 == huijiaHands[1] % 13)
                {
                    list.Add(CardsType.duizi);
                }
                else if (huijiaHands[0] > 64 && huijiaHands[1] > 64)
                {
                    list.Add(CardsType.wangza);
                }
            }
        }
        else if (count == 3)
        {
            // Three cards holding 65 or 66 form nothing.
            if (huijiaHands.FindAll(go => go > 64).Count >= 1)
            {
                return list;
            }
            if (huijiaHands.Count == 3)
            {
                if (huijiaHands[0] % 13 == huijiaHands[1] % 13 && huijiaHands[0] % 13 == huijiaHands[2] % 13)
                {
                    list.Add(CardsType.santiao);
                }
            }
            else if (huijiaHands.Count == 2)
            {
                if (huijiaHands[0] % 13 == huijiaHands[1] % 13)
                {
                    list.Add(CardsType.santiao);
                }
            }
            else if (huijiaHands.Count == 0 || huijiaHands.Count == 1)
            {
                list.Add(CardsType.santiao);
            }
        }
        else if (count == 4)
        {

            // Four cards may be both three-with-one and a bomb; both are listed.
            if (CoreSandaiyi(huijiaHands, laiCount))
            {
                list.Add(CardsType.sandaiyi);
            }
            if (CoreZhadan(huijiaHands, laiCount))
            {
                list.Add(CardsType.zhadan);
            }
        }
        else if (count == 5)
        {
            if (huijiaHands.FindAll(go => go > 64).Count >= 1)
            {
                return list;
            }
            if (CoreSanDaier(huijiaHands, laiCount))
            {
                list.Add(CardsType.sandaier);
            }
        }
        // Six or more cards may be a plane; straights and pair runs are checked for every size,
        // their own helpers rejecting sets that are too small.
        if (count > 5)
        {
            FeijiType ft = CoreFeijiSize(handcards, lai);
            if (ft != null)
            {
                if (ft.type == 0)
                {
                    list.Add(CardsType.feiji);
                }
                else if (ft.type == 1)
                {
                    list.Add(CardsType.feijidaiyi);
                }
                else if (ft.type == 2)
                {
                    list.Add(CardsType.feijidaier);
                }
            }
        }
        List<int> extends = CoreLian(handcards, lai);
        if (extends.Count > 0)
        {
            list.Add(CardsType.lianpai);
        }

        List<int> extends2 = CoreLiandui(handcards, lai);
        if (extends2.Count > 0)
        {
            list.Add(CardsType.liandui);
        }

        // Six cards may also be four-with-two, and eight four-with-two-pairs.
        if (count == 6)
        {
            List<int> extends3 = CoreSiDaiEr(handcards, lai);
            if (extends3.Count != 0)
            {
                list.Add(CardsType.sidaier);
            }
        }
        else if (count == 8)
        {
            List<int> extends3 = CoreSiDaiErDui(handcards, lai);
            if (extends3.Count > 0)
            {
                list.Add(CardsType.sidaierdui);
            }
        }
        return list;
    }

    #endregion

    #region 出牌智慧区

    /// <summary>
    /// 出的牌是怎么样的
    /// </summary>
    public List<int> CoreChu(List<int> bCard, int lai, int type)
    {
        // Rewrites a played set so each laizi shows what it stands for, as rank + 52, and orders
        // the cards per type (codes as in CoreType(int)). Types 5, 6, 9/11/12 and 13 are first
        // reordered by their Core checks; a failed straight or pair run leaves nothing, while a
        // failed plane keeps the input. CoreBig relies on the first card carrying the set's
        // comparison rank.
        List<int> temp = new List<int>();
        lai %= 13;
        CopyTo(bCard, temp);
        switch (type)
        {
            case 5:
                // A set that isn't a straight leaves temp empty, and the type-5 branch then
                // returns an empty list after GetSmart logs its error.
                temp = CoreLian(temp, lai);
                break;
            case 6:
                temp = CoreLiandui(temp, lai);
                break;
            case 9:
            case 11:
            case 12:
                FeijiType ft = CoreFeijiSize(temp, lai);
                if (ft != null)
                {
                    temp = ft.cards;
                }
                break;
            case 13:
                temp = CoreSiDaiEr(temp, lai);
                break;
            case 1:
            case 2:
            case 3:
            case 4:
            case 14:
            default:
                break;
        }


        // lais are the laizis of the reordered set, remain everything else.
        List<int> lais = temp.FindAll(go => go % 13 == lai % 13 && go < 65);
        int laicount = lais.Count;
        List<int> remain = new List<int>();
        CopyTo(temp, remain);
        foreach (int rr in lais)
        {
            remain.Remove(rr);
        }


        // Singles need no rewriting.
        if (type == 1)
        {
            return temp;
        }
        // Pairs and triples: each laizi becomes a substitute of the natural rank; an all-laizi set
        // is returned unchanged.
        if (type == 2 || type == 3)
        {
            if (remain.Count > 0)
            {
                for (int i = 0; i < laicount; i++)
                {
                    remain.Add(remain[0] % 13 + 52);
                }
            }
            else if (remain.Count == 0)
            {
                return temp;
            }
            return remain;
        }
        // Bombs likewise, but an all-laizi bomb becomes four substitutes of the laizi rank itself,
        // which CoreBig counts as four substituted cards.
        if (type == 4)
        {
            if (remain.Count > 0)
            {
                for (int i = 0; i < laicount; i++)
                {
                    remain.Add(remain[0] % 13 + 52);
                }
            }
            else if (remain.Count == 0)
            {
                for (int i = 0; i < laicount; i++)
                {
                    remain.Add(lai % 13 + 52);
                }
            }
            return remain;
        }
        if (type == 5)
            //连牌
        {
            // A straight holding 65 or 66 gives an empty result.
            if (remain.FindAll(go => go > 64).Count > 0)
            {
                return new List<int>();
            }
            // smart is the lowest natural card and max the rank the straight would top out at.
            // Example: naturals of ranks 9, 10, 11 plus two laizis: max = 5 + 9 − 1 = 13 > 11, so
            // the straight is built down from 11 to 7, with 60 and 59 for the missing ranks 8 and
            // 7.
            int smart = GetSmart(remain);
            int max = (temp.Count + smart % 13 - 1);
            List<int> rr = new List<int>();
            if (max <= 11)
            {
                for (int i = 0; i < temp.Count; i++)
                {
                    List<int> t = remain.FindAll(go => go % 13 == (smart % 13) + i);
                    // A missing rank gets a substitute, rank + 52.
                    if (t.Count == 0)
                    {
                        rr.Add((smart % 13) + i + 52);
                    }
                    else
                    {
                        rr.Add(t[0]);  //这里不再修改
                    }
                }
                return Sort(rr);
            }
            else
            {
                for (int i = 0; i < temp.Count; i++)
                {
                    List<int> t = remain.FindAll(go => go % 13 == (11 - i));
                    if (t.Count > 0)
                    {
                        rr.Add(t[0]);
                    }
                    else
                    {
                        rr.Add((11 - i) + 52);
                    }
                }
                return Sort(rr);
            }
        }
        if (type == 6)
        {
            // Pair runs follow the same rule: one or two substitutes per rank when the top stays
            // at 11 or below, otherwise built down from rank 11.
            int smart = GetSmart(remain);
            if ((temp.Count / 2) + smart % 13 - 1 <= 11)
            {
                for (int i = 0; i < (temp.Count / 2); i++)
                {
                    int cc = remain.FindAll(go => go % 13 == (smart % 13) + i).Count;
                    if (cc == 0)
                    {
                        remain.Add((smart % 13) + i + 52);
                        remain.Add((smart % 13) + i + 52);
                    }
                    else if (cc == 1)
                    {
                        remain.Add((smart % 13) + i + 52);
                    }
                }
                // Substitutes are appended to remain and the whole is sorted by rank.
                return Sort(remain);
            }
            else
            {
                List<int> rr = new List<int>();
                for (int i = 0; i < (temp.Count / 2); i++)
                {
                    List<int> t = remain.FindAll(go => go % 13 == (11 - i));
                    if (t.Count == 0)
                    {
                        rr.Add((11 - i) + 52);
                        rr.Add((11 - i) + 52);
                    }
                    else if (t.Count == 1)
                    {
                        rr.Add((11 - i) + 52);
                        rr.AddRange(t);
                    }
                    else
                    {
                        rr.AddRange(t);
                    }
                }
                return Sort(rr);
            }
        }
        // Three-with-one: the triple comes first, then the kicker.
        if (type == 7)
        {
            int max = GetMaxCount(remain);
            List<int> rr = new List<int>();
            // Three laizis are read as a rank-12 triple (64 = 12 + 52) with the natural card as
            // kicker.
            if (lais.Count == 3)
            {
                rr.Add(64);
                rr.Add(64);
                rr.Add(64);
                rr.Add(remain[0]);
            }
            else if (lais.Count == 2)
            {
                // Two laizis: with two different naturals, the higher takes both substitutes and
                // the lower is the kicker; with a natural pair, one substitute completes it and
                // the other laizi stays as the kicker.
                if (max == 1)
                {
                    int smart = GetMax(remain);
                    rr.Add(smart);
                    rr.Add(smart % 13 + 52);
                    rr.Add(smart % 13 + 52);
                    int max2 = GetSmart(remain);
                    rr.Add(max2);
                }
                else if (max == 2)
                {
                    rr.AddRange(remain);
                    int max2 = GetMax(remain);
                    rr.Add(max2 % 13 + 52);
                    rr.Add(lais[0]);
                }
            }
            else if (lais.Count == 1)
            {
                // One laizi: the largest group leads; a pair gets a substitute of its rank, while
                // a natural triple keeps the laizi as the kicker, written as the laizi rank + 52.
                int smart = GetMax(remain);
                int smartvalue = GetMaxCount(remain);

                int maxcountvalue = GetMaxCount(remain, false);
                List<int> findmaxcount = remain.FindAll(go => go % 13 == (maxcountvalue % 13));
                rr.AddRange(findmaxcount);

                List<int> removed = new List<int>();
                CopyTo(remain, removed);
                foreach (int go in findmaxcount)
                {
                    removed.Remove(go);
                }
                if (findmaxcount.Count == 2)
                {
                    rr.Add((int)(maxcountvalue % 13 + 52));
                }
                else if (findmaxcount.Count == 3)
                {
                    rr.Add(lai % 13 + 52);
                }
                rr.AddRange(removed);
            }
            else if (lais.Count == 0)
            {
                //小于3张
                int maxcountvalue = GetMaxCount(remain, false);
                List<int> findmaxcount = remain.FindAll(go => go % 13 == maxcountvalue % 13);
                rr.AddRange(findmaxcount);
                List<int> removed = new List<int>();
                CopyTo(remain, removed);
                foreach (int go in findmaxcount)
                {
                    removed.Remove(go);
                }
                rr.AddRange(removed);
            }
            return rr;
        }
        // Three-with-two: the triple comes first, then the pair, with substitutes filling both.
        if (type == 8)
        {
            int max = GetMaxCount(remain);
            List<int> rr = new List<int>();
            // Four laizis are read as a rank-12 triple plus a pair of the natural card's rank.
            if (lais.Count == 4)
            {
                rr.AddRange(new List<int>() { 64, 64, 64 });
                rr.Add(remain[0]);
                rr.Add(remain[0] % 13 + 52);
            }
            else if (lais.Count == 3)
            {
                if (max == 1)
                {
                    int maxz = GetMax(remain);
                    rr.Add(maxz);
                    rr.Add(maxz % 13 + 52);
                    rr.Add(maxz % 13 + 52);
                    int max2 = GetSmart(remain);
                    rr.Add(max2);
                    rr.Add(max2 % 13 + 52);
                }
                else if (max == 2)
                {
                    rr.Add(64);
                    rr.Add(64);
                    rr.Add(64);
                    rr.AddRange(remain);
                }
            }
            else if (lais.Count == 2)
            {
                if (max == 1)
                {
                    int smart = GetMax(remain);
                    rr.Add(smart);
                    rr.Add(smart % 13 + 52);
                    rr.Add(smart % 13 + 52);
                    List<int> tmp = new List<int>();
                    CopyTo(remain, tmp);
                    tmp.Remove(smart);
                    rr.AddRange(tmp);
                }
                else if (max == 2)
                {
                    int smart = GetMax(remain);
                    if (smart % 13 != GetMaxCount(remain, false))
                    {
                        rr.Add(smart);
                        rr.Add(smart % 13 + 52);
                        rr.Add(smart % 13 + 52);
                        List<int> tmp = new List<int>();
                        CopyTo(remain, tmp);
                        tmp.Remove(smart);
                        rr.AddRange(tmp);
                    }
                    else
                    {
                        rr.Add(smart);
                        remain.Remove(smart);
                        smart = GetMax(remain);
                        rr.Add(smart);
                        rr.Add(smart % 13 + 52);
                        remain.Remove(smart);
                        rr.Add(remain[0]);
                        rr.Add(remain[0] % 13 + 52);
                    }
                }
                else if (max == 3)
                {
                    rr.AddRange(remain);
                    rr.AddRange(lais);
                }
            }
            else if (lais.Count == 1 || lais.Count == 0)
            {
                // One or no laizi: a natural triple leads; with only pairs, the higher pair gets a
                // substitute to make the triple. Example: ranks 5,5,9,9 plus one laizi give
                // 9,9,61,5,5.
                int value = -1;
                if (max == 3)
                {
                    value = GetMaxCount(remain, false);
                }
                else if (max == 2)
                {
                    value = GetMax(remain);
                }
                else
                {
                    Debug.LogError("牌型查询出错");
                }
                List<int> removelist = remain.FindAll(go => go % 13 == value % 13);
                if (max == 2)
                {
                    removelist.Add((removelist[0] % 13) + 52);
                }
                rr.AddRange(removelist);
                List<int> tmp = new List<int>();
                CopyTo(remain, tmp);
                foreach (int r in removelist)
                {
                    tmp.Remove(r);
                }
                rr.AddRange(tmp);
                // A natural triple with one laizi: the laizi pairs the leftover natural card.
                if (max == 3 && lais.Count == 1)
                {
                    rr.Add((tmp[0] % 13) + 52);
                }
            }
            return rr;
        }
        // Plane without attachments: triples are built upward from the lowest natural rank,
        // filling with substitutes.
        if (type == 9)
        {
            List<int> rr = new List<int>();
            // If the top triple's rank, start + triples − 1, would reach 12, the plane is built
            // down from 11 instead and then sorted.
            int smart = GetSmart(remain);
            if ((smart % 13) + (temp.Count / 3) - 1 < 12)
            {
                print("飞机小于 12");
                for (int i = 0; i < temp.Count / 3; i++)
                {
                    List<int> cc = remain.FindAll(go => go % 13 == (smart % 13) + i);
                    for (int j = 0; j < 3; j++)
                    {
                        if (cc.Count > j)
                        {
                            rr.Add(cc[j]);
                        }
                        else
                        {
                            rr.Add((smart % 13) + i + 52);
                        }
                    }
                }
                return rr;
            }
            else
            {
                print("飞机大于 12");
                for (int i = 0; i < temp.Count / 3; i++)
                {
                    List<int> cc = remain.FindAll(go => go % 13 == (11 - i));
                    for (int j = 0; j < 3; j++)
                    {
                        if (cc.Count > j)
                        {
                            rr.Add(cc[j]);
                        }
                        else
                        {
                            rr.Add((11 - i) + 52);
                        }
                    }
                }

                return Sort(rr);
            }

        }
        // Plane with singles: CoreFeijiSize put attachments last, so temp.Count / 4 singles come
        // off the end (8 cards give 2 singles), the rest is rebuilt as in type 9, and the singles
        // are appended.
        if (type == 11)
        {
            List<int> othor = new List<int>();
            List<int> othor2 = new List<int>();
            CopyTo(temp, othor2);
            for (int i = 0; i < temp.Count / 4; i++)
            {
                int adddan = othor2[othor2.Count - 1];
                othor.Add(adddan);
                othor2.RemoveAt(othor2.Count - 1);
            }
            List<int> remain2 = new List<int>();
            List<int> remain3 = new List<int>();
            CopyTo(othor2, remain2);
            // remain2 is the triple part without laizis; remain3 collects those laizis.
            foreach (int temee in othor2)
            {
                if (temee % 13 == lai)
                {
                    remain2.Remove(temee);
                    remain3.Add(temee);
                }
            }
            List<int> rr = new List<int>();

            int smart = GetSmart(remain2);
            if ((smart % 13) + (othor2.Count / 3) - 1 < 12)
            {
                for (int i = 0; i < othor2.Count / 3; i++)
                {
                    List<int> cc = remain2.FindAll(go => go % 13 == (smart % 13) + i);
                    for (int j = 0; j < 3; j++)
                    {
                        if (cc.Count > j)
                        {
                            rr.Add(cc[j]);

                        }
                        else
                        {
                            rr.Add((smart % 13) + i + 52);
                        }
                    }
                }
                rr.AddRange(othor);
                return rr;
            }
            else
            {
                for (int i = 0; i < othor2.Count / 3; i++)
                {
                    List<int> cc = remain2.FindAll(go => go % 13 == (11 - i));
                    for (int j = 0; j < 3; j++)
                    {
                        if (cc.Count > j)
                        {
                            rr.Add(cc[j]);
                        }
                        else
                        {
                            rr.Add((11 - i) + 52);
                        }
                    }
                }
                rr = Sort(rr);
                rr.AddRange(othor);
                return rr;
            }

        }
        // Plane with pairs: temp.Count / 5 pairs of two cards come off the end (10 cards give 2
        // pairs and 6 triple cards).
        if (type == 12)
        {
            List<int> othor = new List<int>();
            List<int> othor2 = new List<int>();
            CopyTo(temp, othor2);
            for (int i = 0; i < temp.Count / 5; i++)
            {
                int adddan = othor2[othor2.Count - 1];
                othor.Add(adddan);
                othor2.RemoveAt(othor2.Count - 1);

                adddan = othor2[othor2.Count - 1];
                othor.Add(adddan);
                othor2.RemoveAt(othor2.Count - 1);
            }
            List<int> remain2 = new List<int>();
            List<int> remain3 = new List<int>();
            CopyTo(othor2, remain2);
            foreach (int temee in othor2)
            {
                if (temee % 13 == lai)
                {
                    remain2.Remove(temee);
                    remain3.Add(temee);
                }
            }
            List<int> rr = new List<int>();

            int smart = GetSmart(remain2);
            if ((smart % 13) + (othor2.Count / 3) - 1 < 12)
            {
                for (int i = 0; i < othor2.Count / 3; i++)
                {
                    List<int> cc = remain2.FindAll(go => go % 13 == (smart % 13) + i);
                    for (int j = 0; j < 3; j++)
                    {
                        if (cc.Count > j)
                        {
                            rr.Add(cc[j]);

                        }
                        else
                        {
                            rr.Add((smart % 13) + i + 52);
                        }
                    }
                }
                rr.AddRange(othor);
                return rr;
            }
            else
            {
                for (int i = 0; i < othor2.Count / 3; i++)
                {
                    List<int> cc = remain2.FindAll(go => go % 13 == (11 - i));
                    for (int j = 0; j < 3; j++)
                    {
                        if (cc.Count > j)
                        {
                            rr.Add(cc[j]);
                        }
                        else
                        {
                            rr.Add((11 - i) + 52);
                        }
                    }
                }
                rr = Sort(rr);
                rr.AddRange(othor);
                return rr;
            }

        }
        // Four-with-two was already ordered by CoreSiDaiEr.
        if (type == 13)
        {
            return temp;
        }
        // Four-with-two-pairs is rebuilt by CoreSiDaiErDui.
        if (type == 14)
        {
            return CoreSiDaiErDui(temp, lai);
        }

        // Types without a case here are returned as the first step left them.
        return temp;
    }

    /// <summary>
    /// 顺序排序
    /// </summary>
    public List<int> Sort(List<int> cards)
    {
        // Returns a new list ordered by value % 13 with a simple exchange sort; the input is
        // untouched and ties don't keep their order. Only the rank counts, so 65 and 66 sort with
        // ranks 0 and 1.
        List<int> temp = new List<int>();
        CopyTo(cards, temp);
        for (int i = 0; i < temp.Count; i++)
        {
            for (int j = i + 1; j < temp.Count; j++)
            {
                if (temp[i] % 13 > temp[j] % 13)
                {
                    int value = temp[i];
                    temp[i] = temp[j];
                    temp[j] = value;
                }
            }
        }
        return temp;
    }

    /// <summary>
    /// 最灵活的牌
    /// </summary>
    public int GetSmart(List<int> cards)
    {
        // Returns the first card of the lowest rank (value % 13); an empty list logs an error and
        // returns -1.
        if (cards.Count <= 0)
        {
            Debug.LogError("没有牌了");
            return -1;
        }
        int value = cards[0];
        for (int i = 1; i < cards.Count; i++)
        {
            if (value % 13 > cards[i] % 13)
            {
                value = cards[i];
            }
        }
        return value;
    }

    /// <summary>
    /// 最大牌
    /// </summary>
    public int GetMax(List<int> cards)
    {
        // Returns the first card of the highest rank; an empty list logs an error and returns -1.
        if (cards.Count <= 0)
        {
            Debug.LogError("没有牌了");
            return -1;
        }
        int value = cards[0];
        for (int i = 1; i < cards.Count; i++)
        {
            if (value % 13 < cards[i] % 13)
            {
                value = cards[i];
            }
        }
        return value;
    }
    #endregion

    /// <summary>
    /// 比牌
    /// </summary>
    public int CoreBig(List<int> c11, List<int> c22, int c1type, int c2type, int lai)
    {
        // Returns 1 when c1 beats c2, 0 when it doesn't, and -1 when two different non-bomb types
        // meet. Both sets are first rewritten by CoreChu so laizis show as rank + 52; if c1 then
        // has no value above 51, CoreChu runs on it once more.
        List<int> c1 = new List<int>();
        List<int> c2 = new List<int>();
        CopyTo(c11, c1);
        CopyTo(c22, c2);

        // CoreChu works on copies, so c11 and c22 keep the raw cards that the all-laizi bomb tests
        // below use.
        c1 = CoreChu(c1, lai, c1type);
        c2 = CoreChu(c2, lai, c2type);

        if (c1.FindAll(go => go > 51).Count == 0)
        {
            c1 = CoreChu(c1, lai, c1type);
        }

        // Type 0 or -1 for c2 means there is nothing to beat.
        if (c2type == 0 || c2type == -1)
        {
            return 1;
        }
        // Only a bomb (4) or wangza (10) can beat a different type.
        switch (c1type)
        {
            case 4:
            case 10:
                if (c1type == 4)
                {
                    switch (c2type)
                    {
                        case 4:
                        case 10:
                            if (c2type == 10)
                            {
                                // Only a bomb of four laizi-rank cards beats wangza.
                                if (c1type == 4 && c11.FindAll(go => go % 13 == lai % 13).Count == 4)
                                {
                                    return 1;
                                }
                                return 0;
                            }
                            // Bombs rank by how many values above 51 they hold: four beats all,
                            // natural beats mixed at any rank, and two naturals or two mixed bombs
                            // compare the rank of their first card. Example: [8, 21, 34, L]
                            // becomes 8,21,34,60 and loses to a natural four of rank 5.
                            int count1 = c1.FindAll(go => go > 51).Count;
                            int count2 = c2.FindAll(go => go > 51).Count;
                            Debug.Log("c1   " + count1 + "  c2  " + count2);
                            // Neither bomb has substitutes: plain rank comparison.
                            if (count1 == 0 && count2 == 0)
                            {
                                if (c1[0] % 13 > c2[0] % 13) { return 1; }
                                return 0;
                            }
                            if (count1 > 0 && count1 != 4 && count2 == 0)
                            {
                                return 0;
                            }
                            if (count1 == 0 && count2 != 4 && count2 >= 0)
                            {
                                return 1;
                            }
                            if (count1 > 0 && count2 > 0 && count1 != 4 && count2 != 4)
                            {
                                if (c1[0] % 13 > c2[0] % 13) { return 1; }
                                return 0;
                            }
                            if (count1 == 4)
                            {
                                return 1;
                            }
                            if (count2 == 4)
                            {
                                return 0;
                            }
                            break;
                        default:
                            // A bomb beats every other non-bomb type.
                            return 1;
                    }
                    break;
                }
                else if (c1type == 10) //wangza
                {
                    print("王炸");
                    // Wangza loses only to a bomb of four laizi-rank cards.
                    if (c2type == 4 && c22.FindAll(go => go % 13 == lai % 13).Count == 4)
                    {

                        return 0;
                    }
                    else
                    {
                        return 1;
                    }
                }
                break;
            default:
                // Outside bombs and wangza, the types must match.
                if (c1type != c2type)
                {
                    print("炸弹外的不同类型，无法比较");
                    return -1;
                }
                else
                {
                    if (c1type == c2type)
                    {
                        // Singles rank 66 over 65 over everything else, then by rank; other
                        // matching types compare the rank of the first card, which CoreChu puts
                        // first.
                        if (c1type == c2type && c1type == 1)
                        {
                            if (c1[0] == 66)
                            {
                                return 1;
                            }
                            else if (c1[0] == 65)
                            {
                                if (c2[0] == 66)
                                {
                                    return 0;
                                }
                                return 1;
                            }
                            else if (c2[0] >= 65)
                            {
                                return 0;
                            }
                            else if (c1[0] % 13 > c2[0] % 13)
                            {
                                return 1;
                            }
                            return 0;
                        }
                        else
                        {
                            Debug.Log(c1[0] % 13 + "  vs " + c2[0] % 13);
                            if (c1[0] % 13 > c2[0] % 13)
                            {
                                return 1;
                            }
                            return 0;
                        }
                    }
                }
                break;
        }
        return 0;
    }


    /// <summary>
    /// 打印列表
    /// </summary>
    public void DebugArray(string name, List<int> array)
    {
        // Logs the values, then their ranks (value % 13).
        Debug.Log("");
        string namess = name;
        string ncards = "   ncards   ";
        foreach (int go in array)
        {
            namess += "  " + go + ",";
            ncards += "   " + go % 13 +",";
        }
        Debug.Log(namess + ncards);
    }
}

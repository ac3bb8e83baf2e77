/*
 * Picks an opening play from a hand of integer card values. A card's rank is its value modulo 13,
 * and values of 65 and above are kept out of every rank grouping. FindFirst stores the hand in
 * handcards, then runs the Find searches in a fixed order of priority. Each search pushes
 * candidates into the shared canplay list through AddCanPlay, and FindFirst chooses from that list
 * between stages. GetDan and GetDui pick the lowest single or pair from a copy of the hand.
 * FindFirst has to run before any search because they all read handcards.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Linq;
public class FeijiType
{
    //个数
    public int feicount;

    //飞机类型
    public int type = -1;
    public List<int> cards = new List<int>();
}
/// <summary>
/// One candidate play: its type and its own copy of the cards, which AddCanPlay fills.
/// </summary>
public class CanPlayInfo
{
    public CardsType type;
    public List<int> cards = new List<int>();

}
public class PDKFirstChu : MonoBehaviour
{
    /// <summary>
    /// The hand being analysed, set by FindFirst. Findliandui replaces it with a rank-sorted copy,
    /// so the searches that run after it see the cards in rank order while the caller's list keeps
    /// its own order.
    /// </summary>
    List<int> handcards;
    /// <summary>
    /// Candidate list shared by every search; FindFirst clears it between stages and reads it after
    /// each one.
    /// </summary>
    public List<CanPlayInfo> canplay;
    /// <summary>
    /// Returns null for an empty hand or when nothing matches. Priority is airplanes, then the
    /// longest of three-with-kickers, pair runs and straights, then a pair or a single, then a
    /// bomb.
    /// </summary>
    public CanPlayInfo FindFirst(List<int> handCards, int nextPlayerCardsCount)
    {
        handcards = handCards;
        canplay = new List<CanPlayInfo>();
        if (handCards.Count == 0)
        {
            return null;
        }

        // Any airplane wins at once; the one with the most cards is kept, and on a tie the first
        // one found stays.
        FindFeiji();
        //飞机
        if (canplay.Count > 0)
        {
            CanPlayInfo fju = canplay[0];
            foreach (var item in canplay)
            {
                if (item.cards.Count > fju.cards.Count)
                {
                    fju = item;
                }
            }
            return fju;
        }

        //三带二
        canplay.Clear();
        // These three searches fill the same list, so the longest candidate across all of them
        // wins; on equal length the earliest added is kept, which favours three-with-kickers.
        FindSanDaiEr(new List<int>());
        //连对
        Findliandui(new List<int>());
        //连牌
        FindLianpai(new List<int>());

        if (canplay.Count > 0)
        {
            CanPlayInfo sandaier = canplay[0];
            foreach (var item in canplay)
            {
                if (item.cards.Count > sandaier.cards.Count)
                {
                    sandaier = item;
                }
            }
            return sandaier;
        }

        //对子
        FinddanDui(new List<int>());

        CanPlayInfo dui = null;
        CanPlayInfo zhang = null;
        if (canplay.Count > 0)
        {
            // Nothing was found above, so canplay holds only pairs here. The first is the lowest
            // natural pair when one exists, because FinddanDui adds those before wildcard pairs
            // and split triples.
            dui = canplay[0];
        }

        // When the next player has one card left, a pair comes first, and failing that the highest
        // single.
        if (nextPlayerCardsCount == 1 && dui != null)
        {
            return dui;
        }

        //单张
        canplay.Clear();
        FindDanzhang();

        if (nextPlayerCardsCount == 1 && canplay.Count > 0)
        {
            // Singles are added in ascending rank and a lone card of 65 or above comes last, so
            // the last entry is the highest single.
            return canplay[canplay.Count - 1];
        }

        if (canplay.Count > 0)
        {
            zhang = canplay[0];
        }

        if (dui != null && zhang == null)
        {
            return dui;
        }

        if (dui == null && zhang != null)
        {
            return zhang;
        }

        if (dui != null && zhang != null)
        {
            // Plays whichever of the first pair and the first single has the lower rank; e.g. a
            // pair of rank 2 against a single of rank 6 returns the pair.
            if (dui.cards[0] % 13 < zhang.cards[0] % 13)
            {
                return dui;
            }
            else
            {
                return zhang;
            }
        }

        //炸
        FindZhadan(new List<int>());

        if (canplay.Count > 0)
        {
            return canplay[0];
        }

        return null;
    }

    /// <summary>
    /// 连牌,5张以上点数由小到大的连续牌
    /// </summary>
    /// <param name="laizis"></param>
    void FindLianpai(List<int> laizis)
    {
        int minLianpaiLength = 5;           //最小连牌长度
        List<int> addlai = new List<int>();
        // The pool is ranks 0 to 11 holding one to three cards; ranks with four cards, rank 12 and
        // values of 65 or more never join a straight.
        for (int i = 0; i < 12; i++)        //去除炸弹牌
        {
            List<int> pails = handcards.FindAll(go => go < 65 && go % 13 == i);

            if (pails.Count <= 3 && pails.Count > 0)
            {
                addlai.AddRange(pails);
            }
        }
        addlai = Sort(addlai);

        int currendex = 0;
        int currencard = -1;

        for (int i = 0; i < addlai.Count; i++)
        {
            // A new run starts at the first card of each rank, so every rank in the pool is tried
            // as the low end.
            if (currencard % 13 != addlai[i] % 13)
            {
                currencard = addlai[i];

                List<int> lianpai = new List<int>();
                int currnum = laizis.Count;
                currendex = i;

                // Walks upward one rank at a time and takes one card per rank, moving currendex
                // past that rank's extra copies. A missing rank uses a wildcard from the end of
                // laizis or ends the run; FindFirst passes laizis empty.
                for (int j = addlai[currendex] % 13; j < addlai[addlai.Count - 1] + 1; j++)
                {
                    int count = addlai.FindAll(go => go % 13 == j).Count;

                    if (count >= 1)
                    {
                        lianpai.Add(addlai[currendex]);
                        currendex += 1;

                        for (int k = 1; k < count; k++)
                        {
                            currendex += 1;
                        }
                    }
                    else
                    {
                        if (currnum < 1)
                        {
                            break;
                        }
                        currnum -= 1;
                        lianpai.Add(laizis[currnum]);
                    }

                    // Once the pool is used up, the remaining wildcards extend the run at its top
                    // end.
                    if (currendex >= addlai.Count && lianpai.Count + currnum >= minLianpaiLength)
                    {
                        for (int k = currnum, n = 0; n < k; ++n)
                        {
                            currnum -= 1;
                            lianpai.Add(laizis[currnum]);

                            if (lianpai.Count >= minLianpaiLength)
                            {
                                AddCanPlay(lianpai, CardsType.lianpai);
                            }
                        }
                    }

                    // Every length from 5 up is recorded, since AddCanPlay copies the list. E.g.
                    // single cards at ranks 0 to 5 give runs of 5 and 6 from rank 0 and one run of
                    // 5 from rank 1.
                    if (lianpai.Count >= minLianpaiLength)
                    {
                        AddCanPlay(lianpai, CardsType.lianpai);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Finds runs of consecutive pairs over the same pool as FindLianpai. From each starting rank
    /// it takes two cards per rank, skipping extra copies, and records every run of two or more
    /// pairs. E.g. two cards at each of ranks 3, 4 and 5 give runs of 4 and 6 cards from rank 3 and
    /// a run of 4 from rank 4.
    /// </summary>
    public void Findliandui(List<int> laizis)
    {
        List<int> addliandui = new List<int>();
        List<List<int>> leftCards = new List<List<int>>();
        List<int> single = new List<int>();
        for (int i = 0; i < 12; i++)        //去除炸弹牌
        {
            single = handcards.FindAll(go => go < 65 && go % 13 == i);
            if (single.Count <= 3 && single.Count > 0)
            {
                addliandui.AddRange(single);
            }
        }

        int minduiCount = 2;

        // Replaces the field with a sorted copy; every later search in FindFirst reads this order.
        handcards = Sort(handcards);
        int currendex = 0;
        int currencard = -1;

        for (int i = 0; i < addliandui.Count; i++)
        {
            if (currencard % 13 != addliandui[i] % 13)
            {
                currencard = addliandui[i];

                List<int> zi = new List<int>();
                int currnum = laizis.Count;

                currendex = i;
                for (int j = addliandui[currendex] % 13; j < addliandui[addliandui.Count - 1] + 1; j++)
                {
                    int count = addliandui.FindAll(go => go % 13 == j).Count;

                    if (count >= minduiCount)
                    {
                        zi.Add(addliandui[currendex]);
                        currendex += 1;

                        zi.Add(addliandui[currendex]);
                        currendex += 1;

                        for (int k = minduiCount; k < count; k++)
                        {
                            currendex += 1;
                        }
                    }
                    else if (count == 1)
                    {
                        zi.Add(addliandui[currendex]);
                        currendex += 1;

                        // Without a wildcard the run ends here. The unmatched card just added is
                        // never recorded because the loop exits before the checks below.
                        if (currnum < 1)
                        {
                            break;
                        }
                        currnum -= 1;
                        zi.Add(laizis[currnum]);
                    }
                    else if (count == 0)
                    {
                        if (currnum < minduiCount)
                        {
                            break;
                        }
                        currnum -= 1;
                        zi.Add(laizis[currnum]);
                        currnum -= 1;
                        zi.Add(laizis[currnum]);
                    }

                    // At the end of the pool, two spare wildcards add one more pair. The continue
                    // skips the general check below so the same run is not added twice.
                    if (currendex >= addliandui.Count && zi.Count + currnum >= minduiCount * 2)
                    {
                        if (currnum >= minduiCount)
                        {
                            currnum -= 1;
                            zi.Add(laizis[currnum]);
                            currnum -= 1;
                            zi.Add(laizis[currnum]);

                            if (zi.Count / 2 < minduiCount)
                            {
                                break;
                            }

                            AddCanPlay(zi, CardsType.liandui);
                            continue;
                        }
                        else
                        {
                            if (zi.Count / 2 >= minduiCount)
                            {
                                AddCanPlay(zi, CardsType.liandui);
                                continue;
                            }
                        }
                    }

                    if (zi.Count / 2 >= minduiCount)
                    {
                        AddCanPlay(zi, CardsType.liandui);
                    }
                }
            }
        }
    }


    /// <summary>
    /// Builds a triple with kickers. Each rank 0 to 12 with one to three cards under 65 is topped
    /// up to three with wildcards and removed from a copy of the hand. It is then given the lowest
    /// pair or the two lowest singles from what is left.
    /// </summary>
    public void FindSanDaiEr(List<int> laizis)
    {
        if (handcards.Count < 3)
        {
            return;
        }

        List<int> pais = new List<int>();
        List<List<int>> leftPails = new List<List<int>>();
        for (int i = 0; i < 13; i++)
        {
            pais = handcards.FindAll(go => go < 65 && go % 13 == i);
            if (pais.Count >= 1 && pais.Count < 4)
            {
                leftPails.Add(pais);
            }
        }

        foreach (var item in leftPails)
        {
            // With no wildcards, only ranks holding exactly three cards qualify.
            if (item.Count + laizis.Count >= 3)
            {
                List<int> sandaier = new List<int>();
                CopyTo(item, sandaier);

                List<int> leftlaizi = new List<int>();
                CopyTo(laizis, leftlaizi);
                // Wildcards used for the triple are removed from leftlaizi so that GetDui cannot
                // use them again.
                foreach (var lai in laizis)
                {
                    if (sandaier.Count == 3)
                    {
                        break;
                    }
                    else
                    {
                        leftlaizi.Remove(lai);
                        sandaier.Add(lai);
                    }
                }

                List<int> leftPais = new List<int>();
                CopyTo(handcards, leftPais);
                foreach (var san in sandaier)
                {
                    leftPais.Remove(san);
                }

                // GetDui may take a wildcard out of leftlaizi. dan1 is removed before the second
                // lookup so that dan2 is a different card; a kicker that is missing comes back as
                // -1.
                List<int> dui = GetDui(leftPais, leftlaizi, false);
                int dan1 = GetDan(leftPais, false);
                leftPais.Remove(dan1);
                int dan2 = GetDan(leftPais, false);

                if (dui.Count > 1)
                {
                    // The pair wins when its rank is at or below either single's. E.g. triple of
                    // rank 5, pair of rank 2, single of rank 7: dan1 is the rank 7 card, dan2
                    // splits the pair, and 2 ≤ 7, so the pair is attached.
                    if (dui[0] % 13 <= dan1 % 13 || dui[0] % 13 <= dan2 % 13)
                    {
                        sandaier.AddRange(dui);
                        AddCanPlay(sandaier, CardsType.sandaier);
                        continue;
                    }
                }

                // In short hands, exactly three cards play the triple alone and four cards play it
                // with the one single. Any other hand missing a kicker gives nothing for this
                // rank.
                if (dan1 == -1 && dan2 == -1 && handcards.Count == 3)
                {
                    AddCanPlay(sandaier, CardsType.sandaier);
                    continue;
                }
                else if (dan1 != -1 && dan2 == -1 && handcards.Count == 4)
                {
                    sandaier.Add(dan1);
                    AddCanPlay(sandaier, CardsType.sandaier);
                    continue;
                }
                else if (dan1 == -1 || dan2 == -1)
                {
                    continue;
                }

                sandaier.Add(dan1);
                sandaier.Add(dan2);
                AddCanPlay(sandaier, CardsType.sandaier);
            }
        }
    }

    /// <summary>
    /// 对子
    /// </summary>
    /// <param name="laizis"></param>
    public void FinddanDui(List<int> laizis)
    {
        // FindFirst takes the first pair, so the order here matters: natural pairs in ascending
        // rank, then each single joined with a wildcard, then the first two cards of each triple.
        List<int> zhang = new List<int>();
        List<List<int>> zhangs = new List<List<int>>();
        for (int i = 0; i < 13; i++)
        {
            zhang = handcards.FindAll(go => go < 65 && go % 13 == i);
            if (zhang.Count > 0 && zhang.Count < 4)
            {
                zhangs.Add(zhang);
            }
        }

        //正常的对子
        foreach (var item in zhangs)
        {
            if (item.Count == 2)
            {
                AddCanPlay(item, CardsType.duizi);
            }
        }

        if (laizis.Count > 0)
        {
            foreach (var item in zhangs)
            {
                if (item.Count == 1)
                {
                    List<int> zizi = new List<int>();
                    zizi.Add(item[0]);
                    // The same first wildcard is paired with every single; each result is a
                    // separate option.
                    zizi.Add(laizis[0]);
                    AddCanPlay(zizi, CardsType.duizi);
                }
            }
        }

        //拆三张
        foreach (var item in zhangs)
        {
            if (item.Count == 3)
            {
                List<int> duis = new List<int>();
                duis.Add(item[0]);
                duis.Add(item[1]);
                AddCanPlay(duis, CardsType.duizi);
            }
        }
    }

    public void FindDanzhang()
    {
        List<int> zhang = new List<int>();
        for (int i = 0; i < 13; i++)
        {
            // A single is a rank with exactly one card under 65, taken in ascending rank. A card
            // of 65 or more is added afterwards only when it is the only one in the hand.
            zhang = handcards.FindAll(go => go < 65 && go % 13 == i);
            if (zhang.Count == 1 && zhang[0] % 13 >= 0)
            {
                List<int> pail = new List<int>();
                pail.Add(zhang[0]);
                AddCanPlay(pail, CardsType.danzhang);
            }
        }

        zhang = handcards.FindAll(go => go >= 65);
        if (zhang.Count == 1)
        {
            List<int> cards = new List<int>();
            cards.Add(zhang[0]);
            AddCanPlay(cards, CardsType.danzhang);
        }
    }

    public void FindZhadan(List<int> laizis)
    {
        List<int> zhadan = new List<int>();
        int boom = 1;
        if (boom <= 0)
        {
            for (int i = 0; i < 13; i++)
            {
                zhadan = handcards.FindAll(go => go < 65 && go % 13 == i);
                if (zhadan.Count > 0 && zhadan.Count + laizis.Count >= 4)
                {
                    if (boom < 0)
                    {
                        List<int> zhadanss = new List<int>();
                        CopyTo(zhadan, zhadanss);
                        foreach (var item in laizis)
                        {
                            if (zhadanss.Count == 4)
                            {
                                break;
                            }
                            else
                            {
                                zhadanss.Add(item);
                            }
                        }
                        AddCanPlay(zhadanss, CardsType.zhadan);
                        continue;
                    }
                    else if (boom == 0)
                    {
                        if (zhadan[0] % 13 >= 0)
                        {
                            List<int> zhadanss = new List<int>();
                            CopyTo(zhadan, zhadanss);
                            foreach (var item in laizis)
                            {
                                if (zhadanss.Count == 4)
                                {
                                    break;
                                }
                                else
                                {
                                    zhadanss.Add(item);
                                }
                            }
                            AddCanPlay(zhadanss, CardsType.zhadan);
                        }

                        if (zhadan.Count == 4)
                        {
                            List<int> zhadanss = new List<int>();
                            CopyTo(zhadan, zhadanss);
                            AddCanPlay(zhadanss, CardsType.zhadan);
                        }
                    }
                }
            }
            //闷的炸弹
            if (laizis.Count == 4)
            {
                AddCanPlay(laizis, CardsType.zhadan);
            }
        }

        // With boom set to 1, this branch builds the bombs: each rank with exactly four cards
        // under 65 in ascending rank, then laizis itself when it holds four cards.
        if (boom == 1)
        {
            //直接炸
            for (int i = 0; i < 13; i++)
            {
                zhadan = handcards.FindAll(go => go < 65 && go % 13 == i);
                if (zhadan.Count == 4 && zhadan[0] % 13 >= 0)
                {
                    AddCanPlay(zhadan, CardsType.zhadan);
                }
            }
            //闷的炸弹
            if (laizis.Count == 4)
            {
                AddCanPlay(laizis, CardsType.zhadan);
            }
        }
    }

    /// <summary>
    /// Finds runs of triples at consecutive ranks, using only ranks 0 to 11 with exactly three
    /// cards under 65. The chain grows while ranks stay consecutive and is cleared at a gap. After
    /// each step, a copy of the whole chain is tried with kicker types 0, 1 and 2. E.g. triples at
    /// ranks 2, 3 and 4 try a 6-card chain, then a 9-card chain.
    /// </summary>
    void FindFeiji()
    {
        List<int> feilai = new List<int>();
        List<List<int>> feilais = new List<List<int>>();
        for (int i = 0; i < 12; i++)        //去除炸弹牌
        {
            feilai = handcards.FindAll(go => go < 65 && go % 13 == i);
            if (feilai.Count >= 2 && feilai.Count < 4)
            {
                if (feilai.Count == 3)
                {
                    feilais.Add(feilai);
                }
            }
        }
        int currencard = 0;
        List<int> addfeilai = new List<int>();
        for (int i = 0; i < feilais.Count - 1; i++) //连续飞机
        {
            if (currencard == 0)
            {
                currencard = feilais[i][0] % 13;
            }

            if (feilais[i][0] % 13 + 1 == feilais[i + 1][0] % 13)
            {
                print(feilais[i][0] % 13 + "    " + feilais[i + 1][0] % 13);

                // The lower triple is added only when a chain starts; later steps append just the
                // next triple.
                if (addfeilai.Count == 0)
                {
                    addfeilai.AddRange(feilais[i]);
                }

                addfeilai.AddRange(feilais[i + 1]);

                for (int j = 0; j < 3; j++)
                {
                    List<int> feijis = new List<int>();
                    CopyTo(addfeilai, feijis);

                    // The same copy is passed as both adds and PlayCards, so anything ADDFeiji
                    // appends to adds also shows in PlayCards.
                    ADDFeiji(feijis, j, feijis, new List<int>());
                }
            }
            else
            {
                currencard = feilais[i + 1][0];
                addfeilai.Clear();
            }
        }
    }

    /// <summary>
    /// 加入飞机
    /// </summary>
    /// <param name="adds">添加的飞机牌</param>
    /// <param name="type">飞机类型 0:三个,1:带2,2:带2对</param>
    /// <param name="PlayCards">已出的飞机牌数</param>
    /// <param name="rLais">可替代的癞子</param>
    public void ADDFeiji(List<int> adds, int type, List<int> PlayCards, List<int> rLais)
    {
        List<int> coupleCards = new List<int>();
        if (type == 0)
        {
            // The bare chain is recorded only when it makes up the whole hand.
            if (adds.Count == handcards.Count)              //全是飞机牌
            {
                coupleCards.Add(adds[0]);
                AddCanPlay(adds, CardsType.feiji);
            }

            return;
        }

        List<int> leftHands = new List<int>();
        CopyTo(handcards, leftHands);

        // leftHands is the hand minus the chain; each Remove takes out one matching value.
        foreach (var card in adds)
        {
            if (leftHands.Contains(card))
            {
                leftHands.Remove(card);
            }
        }

        if (type == 1)
        { //带排
            // This is read before adds grows, because adds and PlayCards are one list here. A hand
            // too small for five cards per triple plays the chain plus everything left. E.g. a
            // 6-card chain in a 9-card hand gives 2*5 = 10 > 9, so the other 3 cards are attached.
            // Larger hands get no candidate of this type.
            if (PlayCards.Count / 3 * 5 > handcards.Count)
            {
                adds.AddRange(leftHands);
                AddCanPlay(adds, CardsType.feijidaiyi);
                coupleCards.Add(adds[0]);
            }
        }
        else if (type == 2)
        {                  //带对
            List<int> feijidui = new List<int>();
            // One kicker choice per triple; chosen cards leave leftHands so the next triple gets
            // different ones.
            for (int i = 0; i < PlayCards.Count / 3; i++)
            {
                List<int> dui = GetDui(leftHands, rLais, false);

                int dan1 = GetDan(leftHands, false);                    //不拆炸弹单数
                leftHands.Remove(dan1);
                int dan2 = GetDan(leftHands, false);
                // dan1 was taken out only so that dan2 differs; it goes back and is removed again
                // below only if the singles are used.
                leftHands.Add(dan1);

                if (dui.Count > 1)
                {
                    if (dui[0] % 13 <= dan1 % 13 || dui[0] % 13 <= dan2 % 13)
                    {
                        feijidui.AddRange(dui);
                        foreach (var card in dui)
                        {
                            leftHands.Remove(card);                             //对子优先
                        }
                        continue;
                    }
                }
                // If the pair wasn't taken and two singles can't be found, no candidate is added
                // at all.
                if (dan1 == -1 || dan2 == -1)             //剩余牌不构成飞机
                {
                    return;
                }

                if (dan1 != -1 && dan2 != -1)
                {
                    feijidui.Add(dan1);
                    feijidui.Add(dan2);
                    leftHands.Remove(dan1);
                    leftHands.Remove(dan2);
                }
            }

            adds.AddRange(feijidui);
            AddCanPlay(adds, CardsType.feijidaier);
            coupleCards.Add(adds[0]);
        }
    }

    /// <summary>
    /// Returns the cheapest single card, or -1. First a rank with exactly one card, in ascending
    /// rank; then 65 or 66 when only one of the two is present; then the first card of the lowest
    /// pair, then of the lowest triple. Four-card ranks are split only when splitBoom is true.
    /// </summary>
    int GetDan(List<int> rHands, bool splitBoom = false)                               //获取最小的单牌;
    {
        List<int> pails = new List<int>();
        for (int i = 0; i < 13; i++)                            //不优先拆对，三，炸
        {
            pails = rHands.FindAll(Go => Go < 65 && Go % 13 == i);
            if (pails.Count == 1)
            {
                return pails[0];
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

        for (int i = 0; i < 13; i++)                            //拆对
        {
            pails = rHands.FindAll(Go => Go < 65 && Go % 13 == i);
            if (pails.Count == 2)
            {
                return pails[0];
            }
        }

        for (int i = 0; i < 13; i++)                            //拆三
        {
            pails = rHands.FindAll(Go => Go < 65 && Go % 13 == i);
            if (pails.Count == 3)
            {
                return pails[0];
            }
        }

        if (splitBoom == false)
        {
            return -1;
        }

        for (int i = 0; i < 13; i++)                            //拆炸
        {
            pails = rHands.FindAll(Go => Go < 65 && Go % 13 == i);
            if (pails.Count == 4)
            {
                return pails[0];
            }
        }

        return -1;
    }

    /// <summary>
    /// Returns the lowest pair or an empty list. It tries an exact pair, then two cards of the
    /// lowest triple, then a single plus either i % 13 + 52 (when ismt52) or rLaizis[0]. That last
    /// case removes rLaizis[0] from the caller's list. Callers test Count &gt; 1 to see whether a
    /// pair was found.
    /// </summary>
    List<int> GetDui(List<int> rHands, List<int> rLaizis, bool ismt52 = true)          //获取最小的对子;
    {
        List<int> pails = new List<int>();
        for (int i = 0; i < 13; i++)                            //不拆炸不拆三
        {
            pails = rHands.FindAll(Go => Go < 65 && Go % 13 == i);
            if (pails.Count == 2)
            {
                return pails;
            }
        }

        for (int i = 0; i < 13; i++)                            //不优先拆三
        {
            pails = rHands.FindAll(Go => Go < 65 && Go % 13 == i);
            if (pails.Count == 3)
            {
                List<int> dui = new List<int>();
                dui.Add(pails[0]);
                dui.Add(pails[1]);
                return dui;
            }
        }

        if (rLaizis.Count >= 1)
        {
            for (int i = 0; i < 13; i++)                            //单张配癞子
            {
                pails = rHands.FindAll(Go => Go < 65 && Go % 13 == i);
                if (pails.Count == 1)
                {
                    if (ismt52)
                    {
                        pails.Add(i % 13 + 52);
                    }
                    else
                    {
                        pails.Add(rLaizis[0]);
                    }
                    rLaizis.Remove(rLaizis[0]);
                    return pails;
                }
            }
        }

        return new List<int>();
    }

    /// <summary>
    /// 增加可以出的牌
    /// </summary>
    /// <param name="cards"></param>
    /// <param name="type"></param>
    public void AddCanPlay(List<int> cards, CardsType type)
    {
        Dictionary<int, List<int>> dics = new Dictionary<int, List<int>>();
        dics[(int)type] = cards;

        // The candidate keeps its own copy of cards, so callers can go on growing or reusing their
        // list after adding it.
        CanPlayInfo can = new CanPlayInfo();
        can.type = type;
        can.cards.AddRange(cards);
        canplay.Add(can);
    }

    public List<int> Sort(List<int> cards)
    {
        // Returns a new list ordered by rank, using pairwise swaps; the input is left unchanged.
        // E.g. [20, 3] has ranks 7 and 3 and becomes [3, 20].
        List<int> res = new List<int>();
        CopyTo(cards, res);

        int left;
        for (int i = 0; i < res.Count; i++)
        {
            for (int j = i + 1; j < res.Count; j++)
            {
                if (res[i] % 13 > res[j] % 13)
                {
                    left = res[i];
                    res[i] = res[j];
                    res[j] = left;
                }
            }
        }
        return res;
    }

    public void CopyTo(List<int> from, List<int> to)
    {
        // Clears the target first, so it ends up holding exactly the elements of from.
        to.Clear();
        foreach (var item in from)
        {
            to.Add(item);
        }
    }
}

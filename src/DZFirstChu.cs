/*
 * Picks the opening play for a hand of integer card codes, where value % 13 is the rank and cards
 * valued 65 or more sit outside the rank groups. FindFirst copies the hand into the shared
 * handcards field and moves the laizi cards into laizis. It then runs the Find* methods in stages.
 * Each stage appends candidates to the shared canplay list through AddCanPlay, and its pick is
 * returned before canplay is cleared for the next stage. GetDan and GetDui pick the extra cards
 * added to triples, and Sort and CopyTo are list helpers the finders share.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
//某人的出牌类，可能是玩家本人，也可能是机器人
public class DZFirstChu : MonoBehaviour
{

    /// <summary>
    /// Working copy of the hand with laizi cards removed; every finder reads it, and Findliandui
    /// replaces it with a rank-sorted copy that later finders then see.
    /// </summary>
    List<int> handcards = new List<int>();
    /// <summary>
    /// Rank (value % 13) that marks laizi cards; set on each FindFirst call before any finder runs.
    /// </summary>
    private int laizi;

    /// <summary>
    /// Laizi cards pulled from the hand; finders borrow them to fill missing cards but never remove
    /// them from this list.
    /// </summary>
    List<int> laizis = new List<int>();

    //当前手中可以用来出的牌
    public List<CanPlayInfo> canplay = new List<CanPlayInfo>();

    /// <summary>
    /// 如果是三带二，去掉的三张牌，要尽量导致手中没有炸弹,原则上是四张牌 lai张数为0
    /// </summary>
    private bool SandaierHaveZhadan(List<int> handcards, int laiCount)
    {
        // Two or more laizi cards count as enough to form a bomb, whatever the combo holds.
        if (laiCount >= 2)
        {
            return true;
        }
        else
        {

            for (int num = 0; num < 13; num++)
            {
                // Counts only cards below 52 that are not of the laizi rank; with one laizi card,
                // three natural sevens give 3 + 1 = 4, so the combo counts as holding a bomb.
                if (handcards.FindAll(go => go < 64 && go % 13 != laizi && go < 52 && go % 13 == num).Count + laiCount >= 4)
                {
                    return true;
                }
            }

            return false;
        }
    }
    /// <summary>
    /// 得到起始出牌，对于首位开始的玩家，第一手需要有些起始牌型，当作为前溜时，会根据下家出牌有所不同。
    /// </summary>
    /// <returns></returns>
    public CanPlayInfo FindFirst(DZCore core, List<int> handCards, int nextPlayerCardsCount, int laizi)
    {
        // Stored in the field because the finders and SandaierHaveZhadan read laizi rather than
        // taking it as a parameter.
        this.laizi = laizi; //癞子牌

        // The caller's handCards list is not changed; later checks that use handCards.Count
        // therefore include the laizi cards.
        CopyTo(handCards, handcards);

        if (handcards.Count == 0)
        {
            return null;
        }

        //找出手牌中的癞子牌
        laizis.Clear();
        // Only values below 64 count as laizi, so cards of 65 and up are never pulled out even if
        // their value % 13 matches.
        foreach (int a in handcards)
        {
            if (a % 13 == laizi && a < 64)
            {
                laizis.Add(a);
            }
        }

        // Removing in a second loop avoids changing handcards while the foreach above walks it.
        foreach (int a in laizis)
        {
            handcards.Remove(a);
        }

        canplay = new List<CanPlayInfo>();

        // A feiji is tried first; when several were found, the one with the most cards wins, and
        // on a tie the earliest found is kept because the comparison is strict.
        FindFeiji();

        if (canplay.Count > 0)
        {
            CanPlayInfo info = canplay[0];
            // FindFeiji emits each run with no extras, with singles and with pairs, so the longest
            // one carries the most extra cards.
            foreach (CanPlayInfo cp in canplay)
            {
                if (cp.cards.Count > info.cards.Count)
                {
                    info = cp;
                }
            }
            return info;
        }
        canplay.Clear();

        // Exactly four natural cards left (laizi cards excluded): an empty laizi list is passed,
        // so only a natural four-of-a-kind qualifies.
        if (handcards.Count == 4) //最后四张牌，就按照炸弹。
        {
            FindZhadan(new List<int>());
            if (canplay.Count > 0)
            {
                return canplay[0];
            }
        }

        // These three finders all add to the same canplay list, so liandui, lianpai and triple
        // combos compete on card count below.
        Findliandui(laizis);

        FindLianpai(laizis); //这里包括了顺子


        //优先判断可以带出去的	
        FindSanDaiEr(laizis);

        // On a tie in card count, candidates from Findliandui win over those from FindLianpai, and
        // both win over triples, because of the order they were added.
        if (canplay.Count > 0)
        {
            CanPlayInfo info = canplay[0];
            foreach (CanPlayInfo cp in canplay)
            {
                if (cp.cards.Count > info.cards.Count)
                {
                    info = cp;
                }
            }
            // Triple-based picks go through extra checks; a pick that fails them is dropped and
            // play falls through to pairs and singles.
            if ((info.type == CardsType.sandaier || info.type == CardsType.sandaiyi || info.type == CardsType.santiao))
            {
                bool isSandaierZhadan = false;
                if (info.type == CardsType.sandaier)  //如果是三代二，还要判断是否存在过多的炸弹。
                {
                    // The check runs on the combo's own cards plus the count of laizi cards held,
                    // not on the full hand.
                    isSandaierZhadan = SandaierHaveZhadan(info.cards, laizis.Count);
                }

                if (!isSandaierZhadan)
                {
                    // Rank 12 is the highest rank value; such a triple is returned only when
                    // core.CoreRemoveNextCanOnce returns true or the combo uses every card in the
                    // hand.
                    if (info.cards[0] % 13 == 12)
                    {
                        if (core.CoreRemoveNextCanOnce(handCards, info.cards, laizi) || handCards.Count == info.cards.Count)
                        {
                            return info;
                        }
                    }
                    else
                        return info;
                }

            }
            else
            {
                return info;
            }
        }

        canplay.Clear();

        // Pairs are listed in ascending rank, so canplay[0] is the lowest pair and the last entry
        // is the highest.
        FinddanDui(laizis);

        CanPlayInfo info1 = null;
        CanPlayInfo info2 = null;

        if (canplay.Count > 0)
        {
            // When the next player holds two cards, the highest pair is led unless our own hand is
            // just that pair.
            if (nextPlayerCardsCount == 2)
            {
                if (handCards.Count == 2)
                {
                    info1 = canplay[0];
                }
                else
                {
                    // Example: with pairs of rank 3 and 9, rank 9 is chosen here.
                    info1 = canplay[canplay.Count - 1];
                }
            }
            else
            {
                info1 = canplay[0];
            }
        }

        // When the next player holds one card, a pair is led before any single is considered.
        if (nextPlayerCardsCount == 1 && info1 != null)
            return info1;

        canplay.Clear();
        FindDanzhang();
        // With the next player on one card, the last single is led; a lone card of value 65 or
        // more is added after the ranked singles, so it is chosen when present.
        if (nextPlayerCardsCount == 1 && canplay.Count > 0)
            return canplay[canplay.Count - 1];

        if (canplay.Count > 0)
        {
            info2 = canplay[0];
        }

        if (info1 != null && info2 == null)
        {
            return info1;
        }
        else if (info1 == null && info2 != null)
        {
            return info2;
        }
        else if (info1 != null && info2 != null)
        {
            // Both exist: the lower rank is led, and a tie goes to the pair. Example: a pair of
            // rank 4 and a single of rank 4 leads the pair.
            if (info1.cards[0] % 13 <= info2.cards[0] % 13)
            {
                return info1;
            }
            else
            {
                return info2;
            }
        }


        canplay.Clear();

        // Bombs are used only when no pair or single is left; the empty list again limits them to
        // natural four-of-a-kind.
        FindZhadan(new List<int>());
        if (canplay.Count > 0)
        {
            return canplay[0];
        }

        canplay.Clear();

        // Reached only after bombs fail; the combo is the two cards valued 65 or more together.
        FindshuangWangza();
        if (canplay.Count > 0)
        {
            return canplay[0];
        }

        if (canplay.Count == 0 && laizis.Count > 0)
        {
            // Last resort when only laizi cards remain: they are played as they are, with the type
            // cast from their count.
            return new CanPlayInfo() { cards = laizis, type = (CardsType)laizis.Count };
        }

        return null;
    }




    /// <summary>
    /// Finds lianpai runs of five or more ranks from ranks 0 to 11, filling gaps with laizi cards
    /// and emitting every prefix that reaches the minimum length.
    /// </summary>
    private void FindLianpai(List<int> laizis)
    {
        int dw = 5; //顺子的最小长度
        List<int> ts = new List<int>();
        //行转列
        for (int i = 0; i < 12; i++)
        {
            // A rank with four copies is left out entirely, so bomb cards are never split into a
            // run.
            List<int> l = handcards.FindAll(go => go < 65 && go % 13 == i);
            if (l.Count <= 3 && l.Count > 0)
            {
                ts.AddRange(l);
            }
        }
        ts = Sort(ts);
        //找到相邻数字
        int xx = 0; //判断是否连续的标记
        int tempx = -1; //校验位置
        // Each distinct rank in ts is tried as a run start; tempx holds the previous start, and -1
        // % 13 is -1 in C#, so the first card always starts a run.
        for (int i = 0; i < ts.Count; i++)
        {
            if (tempx % 13 != ts[i] % 13)
            {
                tempx = ts[i];
                List<int> templist = new List<int>();
                int tFeng = laizis.Count;
                xx = i;
                // Walks ranks upward from the start; xx stays on the first card of rank j because
                // ts is sorted by rank. Example with ranks 2, 3, 5, 6, 7 and one laizi: 2 and 3
                // are added, 4 takes the laizi, 6 emits five cards, 7 emits six, and 8 stops the
                // walk.
                for (int j = ts[xx] % 13; j < ts[ts.Count - 1] + 1; j++)
                {
                    // One card per rank goes into the run; the other copies of that rank are
                    // skipped by advancing xx past them.
                    List<int> temp1 = ts.FindAll(go => go % 13 == j);
                    if (temp1.Count >= 1)
                    {
                        templist.Add(ts[xx]);
                        xx++;
                        for (int uu = 1; uu < temp1.Count; uu++)
                        {
                            xx++;
                        }
                    }
                    else
                    {
                        // Laizi cards are taken from the end of laizis with a per-start budget, so
                        // each start may use all of them again.
                        if (tFeng < 1)
                        {
                            break;
                        }
                        tFeng--;
                        templist.Add(laizis[tFeng]);
                    }
                    // Every length from five up to twelve is emitted as its own candidate, so one
                    // run yields several candidates of different lengths.
                    if (templist.Count >= dw && templist.Count < 13)
                    {
                        AddCanPlay(templist, CardsType.lianpai);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Finds liandui runs of three or more consecutive pairs from ranks 0 to 11, using one laizi
    /// card per single and two per missing rank.
    /// </summary>
    public void Findliandui(List<int> laizis)
    {
        List<int> list = new List<int>();

        #region 把试探剔除（组装是否成对）
        List<int> temp = new List<int>();
        //行转列
        for (int i = 0; i < 12; i++)
        {
            // Looping ranks upward leaves list grouped by ascending rank, which the index walk
            // below relies on; four-of-a-kind ranks are left out.
            temp = handcards.FindAll(go => go < 65 && go % 13 == i);
            if (temp.Count <= 3 && temp.Count > 0)
            {
                list.AddRange(temp);
            }
        }
        #endregion

        int dw = 3; //连对的最小对数
        // This sorted copy replaces the shared field, so later finders get handcards in rank
        // order; the walk below uses list, not handcards.
        handcards = Sort(handcards);
        int xx = 0; //判断是否连续的标记
        int tempx = -1; //校验位置
        for (int i = 0; i < list.Count; i++)
        {
            if (tempx % 13 != list[i] % 13)
            {
                tempx = list[i];
                List<int> templist = new List<int>();
                int tFeng = laizis.Count;
                xx = i;
                // Same start-and-walk scheme as FindLianpai, with two cards taken per rank and the
                // extra copies of a triple skipped.
                for (int j = list[xx] % 13; j < list[list.Count - 1] + 1; j++)
                {
                    List<int> temp1 = list.FindAll(go => go % 13 == j);
                    if (temp1.Count >= 2)
                    {
                        templist.Add(list[xx]);
                        xx++;
                        templist.Add(list[xx]);
                        xx++;
                        for (int uu = 2; uu < temp1.Count; uu++)
                        {
                            xx++;
                        }
                    }
                    else if (temp1.Count == 1)
                    {
                        // The single is added before the laizi check; if none is left, the loop
                        // breaks before the length check, so the odd-length list is never emitted.
                        templist.Add(list[xx]);
                        xx++;
                        if (tFeng < 1)
                        {
                            break;
                        }
                        tFeng--;
                        templist.Add(laizis[tFeng]);
                    }
                    else if (temp1.Count == 0)
                    {
                        // A missing rank needs two laizi cards, taken from the end of laizis.
                        if (tFeng < 2)
                        {
                            break;
                        }
                        tFeng--;
                        templist.Add(laizis[tFeng]);
                        tFeng--;
                        templist.Add(laizis[tFeng]);
                    }
                    // Integer division counts whole pairs: six cards emit a three-pair liandui,
                    // and each later pair adds a longer candidate.
                    if (templist.Count / 2 >= dw)
                    {
                        AddCanPlay(templist, CardsType.liandui);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Builds triples for each rank, topping up with laizi cards, then adds a pair or a single from
    /// the rest of the hand.
    /// </summary>
    public void FindSanDaiEr(List<int> laizis)
    {
        if (handcards.Count < 3)
        {
            return;
        }
        List<int> list = new List<int>();
        List<List<int>> havethree = new List<List<int>>();

        #region 把试探剔除（组装是否成对）
        //行转列
        for (int i = 0; i < 13; i++)
        {
            // Ranks 0 to 12 with one to three copies; four-of-a-kind and cards valued 65 or more
            // never become triples.
            list = handcards.FindAll(go => go < 65 && go % 13 == i);

            if (list.Count >= 1 && list.Count < 4)
            {
                havethree.Add(list);
            }
        }
        #endregion

        foreach (List<int> ss in havethree)
        {
            // A rank qualifies when its cards plus every laizi card reach three; one natural card
            // with two laizi cards is enough.
            if ((ss.Count + laizis.Count) >= 3)
            {
                List<int> cards = new List<int>();
                CopyTo(ss, cards);
                List<int> rLaizi = new List<int>();
                CopyTo(laizis, rLaizi);

                // Laizi cards are taken from the front of the list until three cards are in hand;
                // rLaizi keeps the unused ones for GetDui.
                foreach (int a in laizis)
                {
                    if (cards.Count == 3)
                    {
                        break;
                    }
                    rLaizi.Remove(a);
                    cards.Add(a);
                }

                // The extra cards are picked from the hand minus this triple, so none of the
                // triple's cards are picked twice.
                List<int> handCharts = new List<int>();
                CopyTo(handcards, handCharts);

                foreach (int a in cards)
                {
                    handCharts.Remove(a);
                }

                // rLaizi is a local copy, so the laizi card GetDui may consume does not affect the
                // next rank's triple.
                List<int> temp2 = GetDui(handCharts, rLaizi, false);
                int temp3 = GetDan(handCharts, false);
                handCharts.Remove(temp3);
                // The pair is chosen only when its rank is not above the lowest single. Example:
                // pair of rank 4 and single of rank 9 gives five cards; pair of 9 and single of 5
                // gives four. A temp3 of -1 has rank -1, so the pair test fails too.
                if (temp2.Count > 1 && temp2[0] % 13 <= temp3 % 13)
                {
                    cards.AddRange(temp2);
                }
                else if (temp3 != -1)
                {
                    cards.Add(temp3);
                }

                // The card count sets the type: 3 is santiao, 4 is sandaiyi, 5 is sandaier.
                if (cards.Count == 3)
                {
                    AddCanPlay(cards, CardsType.santiao);
                }
                else if (cards.Count == 4)
                {
                    AddCanPlay(cards, CardsType.sandaiyi);
                }
                else if (cards.Count == 5)
                {
                    AddCanPlay(cards, CardsType.sandaier);
                }

            }
        }
    }
    /// <summary>
    /// Adds every natural pair in ascending rank; a triple is not split into a pair.
    /// </summary>
    public void FinddanDui(List<int> laizis)
    {
        List<int> list = new List<int>();
        List<List<int>> temp = new List<List<int>>();

        #region 把试探剔除（组装是否成对）
        //行转列
        for (int i = 0; i < 13; i++)
        {
            list = handcards.FindAll(go => go < 65 && go % 13 == i);
            if (list.Count > 0 && list.Count < 4)
            {
                temp.Add(list);
            }
        }
        #endregion

        foreach (List<int> vvv in temp)
        {
            // Only ranks with exactly two copies qualify, so a rank of three cards yields no pair
            // here.
            if (vvv.Count == 2)
            {
                AddCanPlay(vvv, CardsType.duizi);
            }
        }
        // Laizi cards make a pair only when one natural card remains, matching that single with
        // the first laizi card.
        if (laizis.Count > 0 && handcards.Count == 1)
        {
            foreach (List<int> vvv in temp)
            {
                if (vvv.Count == 1)
                {
                    List<int> t = new List<int>();
                    t.Add(vvv[0]);
                    t.Add(laizis[0]);
                    AddCanPlay(t, CardsType.duizi);
                }
            }
        }
    }
    /// <summary>
    /// Adds each rank that has exactly one copy as a single, in ascending rank, then any lone card
    /// valued 65 or more.
    /// </summary>
    public void FindDanzhang()
    {
        List<int> tl = new List<int>();
        //行转列
        for (int i = 0; i < 13; i++)
        {
            tl = handcards.FindAll(go => go < 65 && go % 13 == i);
            if (tl.Count == 1 && tl[0] % 13 >= 0)
            {
                List<int> templist = new List<int>();
                templist.Add(tl[0]);
                AddCanPlay(templist, CardsType.danzhang);
            }
        }
        // Checked only when just one card of value 65 or more is held; when both are held they are
        // left for FindshuangWangza.
        tl = handcards.FindAll(go => go >= 65);
        if (tl.Count == 1)
        {
            List<int> templist = new List<int>();
            templist.Add(tl[0]);
            AddCanPlay(templist, CardsType.danzhang);
        }
        tl = handcards.FindAll(go => go >= 65);
        if (tl.Count == 1)
        {
            List<int> templist = new List<int>();
            templist.Add(tl[0]);
            AddCanPlay(templist, CardsType.danzhang);
        }
    }
    /// <summary>
    /// Adds four-of-a-kind bombs, filling short ranks with laizi cards, plus a bomb made of four
    /// laizi cards.
    /// </summary>
    public void FindZhadan(List<int> laizis)
    {
        List<int> list = new List<int>();
        int changeZhadanType = -1; //炸弹的种类（默认小于0，不变化）。

        //不变化，也不是大小怪
        if (changeZhadanType <= 0)
        {
            {
                for (int i = 0; i < 13; i++)
                {
                    list = handcards.FindAll(go => go < 65 && go % 13 == i);
                    // A rank needs at least one natural card; laizi cards fill it up to four.
                    // Example: two sevens plus two laizi cards make one bomb.
                    if (list.Count > 0 && list.Count + laizis.Count >= 4)
                    {
                        if (changeZhadanType < 0)
                        {
                            //向上补牌			
                            List<int> templist = new List<int>();
                            CopyTo(list, templist);
                            foreach (int t in laizis)
                            {
                                if (templist.Count == 4)
                                {
                                    break;
                                }
                                templist.Add(t);
                            }
                            AddCanPlay(templist, CardsType.zhadan);
                        }
                        else if (changeZhadanType == 0)
                        {
                            if (list[0] % 13 >= 0)
                            {
                                List<int> templist = new List<int>();
                                CopyTo(list, templist);
                                foreach (int t in laizis)
                                {
                                    if (templist.Count == 4)
                                    {
                                        break;
                                    }
                                    templist.Add(t);
                                }
                                AddCanPlay(templist, CardsType.zhadan);
                            }
                            if (list.Count == 4)
                            {
                                List<int> templist = new List<int>();
                                CopyTo(list, templist);
                                AddCanPlay(templist, CardsType.zhadan);
                            }
                        }
                    }
                }

                // Four laizi cards form a bomb of their own, beside any rank bombs found above.
                if (laizis.Count == 4)
                {
                    AddCanPlay(laizis, CardsType.zhadan);
                }
            }
        }
        if (changeZhadanType == 1)  //炸弹分开类型
        {
            for (int i = 0; i < 13; i++)
            {
                list = handcards.FindAll(go => go < 65 && go % 13 == i);
                if (list.Count == 4 && list[0] % 13 >= 0)
                {
                    AddCanPlay(list, CardsType.zhadan);
                }
            }

            if (laizis.Count == 4)
            {
                AddCanPlay(laizis, CardsType.zhadan);
            }
        }
    }
    /// <summary>
    /// Emits a combo only when exactly two cards valued 65 or more are held.
    /// </summary>
    public void FindshuangWangza()
    {
        List<int> list = new List<int>();

        list = handcards.FindAll(go => go >= 65);

        if (list.Count == 2)//王炸
        {
            AddCanPlay(list, CardsType.wangza);
        }
    }
    /// <summary>
    /// Finds runs of natural triples on consecutive ranks 0 to 11 and emits each run in three
    /// forms; no laizi cards are used here.
    /// </summary>
    private void FindFeiji()
    {
        List<int> list = new List<int>();
        List<List<int>> havethree = new List<List<int>>();
        {
            for (int i = 0; i < 12; i++)  //2~A
            {
                // Only ranks with exactly three copies become part of a feiji.
                list = handcards.FindAll(go => go < 65 && go % 13 == i);
                if (list.Count >= 2 && list.Count < 4)
                {
                    if (list.Count == 3)
                        havethree.Add(list);
                }
            }

            List<int> feis = new List<int>();

            // havethree is in ascending rank, so neighbours are compared. Example: triples of 4, 5
            // and 6 emit a six-card run at i = 0 and a nine-card run at i = 1; a gap clears feis.
            for (int i = 0; i < havethree.Count - 1; i++)
            {
                if (havethree[i][0] % 13 + 1 == havethree[i + 1][0] % 13)
                {
                    print(havethree[i][0] % 13 + "    " + havethree[i + 1][0] % 13);
                    // The first triple is added only when a run starts, so an extended run keeps
                    // its earlier triples.
                    if (feis.Count == 0)
                        feis.AddRange(havethree[i]);
                    feis.AddRange(havethree[i + 1]);
                    // Each copy goes to ADDFeiji as both adds and PlayCards, once with no extras,
                    // once with singles and once with pairs.
                    for (int j = 0; j < 3; j++)
                    {
                        List<int> cards = new List<int>();
                        CopyTo(feis, cards);
                        ADDFeiji(cards, j, cards, new List<int>());
                    }
                }
                else
                {
                    feis.Clear();
                }
            }
        }
    }

    //飞机不带牌型，一对牌，二对牌型 ADD FeiJi
    public void ADDFeiji(List<int> adds, int type, List<int> PlayCards, List<int> rLais)
    {
        // Type 0 emits the triples as they are; types 1 and 2 add one single or one pair per
        // triple and emit nothing if the rest of the hand runs short.
        if (type == 0)
        {
            AddCanPlay(adds, CardsType.feiji);
            return;
        }

        //先移除飞机
        List<int> newAllCards = new List<int>();
        // Extra cards come from the hand minus the feiji's own cards, so none of them repeats a
        // triple card.
        CopyTo(handcards, newAllCards);
        foreach (int a in adds)
        {
            if (newAllCards.Contains(a))
            {
                newAllCards.Remove(a);
            }
        }

        if (type == 1)
        {
            List<int> addTemp = new List<int>();
            //对比条项
            for (int i = 0; i < PlayCards.Count / 3; i++)
            {
                // GetDan runs without splitting bombs and may break a pair or triple; each pick is
                // removed so the next triple gets a different card.
                int xxx = GetDan(newAllCards);
                if (xxx == -1)
                    return;
                else
                {
                    addTemp.Add(xxx);
                    newAllCards.Remove(xxx);
                }
            }
            // Extra cards are added only after the loop, because adds and PlayCards are the same
            // list from FindFeiji and the loop bound must stay at the triple count.
            adds.AddRange(addTemp);
            AddCanPlay(adds, CardsType.feijidaiyi);
            return;
        }

        if (type == 2)
        {
            List<int> addTemp = new List<int>();
            for (int i = 0; i < PlayCards.Count / 3; i++)
            {
                // With the empty rLais from FindFeiji, only natural pairs or the first two cards
                // of a triple can be taken.
                List<int> dui = GetDui(newAllCards, rLais, true);
                if (dui.Count < 2)
                    return;
                else
                {
                    addTemp.AddRange(dui);
                    foreach (int a in dui)
                    {
                        newAllCards.Remove(a);
                    }
                }
            }
            adds.AddRange(addTemp);
            AddCanPlay(adds, CardsType.feijidaier);
        }
    }

    /// <summary>
    /// Returns one card to play alone, preferring the lowest-rank single, then a lone card of value
    /// 65 or 66, then one card from the lowest pair, then from the lowest triple; -1 means none.
    /// </summary>
    private int GetDan(List<int> rHands, bool splitBoom = false)
    {
        List<int> tDan = new List<int>();

        for (int i = 0; i < 13; i++)
        {
            tDan = rHands.FindAll(go => go < 65 && go % 13 == i);
            if (tDan.Count == 1)
            {
                return tDan[0];
            }
        }
        // Only one of 65 and 66 being present makes it a single; holding both keeps them together.
        if (rHands.Contains(65) && !rHands.Contains(66))
        {
            return 65;
        }
        if (rHands.Contains(66) && !rHands.Contains(65))
        {
            return 66;
        }
        // Breaking a pair comes before breaking a triple, and both come before a four-of-a-kind.
        for (int i = 0; i < 13; i++)
        {
            tDan = rHands.FindAll(go => go < 65 && go % 13 == i);
            if (tDan.Count == 2)
            {
                return tDan[0];
            }
        }
        for (int i = 0; i < 13; i++)
        {
            tDan = rHands.FindAll(go => go < 65 && go % 13 == i);
            if (tDan.Count == 3)
            {
                return tDan[0];
            }
        }
        // Four-of-a-kind ranks are broken only when splitBoom is true; every caller here leaves it
        // false.
        if (splitBoom)
        {
            for (int i = 0; i < 13; i++)
            {
                tDan = rHands.FindAll(go => go < 65 && go % 13 == i);
                if (tDan.Count == 4)
                {
                    return tDan[0];
                }
            }
        }
        // -1 is the caller's sign of no card; FindSanDaiEr and ADDFeiji both test for it.
        return -1;
    }

    /// <summary>
    /// Returns two cards for a pair: the lowest exact pair, else two cards from the lowest triple,
    /// else the lowest single matched with a laizi card, or an empty list.
    /// </summary>
    private List<int> GetDui(List<int> rHands, List<int> rLaizis, bool ismt52 = true)
    {
        List<int> dui = new List<int>();
        for (int i = 0; i < 13; i++)
        {
            dui = rHands.FindAll(go => go < 65 && go % 13 == i);
            if (dui.Count == 2)
            {
                return dui;
            }
        }
        for (int i = 0; i < 13; i++)
        {
            dui = rHands.FindAll(go => go < 65 && go % 13 == i);
            if (dui.Count == 3)
            {
                List<int> temp = new List<int>();
                temp.Add(dui[0]);
                temp.Add(dui[1]);
                return temp;
            }
        }
        // Only when laizi cards are passed does a single become a pair.
        if (rLaizis.Count >= 1)//有一张癞子牌，且有单牌
        {
            for (int i = 0; i < 13; i++)
            {
                dui = rHands.FindAll(go => go < 65 && go % 13 == i);
                if (dui.Count == 1)
                {
                    if (ismt52)
                    {
                        // When ismt52 is true, the second card is the rank plus 52, not a card
                        // taken from rLaizis.
                        dui.Add(i % 13 + 52);
                    }
                    else
                    {
                        dui.Add(rLaizis[0]);
                    }
                    // The first laizi card is removed from the caller's list even when the
                    // rank-plus-52 value was added instead.
                    rLaizis.Remove(rLaizis[0]);
                    return dui;
                }
            }
        }
        return new List<int>();
    }

    /// <summary>
    /// Wraps a combo and appends it to canplay; the cards are added item by item, so later edits to
    /// the argument list do not change the stored combo.
    /// </summary>
    public void AddCanPlay(List<int> cards, CardsType type)
    {
        CanPlayInfo cpi = new CanPlayInfo();
        cpi.type = type;
        cpi.cards.AddRange(cards);
        canplay.Add(cpi);
    }
    /// <summary>
    /// Returns a new list ordered by rank (value % 13) using pairwise swaps; the input is left as
    /// it is, and cards of equal rank keep no fixed order.
    /// </summary>
    public List<int> Sort(List<int> cards)
    {
        List<int> temp = new List<int>(); //按点数升序排列
        CopyTo(cards, temp);
        for (int i = 0; i < temp.Count; i++)
        {
            for (int j = i + 1; j < temp.Count; j++)
            {
                if (temp[i] % 13 > temp[j] % 13)
                {
                    int a = temp[i];
                    temp[i] = temp[j];
                    temp[j] = a;
                }
            }
        }
        return temp;
    }
    /// <summary>
    /// Clears the target first, so the target ends up holding exactly the source's items in order.
    /// </summary>
    public void CopyTo(List<int> from, List<int> to)
    {
        to.Clear();
        foreach (int i in from)
        {
            to.Add(i);
        }
    }
}

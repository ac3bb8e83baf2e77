/*
 * Suggests the plays in a shedding card game with wild cards that can beat a previous play, and
 * also classifies, normalises and compares played groups. Cards are ints whose rank is value % 13:
 * values below 52 are real cards, 52 to 64 are written in place of wild cards (rank + 52, or 64),
 * and 65 and 66 are kept apart from the ranks as jokers, with 66 the higher. Get copies the hand
 * without its wild cards into handcards, the play to beat into PlayCards and its type into
 * curtype. Core then calls the Find methods for that type, which read those fields and push
 * candidates through AddCanPlay into the shared canplay list. CoreType, CoreChu and CoreBig work
 * on a group passed in, listing its possible types, rewriting it with substitute values, and
 * deciding which of two groups wins.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 出牌提示
/// </summary>
public class PDKCore : MonoBehaviour
{



    /// <summary>
    /// Natural cards of the current hand: Get fills it with the hand minus every wild card, and the
    /// Find methods read it to build candidates. Findliandui replaces it with a rank-sorted copy,
    /// which later finders in the same Get call then see.
    /// </summary>
    private List<int> handcards = new List<int>();
    /// <summary>
    /// Copy of the group to beat. Find methods read PlayCards[0] as the rank to exceed, and
    /// Findliandui and FindLianPai read the last element as the top of the run, so they expect a
    /// non-empty play listed from low to high.
    /// </summary>
    private List<int> PlayCards = new List<int>();
    /// <summary>
    /// Wild cards found in the current hand. Find methods pad groups with them, usually counting a
    /// local index down from the end, so each new candidate starts again from the full set.
    /// </summary>
    private List<int> laizis = new List<int>();
    /// <summary>
    /// Result list of candidates. Get and StartS clear and refill this same instance, and Get
    /// returns it, so a list obtained from one call changes on the next.
    /// </summary>
    public List<CanPlayInfo> canplay = new List<CanPlayInfo>();

    /// <summary>
    /// First card of each airplane candidate added during one FindFeiji run. ADDFeiji skips any
    /// candidate whose first card is already here, and FindFeiji clears it before searching.
    /// </summary>
    private List<int> feijiRecord = new List<int>();


    /// <summary>
    /// Created on first use through GetFirstChu.
    /// </summary>
    private PDKFirstChu FirstChu;



    /// <summary>
    /// Static handle set in Awake; with several instances, the last one to wake is kept.
    /// </summary>
    public static PDKCore ins;


    /// <summary>
    /// Creates the PDKFirstChu helper on first access and returns the same instance afterwards.
    /// </summary>
    public PDKFirstChu GetFirstChu
    {
        get
        {
            if (FirstChu == null)
            {
                FirstChu = new PDKFirstChu();
            }
            return FirstChu;

        }
    }

    /// <summary>
    /// Type of the play being answered, set from Get's type argument. Core branches on it,
    /// FindZhadan reads it to choose its bomb rules, and Get checks it for the single-card
    /// fallbacks.
    /// </summary>
    private CardsType curtype = 0;

    /// <summary>
    /// Card count of the next player, stored by Get. A value of 1 makes FindDanzhang offer only the
    /// highest single instead of every single.
    /// </summary>
    private int nextPlayerCardsCount;

    /// <summary>
    /// Unity calls Awake when the component loads; it publishes this instance through ins.
    /// </summary>
    void Awake()
    {
       ins = this;
    }


    /// <summary>
    /// Fills canplay with one lead suggestion from PDKFirstChu.FindFirst for a fixed hand and the
    /// argument 3.
    /// </summary>
    public void StartS()
    {
        List<int> cardsc = new List<int>{ 9, 33, 5, 44, 18, 30, 43, 17, 29, 3, 16, 2, 27, 40, 26, 39 };

        List<int> play = new List<int> { 0,0,0,1,1,1,2,2,3,3 };

        canplay.Clear();

        CanPlayInfo info = GetFirstChu.FindFirst(cardsc, 3);
        canplay.Add(info);

    }

    /// <summary>
    /// Builds every candidate from hand that beats play of the given type. Steps: hand is sorted in
    /// place; the wild cards of rank lai go to laizis and the rest to handcards; Core runs the
    /// finders for curtype. Singles get two fallbacks. If nothing was found, FindDuijiedan offers
    /// cards taken out of larger groups. If the hand holds only wild cards, one of them is offered.
    /// </summary>
    public List<CanPlayInfo> Get(List<int> hand, List<int> play, int type, int lai,int nextPlayerCardsCount)
    {
        this.nextPlayerCardsCount = nextPlayerCardsCount;

            canplay.Clear();
            laizis.Clear();

        // Sorts the caller's list in place, by raw value rather than by rank.
        hand.Sort();

            // An empty play produces no candidates here.
            if (play.Count == 0)
            {
            canplay.Clear();
            return canplay ;
            }

            // laizis is replaced by a new list, so the Clear above only emptied the list from the
            // previous call.
            laizis = GetLaisByCard(hand, lai);

            CopyTo(hand, handcards);
            //从手牌移除赖子
            foreach (int laizi in laizis)
            {
                // Remove drops one equal value at a time, so each wild card in laizis removes
                // exactly one copy from handcards.
                if (handcards.Contains(laizi))
                {

                    handcards.Remove(laizi);
                }

            }

            // PlayCards is copied as given and not sorted, so the caller decides which card sits
            // first.
            CopyTo(play, PlayCards);

            CoreType(type);


            // Sorted by raw value here; Findliandui later re-sorts it by rank.
            handcards.Sort();

            Core();
            //解赖子出单张
            if (curtype == CardsType.danzhang && canplay.Count == 0)
            {
                // Nothing beat the single, not even a bomb or the joker pair, so cards are now
                // taken out of pairs, triples and fours.
                FindDuijiedan();
            }

            //赖子手牌
            if (curtype == CardsType.danzhang && handcards.Count == 0)
            {
                // Only wild cards remain in the hand at this point, so one of them is offered as a
                // plain single.
                if (PlayCards.Count == 0)
                {
                    List<int> ldan = new List<int> {
                                    laizis[0] };

                    AddCanPlay(ldan, CardsType.danzhang);
                }
                else
                {
                    // The first wild card is offered when the played card is below 65 and the wild
                    // card's own rank is higher. For example, wild card 20 (rank 7) beats 5 (rank
                    // 5) but not 33 (rank 7).
                    if (PlayCards[0] < 65 && (laizis[0] % 13 > PlayCards[0] % 13))
                    {
                        List<int> ldan = new List<int> {
                                    laizis[0] };

                        AddCanPlay(ldan, CardsType.danzhang);
                    }
                }
            }

            return canplay;


        }

        /// <summary>
        /// Runs the finders for curtype. Each branch first looks for same-type plays that beat
        /// PlayCards, then adds bombs through FindZhadan and the joker pair through
        /// FindshuangWangza, so same-type candidates come first in canplay. Against the joker pair
        /// only FindZhadan runs, and it then offers only four wild cards. A curtype with no case
        /// adds nothing.
        /// </summary>
        public void Core()
    {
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

                // With exactly three natural cards left, a bare triple is also offered against a
                // triple with one. handcards already excludes wild cards, so they do not count
                // toward the three.
                if (handcards.Count == 3)
                {
                    FindSanTiao();
                }


                FindSanDaiyi();
                FindZhadan();
                FindshuangWangza();

             break;


            case CardsType.sandaier:


                // With three or four natural cards left, shorter answers are tried as well: a bare
                // triple, or a triple with one. FindSanDaiEr itself returns at once below five
                // natural cards.
                if (handcards.Count == 3)
                {
                    FindSanTiao();
                }
                else  if (handcards.Count == 4)
                {
                    FindSanDaiyi();
                }

                    FindSanDaiEr();  
                    FindZhadan();
                    FindshuangWangza();
                break;

            // All three airplane kinds share FindFeiji, which works out from PlayCards whether
            // cards are attached, and whether as singles or pairs.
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
        }

    }

    /// <summary>
    /// Stores the caller's numeric type as the CardsType that Core switches on.
    /// </summary>
    private void CoreType(int type)
    {
        curtype = (CardsType)type;
    }

    /// <summary>
    /// Lists every type the whole group handcardsss can be played as, using lai to find its wild
    /// cards; the input list is not changed. Several types can come back at once: four cards made
    /// of a natural pair and two wild cards pass both CoreSandaiyi and CoreZhadan. An empty list
    /// means no type fits.
    /// </summary>
    public List<CardsType> CoreType(List<int> handcardsss, int lai)
    {
        // noSortHand keeps the caller's order for the airplane, four-with-two and run checks,
        // while mahandcards holds only the natural cards for the size-based checks.
        List<int> noSortHand = new List<int>();
        CopyTo(handcardsss, noSortHand);
        List<int> mahandcards = new List<int>();
        CopyTo(noSortHand, mahandcards);
        //赖子手牌
        List<int> Localaizis = GetLaisByCard(handcardsss, lai);

        foreach (int laizi in Localaizis)
        {
            mahandcards.Remove(laizi);
        }

        // Number of wild cards, taken as the size difference after removal.
        int laizicount = noSortHand.Count - mahandcards.Count;
        List<CardsType> playertype = new List<CardsType>();
        int handCard = noSortHand.Count;

        // Any one-card group is a single, whatever the card.
        if (handCard == 1)
        {
            playertype.Add(CardsType.danzhang);
        }
        else if (handCard == 2)
        {
            // Two cards with one wild card make a pair unless the natural card is a joker; two
            // wild cards also make a pair.
            if (mahandcards.Count == 1  && mahandcards[0] < 65)
            {
                playertype.Add(CardsType.duizi);
            }
            else if(mahandcards.Count == 0)
            {
                playertype.Add(CardsType.duizi);
            }
            else if (mahandcards.Count == 2)
            {
                mahandcards.FindAll(go => go  % 13 == 0 && go < 65);
                mahandcards.FindAll(go=> go == 0 || go == 26);
                mahandcards.FindAll(go => go == 13 || go == 39);
                // Two naturals form a pair when their ranks match, or the joker pair when both are
                // above 64.
                if (mahandcards[0] % 13 == mahandcards[1] % 13)
                {
                    playertype.Add(CardsType.duizi);
                }
                else if (mahandcards[0] > 64 && mahandcards[1] > 64)
                {
                    playertype.Add(CardsType.wangza);
                }
            }
        }
        else if (handCard == 3)
        {
            // A joker among three cards rules out every type, so the empty list returns at once.
            if (mahandcards.FindAll(go => go > 64).Count >= 1)
            {
                return playertype;
            }


            if (mahandcards.Count == 3)
            {
                if (mahandcards[0] % 13 == mahandcards[1] % 13 && mahandcards[0] % 13 == mahandcards[2] % 13)
                {
                    playertype.Add(CardsType.santiao);
                }
            }
            else if (mahandcards.Count == 2)
            {
                // One wild card completes a natural pair into a triple only when the pair's rank
                // is neither 12 nor 0.
                if (mahandcards[0] % 13 == mahandcards[1] % 13  && mahandcards[0] % 13 != 12 && mahandcards[0] % 13 != 0)
                {
                    playertype.Add(CardsType.santiao);
                }
            }
            else if (mahandcards.Count == 0 || mahandcards.Count == 1)
            {
                // Two or three wild cards make a triple with a card of any rank.
                playertype.Add(CardsType.santiao);
            }

        }
        else if (handCard == 4)
        {
            // Both four-card checks get the natural cards and the wild count, so one group can be
            // listed both as a triple with one and as a bomb.
            if (CoreSandaiyi(mahandcards, laizicount))
            {
                playertype.Add(CardsType.sandaiyi);
            }

            if (CoreZhadan(mahandcards, laizicount))
            {
                playertype.Add(CardsType.zhadan);
            }
        }
        else if (handCard == 5)
        {
           

            // A joker among five cards ends the check before the triple-with-two, straight and
            // consecutive-pair tests.
            if (mahandcards.FindAll(go => go > 64).Count >= 1)
            {
                return playertype;
            }

            // CoreSanDaier also depends on the room's canSandaier setting.
            if (CoreSanDaier(mahandcards, laizicount))
            {
                playertype.Add(CardsType.sandaier);
            }

        }

        //飞机
        if (handCard > 5 )
        {

            // Airplanes are checked on the full group, wild cards included, for any size above
            // five. The type field of the result (0, 1 or 2) picks plain, with singles or with
            // pairs.
            FeijiType fType = CoreFeijiSize(noSortHand, lai);
            if (fType!=null)
            {
                

                if (fType.type == 0 )
                {
                    playertype.Add(CardsType.feiji);
                }
                else if(fType.type == 1)
                {
                    playertype.Add(CardsType.feijidaiyi);
                }
                else if (fType.type == 2)
                {
                    playertype.Add(CardsType.feijidaier);
                }

            }


          
        }



        if (handCard == 6)
        {
            // Six cards may also be four with two singles, tested on the full group.
            if (CoreSiDaiEr(noSortHand, lai).Count != 0)
            {
                playertype.Add(CardsType.sidaier);
            }
        }

        if (handCard == 8) {
            // Eight cards may also be four with two pairs.
            if (CoreSiDaiErDui(noSortHand, lai).Count > 0) {
                playertype.Add(CardsType.sidaierdui);
            }
        }



        //连牌
        if (CoreLian(noSortHand, lai).Count > 0)
        {
            // Straights and consecutive pairs are tested for every size. Those checks reject
            // straights below five cards, and pair runs below four cards or of odd size.
            playertype.Add(CardsType.lianpai);
        }


        //连对
        if (CoreLiandui(noSortHand, lai).Count > 0)
        {
            playertype.Add(CardsType.liandui);
        }




        return playertype;
    }

    /// <summary>
    /// 传入赖子 返回赖子
    /// </summary>
    /// <param name="cards"></param>
    /// <param name="lai"></param>
    /// <returns></returns>
    private List<int> GetLaisByCard(List<int> cards , int lai)
    {


        // Picks the wild cards out of cards. When lai is 0 to 65, every card below 52 whose rank
        // equals lai % 13 is wild. When lai is above 66, only cards equal to lai are wild. A
        // negative lai, or exactly 66, gives none. Example: lai 18 has rank 5, so 5, 31 and 44 are
        // wild while 57 is not. The result is a new list in the order of cards.
        List<int> laizis = new List<int>();
        if (lai >= 0)
        {
            if (lai < 66)
            {
                foreach (int card in cards)
                {
                    if (card % 13 == lai % 13 && card < 52)
                        laizis.Add(card);
                }
            }
            else if (lai > 66)
            {
                laizis.AddRange(cards.FindAll(p => p == lai));
            }
        }
        return laizis;

    }

    /// <summary>
    /// Rewrites a played group bCard of the given numeric type into the form that CoreBig compares.
    /// Natural cards keep their values, and each wild card is replaced by rank + 52 of the rank it
    /// stands for, or by 64 when wild cards form the main group alone. The deciding group is put
    /// first. For straights, consecutive pairs, airplanes and four-with-two, the matching Core
    /// check first reorders the group.
    /// </summary>
    public List<int> CoreChu(List<int> bCard, int lai, int type)
    {
        List<int> laizis = GetLaisByCard( bCard,  lai);
        List<int> tempCard = new List<int>();
        CopyTo(bCard, tempCard);

        switch (type)
        {
            //连牌
            case 5:
                // If no straight fits, tempCard becomes an empty list.
                tempCard = CoreLian(tempCard, lai);
                break;
            //连对
            case 6:
                tempCard = CoreLiandui(tempCard, lai);
                break;
            case 9:
            case 11:
            case 12:
                // When no airplane fits, the group keeps its given order.
                FeijiType fType = CoreFeijiSize(tempCard, lai);
                if (fType!=null)
                {
                    tempCard = fType.cards;
                }
                break;
            case 13:
                tempCard = CoreSiDaiEr(tempCard, lai);
                break;
            case 14:
                break;
        }

        // ls holds the wild cards in the reordered group and smart their count; nCards below holds
        // the natural cards.
        List<int> ls = tempCard.FindAll(go => laizis.Contains(go));
        int smart = ls.Count;

        List<int> nCards = new List<int>();
        CopyTo(tempCard, nCards);
        foreach (int value in laizis)
        {
            if (nCards.Contains(value))
            {
                nCards.Remove(value);
            }
        }
        

        //单张
        if (type == (int)CardsType.danzhang)
        {
            return tempCard;
        }
        //对子或者三条
        else if (type == (int)CardsType.duizi || type == 3)
        {
            // Each wild card becomes the naturals' rank + 52; for example, 7 with a wild card
            // gives 7 and 59. A group of only wild cards comes back unchanged.
            if (nCards.Count > 0)
            {

                for (int i = 0; i < smart; i++)
                {
                    nCards.Add(nCards[0] % 13 + 52);
                }
            }
            else if(nCards.Count == 0)
            {
                return tempCard;
            }
            return nCards;
            
        }
        else if (type == 4)
        {

            // In a bomb, wild cards become the naturals' rank + 52 as above, but a group of only
            // wild cards takes the wild rank, so four wild cards of rank 5 become 57 four times.
            if (nCards.Count > 0)
            {

                for (int i = 0; i < smart; i++)
                {
                    nCards.Add(nCards[0] % 13 + 52);
                }

            }
            else if (nCards.Count == 0)
            {
                for (int i = 0; i < smart; i++)
                {
                    nCards.Add(laizis[0] % 13 + 52);
                }
            }
            return nCards;
        }
        else if (type == (int)CardsType.lianpai)
        {
            // In a straight, a joker among the naturals rejects the group. mo is the lowest
            // natural, and chushu is the rank the run would end on if it started there. When
            // chushu passes 11, the run is built down from rank 11 instead. Example: five cards
            // with lowest rank 3 give chushu 7, so ranks 3 to 7 are filled, using a natural of
            // each rank where one exists and rank + 52 otherwise.
            if (nCards.FindAll(go => go > 64).Count > 0)
            {
                return new List<int>();
            }

            else
            {
                int mo = GetSmart(nCards);
                int chushu = tempCard.Count + mo % 13 - 1;

                List<int> Value = new List<int>();
                if (chushu <= 11)
                {
                    for (int i = 0; i < tempCard.Count; i++)
                    {
                        List<int> vs = nCards.FindAll(go => go % 13 == mo % 13 + i);
                        if (vs.Count == 0)
                        {
                            Value.Add(mo % 13 + i + 52);
                        }
                        else {
                            Value.Add(vs[0]);
                        }
                    }
                }
                else
                {
                    // This is the downward case, for example five cards with lowest rank 9: chushu
                    // is 13, so ranks 11, 10, 9, 8 and 7 are filled, and Sort puts them back in
                    // rising order.
                    for (int i = 0; i < tempCard.Count; i++)
                    {
                        List<int> vs = nCards.FindAll(go => go % 13 == 11 - i);
                        if (vs.Count > 0)
                        {
                            Value.Add(vs[0]);
                        }
                        else if (vs.Count == 0)
                        {
                            Value.Add((11 - i) + 52);
                        }
                    }
                }


                return Sort(Value);
            }
        }
        //连对  小大 --> 大小
        else if (type == 6)
        {
            int mo = GetSmart(nCards);
            // Consecutive pairs use the same start rule with half the card count. Going up, each
            // rank short of two naturals gets one or two rank + 52 values added to nCards, and the
            // whole list is then sorted by rank.
            int chushu = tempCard.Count / 2 + mo % 13 - 1;
            //小大
            if (chushu <= 11)
            {
                for (int i = 0; i < tempCard.Count / 2; i++)
                {
                    int count = nCards.FindAll(go => go % 13 == mo % 13 + i).Count;
                    if (count == 0)
                    {
                        nCards.Add(mo % 13 + i + 52);
                        nCards.Add(mo % 13 + i + 52);
                    }
                    else if (count == 1)
                    {
                        nCards.Add(mo % 13 + i + 52);
                    }
                }

                return Sort(nCards);
            }
            else
            {
                // Going down from rank 11 builds a fresh list: two substitutes for an absent rank,
                // one substitute plus the natural for a lone card, or every natural of that rank.
                List<int> Value = new List<int>();
                //大小
                for (int i = 0; i < tempCard.Count / 2; i++)
                {
                    List<int> vs = nCards.FindAll(go => go % 13 == 11 - i);
                    if (vs.Count == 0)
                    {
                        Value.Add(11 - i + 52);
                        Value.Add(11 - i + 52);
                    }
                    else if (vs.Count == 1)
                    {
                        Value.Add(11 - i + 52);
                        Value.AddRange((vs));
                    }
                    else
                    {
                        Value.AddRange((vs));
                    }
                }
                return Sort(Value);
            }
        }
        //三带一 小 --> 大
        else if (type == (int)CardsType.sandaiyi)
        {
            // A triple with one is laid out as the triple, then the kicker, with the case chosen
            // by the wild count ls.
            int max = GetMaxCount(nCards);
            List<int> value = new List<int>();

            
            // Three wild cards become 64 three times as the triple, with the natural card as the
            // kicker.
            if (ls.Count == 3)
            {
                value.Add(64);
                value.Add(64);
                value.Add(64);

                value.Add(nCards[0]);
            }
            else if(ls.Count == 2)
            {
                // Two wild cards: if every natural has its own rank, the highest natural becomes
                // the triple with two substitutes and the lowest is the kicker. If the naturals
                // are a pair, the pair gets one substitute, and one wild card is kept as it is for
                // the fourth place.
                if (max == 1)
                {
                    int ma = (GetMax(nCards) );
                    value.Add(ma );
                    value.Add(ma % 13 + 52);
                    value.Add(ma % 13 + 52);

                    int min = GetSmart(nCards);
                    value.Add(min);
                }
                else if (max == 2)
                {
                    value.AddRange((nCards));
                    int ma = (GetMax(nCards) );
                    value.Add(ma % 13 + 52 );
                    value.Add(ls[0]);
                }
            }
            else if (ls.Count == 1)
            {
                // One wild card: the largest natural group leads. A pair gets one substitute to
                // make the triple; a natural triple gets the wild rank + 52 after it. Example,
                // with wild rank 5 and naturals 8, 21, 3: the pair 8, 21 gets 60, then 3 follows,
                // giving 8, 21, 60, 3.
                int ma = GetMax(nCards) ;

                int maxcount = GetMaxCount(nCards);
                int maxcountvalue = GetMaxCount(nCards ,false);
                List<int> fa = nCards.FindAll(go => go % 13 == maxcountvalue % 13);

                value.AddRange((fa));

                List<int> nfa = new List<int>();
                CopyTo(nCards, nfa);
                foreach(int n in fa)
                {
                    nfa.Remove(n);
                }

                if (fa.Count == 2)
                {
                    value.Add(maxcountvalue % 13 + 52);
                }
                else if(fa.Count == 3)
                {
                    value.Add(laizis[0] % 13 + 52);
                }


                value.AddRange((nfa));
            }
            else if(ls.Count == 0)
            {
                // With no wild cards, the largest natural group comes first and the rest follow.
                int maxcountvalue = GetMaxCount(nCards, false);
                List<int> fa = nCards.FindAll(go => go % 13 == maxcountvalue % 13);

                value.AddRange((fa));

                List<int> nfa = new List<int>();
                CopyTo(nCards, nfa);
                foreach(int n in fa)
                {
                    nfa.Remove(n);
                }
                value.AddRange((nfa));


            }
            return value;
        }
        //三带二 小 --> 大
        else if (type == (int)CardsType.sandaier)
        {

            // A triple with two is laid out as the triple, then the pair, with the case chosen by
            // the wild count ls.
            int max = GetMaxCount(nCards);

            List<int> value = new List<int>();

            
            // Four wild cards: 64 three times forms the triple, then the natural card is paired
            // with one substitute of its rank.
            if (ls.Count == 4)
            {
                value.Add(64);
                value.Add(64);
                value.Add(64);

                value.Add(nCards[0]);
                value.Add(nCards[0] % 13 + 52);
            }
            else if(ls.Count == 3)
            {
                // Three wild cards: with two different naturals, the higher one takes two
                // substitutes for the triple and the lower takes one for the pair. With a natural
                // pair, 64 three times forms the triple.
                if (max == 1)
                {
                    int ma = (GetMax(nCards) );
                    value.Add(ma );
                    value.Add(ma % 13 + 52);
                    value.Add(ma % 13 + 52);

                    int min = GetSmart(nCards);
                    value.Add(min);
                    value.Add(min % 13 + 52);
                }
                else if (max == 2)
                {
                    value.Add(64);
                    value.Add(64);
                    value.Add(64);

                    value.AddRange((nCards));
                }
            }
            else if(ls.Count == 2)
            {
                // Two wild cards: with three different naturals, the highest becomes the triple
                // through two substitutes and the other naturals follow.
                if (max == 1)
                {
                    int ma = (GetMax(nCards) );

                
                    value.Add(ma );
                    value.Add(ma % 13 + 52);
                    value.Add(ma % 13 + 52);

                    List<int> nNPlay = new List<int>();
                    CopyTo(nCards, nNPlay);
                    nNPlay.Remove(ma);

                    value.AddRange((nNPlay));
                }
                else if (max == 2)
                {
                    // With a natural pair plus one other card, one of two layouts is chosen by
                    // comparing the highest card with the value GetMaxCount returns. Each layout
                    // fills its gaps with substitutes of the ranks it uses.
                    int ma = (GetMax(nCards) );

                    if (ma != GetMaxCount(nCards , false))
                    {

                        value.Add(ma );
                        value.Add(ma % 13 + 52);
                        value.Add(ma % 13 + 52);

                        List<int> nNPlay = new List<int>();
                        CopyTo(nCards, nNPlay);
                        nNPlay.Remove(ma);

                        value.AddRange((nNPlay));
                    }
                    else
                    {
                        value.Add(ma );
                        nCards.Remove(ma);
                        ma = (GetMax(nCards) );

                        value.Add(ma );
                        value.Add(ma % 13 + 52);
                        nCards.Remove(ma);

                        value.Add(nCards[0] );
                        value.Add(nCards[0] % 13 + 52);
                    }
                }
                else if (max == 3)
                {
                    // With a natural triple, the two wild cards are kept as they are for the pair.
                    value.AddRange((nCards));
                    value.AddRange((ls));
                }
            }
            else if(ls.Count == 1)
            {
                // One wild card and two natural pairs: the wild card raises one pair to the
                // triple. The higher pair is used unless its rank is 12 or 0, in which case the
                // other pair is used. Example: pairs 9, 22 and 4, 17 give 9, 22, 61, 4, 17. If
                // neither pair may take it, nothing is added and the result is empty.
                if (max == 2)
                {
                    List<int> NRHand = new List<int>();
                    CopyTo(nCards, NRHand);
                    List<int> MaxList = nCards.FindAll(go => go % 13 == GetMaxCount(nCards, false) % 13);
                    foreach (int num in MaxList)
                        NRHand.Remove(num);
                  if (NRHand[0] % 13 == NRHand[1] % 13)
                    {
                        if (
                                                             MaxList[0] % 13 > NRHand[0] % 13 
                            )
                        {
                            if ((MaxList[0] % 13 != 12 && MaxList[0] % 13 != 0))
                            {
                                value.AddRange((MaxList));
                                value.Add(MaxList[0] % 13 + 52);
                                value.AddRange((NRHand));
                            }
                            else if ((NRHand[0] % 13 != 12 && NRHand[0] % 13 != 0))
                            {
                                value.AddRange((NRHand));
                                value.Add(NRHand[0] % 13 + 52);
                                value.AddRange((MaxList));
                            }
                        }
                        else
                        {
                            if ((NRHand[0] % 13 != 12 && NRHand[0] % 13 != 0))
                            {
                                value.AddRange((NRHand));
                                value.Add(NRHand[0] % 13 + 52);
                                value.AddRange((MaxList));
                            }
                            else if ((MaxList[0] % 13 != 12 && MaxList[0] % 13 != 0))
                            {
                                value.AddRange((MaxList));
                                value.Add(MaxList[0] % 13 + 52);
                                value.AddRange((NRHand));
                            }
                        }
                        
                        
                    }
                }
                else if (max == 3)
                {
                    // One wild card and a natural triple: the wild card pairs the remaining
                    // natural, unless its rank is 12 or 0, in which case nothing is added.
                    List<int> NRHand = new List<int>();
                    CopyTo(nCards, NRHand);
                    List<int> MaxList = nCards.FindAll(go => go % 13 == GetMaxCount(nCards, false) % 13);
                    foreach (int num in MaxList)
                        NRHand.Remove(num);
           
                    
                    if (NRHand[0] % 13 != 12 && NRHand[0] % 13 != 0)
                    {
                            value.AddRange((MaxList));
                            value.AddRange((NRHand));
                            value.Add(NRHand[0] % 13 + 52);
                    }

                }
            }
            else if(ls.Count == 0)
            {
                // No wild cards: a natural triple leads the rest, and four of a kind plus one
                // comes back as it is.
                if (max == 3)
                {
                    List<int> NRHand = new List<int>();
                    CopyTo(nCards, NRHand);
                    List<int> MaxList = nCards.FindAll(go => go % 13 == GetMaxCount(nCards, false) % 13);
                    foreach (int num in MaxList)
                        NRHand.Remove(num);
           
                    
                        value.AddRange((MaxList));
                        value.AddRange((NRHand));
                }
                else if (max == 4)
                {
                    value.AddRange((nCards));            
                }

            }


            return value;
        }

        else if (type == (int)CardsType.feiji)
        {

            // For a plain airplane, mo is the lowest natural. Each of the Count / 3 ranks from mo
            // upward gets its naturals, up to three, padded with rank + 52. Example: six cards
            // with lowest rank 10 end on rank 11, so ranks 10 and 11 are used.
            List<int> value = new List<int>();
            int mo = GetSmart(nCards);

            // With lowest rank 11, the sum 11 + 2 - 1 is not below 12, so the triples are built
            // down from rank 11 instead and then sorted.
            if (mo % 13 + tempCard.Count / 3 - 1 < 12)
            {
                for (int i = 0; i < tempCard.Count / 3; i++)
                {
                    List<int> arr = nCards.FindAll(go => go % 13 == mo % 13 + i);
                    for (int j = 0; j < 3; j++)
                    {
                        if (arr.Count > j)
                        {
                            value.Add(arr[j]);
                        }
                        else
                        {

                            value.Add(mo % 13 + i + 52);
                        }
                    }
                }
                return value;
            }
            else
            {
                print("飞机大于 12");
                for (int i = 0; i < tempCard.Count / 3; i++)
                {
                    List<int> rs = nCards.FindAll(go => go % 13 == (11 - i));
                    for (int j = 0; j < 3; j++)
                    {
                        if (rs.Count > j)
                        {
                            value.Add(rs[j]);
                        }
                        else
                        {
                            value.Add((11 - i) + 52);
                        }
                    }

                }

            }
            return Sort(value);
        }
        //飞机带单牌

        else if (type == 11)
        {
            // An airplane with singles is returned in the order CoreFeijiSize gave it.
            return tempCard;
        }
        else if (type == 12)
        {

            // For an airplane with pairs, the group is read as Count / 5 triples with two attached
            // cards each, and the attached cards are taken from the end, where CoreFeijiSize puts
            // them. Example: ten cards give two triples, so the last four cards are lifted off, in
            // reverse order, into tempHearcard.
            List<int> tempHearcard = new List<int>();
            List<int> Hlist = new List<int>();
            CopyTo(tempCard, Hlist);

            for (int k = 0; k < tempCard.Count / 5; k++)
            {
                int ic = Hlist[Hlist.Count - 1];
                tempHearcard.Add(ic);
                Hlist.RemoveAt(Hlist.Count - 1);
                ic = Hlist[Hlist.Count - 1];
                tempHearcard.Add(ic);
                Hlist.RemoveAt(Hlist.Count - 1);
            }

            List<int> tnrlist = new List<int>();
            List<int> Hdrop = new List<int>();

            CopyTo(Hlist, tnrlist);

            foreach (int laizi in Hlist)
            {
                if (laizis.Contains(laizi))
                {
                    tnrlist.Remove(laizi);
                    Hdrop.Add(laizi);

                }
            }

            List<int> headCardsFinal = new List<int>();


            // The triples are rebuilt as for a plain airplane from the lowest natural in the body,
            // upward or from rank 11 down. The attached cards are appended unchanged.
            int max = GetSmart(tnrlist);



            if(max % 13 + Hlist.Count / 3 - 1 <12)
            {
                for (int i = 0; i < Hlist.Count / 3; i++)
                {
                    List<int> rs = tnrlist.FindAll(go => go % 13 == max % 13 + i);
                    for (int j = 0; j < 3; j++)
                    {
                        if (rs.Count > j)
                        {
                            headCardsFinal.Add(rs[j]);
                        }
                        else
                        {
                            headCardsFinal.Add(max % 13 + i + 52);
                        }
                    }
                }
                headCardsFinal.AddRange((tempHearcard));
                return headCardsFinal;
            }
            else
            {
                for (int i = 0; i < Hlist.Count / 3; i++)
                {
                    List<int> rs = tnrlist.FindAll(go => go % 13 == (11 - i));
                    for (int j = 0; j < 3; j++)
                    {
                        if (rs.Count > j)
                        {
                            headCardsFinal.Add(rs[j]);
                        }
                        else
                        {
                            headCardsFinal.Add((11 - i) + 52);
                        }
                    }
                }
            }

            // Only the downward build needs this sort; the upward build is already in rising rank.
            headCardsFinal = Sort(headCardsFinal);
            headCardsFinal.AddRange((tempHearcard));

            return headCardsFinal;
        }
        //四带二
        else if (type == 13)
        {
            // For four with two singles, max is the largest natural group and maxs holds every
            // natural of the highest rank.
            List<int> max = GetMaxCountList(nCards);

            int maxc = GetMax(nCards);

            List<int> maxs = nCards.FindAll(go => go % 13 == maxc % 13);

            List<int> ls2 = new List<int>();


            // Four wild cards form the four as 64 values, and the natural cards follow.
            if (ls.Count == 4)
            {
                ls2.Add(64);
                ls2.Add(64);
                ls2.Add(64);
                ls2.Add(64);

                ls2.AddRange((nCards));
                return ls2;
            }

            // Three wild cards: the highest-rank group is padded to four with substitutes, and
            // every natural not yet used follows.
            if (ls.Count == 3)
            {    
                ls2.AddRange((maxs));
                
                for (int i = 0; i < 4 - maxs.Count; i++)
                {

                    ls2.Add(maxc % 13 + 52);
                }

                //剩余
                List<int> re = new List<int>();
                CopyTo(nCards, re);
                foreach (int card in nCards)
                {
                    if (ls2.Contains(card))
                    {
                        re.Remove(card);
                    }
                }
                ls2.AddRange((re));

                return ls2;
            }
            else if (ls.Count == 2)
            {
                // Two wild cards: a highest-rank group of two or more is padded to four, and each
                // substitute uses up one wild card from the end of ls. Any wild card left unused
                // is appended as it is after the other naturals. When the highest rank has a
                // single natural, the largest group is padded instead.
                if (maxs.Count >= 2 )
                {
                    
                    ls2.AddRange((maxs));
                    for (int i = 0; i < 4 - maxs.Count; i++)
                    {

                        ls2.Add(maxc % 13 + 52);
                        ls.RemoveAt(ls.Count - 1);
                    }
                    List<int> re = new List<int>();
                    re = GetRest(nCards, ls2);

                    ls2.AddRange((re));
                    ls2.AddRange((ls));
                    
                    return ls2;
                }
                else if (maxs.Count == 1)
                {
                    
                        ls2.AddRange((max));
                        for (int i = 0; i < 4 - max.Count; i++)
                        {

                            ls2.Add(max[0] % 13 + 52);
                            ls.RemoveAt(ls.Count - 1);
                        }
                    List<int> re = new List<int>();
                    re = GetRest(nCards, ls2);
                    ls2.AddRange((re));

                    ls2.AddRange((ls));
                    return ls2;

                }
            }
            else if (ls.Count <= 1)
            {

                    // With at most one wild card, the largest group is padded to four and the
                    // other naturals follow; a natural four needs no padding.
                    ls2.AddRange((max));
                    for (int i = 0; i < 4 - max.Count; i++)
                    {

                        ls2.Add(max[0] % 13 + 52);
                    }
                    
                    List<int> re = new List<int>();
                    CopyTo(nCards, re);
                    foreach (int card in nCards)
                    {
                        if (ls2.Contains(card))
                        {
                            re.Remove(card);
                        }
                    }
                    ls2.AddRange((re));
                    return ls2;
            }
        }
        else if (type == 14)
        {
            // Four with two pairs is rebuilt entirely by CoreSiDaiErDui from the original group.
            return CoreSiDaiErDui(tempCard, lai);
        }
        // Any type without a branch returns the possibly reordered copy.
        return tempCard;
    }


         /// <summary>
         /// Adds cards as a new candidate of the given type, unless canplay already holds one of
         /// that type whose every card appears in cards. This also drops a new candidate that is a
         /// larger set than one already listed. Example: with 5, 18 already listed as a pair, 5, 18
         /// is skipped. The cards are copied into the new entry, so later changes to the argument
         /// do not reach canplay.
         /// </summary>
         public void AddCanPlay(List<int> cards, CardsType type)
    {

        foreach (CanPlayInfo info in canplay)
        {
            if (info.type == type)
            {
                bool hasInfo = true;
                foreach (int i in info.cards)
                {
                    if (!cards.Contains(i))
                    {

                        hasInfo = false;
                        break;
                    }
                }
                if (hasInfo)
                {
                    return;
                }

            }
        }

        CanPlayInfo canInfo = new CanPlayInfo();

        Dictionary<int, List<int>> dic = new Dictionary<int, List<int>>();

        dic[(int)type] = cards;


        canInfo.type = type;

        canInfo.cards.AddRange(cards);
        canplay.Add(canInfo);
    }


    /// <summary>
    /// Counts the cards below 64 for each rank 0 to 12 and returns the largest count, or, with
    /// Count false, the rank that has it. Ties go to the lowest rank, because only a strictly
    /// larger count replaces the best. Example: 3, 16, 29, 7 gives 3, or rank 3. A list with
    /// nothing below 64 gives 0, or -1.
    /// </summary>
    private int GetMaxCount(List<int> cards, bool Count = true)
    {
        int count = 0;
        int value = -1;

        for (int i = 0; i < 13; ++i)
        {
            int temp = cards.FindAll(go => go < 64 && go % 13 == i).Count;
            if (temp > count)
            {
                count = temp;
                value = i;
            }
        }

        if (Count)
            return count;
        else
            return value;
    }



    /// <summary>
    ///出单张解对子
    /// </summary>
    public void FindDuijiedan()
    {
        // This is the single-card fallback. For each rank above the played card's rank, the first
        // natural of that rank is offered, whatever the size of its group, so pairs, triples and
        // fours are split. Nothing is offered against a joker.
        if (PlayCards[0] >= 65)
            return;

        for (int i = PlayCards[0] % 13 + 1; i < 13; i++)
        {
            List<int> fds = handcards.FindAll(go => go < 65 && go % 13 == i);
            if (fds.Count >= 1)
            {
                List<int> ninhand = new List<int>
            {
            fds[0]
            };
                AddCanPlay(ninhand, CardsType.danzhang);
            }
        }
    }
    /// <summary>
    /// 找对子
    /// </summary>
    public void FinddanDui()
    {
        // Finds pairs above the played rank in three passes, so canplay lists them in this order:
        // natural pairs, then lone naturals joined with the first wild card, then the first two
        // cards of natural triples. Ranks with four naturals are left out so bombs stay whole.
        // Each candidate may use laizis[0], because the candidates are alternatives that are not
        // played together.
        List<int> c1 = new List<int>();


        List<List<int>> c = new List<List<int>>();

        for (int i = PlayCards[0] % 13 + 1; i < 13; i++)
        {
            c1 = handcards.FindAll(go => go < 65 && go % 13 == i);
            if (c1.Count > 0 && c1.Count < 4)
                c.Add(c1);
        }

        foreach (List<int> value in c)
        {
            if (value.Count == 2)
            {
                AddCanPlay(value, CardsType.duizi);
            }
        }
        //如果有癞子
        if (laizis.Count > 0)
        {
            foreach (List<int> value in c)
            {
                if (value.Count == 1)
                {
                    List<int> ninhand = new List<int>
                    {
                    value[0],
                    laizis[0] }
                    ;
                    AddCanPlay(ninhand, CardsType.duizi);
                }
            }
        }

        foreach (List<int> value in c)
        {
            if (value.Count == 3)
            {
                List<int> ninhand = new List<int>
                {
                value[0],
                value[1]
                };
                AddCanPlay(ninhand, CardsType.duizi);
            }
        }

    }


    /// <summary>
    /// 正序
    /// </summary>
    private int GetDan(List<int> rHands, bool splitBoom = false)
    {

        // Chooses one card to attach as a single, in this order of preference: the lowest-ranked
        // natural with no other card of its rank; a joker whose partner is absent; the first card
        // of the lowest pair; then of the lowest triple; and, with splitBoom, of the lowest four.
        // Returns -1 when none applies. Example: 4, 17, 9, 35, 66 has no lone rank, so the lone
        // joker 66 is chosen.
        List<int> dan = new List<int>();
        for (int i = 0; i < 13; i++)
        {
            dan = rHands.FindAll(go => go < 65 && go % 13 == i);
            if (dan.Count == 1)
                return dan[0];
        }

        if (rHands.Contains(65) && !rHands.Contains(66))
            return 65;
        if (rHands.Contains(66) && !rHands.Contains(65))
            return 66;

        for (int i = 0; i < 13; i++)
        {
            dan = rHands.FindAll(go => go < 65 && go % 13 == i);
            if (dan.Count == 2)
                return dan[0];
        }

        for (int i = 0; i < 13; i++)
        {
            dan = rHands.FindAll(go => go < 65 && go % 13 == i);
            if (dan.Count == 3)
                return dan[0];
        }

        if (splitBoom)
            for (int i = 0; i < 13; i++)
            {
                dan = rHands.FindAll(go => go < 65 && go % 13 == i);
                if (dan.Count == 4)
                    return dan[0];
            }



        return -1;


    }

    /// <summary>
    /// Finds a pair to attach. It tries the lowest natural pair, then two cards of the lowest
    /// triple. Failing that, it joins the lowest lone natural with a wild card, written as rank +
    /// 52 when ismt52 is true and as the wild card itself otherwise. Fours are never split. Using a
    /// wild card removes rLaizis[0] from the caller's list, so repeated calls spend the wild cards
    /// one by one. Returns an empty list when no pair can be made.
    /// </summary>
    private List<int> GetDui(List<int> rHands, List<int> rLaizis, bool ismt52 = true)
    {
        List<int> dan = new List<int>();

        for (int i = 0; i < 13; i++)
        {
            dan = rHands.FindAll(go => go < 65 && go % 13 == i);
            if (dan.Count == 2)
                return dan;
        }


        for (int i = 0; i < 13; i++)
        {
            dan = rHands.FindAll(go => go < 65 && go % 13 == i);
            if (dan.Count == 3)
            {
                List<int> ci = new List<int>();
                ci.Add(dan[0]);
                ci.Add(dan[1]);
                return ci;

            }
        }

        if (rLaizis.Count >= 1)
        {
            for (int i = 0; i < 13; i++)
            {
                dan = rHands.FindAll(go => go < 65 && go % 13 == i);
                if (dan.Count == 1)
                {
                    if (ismt52)
                        dan.Add((i % 13 + 52));
                    else
                        dan.Add(rLaizis[0]);

                    rLaizis.Remove(rLaizis[0]);
                    return dan;

                }
            }
        }

        return new List<int>();


    }

    /// <summary>
    /// 找AABBCC
    /// </summary>
    public void Findliandui()
    {


        // Finds consecutive pairs that beat PlayCards. It returns early when natural plus wild
        // cards are fewer than the played cards, or when the played run already ends on rank 11,
        // since runs here stop below rank 12.
        if (handcards.Count + laizis.Count < PlayCards.Count || PlayCards[PlayCards.Count - 1] % 13 == 11)
            return;

        List<int> cards = new List<int>();

        List<List<int>> cardsList = new List<List<int>>();

        List<int> temp = new List<int>();
        //获取符合要求的值
        for (int i = PlayCards[0] % 13 + 1; i < 12; i++)
        {

            // cards gathers the naturals of ranks above the lowest played rank up to 11, skipping
            // fours, one rank at a time, so they are already grouped in rising rank.
            temp = handcards.FindAll(go => go < 65 && go % 13 == i);
            if (temp.Count <= 3 && temp.Count > 0)
                cards.AddRange(temp);

        }


        //需要对牌值的数量
        int Size = PlayCards.Count / 2;



        // handcards is replaced by a rank-sorted copy; FindZhadan and FindshuangWangza run after
        // this on the new list.
        handcards = Sort(handcards);

        int rhValue = 0;
        int rValue = -1;


        // Each distinct rank in cards is tried as the start of a run. Walking up from it, a rank
        // with two or more naturals adds two and skips the rest, a lone natural takes one wild
        // card, and an absent rank takes two. The walk stops when the wild cards run out. When the
        // naturals are used up short of Size pairs, one more pair of wild cards may close the run.
        for (int i = 0; i < cards.Count; i++)
        {
            if (rValue % 13 != cards[i] % 13)
            {
                rValue = cards[i];
                List<int> playCards = new List<int>();

                int smart = laizis.Count;
                rhValue = i;


                // Example: played 3, 16, 4, 17 needs two pairs. With naturals 5, 18, 6 and one
                // wild card W, the walk from rank 5 adds 5 and 18, then 6 and W, and 5, 18, 6, W
                // is offered.
                for (int j = cards[rhValue] % 13; j < cards[cards.Count - 1] + 1; j++)
                {
                    int rs = cards.FindAll(go => go % 13 == j).Count;

                    if (rs >= 2)
                    {

                        playCards.Add(cards[rhValue]);
                        rhValue++;
                        playCards.Add(cards[rhValue]);
                        rhValue++;
                        for (int ii = 2; ii < rs; ii++)
                        {
                            rhValue++;
                        }
                    }
                    else if (rs == 1)
                    {

                        playCards.Add(cards[rhValue]);
                        rhValue++;
                        if (smart < 1) break;
                        smart--;
                        playCards.Add(laizis[smart]);
                    }

                    else if (rs == 0)
                    {
                        if (smart < 2) break;
                        smart--;
                        playCards.Add(laizis[smart]);
                        smart--;
                        playCards.Add(laizis[smart]);
                    }

                    if (playCards.Count / 2 != Size && rhValue >= cards.Count && playCards.Count + smart >= PlayCards.Count)
                    {
                        if (smart < 2) break;
                        smart--;
                        playCards.Add(laizis[smart]);
                        smart--;
                        playCards.Add(laizis[smart]);

                        if (playCards.Count / 2 != Size)
                            break;

                        AddCanPlay(playCards, CardsType.liandui);
                        break;
                    }
                    else if (playCards.Count / 2 == Size)
                    {
                        AddCanPlay(playCards, CardsType.liandui);
                        break;
                    }


                }
            }
        }

    }


    /// <summary>
    /// Checks whether the whole group forms consecutive pairs with its wild cards, returning it in
    /// run order or an empty list. Jokers, odd sizes, fewer than four cards, and any card below 65
    /// of rank 12 (wild cards included) reject it. The walk starts at the lowest natural rank, and
    /// a lone natural of rank 0 cannot take a wild card. Example: 5, 18, 6 and wild card W give 5,
    /// 18, 6, W.
    /// </summary>
    public List<int> CoreLiandui(List<int> handCards, int lai)
    {
        List<int> laizis =  GetLaisByCard( handCards,  lai);

        if (handCards.FindAll(go => go == 65 || go == 66).Count > 0 || handCards.Count % 2 != 0 || handCards.Count < 4)
            return new List<int>();

        if (handCards.FindAll(go => go % 13 == 12 && go < 65).Count != 0)
            return new List<int>();

        int size = handCards.Count / 2;
        List<int> nRHand = new List<int>();

        CopyTo(handCards, nRHand);

        foreach (int value in laizis)
        {
            if (handCards.Contains(value))
            {
                nRHand.Remove(value);
            }
        }

        nRHand = Sort(nRHand);

        int rhValue = 0;
        List<int> iL = new List<int>();

        int smart = laizis.Count;

        if (nRHand.Count == 0)
            return new List<int>();

        for (int j = nRHand[rhValue] % 13; j < nRHand[nRHand.Count - 1] + 1; j++)
        {
            int rs = nRHand.FindAll(go => go % 13 == j).Count;

            if (rs >= 2)
            {

                iL.Add(nRHand[rhValue]);
                rhValue++;
                iL.Add(nRHand[rhValue]);
                rhValue++;
            }
            else if (rs == 1)
            {
                if (smart < 1 || nRHand[rhValue] % 13 == 0)
                    break;
                iL.Add(nRHand[rhValue]);
                rhValue++;
                smart--;
                iL.Add(laizis[smart]);
            }
            else if (rs == 0)
            {
                if (smart < 2)
                    break;
                smart--;
                iL.Add(laizis[smart]);
                smart--;
                iL.Add(laizis[smart]);
            }
            // When the naturals are used up short of the target, wild cards close the run in
            // pairs: one pair, or a second one when exactly two wild cards remain after the first.
            if (iL.Count / 2 != size && rhValue >= nRHand.Count)
            {
                if (smart < 2) break;
                smart--;
                iL.Add(laizis[smart]);
                smart--;
                iL.Add(laizis[smart]);
                if (iL.Count / 2 == size) return iL;

                if (smart != 2)
                    break;

                smart--;
                iL.Add(laizis[smart]);
                smart--;
                iL.Add(laizis[smart]);
                if (iL.Count / 2 != size)
                    break;
                return iL;
            }
            else if (iL.Count / 2 == size)
            {
                return iL;
            }
        }


        return new List<int>();
    }

    /// <summary>
    /// 找连牌
    /// </summary>
    public void FindLianPai()
    {

        // Finds straights that beat PlayCards, in the same way as Findliandui but with one card
        // per rank. Each distinct starting rank is walked upward, an absent rank takes one wild
        // card, and extra copies of a rank are skipped. When the naturals run out short of the
        // played length, spare wild cards are appended one by one until it is reached. Example:
        // against 3, 4, 5, 6, 7, naturals 8, 9, 10, 11 and wild card W give 8, 9, 10, 11, W.
        if (handcards.Count + laizis.Count < PlayCards.Count || PlayCards[PlayCards.Count - 1] % 13 == 11)
            return;
        int size;

        size = PlayCards.Count;
        List<int> cards = new List<int>();

        List<int> temp = new List<int>();
        for (int i = PlayCards[0] % 13 + 1; i < 12; i++)
        {
            temp = handcards.FindAll(go => go < 65 && go % 13 == i);
            if (temp.Count <= 3 && temp.Count > 0)
                cards.AddRange(temp);
        }

        cards = Sort(cards);

        int rhValue = 0;
        int rValue = -1;

        for (int i = 0; i < cards.Count; i++)
        {
            if (rValue % 13 != cards[i] % 13)
            {
                rValue = cards[i];
                List<int> playCards = new List<int>();

                int smart = laizis.Count;
                rhValue = i;


                for (int j = cards[rhValue] % 13; j < cards[cards.Count - 1] + 1; j++)
                {
                    int rs = cards.FindAll(go => go % 13 == j).Count;
                    if (rs >= 1)
                    {

                        playCards.Add(cards[rhValue]);
                        rhValue++;
                        for (int i1 = 1; i1 < rs; i1++)
                        {
                            rhValue++;
                        }

                    }
                    else
                    {
                        if (smart < 1) break;
                        smart--;
                        playCards.Add(laizis[smart]);
                    }

                    if (playCards.Count != size && rhValue >= cards.Count && playCards.Count + smart >= PlayCards.Count)
                    {
                        for (int ii = smart, j1 = 0; j1 < ii; j1++)
                        {
                            smart--;
                            playCards.Add(laizis[smart]);
                            if (playCards.Count == size)
                            {
                                AddCanPlay(playCards, CardsType.lianpai);
                                break;
                            }

                        }
                        break;
                    }
                    else if (playCards.Count == size)
                    {
                        AddCanPlay(playCards, CardsType.lianpai);
                        break;
                    }
                }
            }
        }


    }


    /// <summary>
    /// Checks whether the whole group is a straight with its wild cards, returning it in run order
    /// or an empty list. It needs five or more cards, no joker, and no card below 65 of rank 12.
    /// Walking ranks from the lowest natural to the highest, a rank holding exactly one natural
    /// adds it, and any other rank takes a wild card. Spare wild cards go on the end. Example: 3,
    /// 4, 6, 7 and wild card W give 3, 4, W, 6, 7.
    /// </summary>
    public List<int> CoreLian(List<int> handCards, int lai)
    {
        List<int> laizis =  GetLaisByCard( handCards,  lai);

        if (handCards.FindAll(go => go == 65 || go == 66).Count > 0 || handCards.Count < 5)
            return new List<int>();

        if (handCards.FindAll(go => go % 13 == 12 && go < 65).Count != 0)
            return new List<int>();

        int size = handCards.Count;
        List<int> nRHand = new List<int>();
        CopyTo(handCards, nRHand);

        foreach (int value in laizis)
        {
            if (handCards.Contains(value))
            {
                nRHand.Remove(value);
            }

        }

        nRHand = Sort(nRHand);

        int rhValue = 0;
        List<int> iL = new List<int>();

        int smart = laizis.Count;


        for (int j = nRHand[rhValue] % 13; j <= nRHand[nRHand.Count - 1] % 13; j++)
        {
            if (nRHand.FindAll(go => go % 13 == j).Count == 1)
            {
                iL.Add(nRHand[rhValue]);
                rhValue++;
            }
            else
            {
                if (smart < 1) break;
                smart--;
                iL.Add(laizis[smart]);
            }

            if (iL.Count != size && rhValue >= nRHand.Count)
            {
                for (int i = smart, j2 = 0; j2 < i; j2++)
                {
                    smart--;
                    iL.Add(laizis[smart]);
                    if (iL.Count == size)
                    {
                        return iL;
                    }

                }
                break;
            }
            else if (iL.Count == size)
            {
                return iL;
            }

        }


        return new List<int>();
    }

    #region  挡找的炸弹

    /// <summary>
    /// Finds bombs that beat the current play. Against the joker pair, only four wild cards
    /// qualify. When answering a bomb, dz records its makeup by counting its values of 52 or more:
    /// none gives 1, all four give 2, and a mix gives 0. For any other play, dz stays -1.
    /// </summary>
    public void FindZhadan()
    {


        List<int> canPl = new List<int>();
        if (PlayCards.FindAll(go => go > 64).Count == 2)
        {
            if (laizis.Count == 4)
            {
                AddCanPlay(laizis, CardsType.zhadan);
            }
            return;
        }

        int dz = -1;
        if (curtype == CardsType.zhadan)
        {
            int c = PlayCards.FindAll(go => go >= 52).Count;

            if (c == 0)
                dz = 1;
            else if (c == 4)
                dz = 2;
            else
                dz = 0;
        }

        // For dz of -1 or 0, a rank with at least one natural and enough wild cards to reach four
        // is offered, naturals first and then wild cards in laizis order. Against a non-bomb, any
        // such rank counts, for example 7, 20 with two wild cards. Against a mixed bomb, only a
        // higher rank counts, though a natural four of any rank is also offered. Four wild cards
        // on their own are offered too.
        if (dz <= 0)
        {
            for (int i = 0; i < 13; i++)
            {
                canPl = handcards.FindAll(go => go < 65 && go % 13 == i);
                if ((canPl.Count > 0) && (canPl.Count + laizis.Count >= 4))
                {
                    if (dz < 0)
                    {
                        List<int> ninhand = new List<int>();

                        CopyTo(canPl, ninhand);
                        foreach (int laizi in laizis)
                        {
                            if (ninhand.Count == 4)
                                break;
                            ninhand.Add(laizi);
                        }
                        AddCanPlay(ninhand, CardsType.zhadan);

                    }

                    else if (dz == 0)
                    {


                        if (canPl[0] % 13 > PlayCards[0] % 13)
                        {
                            List<int> ninhand = new List<int>();

                            CopyTo(canPl, ninhand);
                            foreach (int laizi in laizis)
                            {
                                if (ninhand.Count == 4)
                                    break;
                                ninhand.Add(laizi);
                            }
                            AddCanPlay(ninhand, CardsType.zhadan);
                        }

                        //纯炸弹
                        if (canPl.Count == 4)
                        {

                            List<int> ninhand = new List<int>();
                            CopyTo(canPl, ninhand);
                            AddCanPlay(ninhand, CardsType.zhadan);

                        }

                    }
                }
            }
            if (laizis.Count == 4)
            {

                AddCanPlay(laizis, CardsType.zhadan);
            }
        }

        // Against an all-natural bomb, only a natural four of higher rank, or four wild cards, is
        // offered. Against a bomb made of four values of 52 or more, nothing is.
        if (dz == 1)
        {
            for (int i = 0; i < 13; i++)
            {
                canPl = handcards.FindAll(go => go < 65 && go % 13 == i);
                if ((canPl.Count == 4))
                {
                    if (canPl[0] % 13 > PlayCards[0] % 13)
                    {
                        AddCanPlay(canPl, CardsType.zhadan);
                    }
                }
            }
            if (laizis.Count == 4)
            {
                AddCanPlay(laizis, CardsType.zhadan);
            }
        }


    }

 


    /// <summary>
    /// Offers the four wild cards as a bomb when the hand holds exactly four.
    /// </summary>
    public void FindSilaizi()
    {
        List<int> ninhand = new List<int>();

        if (laizis.Count == 4)
        {

            CopyTo(laizis, ninhand);
            AddCanPlay(ninhand, CardsType.zhadan);
        }
    }


    /// <summary>
    /// Decides whether natural cards plus laiziCunt wild cards make a four-card bomb; cards must
    /// already exclude the wild cards. Four naturals of one rank qualify. One wild card needs a
    /// natural triple whose rank is neither 12 nor 0, two need a natural pair, and three or four
    /// need nothing more. A card of 65 or more rejects the group. Example: 9, 22, 35 with one wild
    /// card is a bomb; 12, 25, 38 with one is not.
    /// </summary>
    public bool CoreZhadan(List<int> cards, int laiziCunt)
    {
        if (cards.FindAll(go => go >= 65).Count > 0 || cards.Count + laiziCunt != 4)
            return false;
        List<int> orderedcards = new List<int>();
        CopyTo(cards, orderedcards);

        int maxCount = GetMaxCount(orderedcards);
        if (maxCount == 4)
            return true;
        if (laiziCunt == 1)
        {
            if (maxCount == 3 && orderedcards[0] % 13 != 12 && orderedcards[0] % 13 != 0)
                return true;
        }
        else if (laiziCunt == 2)
        {
            if (maxCount == 2)
                return true;
        }
        else if (laiziCunt >= 3)
        {
            return true;
        }
        return false;
    }


    /// <summary>
    /// Offers 65 and 66 together when handcards holds both.
    /// </summary>
    public void FindshuangWangza()
    {
        List<int> iL = new List<int>();
        iL = handcards.FindAll(go => go == 65 || go == 66);
        if (iL.Count == 2)
        {
            AddCanPlay(iL, CardsType.wangza);
        }
    }

    #endregion

    /// <summary>
    /// Finds singles that beat PlayCards[0]. When the next player holds one card, only the highest
    /// rank above the played one is offered: as a bomb if it has four naturals, otherwise as one
    /// card, and jokers are not considered. Otherwise every higher rank holding exactly one natural
    /// is offered, so pairs are not split here, plus a joker when the hand holds just one. Against
    /// 65 only 66 is offered, and against 66 nothing is.
    /// </summary>
    public void FindDanzhang()
    {
        if (nextPlayerCardsCount == 1)
        {
            List<int> canPl = new List<int>();
            if (PlayCards[0] < 65)
            {
                for (int i = 12; i > PlayCards[0] % 13; i--)
                {
                    canPl = handcards.FindAll(go => go < 65 && go % 13 == i);
                    if (canPl.Count == 4)
                    {
                        AddCanPlay(canPl, CardsType.zhadan);
                        break;
                    }
                    else if (canPl.Count >= 1)
                    {
                        List<int> ninhand = new List<int>
                        {
                        canPl[0]
                        };
                        AddCanPlay(ninhand, CardsType.danzhang);
                        break;
                    }
                }
            }
            return;
        }
        //非王牌，加入所有可压牌，王炸

        if (PlayCards[0] < 65)
        {
            //非王牌
            List<int> canPl = new List<int>();
            for (int i = 0; i < 13; i++)
            {
                canPl = handcards.FindAll(go => go < 65 && go % 13 == i);
                if (canPl.Count == 1)
                {
                    if (canPl[0] % 13 > PlayCards[0] % 13)
                    {
                        List<int> ninhand = new List<int>
                        {
                        canPl[0]
                        };
                        AddCanPlay(ninhand, CardsType.danzhang);
                    }

                }
            }

            //有一张王
            canPl = handcards.FindAll(go => go >= 65);

            if (canPl.Count == 1)
            {
                List<int> ninhand = new List<int>
                {
                    canPl[0]
                };
                AddCanPlay(ninhand, CardsType.danzhang);

            }
        }
        else if (PlayCards[0] == 65)
        {
            //添加大王

            int big = handcards.Find(go => go == 66);
            // Find returns 0 when 66 is missing, so a positive value shows it was found.
            if (big > 0)
            {
                List<int> NRHand = new List<int>
                {
                big
                };
                AddCanPlay(NRHand, CardsType.danzhang);
            }
        }
    }


    /// <summary>
    /// Finds triples above the played rank: natural triples first, then ranks with one or two
    /// naturals completed by wild cards in laizis order, for example 6, 19 and one wild card. Ranks
    /// with four naturals are skipped.
    /// </summary>
    public void FindSanTiao()
    {
        List<int> canPl = new List<int>();
        List<List<int>> c = new List<List<int>>();
        for (int i = PlayCards[0] % 13 + 1; i < 13; i++)
        {
            canPl = handcards.FindAll(go => go < 65 && go % 13 == i);
            if (canPl.Count > 0 && canPl.Count < 4)
                c.Add(canPl);
        }

        foreach (List<int> va in c)
        {
            if (va.Count == 3)
            {
                AddCanPlay(va, CardsType.santiao);
            }
        }
        //解炸弹
        foreach (List<int> va in c)
        {
            if (va.Count != 3 && va.Count + laizis.Count >= 3)
            {
                List<int> ninhand = new List<int>();
                CopyTo(va, ninhand);
                foreach (int laizi in laizis)
                {
                    if (ninhand.Count == 3)
                        break;
                    ninhand.Add(laizi);
                }
                AddCanPlay(ninhand, CardsType.santiao);
            }

        }

    }

    /// <summary>
    /// Finds a triple with one. Each rank above the played one with one to three naturals is
    /// completed to three with wild cards when there are enough. The kicker is chosen by GetDan
    /// from the natural cards left, without splitting a four. A rank with no possible kicker gives
    /// nothing. Example: triple 5, 18, 31 with 9 left gives 5, 18, 31, 9.
    /// </summary>
    public void FindSanDaiyi()
    {
        List<int> canPl = new List<int>();
        List<List<int>> c = new List<List<int>>();
        for (int i = PlayCards[0] % 13 + 1; i < 13; i++)
        {
            canPl = handcards.FindAll(go => go < 65 && go % 13 == i);
            if (canPl.Count > 0 && canPl.Count < 4)
                c.Add(canPl);
        }
        foreach (List<int> va in c)
        {
            if (va.Count + laizis.Count >= 3)
            {
                List<int> ninhand = new List<int>();
                CopyTo(va, ninhand);
                foreach (int laizi in laizis)
                {
                    if (ninhand.Count == 3)
                        break;
                    ninhand.Add(laizi);
                }
                List<int> rs = new List<int>();
                CopyTo(handcards, rs);
                foreach (int card in ninhand)
                {
                    rs.Remove(card);
                }
                int value = GetDan(rs);

                if (value != -1)
                {

                    ninhand.Add(value);
                    AddCanPlay(ninhand, CardsType.sandaiyi);
                }

            }

        }

    }


    /// <summary>
    /// Decides whether naturals plus laiziCunt wild cards make a triple with one; the total must be
    /// four and not all wild. With no wild card, a natural triple is needed. With one, only a
    /// natural pair whose rank is neither 12 nor 0 qualifies. With two or three, any cards do.
    /// </summary>
    public bool CoreSandaiyi(List<int> cards, int laiziCunt)
    {
        if (cards.Count + laiziCunt != 4 || laiziCunt == 4)
            return false;
        List<int> cd = new List<int>();

        CopyTo(cards, cd);
        int maxCount = GetMaxCount(cd);

        if (maxCount == 3 && laiziCunt == 0)
            return true;
        if (laiziCunt == 1)
        {
            List<int> playCount = GetMaxCountList(cd);

            if (maxCount == 2 && playCount[0] % 13 != 12 && playCount[0] % 13 != 0)
                return true;
        }
        else if (laiziCunt >= 2)
        {
            return true;
        }

        return false;
    }
    /// <summary>
    /// Finds a triple with two. Each rank above the played one is completed to a triple with wild
    /// cards, and lai keeps the wild cards not used. The attachment is either a pair from GetDui,
    /// which may join a lone natural with a wild card itself, or the first two singles GetDan
    /// gives. The pair is used when its rank is not above both singles. Example: triple 5, 18, 31
    /// with 8, 21, 10 left; pair rank 8 is not above single 10, so 5, 18, 31, 8, 21 is offered.
    /// </summary>
    public void FindSanDaiEr()
    {

        // Five natural cards are needed before anything is tried.
        if (handcards.Count < 5)
        {
            return;
        }
        List<int> canPl = new List<int>();
        List<List<int>> c = new List<List<int>>();
        for (int i = PlayCards[0] % 13 + 1; i < 13; i++)
        {
            canPl = handcards.FindAll(go => go < 65 && go % 13 == i);
            if (canPl.Count >= 1 && canPl.Count < 4)
                c.Add(canPl);
        }
        foreach (List<int> va in c)
        {
            if (va.Count + laizis.Count >= 3)
            {
                List<int> ninhand = new List<int>();
                CopyTo(va, ninhand);
                List<int> lai = new List<int>();

                CopyTo(laizis, lai);

                foreach (int laizi in laizis)
                {
                    if (ninhand.Count == 3)
                        break;
                    lai.Remove(laizi);
                    ninhand.Add(laizi);
                }

                List<int> rs = new List<int>();
                CopyTo(handcards, rs);

                foreach (int card in ninhand)
                {
                    rs.Remove(card);
                }

                List<int> dui = GetDui(rs, lai, false);


                int max = GetDan(rs, false);

                rs.Remove(max);
                int min = GetDan(rs, false);
                if (dui.Count > 1)
                {
                    if (dui[0] % 13 <= max % 13 || dui[0] % 13 <= min % 13)
                    {
                        ninhand.AddRange((dui));
                    }
                    else
                    {
                        ninhand.Add(max);
                        ninhand.Add(min);
                    }
                }

                else
                {
                    ninhand.Add(max);
                    ninhand.Add(min);
                }
                AddCanPlay(ninhand, CardsType.sandaier);

            }

        }

    }


    /// <summary>
    /// 找最大数量组
    /// </summary>
    /// <param name="cards"></param>
    /// <returns></returns>
    public List<int> GetMaxCountList(List<int> cards)
    {
        // Returns a copy of the largest group of cards below 64 that share a rank. On a tie the
        // lowest rank is kept, and an empty list comes back when there is no such card.
        List<int> back = new List<int>();

        for (int i = 0; i < 13; i++)
        {
            List<int> temp = cards.FindAll(go => go < 64 && go % 13 == i);
            if (temp.Count > back.Count)
            {
                CopyTo(temp, back);
            }
        }
        return back;
    }

    /// <summary>
    /// Decides whether naturals plus laiziCount wild cards make a triple with two; this requires
    /// RoomInfo.canSandaier to be 1 and the total to be five. With no wild card, the largest
    /// natural group must hold three or four. With one, a triple or two natural pairs is needed;
    /// with two, any natural pair; with three or four, any cards. Example: 4, 17, 9, 22 and one
    /// wild card pass as two pairs.
    /// </summary>
    public bool CoreSanDaier(List<int> cards, int laiziCount)
    {
        if (RoomInfo.canSandaier != 1)
            return false;
        if (cards.Count + laiziCount != 5)
            return false;
        List<int> count = new List<int>();
        List<int> another = new List<int>();
        CopyTo(cards, another);

        count = GetMaxCountList(another);

        foreach (int value in count)
        {
            another.Remove(value);
        }

        if (laiziCount == 0)
        {

            if (count.Count == 3 || count.Count == 4)
            {
                return true;
            }
        }
        else if (laiziCount == 1)
        {
            if (count.Count == 3 || (count.Count == 2 && another[0] % 13 == another[1] % 13))
            {
                return true;
            }
        }
        else if (laiziCount == 2)
        {
            if (count.Count >= 2)
            {
                return true;
            }
        }
        else if (laiziCount == 3 || laiziCount == 4)
        {
            return true;
        }
        return false;
    }


    /// <summary>
    /// Works out the attachment kind of the played airplane in the PlayCards field, not the
    /// argument. Going rank by rank from 0 to 11, every exact triple is appended to playcards, and
    /// after each rank the count of other cards decides: none gives 0, one per triple gives 1, two
    /// per triple gives 2. The first match returns, and -1 means none. Example: 3, 16, 29, 4, 17,
    /// 30, 8, 9 reaches rank 4 with two triples and two cards left, so 1.
    /// </summary>
    public int CoreFeijiType(ref List<int> playcards)
    {
        int tempc = 0;
        for (int i = 0; i < 12; i++)
        {
            List<int> va = PlayCards.FindAll(go => go % 13 == i && go < 65);
            if (va.Count == 3)
            {
                tempc += 3;
                playcards.Add(va[0]);
                playcards.Add(va[1]);
                playcards.Add(va[2]);
            }

            int value = PlayCards.Count - tempc;

            if (value == 0)
            {
                print("飞机不带");
                return 0;
            }

            if (value == (tempc / 3))
            {
                print("飞机带单");
                return 1;
            }
            if (value == (tempc * 2 / 3))
            {
                print("飞机带对子");
                return 2;
            }
        }
        return -1;

    }

    /// <summary>
    /// Finds airplanes that beat PlayCards; playcards receives the triples of the played airplane.
    /// </summary>
    public void FindFeiji()
    {
        feijiRecord.Clear();
        List<int> playcards = new List<int>();
        //飞机类型
        int type = CoreFeijiType(ref playcards);

        if (type == -1)
        {
            //出牌飞机类型未找到
            return;
        }

        // An airplane with pairs needs five cards per triple, so with fewer naturals in the hand
        // the play is answered as an airplane with singles.
        if (type == 2)
        {
            if (handcards.Count < playcards.Count / 3 * 5)
            {
                type = 1;
            }
        }


        List<int> canPl = new List<int>();
        List<List<int>> listC = new List<List<int>>();
        // listC gathers, from the rank after the lowest played triple up to rank 11, natural
        // triples and natural pairs of ranks other than 0 and 12; each pair needs one wild card.
        // Fours are left out.
        for (int i = playcards[0] % 13 + 1; i < 12; i++)
        {
            canPl = handcards.FindAll(go => go < 65 && go % 13 == i);
            if (canPl.Count >= 2 && canPl.Count < 4)
            {
                if (canPl.Count == 2 && canPl[0] % 13 != 0 && canPl[0] % 13 != 12)
                {
                    listC.Add(canPl);
                }
                else if (canPl.Count == 3)
                {
                    listC.Add(canPl);
                }
            }
        }

        // Each group in listC is tried as a start. Following groups join while their ranks are
        // consecutive, each padded to three with wild cards from the end of laizis, and nlaizis
        // tracks the wild cards still free for attachments. Running out of wild cards empties the
        // candidate. Once the body matches the played triples in length, a copy goes to ADDFeiji.
        // Example: played 3, 16, 29, 4, 17, 30 with naturals 7, 20, 33, 8, 21 and wild card W
        // gives 7, 20, 33, 8, 21, W.
        for (int i = 0; i < listC.Count; i++)
        {
            List<int> ninhand = new List<int>();
            int smart = laizis.Count;
            List<int> nlaizis = new List<int>();

            CopyTo(laizis, nlaizis);

            for (int j = i; j < listC.Count; j++)
            {
                if (j != listC.Count - 1)
                {
                    if (listC[j][0] % 13 == listC[j + 1][0] % 13 - 1)

                    {

                        for (int k = 0; k < 3; k++)
                        {
                            if (listC[j].Count > k)
                            {
                                ninhand.Add(listC[j][k]);
                            }
                            else if (smart > 0)
                            {
                                smart--;
                                ninhand.Add(laizis[smart]);
                                nlaizis.RemoveAt(nlaizis.Count - 1);

                            }
                            else
                            {
                                ninhand.Clear();
                                CopyTo(laizis, nlaizis);
                                smart = laizis.Count;

                            }
                        }
                        //满足条件
                        if (ninhand.Count == playcards.Count)
                        {
                            List<int> addC = new List<int>();
                            CopyTo(ninhand, addC);

                            ADDFeiji(addC, type, playcards, nlaizis);

                            ninhand.Clear();
                            smart = laizis.Count;
                            break;
                        }



                        if (j == listC.Count - 2)
                        {
                            for (int k = 0; k < 3; k++)
                            {
                                if (listC[j + 1].Count > k)
                                {
                                    ninhand.Add(listC[j + 1][k]);
                                }
                                else if (smart > 0)
                                {
                                    smart--;
                                    ninhand.Add(laizis[smart]);
                                    nlaizis.RemoveAt(nlaizis.Count - 1);
                                }
                                else
                                {
                                    ninhand.Clear();
                                    smart = laizis.Count;
                                    CopyTo(laizis, nlaizis);
                                }
                            }
                        }
                        if (ninhand.Count == playcards.Count)
                        {
                            List<int> addC = new List<int>();
                            CopyTo(ninhand, addC);

                            ADDFeiji(addC, type, playcards, nlaizis);
                            break;
                        }
                        continue;
                    }
                    else
                    {

                        // A gap follows this group. When three wild cards are free, they form the
                        // next triple, and if the gap was exactly one rank the walk goes on to the
                        // next group; otherwise this attempt ends.
                        for (int k = 0; k < 3; k++)
                        {
                            if (listC[j].Count > k)
                            {
                                ninhand.Add(listC[j][k]);
                            }
                            else if (smart > 0)
                            {
                                smart--;
                                ninhand.Add(laizis[smart]);
                                nlaizis.RemoveAt(nlaizis.Count - 1);
                            }
                            else
                            {
                                ninhand.Clear();
                                smart = laizis.Count;
                                CopyTo(laizis, nlaizis);
                            }
                        }
                        //满足
                        if (ninhand.Count == playcards.Count)
                        {
                            List<int> addC = new List<int>();
                            CopyTo(ninhand, addC);

                            ADDFeiji(addC, type, playcards, nlaizis);
                            break;
                        }

                        if (smart >= 3)
                        {

                            for (int k = 0; k < 3; k++)
                            {
                                smart--;
                                ninhand.Add(laizis[smart]);
                                nlaizis.RemoveAt(nlaizis.Count - 1);
                            }

                            if (ninhand.Count == playcards.Count)
                            {
                                List<int> addC = new List<int>();
                                CopyTo(ninhand, addC);

                                ADDFeiji(addC, type, playcards, nlaizis);
                                break;
                            }

                            if (listC[j][0] % 13 == listC[j + 1][0] % 13 - 2)
                            {
                                continue;
                            }
                        }

                        ninhand.Clear();
                        smart = laizis.Count;
                        break;
                    }
                }
                else
                {
                    // When the last group is reached as a start, a two-triple play can still be
                    // answered by padding that group and adding a triple of three wild cards.
                    ninhand.Clear();
                    smart = laizis.Count;
                    CopyTo(laizis, nlaizis);

                    if (playcards.Count == 6 && listC[listC.Count - 1].Count > 1)
                    {
                        for (int k = 0; k < 3; k++)
                        {
                            if (listC[j].Count > k)
                            {
                                ninhand.Add(listC[j][k]);
                            }
                            else if (smart > 0)
                            {
                                smart--;
                                ninhand.Add(laizis[smart]);
                                nlaizis.RemoveAt(nlaizis.Count - 1);
                            }
                            else
                            {
                                ninhand.Clear();
                                smart = laizis.Count;
                                CopyTo(laizis, nlaizis);
                            }

                        }



                        if (smart >= 3)
                        {
                            for (int k = 0; k < 3; k++)
                            {
                                smart--;
                                ninhand.Add(laizis[smart]);
                                nlaizis.RemoveAt(nlaizis.Count - 1);
                            }
                            if (ninhand.Count == playcards.Count)
                            {
                                List<int> addC = new List<int>();
                                CopyTo(ninhand, addC);

                                ADDFeiji(addC, type, playcards, nlaizis);
                                ninhand.Clear();
                                smart = laizis.Count;
                                break;
                            }
                        }
                    }
                }

                ninhand.Clear();
                smart = laizis.Count;
                continue;
            }
        }
    }


    /// <summary>
    /// Completes an airplane body with attachments and adds it; a body whose first card is already
    /// in feijiRecord is skipped. PlayCards here is the played triples list, hiding the field.
    /// Plain airplanes are added as they are. The other kinds draw their attachments from the
    /// natural cards not in the body.
    /// </summary>
    public void ADDFeiji(List<int> adds, int type, List<int> PlayCards, List<int> rLais)
    {
        if (feijiRecord.Contains(adds[0]))
        {
            return;
        }
        if (type == 0)
        {
            feijiRecord.Add(adds[0]);
            AddCanPlay(adds, CardsType.feiji);
        }
        else
        {
            List<int> rURHand = new List<int>();
            CopyTo(handcards, rURHand);
            foreach (int value in adds)
            {
                if (rURHand.Contains(value))
                    rURHand.Remove(value);
            }

            //带单牌
            if (type == 1)
            {

                // When the hand has fewer naturals than five per triple, every remaining natural
                // is attached. Otherwise one GetDan single per triple is taken, and the candidate
                // is dropped if any is missing.
                if ((PlayCards.Count / 3) * 5 > handcards.Count)
                {
                    adds.AddRange((rURHand));
                    AddCanPlay(adds, CardsType.feijidaiyi);
                    feijiRecord.Add(adds[0]);
                    return;
                }

                List<int> danc = new List<int>();
                for (int j = 0; j < PlayCards.Count / 3; j++)
                {
                    int value = GetDan(rURHand);
                    if (value == -1)
                    {
                        return;
                    }
                    danc.Add(value);
                    rURHand.Remove(value);
                }
                adds.AddRange((danc));
                AddCanPlay(adds, CardsType.feijidaiyi);
                feijiRecord.Add(adds[0]);
            }
            //带对子
            else if (type == 2)
            {
                List<int> oDoublecard = new List<int>();

                // For pairs, each triple compares GetDui's pair with the next two GetDan singles;
                // the second single is found by taking the first out and putting it back. The pair
                // is used when its rank is not above both singles, otherwise the two singles are
                // used. GetDui takes a wild card from rLais whenever it builds a pair with one. A
                // missing single drops the candidate.
                for (int j = 0; j < PlayCards.Count / 3; j++)
                {
                    List<int> more = GetDui(rURHand, rLais, false);

                    int first = GetDan(rURHand, false);
                    rURHand.Remove(first);
                    int second = GetDan(rURHand, false);
                    rURHand.Add(first);

                    if (more.Count > 1)
                    {
                        if (more[0] % 13 <= first % 13 || more[0] % 13 <= second % 13)
                        {
                            {
                                oDoublecard.AddRange((more));
                                foreach (int num in more)
                                    rURHand.Remove(num);
                                continue;
                            }
                        }
                    }



                    if (first == -1 || second == -1)
                    {
                        return;
                    }
                    if (first != -1 && second != -1)
                    {
                        oDoublecard.Add(first);
                        oDoublecard.Add(second);
                        rURHand.Remove(first);
                        rURHand.Remove(second);
                    }

                }
                adds.AddRange((oDoublecard));
                AddCanPlay(adds, CardsType.feijidaier);
                feijiRecord.Add(adds[0]);

            }
        }

    }

    /// <summary>
    /// Checks whether the whole group hCards is an airplane. The result holds type (0 plain, 1 with
    /// singles, 2 with pairs), feicount (the body size) and cards (the body followed by
    /// attachments); null means no airplane. MoreCard gathers, for ranks 0 to 11 in rising order,
    /// natural groups of three or more and pairs of ranks other than 0 and 12.
    /// </summary>
    public FeijiType CoreFeijiSize(List<int> hCards, int lai)
    {
        List<int> laizis = GetLaisByCard(hCards,lai);
        List<int> orderCards = new List<int>();
        List<List<int>> MoreCard = new List<List<int>>();
        List<int> nCards = new List<int>();
        CopyTo(hCards, nCards);
        foreach (int value in hCards)
        {
            if (laizis.Contains(value))
            {
                nCards.Remove(value);
            }
        }


        for (int i = 0; i < 12; i++)
        {
            orderCards = nCards.FindAll(go => go < 65 && go % 13 == i);
            if (orderCards.Count >= 2)
            {

                if (orderCards.Count >= 3)
                {
                    MoreCard.Add(orderCards);
                }
                else if (orderCards.Count == 2 && orderCards[0] % 13 != 0 && orderCards[0] % 13 != 12)
                {
                    MoreCard.Add(orderCards);
                }

            }

        }

        // Bodies are built from the highest group downward, joining the next lower group while its
        // rank is one below, and each group is padded to three from the end of laizis. As soon as
        // a body has six or more cards, attachment kinds 0, 1 and 2 are tried in that order
        // through CoreFeijiSizeByType, and the first that accepts is returned.
        for (int i = MoreCard.Count - 1; i >= 0; i--)
        {
            List<int> ninhand = new List<int>();
            int smart = laizis.Count;
            List<int> nlaizis = new List<int>();

            CopyTo(laizis, nlaizis);

            for (int j = i; j >= 0; j--)
            {
                if (j != 0)
                {
                    if (MoreCard[j][0] % 13 == MoreCard[j - 1][0] % 13 + 1)

                    {

                        for (int k = 0; k < 3; k++)
                        {
                            if (MoreCard[j].Count > k)
                            {
                                ninhand.Add(MoreCard[j][k]);
                            }
                            else if (smart > 0)
                            {
                                smart--;
                                ninhand.Add(laizis[smart]);
                                nlaizis.RemoveAt(nlaizis.Count - 1);

                            }
                            else
                            {
                                ninhand.Clear();

                                CopyTo(laizis, nlaizis);
                                smart = laizis.Count;

                            }
                        }


                        if (ninhand.Count >= 6)
                        {
                            for (int z = 0; z < 3; z++)
                            {

                                List<int> rs = CoreFeijiSizeByType(hCards, ninhand, z, ninhand.Count, nlaizis);
                                if (rs != null)
                                {
                                    FeijiType fType = new FeijiType();
                                    fType.type  = z;
                                   fType.feicount =  ninhand.Count;
                                    ninhand.AddRange((rs));
                                    fType.cards = ninhand;

                                    return fType;
                                }
                            }
                        }


                        if (j == 1)
                        {

                            for (int k = 0; k < 3; k++)
                            {
                                if (MoreCard[j - 1].Count > k)
                                {
                                    ninhand.Add(MoreCard[j - 1][k]);
                                }
                                else if (smart > 0)
                                {
                                    smart--;
                                    ninhand.Add(laizis[smart]);
                                    nlaizis.RemoveAt(nlaizis.Count - 1);
                                }
                                else
                                {
                                    ninhand.Clear();
                                    smart = laizis.Count;
                                    CopyTo(laizis, nlaizis);
                                }
                            }



                            if (ninhand.Count >= 6)
                            {

                                for (int z = 0; z < 3; z++)
                                {

                                    List<int> rs = CoreFeijiSizeByType(hCards, ninhand, z, ninhand.Count, nlaizis);
                                    smart = nlaizis.Count;
                                    if (rs != null)
                                    {
                                    FeijiType fType = new FeijiType();
                                    fType.type  = z;
                                   fType.feicount =  ninhand.Count;
                                        ninhand.AddRange((rs));
                                    fType.cards = ninhand;

                                    return fType;
                                    }
                                }

                            }


                            // With three wild cards to spare, they can stand as one more triple,
                            // and the body is tried again.
                            if (smart >= 3)
                            {
                                smart--;
                                ninhand.Add(laizis[smart]);
                                nlaizis.RemoveAt(nlaizis.Count - 1);
                                smart--;
                                ninhand.Add(laizis[smart]);
                                nlaizis.RemoveAt(nlaizis.Count - 1);
                                smart--;
                                ninhand.Add(laizis[smart]);
                                nlaizis.RemoveAt(nlaizis.Count - 1);

                                if (ninhand.Count >= 6)
                                {
                                    for (int z = 0; z < 3; z++)
                                    {

                                        List<int> rs = CoreFeijiSizeByType(hCards, ninhand, z, ninhand.Count, nlaizis);
                                        smart = nlaizis.Count;
                                        if (rs != null)
                                        {
                                    FeijiType fType = new FeijiType();
                                    fType.type  = z;
                                   fType.feicount =  ninhand.Count;
                                        ninhand.AddRange((rs));
                                    fType.cards = ninhand;

                                    return fType;
                                        }
                                    }

                                }

                            }

                        }

                    }
                    else
                    {
                        // There is a gap below this group. Three free wild cards may form a
                        // triple, and a gap of exactly one rank then lets the next group join.
                        for (int k = 0; k < 3; k++)
                        {
                            if (MoreCard[j].Count > k)
                            {
                                ninhand.Add(MoreCard[j][k]);
                            }
                            else if (smart > 0)
                            {
                                smart--;
                                ninhand.Add(laizis[smart]);
                            }
                            else
                            {
                                ninhand.Clear();
                                smart =  laizis.Count;
                                CopyTo(laizis, nlaizis);
                            }
                        }


                        if (ninhand.Count >= 6)
                        {
                            for (int z = 0; z < 3; z++)
                            {

                                List<int> rs = CoreFeijiSizeByType(hCards, ninhand, z, ninhand.Count, nlaizis);
                                smart = nlaizis.Count;
                                if (rs != null)
                                {
                                    FeijiType fType = new FeijiType();
                                    fType.type  = z;
                                   fType.feicount =  ninhand.Count;
                                    ninhand.AddRange((rs));
                                    fType.cards = ninhand;

                                    return fType;
                                }
                            }

                        }

                        if (smart >= 3)
                        {

                            smart--;
                            ninhand.Add(laizis[smart]);
                            smart--;
                            ninhand.Add(laizis[smart]);
                            smart--;
                            ninhand.Add(laizis[smart]);

                            if (ninhand.Count >= 6)
                            {
                                for (int z = 0; z < 3; z++)
                                {

                                    List<int> rs = CoreFeijiSizeByType(hCards, ninhand, z, ninhand.Count, nlaizis);
                                    smart = nlaizis.Count;
                                    if (rs != null)
                                    {
                                    FeijiType fType = new FeijiType();
                                    fType.type  = z;
                                   fType.feicount =  ninhand.Count;
                                        ninhand.AddRange((rs));
                                    fType.cards = ninhand;

                                    return fType;
                                    }
                                }

                            }

                            if (MoreCard[j][0] % 13 == MoreCard[j - 1][0] % 13 + 2)
                            {
                                for (int k = 0; j == 1 && k < 3; k++)
                                {
                                    if (MoreCard[j - 1].Count > k)
                                    {
                                        ninhand.Add(MoreCard[j - 1][k]);
                                    }
                                    else if (smart > 0)
                                    {
                                        smart--;
                                        ninhand.Add(laizis[smart]);
                                        nlaizis.RemoveAt(nlaizis.Count - 1);
                                    }
                                    else
                                    {
                                        ninhand.Clear();

                                        CopyTo(laizis, nlaizis);
                                        smart = laizis.Count;
                                    }
                                }




                                if (ninhand.Count < 6)
                                {
                                    continue;
                                }
                                for (int z = 0; z < 3; z++)
                                {

                                    List<int> rs = CoreFeijiSizeByType(hCards, ninhand, z, ninhand.Count, nlaizis);
                                    if (rs != null)
                                    {
                                    FeijiType fType = new FeijiType();
                                    fType.type  = z;
                                   fType.feicount =  ninhand.Count;
                                        ninhand.AddRange((rs));
                                    fType.cards = ninhand;

                                    return fType;
                                    }
                                }
                                continue;


                            }
                        }

                        ninhand.Clear();

                        CopyTo(laizis, nlaizis);
                        smart = laizis.Count;
                    }


                }
                else if (j == 0)
                {
                    // A single group can still form a two-triple body with three spare wild cards.
                    ninhand.Clear();
                    smart = laizis.Count;
                    nlaizis = new List<int>();

                    CopyTo(laizis, nlaizis);
                    for (int k = 0; k < 3; k++)
                    {
                        if (MoreCard[j].Count > k)
                        {
                            ninhand.Add(MoreCard[j][k]);
                        }
                        else if (smart > 0)
                        {
                            smart--;
                            ninhand.Add(laizis[smart]);
                            nlaizis.RemoveAt(nlaizis.Count - 1);
                        }
                        else
                        {
                            ninhand.Clear();

                            CopyTo(laizis, nlaizis);
                            smart = laizis.Count;
                        }
                    }
                    if (smart >= 3)
                    {
                        smart--;
                        ninhand.Add(laizis[smart]);
                        nlaizis.RemoveAt(nlaizis.Count - 1);
                        smart--;
                        ninhand.Add(laizis[smart]);
                        nlaizis.RemoveAt(nlaizis.Count - 1);
                        smart--;
                        ninhand.Add(laizis[smart]);
                        nlaizis.RemoveAt(nlaizis.Count - 1);

                        if (ninhand.Count >= 6)
                        {
                            for (int z = 0; z < 3; z++)
                            {

                                List<int> rs = CoreFeijiSizeByType(hCards, ninhand, z, ninhand.Count, nlaizis);
                                if (rs != null)
                                {
                                FeijiType fType = new FeijiType();
                                fType.type  = z;
                               fType.feicount =  ninhand.Count;
                                    ninhand.AddRange((rs));
                                fType.cards = ninhand;

                                return fType;
                                }
                            }

                        }

                    }

                    ninhand.Clear();

                    CopyTo(laizis, nlaizis);
                    smart = laizis.Count;
                }
            }
        }

        return null;
    }


    /// <summary>
    /// 按带牌类型检查飞机
    /// </summary>
    /// <param name="handcards">Handcards.</param>
    /// <param name="adds">Adds.</param>
    /// <param name="type">Type.</param>
    /// <param name="PlayCards">Play cards.</param>
    /// <param name="rLais">R lais.</param>
    public List<int> CoreFeijiSizeByType(List<int> handcards, List<int> adds, int type, int PlayCards, List<int> rLais)
    {

        // Tests whether the cards of handcards outside the body adds fit attachment kind type.
        // PlayCards is the body size here, and both names hide fields. Returns the attachments, an
        // empty list for a plain airplane, or null. A plain airplane needs the body to be the
        // whole group.
        List<int> tempLaizi = new List<int>();
        CopyTo(rLais, tempLaizi);

        if (type == 0)
        {
            if (handcards.Count == adds.Count)
            {
                return new List<int>();
            }

            else
            {
                return null;
            }

        }

        else
        {
            List<int> rURHand = new List<int>();
            CopyTo(handcards, rURHand);
            foreach (int card in adds)
            {
                if (rURHand.Contains(card))
                    rURHand.Remove(card);
            }

            //带单牌
            if (type == 1)
            {
                //连牌足够
                List<int> danc = new List<int>();
                // For singles: when exactly one card per triple is left, each is taken through
                // GetDan with fours allowed to split. When fewer than two cards per triple are
                // left, the remainder is accepted as it is. Example: a nine-card group with a
                // six-card body leaves three cards, under four, so all three are returned.
                if (handcards.Count - adds.Count == PlayCards / 3)
                {

                    for (int j = 0; j < PlayCards / 3; j++)
                    {
                        int card = GetDan(rURHand, true);
                        if (card == -1)
                        {

                            return null;
                        }

                        danc.Add(card);

                        rURHand.Remove(card);
                    }
                    if (danc.Count == handcards.Count - adds.Count)
                    {
                        return danc;
                    }
                    else
                    {
                        return null;
                    }
                }
                else if ((PlayCards / 3) * 2 > handcards.Count - PlayCards)
                {
                    return rURHand;
                }


            }
            //带对子
            else if (type == 2)
            {
                // For pairs, each triple compares GetDui's pair with two GetDan singles as in
                // ADDFeiji, but a lone card joined with a wild card gets the rank + 52 value.
                // Success needs the attachments to use up every remaining card. Otherwise rLais,
                // which GetDui draws from, is restored before null returns.
                List<int> oDoublecard = new List<int>();

                for (int j = 0; j < PlayCards / 3; j++)
                {
                    List<int> more = GetDui(rURHand, rLais);

                    int first = GetDan(rURHand, true);
                    rURHand.Remove(first);
                    int second = GetDan(rURHand, true);
                    rURHand.Remove(second);
                    rURHand.Add(first);
                    rURHand.Add(second);

                    if (first == -1 || second == -1)
                    {
                        return null;
                    }

                    if (more.Count > 1)
                    {
                        if (more[0] % 13 <= first % 13 || more[0] % 13 <= second % 13)
                        {
                            {
                                oDoublecard.AddRange((more));
                                foreach (int num in more)
                                    rURHand.Remove(num);
                                continue;
                            }
                        }
                    }

                    oDoublecard.Add(first);
                    oDoublecard.Add(second);
                    rURHand.Remove(first);
                    rURHand.Remove(second);

                }

                if (oDoublecard.Count == handcards.Count - adds.Count)
                {
                    return oDoublecard;
                }

                CopyTo(tempLaizi, rLais);
                return null;

            }



        }

        return null;
    }



    /// <summary>
    /// 四带二单
    /// </summary>
    public void FindSiDaiEr()
    {
        // Finds four with two singles. Each rank above the played one, fours included, is
        // completed to four with wild cards. Two singles are then taken one after the other
        // through GetDan from the remaining naturals, without splitting a four. Example: 6, 19, 32
        // and wild card W with 2 and 9 left give 6, 19, 32, W, 2, 9.
        List<int> canPl = new List<int>();
        List<List<int>> c = new List<List<int>>();

        for (int i = PlayCards[0] % 13 + 1; i < 13; i++)
        {
            canPl = handcards.FindAll(go => go < 65 && go % 13 == i);
            if (canPl.Count > 0)
                c.Add(canPl);
        }

        foreach (List<int> va in c)
        {
            if (va.Count + laizis.Count >= 4)
            {

                List<int> ninhand = new List<int>();
                CopyTo(va, ninhand);
                foreach (int laizi in laizis)
                {
                    if (ninhand.Count == 4)
                        break;
                    ninhand.Add(laizi);
                }

                List<int> rs = new List<int>();
                CopyTo(handcards, rs);
                foreach (int card in ninhand)
                {
                    rs.Remove(card);
                }

                int value = GetDan(rs);

                if (value != -1)
                {
                    rs.Remove(value);
                    int value1 = GetDan(rs);
                    if (value1 != -1)
                    {
                        ninhand.Add(value);
                        ninhand.Add(value1);
                        AddCanPlay(ninhand, CardsType.sidaier);
                    }
                }

            }

        }
    }

    /// <summary>
    /// Checks whether a six-card group is four with two singles, returning it four-first with wild
    /// cards turned into substitutes, or an empty list. max is the largest natural group and nnc
    /// holds the other naturals. Nothing fits when max and the wild cards fall short of four, or
    /// when max is a triple of rank 12 or 0. Example: 7, 20, 33, 2, 15 and one wild card give 7,
    /// 20, 33, 59, 2, 15.
    /// </summary>
    public List<int> CoreSiDaiEr(List<int> cards, int lai)
    {
        List<int> laizis = GetLaisByCard(cards,lai);

        if (cards.Count != 6)
            return new List<int>();
        List<int> nc = new List<int>();
        CopyTo(cards, nc);
        List<int> laicards = new List<int>();
        foreach (int card in cards)
        {
            if (laizis.Contains(card))
            {
                nc.Remove(card);
                laicards.Add(card);
            }
        }

        List<int> max = GetMaxCountList(nc);

        if (max.Count + laicards.Count < 4)
            return new List<int>();

        List<int> nnc = GetRest(nc, max);
        List<int> headCard = new List<int>();

        if (max.Count == 4)
        {

            headCard.AddRange((max));
            headCard.AddRange((laicards));

            headCard.AddRange((nnc));

        }
        else if (max.Count == 3 && max[0] % 13 != 12 && max[0] % 13 != 0)
        {


            headCard.AddRange((max));
            headCard.Add(max[0] % 13 + 52);

            laicards.RemoveAt(0);

            headCard.AddRange((laicards));

            headCard.AddRange((nnc));




        }
        else if (max.Count == 2)
        {
            // With two natural pairs and two wild cards, the higher-ranked pair takes both wild
            // cards as substitutes and the other pair follows. For example, 5, 18, 9, 22 give 9,
            // 22, 61, 61, 5, 18.
            if (nnc.Count == 2)
            {
                if (nnc[0] % 13 > max[0] % 13)
                {

                    headCard.AddRange((nnc));

                    int value = nnc[0] % 13 + 52;
                    headCard.AddRange((new List<int> { value, value }));

                    laicards.RemoveAt(0);
                    laicards.RemoveAt(0);

                    headCard.AddRange((laicards));

                    headCard.AddRange((max));

                }
                else
                {
                    headCard.AddRange((max));

                    int value = max[0] % 13 + 52;
                    headCard.AddRange((new List<int> { value, value }));

                    laicards.RemoveAt(0);
                    laicards.RemoveAt(0);

                    headCard.AddRange((laicards));

                    headCard.AddRange((nnc));
                }
            }
            else
            {
                headCard.AddRange((max));

                int value = max[0] % 13 + 52;
                headCard.AddRange((new List<int> { value, value }));

                laicards.RemoveAt(0);
                laicards.RemoveAt(0);

                headCard.AddRange((laicards));

                headCard.AddRange((nnc));

            }

        }
        else if (max.Count == 1)
        {
            //出一张，而且没有对子是不可能的

            int play = GetMax(nc);

            // When all naturals differ, three wild cards are needed, and the highest natural takes
            // three substitutes.
            headCard.Add(play);


            int value = play % 13 + 52;
            headCard.AddRange((new List<int> { value, value, value }));

            laicards.RemoveAt(0);
            laicards.RemoveAt(0);
            laicards.RemoveAt(0);

            headCard.AddRange((laicards));


            List<int> rest = GetRest(nc, new List<int>() { play });

            headCard.AddRange((rest));
        }
        return headCard;
    }

    /// <summary>
    /// Returns the cards of a whose value is not in b, keeping a's order. Every copy of a value
    /// found in b is dropped, so 5, 5, 7 minus 5 gives 7.
    /// </summary>
    public List<int> GetRest(List<int> a, List<int> b)
    {
        List<int> rest = new List<int>();

        foreach (int card in a)
        {
            if (!b.Contains(card))
            {
                rest.Add(card);
            }
        }
        return rest;
    }

    /// <summary>
    /// Finds four with two pairs. Each rank above the played one is completed to four with wild
    /// cards. Two pairs then come from GetDui on the remaining naturals, with lai holding the
    /// unused wild cards. A lone natural paired this way gets its rank + 52 value rather than the
    /// wild card.
    /// </summary>
    public void FindSiDaierdui()
    {
        List<int> canPl = new List<int>();
        List<List<int>> c = new List<List<int>>();

        for (int i = PlayCards[0] % 13 + 1; i < 13; i++)
        {
            canPl = handcards.FindAll(go => go < 65 && go % 13 == i);
            if (canPl.Count > 0)
                c.Add(canPl);
        }

        foreach (List<int> va in c)
        {
            if (va.Count + laizis.Count >= 4)
            {
                List<int> ninhand = new List<int>();
                CopyTo(va, ninhand);
                List<int> lai = new List<int>();

                CopyTo(laizis, lai);

                foreach (int ill in laizis)
                {
                    if (ninhand.Count == 4)
                        break;
                    lai.Remove(ill);
                    ninhand.Add(ill);
                }
                List<int> rs = new List<int>();
                CopyTo(handcards, rs);

                foreach (int card in ninhand)
                {
                    rs.Remove(card);
                }

                List<int> dui1 = GetDui(rs, lai);

                if (dui1.Count > 1)
                {

                    foreach (int card in dui1)
                    {
                        rs.Remove(card);
                    }
                    List<int> dui2 = GetDui(rs, lai);
                    if (dui2.Count > 1)
                    {
                        ninhand.AddRange((dui1));
                        ninhand.AddRange((dui2));
                        AddCanPlay(ninhand, CardsType.sidaierdui);
                    }
                }

            }

        }

    }


    /// <summary>
    /// Checks whether an eight-card group is four with two pairs, returning it with wild cards
    /// written as substitutes, or an empty list. max, max2 and max1 are the largest natural groups
    /// in turn, each taken from what the previous one left. The branches below match their sizes
    /// against the wild count.
    /// </summary>
    public List<int> CoreSiDaiErDui(List<int> cards, int lai)
    {
        List<int> laizis = GetLaisByCard(cards, lai);

        if (cards.Count != 8)
            return new List<int>();
        List<int> nc = new List<int>();
        CopyTo(cards, nc);
        List<int> laicards = new List<int>();
        foreach (int card in cards)
        {
            if (laizis.Contains(card))
            {
                nc.Remove(card);
                laicards.Add(card);
            }
        }

        List<int> rest = GetRest(cards, laicards);

        List<int> max = GetMaxCountList(rest);


        List<int> rest2 = GetRest(rest, max);

        List<int> max2 = GetMaxCountList(rest2);



        List<int> rest1 = GetRest(rest2, max2);

        List<int> max1 = GetMaxCountList(rest1);

        List<int> headCard = new List<int>();
        if (laicards.Count == 0)
        {
            // With no wild cards, the group needs a natural four and two natural pairs.
            if (max.Count == 4 && max2.Count == 2 && max1.Count == 2)
            {
                headCard.AddRange((max));
                headCard.AddRange((max2));
                headCard.AddRange((max1));
            }


        }
        else if (laicards.Count == 1)
        {
            // With one wild card, it completes a triple of rank neither 12 nor 0 to four. With a
            // natural four instead, it pads the third group.
            if (max.Count == 3 && (max[0] % 13 != 12 && max[0] % 13 != 0))
            {
                if (max2.Count == 2 && max1.Count == 2)
                {
                    headCard.AddRange((max));
                    headCard.Add(max[0] % 13 + 52);

                    headCard.AddRange((max2));
                    headCard.AddRange((max1));
                }

            }
            else if (max.Count == 4)
            {
                if (max2.Count == 2 && max1[0] % 13 != 12 && max1[0] % 13 != 0)
                {


                    headCard.AddRange((max));
                    headCard.AddRange((max2));
                    headCard.AddRange((max1));
                    headCard.Add(max1[0] % 13 + 52);
                }
                else if (max2.Count == 3)
                {
                    if (max[0] % 13 > max2[0] % 13)
                    {
                        headCard.AddRange((max));
                        headCard.Add(max[0] % 13 + 52);
                        headCard.AddRange((max2));
                        headCard.Add(max2[0] % 13 + 52);

                    }
                    else
                    {
                        headCard.AddRange((max2));
                        headCard.Add(max2[0] % 13 + 52);
                        headCard.AddRange((max));
                        headCard.Add(max[0] % 13 + 52);

                    }
                }

            }
        }
        else if (laicards.Count == 2)
        {
            // With two wild cards and three natural pairs, the highest-ranked pair takes both wild
            // cards as substitutes. Example: pairs of ranks 3, 6 and 9 give 9, 22, 61, 61, 3, 16,
            // 6, 19.
            if (max.Count == 2)
            {
                if (max2.Count == 2 && max1.Count == 2)
                {
                    int maxc = GetMax(rest);
                    List<int> maxs = nc.FindAll(go => go % 13 == maxc % 13);

                    headCard.AddRange((maxs));
                    headCard.Add(maxs[0] % 13 + 52);
                    headCard.Add(maxs[0] % 13 + 52);

                    if (maxs[0] % 13 != max[0] % 13)
                        headCard.AddRange((max));
                    if (maxs[0] % 13 != max2[0] % 13)
                        headCard.AddRange((max2));
                    if (maxs[0] % 13 != max1[0] % 13)
                        headCard.AddRange((max1));


                }

            }

            else if (max.Count == 3)
            {
                if (max2.Count == 2)
                {
                    headCard.AddRange((max));
                    headCard.Add(max[0] % 13 + 52);

                    headCard.AddRange((max2));

                    headCard.AddRange((max1));
                    headCard.Add(max1[0] % 13 + 52);
                }
                else if (max2.Count == 3)
                {
                    headCard.AddRange((max));
                    headCard.Add(max[0] % 13 + 52);

                    headCard.AddRange((max2));
                    headCard.Add(max2[0] % 13 + 52);
                }

            }
            else if (max.Count == 4)
            {
                // With a natural four and a pair, the pair takes both wild cards, and the higher
                // rank goes first.
                if (max2.Count == 2)
                {
                    if (max[0] % 13 > max2[0] % 13)
                    {
                        headCard.AddRange((max));

                        headCard.AddRange((max2));
                        headCard.Add(max2[0] % 13 + 52);
                        headCard.Add(max2[0] % 13 + 52);

                    }
                    else
                    {
                        headCard.AddRange((max2));
                        headCard.Add(max2[0] % 13 + 52);
                        headCard.Add(max2[0] % 13 + 52);

                        headCard.AddRange((max));

                    }
                }
                else if (max2.Count == 1)
                {
                    headCard.AddRange((max));

                    headCard.AddRange((max2));
                    headCard.Add(max2[0] % 13 + 52);

                    headCard.AddRange((max1));
                    headCard.Add(max1[0] % 13 + 52);

                }


            }


        }
        else if (laicards.Count == 3)
        {
            // With three wild cards, the highest rank among the naturals is padded to four and the
            // other groups follow, with one more substitute when a card is still short.
            if (max.Count == 2)
            {
                if (max2.Count == 2)
                {
                    int maxc = GetMax(rest);
                    List<int> maxs = nc.FindAll(go => go % 13 == maxc % 13);

                    headCard.AddRange((maxs));
                    for (int i = 0; i < 4 - maxs.Count; i++)
                    {
                        headCard.Add(maxs[0] % 13 + 52);
                    }
                    if (maxs[0] % 13 != max[0] % 13)
                        headCard.AddRange((max));

                    if (maxs[0] % 13 != max2[0] % 13)
                        headCard.AddRange((max2));
                    if (maxs[0] % 13 != max1[0] % 13)
                        headCard.AddRange((max1));

                    if (headCard.Count == 7)
                        headCard.Add(max1[0] % 13 + 52);

                }


            }
            else if (max.Count == 3)
            {
                if (max2.Count == 1)
                {
                    headCard.AddRange((max));
                    headCard.Add(max[0] % 13 + 52);

                    headCard.AddRange((max2));
                    headCard.Add(max2[0] % 13 + 52);

                    headCard.AddRange((max1));
                    headCard.Add(max1[0] % 13 + 52);
                }
                if (max2.Count == 2)
                {
                    int me = max[0] % 13 > max2[0] % 13 ? max[0] : max2[0];

                    List<int> maxs = rest.FindAll(go => go % 13 == me % 13);

                    headCard.AddRange((maxs));
                    for (int i = 0; i < 4 - maxs.Count; i++)
                    {
                        headCard.Add(maxs[0] % 13 + 52);
                    }

                    if (maxs[0] % 13 != max[0] % 13)
                        headCard.AddRange((max));

                    if (maxs[0] % 13 != max2[0] % 13)
                        headCard.AddRange((max2));

                    if (headCard.Count == 6)
                    {
                        headCard.AddRange((laicards));
                    }
                    else if (headCard.Count == 7)
                    {
                        headCard.Add(max[0] % 13 + 52);
                    }



                }

                else if (max2.Count == 3)
                {
                    if (max[0] % 13 > max2[0] % 13)
                    {
                        headCard.AddRange((max));
                        headCard.Add(max[0] % 13 + 52);

                        headCard.AddRange((max2));
                        headCard.Add(max2[0] % 13 + 52);
                    }
                    else
                    {

                        headCard.AddRange((max2));
                        headCard.Add(max2[0] % 13 + 52);

                        headCard.AddRange((max));
                        headCard.Add(max[0] % 13 + 52);

                    }

                }

            }

            else if (max.Count == 4)
            {
                if (max[0] % 13 > max2[0] % 13)
                {
                    headCard.AddRange((max));

                    headCard.AddRange((max2));

                    headCard.Add(max2[0] % 13 + 52);
                    headCard.Add(max2[0] % 13 + 52);
                    headCard.Add(max2[0] % 13 + 52);


                }
                else
                {

                    headCard.AddRange((max2));
                    headCard.Add(max2[0] % 13 + 52);
                    headCard.Add(max2[0] % 13 + 52);
                    headCard.Add(max2[0] % 13 + 52);

                    headCard.AddRange((max));

                }
            }



        }
        else if (laicards.Count == 4)
        {
            if (max.Count == 2)
            {

                if (max2.Count == 1)
                {
                    int maxc = GetMax(rest);
                    List<int> maxs = nc.FindAll(go => go % 13 == maxc % 13);

                    headCard.AddRange((maxs));
                    for (int i = 0; i < 4 - maxs.Count; i++)
                    {
                        headCard.Add(maxs[0] % 13 + 52);
                    }
                    if (maxs[0] % 13 != max[0] % 13)
                        headCard.AddRange((max));
                    if (maxs[0] % 13 != max2[0] % 13)
                    {
                        headCard.AddRange((max2));
                        headCard.Add(max2[0] % 13 + 52);
                    }
                    if (maxs[0] % 13 != max1[0] % 13)
                    {
                        headCard.AddRange((max1));
                        headCard.Add(max1[0] % 13 + 52);
                    }
                }
                else if (max2.Count == 2)
                {
                    // With four wild cards and two natural pairs, the wild cards stand alone as 64
                    // values for the four.
                    headCard.Add(64);
                    headCard.Add(64);
                    headCard.Add(64);
                    headCard.Add(64);

                    headCard.AddRange((max));
                    headCard.AddRange((max2));
                }
            }


        }
        return headCard;
    }

    /// <summary>
    /// Clears to, then appends every value of from in order. Passing the same list as both
    /// arguments leaves it empty, because it is cleared before being read.
    /// </summary>
    public void CopyTo(List<int> from, List<int> to)
    {
        to.Clear();

        foreach (int num in from)
            to.Add(num);
    }

    /// <summary>
    /// Returns a new list ordered by rank (value % 13) using a swap sort. The input is unchanged,
    /// and cards of equal rank may change order. 65 and 66 have ranks 0 and 1, so they sort among
    /// the lowest. Example: 30, 5, 17 become 30, 17, 5.
    /// </summary>
    public List<int> Sort(List<int> cards)
    {
        List<int> result = new List<int>();

        CopyTo(cards, result);

        for (int i = 0; i < result.Count; i++)
        {
            for (int j = i + 1; j < result.Count; j++)
            {
                if (result[i] % 13 > result[j] % 13)
                {
                    int card = result[i];
                    result[i] = result[j];
                    result[j] = card;
                }
            }
        }

        return result;
    }

    /// <summary>
    /// 获取最小值
    /// </summary>
    public int GetSmart(List<int> cards)
    {
        // Returns the first card with the lowest rank; an empty list logs an error and gives -1.
        if (cards.Count <= 0)
        {
            Debug.LogError("没有牌了");
            return -1;
        }

        int pos = cards[0];

        for (int i = 1; i < cards.Count; ++i)
        {
            if (pos % 13 > cards[i] % 13)
            {
                pos = cards[i];
            }
        }

        return pos;
    }
    /// <summary>
    /// 获取最大值
    /// </summary>
    public int GetMax(List<int> cards)
    {
        // Returns the first card with the highest rank; an empty list logs an error and gives -1.
        if (cards.Count <= 0)
        {
            Debug.LogError("没有牌了");
            return -1;
        }

        int back = cards[0];
        for (int i = 1; i < cards.Count; i++)
        {
            if (back % 13 < cards[i] % 13)
            {
                back = cards[i];
            }
        }
        return back;
    }

    /// <summary>
    /// 核心判断大小
    /// </summary>
    public int CoreBig(List<int> c11, List<int> c22, int c1type, int c2type ,int lai)
    {
        // Decides whether group c11 of type c1type beats c22 of type c2type, returning 1 if it
        // does, 0 if not, and -1 when the types cannot be compared. Only c11 is put through
        // CoreChu, so c22 is compared as given. Two empty groups give 0, and one empty group gives
        // 1, as does a c2type of 0 or -1.
        if (c11.Count == 0 && c22.Count == 0)
            return 0;
        if (c11.Count == 0 || c22.Count == 0)
            return 1;
        List<int> c1 = new List<int>();
        List<int> c2 = new List<int>();
        CopyTo(c11, c1);
        CopyTo(c22, c2);
        c1 = CoreChu(c1, lai, c1type);

        if (c2type == 0 || c2type == -1)
            return 1;


        // Types 4, 10 and 15 are settled here. 15 beats any type outside these three and otherwise
        // loses. 10 wins unless c22 is type 4 with four cards of the wild rank. 4 beats any type
        // but 4 and 10, and against 10 it wins only with four cards of the wild rank.
        switch (c1type)
        {
            case 4:
            case 10:
            case 15:
                if (c1type == 15)
                {
                    if (c2type != 15 && c2type != 4 && c2type != 10)
                    {
                        return 1;
                    }
                }
                else if (c1type == 4)
                {
                    if (c2type != 4 && c2type != 10)
                    {
                        return 1;
                    }
                    if (c2type == 10)
                    {
                        if (c11.FindAll(go => go % 13 == lai % 13).Count == 4)
                            return 1;
                        return 0;
                    }
                    // For type 4 against type 4, sdot and sdot2 count the values above 51. Four
                    // such values mean c1 wins, or c2 wins if they are in c2. In every other mix,
                    // the first card's rank decides and a tie goes to c22. Example: 8 against 7
                    // gives 1, and 7 against 7 gives 0.
                    int sdot = c1.FindAll(go => go > 51).Count;
                    int sdot2 = c2.FindAll(go => go > 51).Count;
                    Debug.Log("c1   " + sdot.ToString() + "  c2  " + sdot2.ToString());
                    if (sdot == 4)
                    {
                        return 1;
                    }

                    if (sdot2 == 4)
                    {
                        return 0;
                    }

                    if (sdot == 0 && sdot2 == 0)
                    {
                        if (c1[0] % 13 > c2[0] % 13)
                            return 1;

                        return 0;
                    }
                    if (sdot > 0 && sdot != 4 && sdot2 == 0)
                    {
                        if (c1[0] % 13 <= c2[0] % 13)
                            return 0;
                        return 1;
                    }

                    if (sdot == 0 && sdot2 != 4 && sdot2 >= 0)
                    {
                        if (c1[0] % 13 <= c2[0] % 13)
                            return 0;
                        return 1;
                    }

                    if (sdot > 0 && sdot2 > 0)
                    {
                        if (c1[0] % 13 > c2[0] % 13)
                            return 1;
                        return 0;
                    }

                    if (sdot == 4)
                    {
                        return 1;
                    }
                    return 0;
                }
                else if (c1type == 10)
                {
                    if (c2type == 4 && c22.FindAll(go => go % 13 == lai % 13).Count == 4)
                    {
                        return 0;
                    }
                    return 1;
                }
                return 0;
        }

        // Other types must match, except that c2type 8 also accepts c1type 3 or 7, and c2type 12
        // accepts 9 or 11.
        if (c1type != c2type)
        {
            if (c2type == 8)
            {
                if (c1type != 3 && c1type != 7)
                {
                    print("炸弹外的不同类型，无法比较");
                    return -1;
                }
            }
            else if (c2type == 12)
            {
                if (c1type != 9 && c1type != 11)
                {
                    print("炸弹外的不同类型，无法比较");
                    return -1;
                }
            }
            else
            {
                print("炸弹外的不同类型，无法比较");
                return -1;
            }
        }

        // For singles, 66 gives 1, and 65 loses only to 66. Otherwise ranks decide, and a tie
        // loses. Example: 30 (rank 4) against 5 (rank 5) gives 0.
        if (c1type == c2type && c1type == (int)CardsType.danzhang)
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
                else
                {
                    return 1;
                }
            }
            if (c1[0] % 13 > c2[0] % 13)
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }
        Debug.Log(c1[0] + "  vs " + c2[0]);
        // Every other type compares the ranks of the first cards, where CoreChu put the deciding
        // group for c11; a tie gives 0.
        if (c1[0] % 13 > c2[0] % 13)
        {
            return 1;
        }
        else
        {
            return 0;
        }

    }

    /// <summary>
    /// 打印牌组
    /// </summary>
    public void DebugArray(string name, List<int> array)
    {
        // Logs an empty line, then one line with name and each value, followed by the label and
        // each value's rank.
        Debug.Log("");
        string t1 = name;
        string t2 = "   ncards   ";

        foreach (int num in array)
        {
            t1 = t1 + "  " + num.ToString() + ",";
            t2 = t2 + "   " + (num % 13).ToString() + ",";
        }

        Debug.Log(t1 + t2);
    }

}

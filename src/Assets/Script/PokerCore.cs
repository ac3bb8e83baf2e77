/*
 * Given a hand and the cards last played, works out every group of hand cards that may be played
 * next and returns them as lists of card values. Get copies both lists into handcards and
 * PlayCards. CoreType then sorts the played group into a CardsType, and Core runs the Find methods
 * for that type. Each Find method appends its candidates to the shared canplay list. Cards below
 * 104 carry their rank as value % 13, and the same 13-value range in each 52-value half counts as
 * one suit; values of 104 and up are compared by raw value.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PokerCore : MonoBehaviour
{
	/// <summary>
	/// Working copies of the hand and the played group, refilled by every Get; every Find method
	/// reads these rather than the caller's lists.
	/// </summary>
	List<int> handcards = new List<int>();
	List<int> PlayCards = new List<int>();

	/// <summary>
	/// Set in Start, so it stays null until this component's Start has run.
	/// </summary>
	public static PokerCore ins;

	/// <summary>
	/// Result list that every Find method appends to; Get clears it and returns this same instance,
	/// so a caller holding it sees it change on the next Get.
	/// </summary>
	public List<List<int>> canplay = new List<List<int>>();
	/// <summary>
	/// Played-group type set by CoreType; a call in which no branch matches leaves the previous
	/// call's value in place, and before any call it is 0.
	/// </summary>
	private PokerCore.CardsType curtype;

	void Start()
	{
		ins = this;
	}

	/// <summary>
	/// Returns the playable groups for hand against play; an empty play returns the cleared, empty
	/// list without classifying anything.
	/// </summary>
	public List<List<int>> Get(List<int> hand, List<int> play)
	{
		canplay.Clear();
		if (play.Count == 0)
		{
			return canplay;
		}
		CopyTo(hand, handcards);
		CopyTo(play, PlayCards);
		// Classification must come first, since Core switches on curtype.
		CoreType();
		Core();
		
		string s = "数量：   " + canplay.Count + "   |||||    ";
		foreach (var item in canplay)
		{
			foreach (var item2 in item)
			{
				s += "    " + item2;
			}
			s += "--------";
		}
		Debug.Log(s);
		
		// Only a single-card play gets the fallback, and only when Core found no candidate at all,
		// bombs included.
		if (curtype == CardsType.danzhang)
		{
			if (canplay.Count == 0)
			{
				FindDuijiedan();
			}
		}
		
		return canplay;
	}

	/// <summary>
	/// Returns a new list sorted by rank, highest first, and leaves Cards untouched; cards of 104
	/// and up keep their raw value and so sort above every ranked card. Example: 15 (rank 2) and 3
	/// (rank 3) come out as 3, 15.
	/// </summary>
	public List<int> Maopao(List<int> Cards)
	{
		List<int> result = new List<int>();
		CopyTo(Cards,result);
		for (int i = 0; i < result.Count-1; i++)
		{
			for (int t = i+1; t < result.Count; t++)
			{
				int c1 = result[i];
				int c2 = result[t];
				//以下消除花色影响
				if (c1 < 104)
				{
					c1 = c1 % 13;
				}
				if (c2 < 104)
				{
					c2 = c2 % 13;
				}
				if (c1 < c2)
				{
					int c = result[i];
					result[i] = result[t];
					result[t] = c;
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Fallback for a single ranked card: offers one ranked card for every rank above the played
	/// one, taking it even out of pairs and bombs. Nothing is added when the played card is 104 or
	/// more.
	/// </summary>
	public void FindDuijiedan()
	{
		if (PlayCards[0] >= 104)
		{
			return;
		}
		Debug.Log("拆对子");
		// The % 13 test also lets cards of 104 and up through; the < 104 check below drops them.
		List<int> cards = handcards.FindAll(go =>  go % 13> PlayCards[0] % 13);
		// luts collects one card per rank and luts2 the ranks already taken; walking backwards
		// keeps the last card of each rank in hand order. Example: hand [14, 1, 27] against played
		// 0 yields only 27, since all three are rank 1.
		List<int> luts = new List<int>();
		List<int> luts2 = new List<int>();
		//筛选从大到小
		for (int i = cards.Count - 1; i >= 0; i--)
		{
			if (cards[i]<104)
			{
				if (luts2.Contains(cards[i] % 13) == false)
				{
					luts.Add(cards[i]);
					luts2.Add(cards[i] % 13);
				}
			}
		}
		
		foreach (var item in luts)
		{
			Debug.Log("rrr  "+item);
			// l is canplay itself, so each card becomes its own one-card candidate in the returned
			// list.
			List<List<int>> l = canplay;
			List<int> l2 = new List<int>();
			l2.Add(item);
			l.Add(l2);
		}
	}

	/// <summary>
	/// Sets curtype from the size of PlayCards and the ranks of its first three cards only, so a
	/// run is recognised only when those cards rise in rank order. Example: [3, 16, 29] share rank
	/// 3 and count as zadan, [3, 4, 5] count as danlian, and any other three ranked cards count as
	/// wsk.
	/// </summary>
	public void CoreType()
	{
		switch (PlayCards.Count)
		{
			case 0:
				break;
			case 1:
				curtype = CardsType.danzhang;
				break;
			case 2:
				// Two cards are told apart by the first alone: a ranked card gives duizi, 104 or
				// more gives wangza.
				if (PlayCards[0] < 104)
				{
					curtype = CardsType.duizi;
				}
				else
				{
					curtype = CardsType.wangza;
				}
				break;
			case 3:
				if (PlayCards[0]>=104)
				{
					curtype = CardsType.wangza;
				}else if (PlayCards[0] % 13 == PlayCards[1] % 13 && PlayCards[0] % 13 == PlayCards[2] % 13)
				{
					curtype = CardsType.zadan;
				}
				else if (PlayCards[0] % 13 + 1 == PlayCards[1] % 13 && PlayCards[0] % 13 + 2 == PlayCards[2] % 13)
				{
					curtype = CardsType.danlian;
				}
				else
				{
					curtype = CardsType.wsk;
				}
				break;
			case 4:
				if (PlayCards[0] >= 104)
				{
					curtype = CardsType.wangza;
				}else if (PlayCards[0] % 13 == PlayCards[1] % 13 && PlayCards[0] % 13 == PlayCards[2] % 13)
				{
					curtype = CardsType.zadan;
				}
				else if (PlayCards[0] % 13 + 1 == PlayCards[1] % 13 && PlayCards[0] % 13 + 2 == PlayCards[2] % 13)
				{
					curtype = CardsType.danlian;
				}
				else if (PlayCards[0] % 13 == PlayCards[1] % 13 && PlayCards[0] % 13 +1== PlayCards[2] % 13)
				{
					curtype = CardsType.liandui;

				}
				break;
			case 5:
			case 7:
				if (PlayCards[0] % 13 == PlayCards[1] % 13 && PlayCards[0] % 13 == PlayCards[2] % 13)
				{
					curtype = CardsType.zadan;
				}
				else if (PlayCards[0] % 13 + 1 == PlayCards[1] % 13 && PlayCards[0] % 13 + 2 == PlayCards[2] % 13)
				{
					curtype = CardsType.danlian;
				}
				break;
			case 6:
			case 8:
				if (PlayCards[0] % 13 == PlayCards[1] % 13 && PlayCards[0] % 13 == PlayCards[2] % 13)
				{
					curtype = CardsType.zadan;
				}
				else if (PlayCards[0] % 13 + 1 == PlayCards[1] % 13 && PlayCards[0] % 13 + 2 == PlayCards[2] % 13)
				{
					curtype = CardsType.danlian;
				}
				else if (PlayCards[0] % 13 == PlayCards[1] % 13 && PlayCards[0] % 13 + 1 == PlayCards[2] % 13)
				{
					curtype = CardsType.liandui;
				}
				break;
			case 9:
			case 11:
				// Counts of nine and eleven are taken as danlian without inspecting any card.
				curtype = CardsType.danlian;
				break;
			case 10:
			case 12:
			case 14:
			case 16:
			case 18:
			case 20:
			case 22:
			case 24:
				// Even counts from ten up count as liandui only when they open pair, then the next
				// rank; otherwise curtype keeps its old value.
				if (PlayCards[0] % 13 == PlayCards[1] % 13 && PlayCards[0] % 13 +1== PlayCards[2] % 13)
				{
					curtype = CardsType.liandui;
				}
				break;
			default:
				break;
		}
	}

	//找一对
	public void FinddanDui()
	{
		// Adds every rank held exactly twice and higher than the played card; ranks held three or
		// more times are left to Findzadan.
		List<int> cards = new List<int>();
		//按牌型找
		for (int i = 0; i < 13; i++)
		{
			cards = handcards.FindAll(go => go < 104 && go % 13 == i);
			if (cards.Count == 2 && cards[0] % 13 > PlayCards[0] % 13)
			{
				canplay.Add(new List<int>() { (cards[0]), (cards[1]) });
			}
		}
	}
	//找连对
	public void Findliandui()
	{
		// Gathers ranks 0 to 11 held exactly twice and above the played rank, in ascending order.
		// It then slides a window of the played pair count over them and keeps windows whose ranks
		// rise by one each step. Rank 12 never joins a run.
		List<int> cards = new List<int>();
		List<List<int>> dats = new List<List<int>>();
		//先找出对子
		for (int i = 0; i < 12; i++)
		{
			cards = handcards.FindAll(go => go < 104 && go % 13 == i);
			if (cards.Count == 2 && cards[0] % 13 > PlayCards[0] % 13)
			{
				dats.Add(cards);
			}
		}
		Debug.Log(" " + dats.Count);
		// Pair count of the played run. Example: 6 played cards give 3, and pairs at ranks 4, 5,
		// 6, 9 yield only the window 4, 5, 6.
		int xx = PlayCards.Count / 2;
		Debug.Log("对数：  " + xx);
		switch (xx)
		{ 
			case 2:
				for (int i = 0; i < dats.Count-1; i++)
				{
					if (dats[i][0] % 13 == dats[i + 1][0] % 13 - 1)
					{
						List<int> l = new List<int>();
						l.Add(dats[i][0]);
						l.Add(dats[i][1]);
						l.Add(dats[i+1][0]);
						l.Add(dats[i+1][1]);
						canplay.Add(l);
					}
				}
				break;
			case 3:
				for (int i = 0; i < dats.Count-2; i++)
				{
					if (dats[i][0] % 13 == dats[i + 1][0] % 13 - 1 && dats[i][0] % 13 == dats[i + 2][0] % 13 - 2)
					{
						List<int> l = new List<int>();
						l.AddRange(dats[i]);
						l.AddRange(dats[i+1]);
						l.AddRange(dats[i+2]);
						canplay.Add(l);
					}
				}
				break;
			case 4:
				for (int i = 0; i < dats.Count-xx+1; i++)
				{
					if (dats[i][0] % 13 == dats[i + 1][0] % 13 - 1 && dats[i][0] % 13 == dats[i + 2][0] % 13 - 2 && dats[i][0] % 13 == dats[i + 3][0] % 13 - 3)
					{
						List<int> l = new List<int>();
						l.AddRange(dats[i]);
						l.AddRange(dats[i + 1]);
						l.AddRange(dats[i + 2]);
						l.AddRange(dats[i+3]);
						canplay.Add(l);
					}
				}
				break;
			case 5:
				for (int i = 0; i < dats.Count-xx+1; i++)
				{
					if (dats[i][0] % 13 == dats[i + 1][0] % 13 - 1 && dats[i][0] % 13 == dats[i + 2][0] % 13 - 2 && dats[i][0] % 13 == dats[i + 3][0] % 13 - 3 && dats[i][0] % 13 == dats[i + 4][0] % 13 - 4)
					{
						List<int> l = new List<int>();
						l.AddRange(dats[i]);
						l.AddRange(dats[i + 1]);
						l.AddRange(dats[i + 2]);
						l.AddRange(dats[i + 3]);
						l.AddRange(dats[i+4]);
						canplay.Add(l);
					}
				}
				break;
			case 6:
				for (int i = 0; i < dats.Count-xx+1; i++)
				{
					if (dats[i][0] % 13 == dats[i + 1][0] % 13 - 1 && dats[i][0] % 13 == dats[i + 2][0] % 13 - 2 && dats[i][0] % 13 == dats[i + 3][0] % 13 - 3 && dats[i][0] % 13 == dats[i + 4][0] % 13 - 4 && dats[i][0] % 13 == dats[i + 5][0] % 13 - 5)
					{
						List<int> l = new List<int>();
						l.AddRange(dats[i]);
						l.AddRange(dats[i + 1]);
						l.AddRange(dats[i + 2]);
						l.AddRange(dats[i + 3]);
						l.AddRange(dats[i + 4]);
						l.AddRange(dats[i+5]);
						canplay.Add(l);
					}
				}
				break;
			case 7:
				for (int i = 0; i < dats.Count-xx+1; i++)
				{
					if (dats[i][0] % 13 == dats[i + 1][0] % 13 - 1 && dats[i][0] % 13 == dats[i + 2][0] % 13 - 2 && dats[i][0] % 13 == dats[i + 3][0] % 13 - 3 && dats[i][0] % 13 == dats[i + 4][0] % 13 - 4 && dats[i][0] % 13 == dats[i + 5][0] % 13 - 5 && dats[i][0] % 13 == dats[i + 6][0] % 13 - 6)
					{
						List<int> l = new List<int>();
						l.AddRange(dats[i]);
						l.AddRange(dats[i + 1]);
						l.AddRange(dats[i + 2]);
						l.AddRange(dats[i + 3]);
						l.AddRange(dats[i + 4]);
						l.AddRange(dats[i + 5]);
						l.AddRange(dats[i+6]);
						canplay.Add(l);
					}
				}
				break;
			default:
				// Any pair count outside 2 to 7 adds nothing.
				Debug.LogError("超过7对，暂无计算");
				break;
		}
	}

	//找单连 
	public void FindDanlian()
	{
		// Works like Findliandui, but any rank from 0 to 11 held once or twice and above the
		// played rank qualifies. Each run takes the first card of every rank, and ranks held three
		// or more times are skipped, so bombs stay whole.
		List<int> cards = new List<int>();
		List<List<int>> dats = new List<List<int>>();
		//先找出各点数的牌
		for (int i = 0; i < 12; i++)
		{
			cards = handcards.FindAll(go => go < 104 && go % 13 == i);
			if (cards.Count <= 2 && cards.Count>0 && cards[0] % 13 > PlayCards[0] % 13)
			{
				dats.Add(cards);
			}
		}
		Debug.Log(" " + dats.Count);
		// Run length equals the played card count; dats.Count - xx + 1 is the number of starting
		// positions, the same limit that cases 2 and 3 write out.
		int xx = PlayCards.Count;
		Debug.Log("数：  " + xx);
		switch (xx)
		{
			case 2:
				for (int i = 0; i < dats.Count-1; i++)
				{
					if (dats[i][0] % 13 == dats[i + 1][0] % 13 - 1)
					{
						List<int> l = new List<int>();
						for (int j = 0; j < xx; j++)
						{
							l.Add(dats[i + j][0]);
						}
						canplay.Add(l);
					}
				}
				break;
			case 3:
				for (int i = 0; i < dats.Count-2; i++)
				{
					if (dats[i][0] % 13 == dats[i + 1][0] % 13 - 1 && dats[i][0] % 13 == dats[i + 2][0] % 13 - 2)
					{
						List<int> l = new List<int>();
						for (int j = 0; j < xx; j++)
						{
							l.Add(dats[i + j][0]);
						}
						canplay.Add(l);
					}
				}
				break;
			case 4:
				for (int i = 0; i < dats.Count-xx+1; i++)
				{
					if (dats[i][0] % 13 == dats[i + 1][0] % 13 - 1 && dats[i][0] % 13 == dats[i + 2][0] % 13 - 2 && dats[i][0] % 13 == dats[i + 3][0] % 13 - 3)
					{
						List<int> l = new List<int>();
						for (int j = 0; j < xx; j++)
						{
							l.Add(dats[i + j][0]);
						}
						canplay.Add(l);
					}
				}
				break;
			case 5:
				for (int i = 0; i < dats.Count-xx+1; i++)
				{
					if (dats[i][0] % 13 == dats[i + 1][0] % 13 - 1 && dats[i][0] % 13 == dats[i + 2][0] % 13 - 2 && dats[i][0] % 13 == dats[i + 3][0] % 13 - 3 && dats[i][0] % 13 == dats[i + 4][0] % 13 - 4)
					{
						List<int> l = new List<int>();
						for (int j = 0; j < xx; j++)
						{
							l.Add(dats[i + j][0]);
						}
						canplay.Add(l);
					}
				}
				break;
			case 6:
				for (int i = 0; i < dats.Count-xx+1; i++)
				{
					if (dats[i][0] % 13 == dats[i + 1][0] % 13 - 1 && dats[i][0] % 13 == dats[i + 2][0] % 13 - 2 && dats[i][0] % 13 == dats[i + 3][0] % 13 - 3 && dats[i][0] % 13 == dats[i + 4][0] % 13 - 4 && dats[i][0] % 13 == dats[i + 5][0] % 13 - 5)
					{
						List<int> l = new List<int>();
						for (int j = 0; j < xx; j++)
						{
							l.Add(dats[i + j][0]);
						}
						canplay.Add(l);
					}
				}
				break;
			case 7:
				for (int i = 0; i < dats.Count-xx+1; i++)
				{
					if (dats[i][0] % 13 == dats[i + 1][0] % 13 - 1 && dats[i][0] % 13 == dats[i + 2][0] % 13 - 2 && dats[i][0] % 13 == dats[i + 3][0] % 13 - 3 && dats[i][0] % 13 == dats[i + 4][0] % 13 - 4 && dats[i][0] % 13 == dats[i + 5][0] % 13 - 5 && dats[i][0] % 13 == dats[i + 6][0] % 13 - 6)
					{
						List<int> l = new List<int>();
						for (int j = 0; j < xx; j++)
						{
							l.Add(dats[i + j][0]);
						}
						canplay.Add(l);
					}
				}
				break;
			default:
				Debug.LogError("超过7连，暂无计算");
				break;
		}
	}

	//找炸弹 是否移除权重
	public void Findzadan(int x, bool remove)
	{
		// Looks for ranks held exactly x times. With remove set, the rank must also beat the
		// played first card; without it, any rank of that size is offered. Example: four cards of
		// rank 5 match x = 4 but not x = 3.
		if (remove)
		{
			List<int> cards = new List<int>();
			

			for (int i = 0; i < 13; i++)
			{
				cards = handcards.FindAll(go => go < 104 && go%13 == i);
				if (cards.Count == x)
				{
					if (cards[0] % 13 > PlayCards[0] % 13)
					{
						// FindAll returns a fresh list each pass, so it can be stored directly.
						canplay.Add(cards);
					}
				}
			}
		}
		else
		{
			List<int> cards = new List<int>();
			for (int i = 0; i < 13; i++)
			{
				cards = handcards.FindAll(go => go < 104 && go%13 == i);
				if (cards.Count == x)
				{
					canplay.Add(cards);
				}
			}
		}
	}
    //找510k
    public void FindPutongwushik()
    {
        // Offers at most one mixed-suit group of ranks 2, 7 and 10, built from cards that do not
        // already form a same-suit group.
        List<int> _Cards = new List<int>();
        List<List<int>> luts = new List<List<int>>();
        _Cards = handcards.FindAll(go => go < 104 && go % 13 == 2);//10
        if (_Cards.Count >= 1)
        {
            luts.Add(_Cards);
        }
        _Cards = handcards.FindAll(go => go < 104 && go % 13 == 7);//5
        if (_Cards.Count >= 1)
        {
            luts.Add(_Cards);
        }
        _Cards = handcards.FindAll(go => go < 104 && go % 13 == 10);//k
        if (_Cards.Count >= 1)
        {
            luts.Add(_Cards);
        }
        // All three ranks must be present somewhere in the hand.
        if (luts.Count == 3)
        {
            Debug.Log("找到510k");
            List<int> p = new List<int>();
            foreach (var item in luts)
            {
                foreach (var item2 in item)
                {
                    p.Add(item2);
                }
            }
            // For each suit range, up to two same-suit triples are taken out of the pool, so the
            // pick below uses leftovers. Example: pool [2, 7, 10, 15, 20, 36] loses 2, 7, 10 in
            // range 0 and then offers [15, 20, 36].
            for (int i = 0; i < 4; i++)
            {
                // Range i covers values strictly between i*13 and i*13+13, plus the matching range
                // 52 higher.
                List<int> Cardsres = p.FindAll(go => (go > i*13 && go < i*13+13)||(go > 52+i*13 && go < 65+i*13));
                if (Cardsres.Count >= 3)
                {
                    var v0 = Cardsres.FindAll(go => go % 13 == 2);//10
                    var v1 = Cardsres.FindAll(go => go % 13 == 7);//5
                    var v2 = Cardsres.FindAll(go => go % 13 == 10);//k
                    if (v0.Count != 0 && v1.Count != 0 && v2.Count != 0)
                    {
                        p.Remove(v0[0]);
                        p.Remove(v1[0]);
                        p.Remove(v2[0]);
                        v0.RemoveAt(0);
                        v1.RemoveAt(0);
                        v2.RemoveAt(0);
                    }
                    if (v0.Count != 0 && v1.Count != 0 && v2.Count != 0)
                    {
                        p.Remove(v0[0]);
                        p.Remove(v1[0]);
                        p.Remove(v2[0]);
                        v0.RemoveAt(0);
                        v1.RemoveAt(0);
                        v2.RemoveAt(0);
                    }
                }
            }
            var v00 = p.FindAll(go => go % 13 == 2);//10
            var v11 = p.FindAll(go => go % 13 == 7);//5
            var v22 = p.FindAll(go => go % 13 == 10);//k
            // If the leftovers lack any rank, no mixed group is offered, even when same-suit
            // triples exist.
            if (v00.Count != 0 && v11.Count != 0 && v22.Count != 0)
            {
                canplay.Add(new List<int>() { v00[0], v11[0], v22[0] });
            }
        }

    }

    //找清一色510k
    public void Findqingyishewushik(bool compare)
    {
        // Offers one same-suit group of ranks 2, 7 and 10 for each suit range that holds all
        // three, so up to four groups.
        List<int> _Cards = new List<int>();
        List<List<int>> luts = new List<List<int>>();
        _Cards = handcards.FindAll(go => go < 104 && go % 13 == 2);//10
        if (_Cards.Count >= 1)
        {
            luts.Add(_Cards);
        }
        _Cards = handcards.FindAll(go => go < 104 && go % 13 == 7);//5
        if (_Cards.Count >= 1)
        {
            luts.Add(_Cards);
        }
        _Cards = handcards.FindAll(go => go < 104 && go % 13 == 10);//k
        if (_Cards.Count >= 1)
        {
            luts.Add(_Cards);
        }
        if (luts.Count == 3)
        {
            List<int> p = new List<int>();
            foreach (var item in luts)
            {
                foreach (var item2 in item)
                {
                    p.Add(item2);
                }
            }
            for (int i = 0; i < 4; i++)
            {
                List<int> Cardsres = p.FindAll(go => (go > i*13 && go < i*13+13)||(go > 52+i*13 && go < 65+i*13));
                if (Cardsres.Count >= 3)
                {
                    var v0 = Cardsres.FindAll(go => go % 13 == 2);//10
                    var v1 = Cardsres.FindAll(go => go % 13 == 7);//5
                    var v2 = Cardsres.FindAll(go => go % 13 == 10);//k
                    if (v0.Count != 0 && v1.Count != 0 && v2.Count != 0)
                    {
                        Debug.Log("找到清一色510k");
                        if (compare)
                        {
                            // With compare, suits are ordered by folding values into 0 to 51, and
                            // the candidate's rank-2 card must exceed the played first card.
                            // Example: played 2 against candidate 67 folds to 15 > 2, so the group
                            // is offered.
                            int last = PlayCards[0];
                            int tmep = v0[0];
                            if (last >= 52)
                            {
                                last -= 52;
                            }
                            if (tmep >= 52)
                            {
                                tmep -= 52;
                            }
                            if (tmep > last)
                            {
                                canplay.Add(new List<int>() { v0[0], v1[0], v2[0] });
                            }
                        }
                        else
                        {
                            canplay.Add(new List<int>() { v0[0], v1[0], v2[0] });
                        }
                    }
                }
            }

        }
    }	
	
	//找双王炸
	public void FindshuangWangza(bool compare,bool isSan = false)
	{
		// Offers the whole set of cards of 104 and up when two or three are held, and isSan skips
		// the two-card case. With compare, the set is offered only if both played cards are below
		// 106, as with [104, 105].
		List<int> cards = new List<int>();
        cards = handcards.FindAll(go => go >= 104);
        if (isSan && cards.Count == 2)
        {
            return;
        }
        if (cards.Count == 2 || cards.Count == 3)
		{
			if (compare)
			{
                if (PlayCards[0] < 106 && PlayCards[1] < 106)
                {
                    canplay.Add(cards);
                }
			}else
			{
				canplay.Add(cards);
			}
		}
	}    
    //找四炸
    public void Findsiwang()
    {
        List<int> cards = new List<int>();
        // Offers cards of 104 and up only when exactly four are held.
        cards = handcards.FindAll(go => go >= 104);
        if (cards.Count == 4)
        {
                canplay.Add(cards);
        }
    }   
    //找单张
	public void FindDanzhang()
	{
		// A ranked played card is answered by higher ranks held exactly once, plus a lone held
		// card of 104 or up. A played card of 104 or 105 is answered only by a lone held card of
		// 106 or more.
		if (PlayCards[0] < 104)
		{
			List<int> cards = new List<int>();

			for (int i = 0; i < 13; i++)
			{
				cards = handcards.FindAll(go => go < 104 && go%13 == i);
                if (cards.Count == 1 && cards[0] % 13 > PlayCards[0] % 13)
				{
					canplay.Add(new List<int>() { (cards[0]) });
				}
			}

			cards = handcards.FindAll(go => go >= 104);
			if (cards.Count == 1)
			{
				canplay.Add(new List<int>() { (cards[0]) });
			}
		}
		else
		{
			if (PlayCards[0] >= 104 && PlayCards[0] < 106)
			{
				List<int> cards = new List<int>();
				cards = handcards.FindAll(go => go >= 104);
				if (cards.Count == 1 && cards[0] >= 106)
				{
					canplay.Add(cards);
				}
			}
		}
	}

	public void Core()
	{
		// Dispatches on curtype. Each branch first looks for same-type answers, then appends the
		// bomb searches in a fixed sequence, so canplay lists them in that order.
		Debug.Log(curtype);
		switch (curtype)
		{
			case CardsType.danzhang:
				
				FindDanzhang();

				Findzadan(3, false);
				Findzadan(4, false);
				FindPutongwushik();
				Findzadan(5, false);
				Findqingyishewushik(false);
				Findzadan(6, false);
                FindshuangWangza(false,false);
				Findzadan(7, false);
				Findzadan(8, false);
                Findsiwang();
                break;
			case CardsType.duizi:
				FinddanDui();

				Findzadan(3, false);
				Findzadan(4, false);
				FindPutongwushik();
				Findzadan(5, false);
				Findqingyishewushik(false);
				Findzadan(6, false);
                FindshuangWangza(false,false);
                Findzadan(7, false);
				Findzadan(8, false);
                Findsiwang();
				break;
			case CardsType.zadan:
				// For a played zadan, the same size must beat its rank through remove = true, and
				// each larger size is offered regardless of rank.
				switch (PlayCards.Count)
				{
					case 3:

						Findzadan(3, true);
						Findzadan(4, false);
                        FindPutongwushik();
						Findzadan(5, false);
						Findqingyishewushik(false);
						Findzadan(6, false);
                        FindshuangWangza(false,false);
						Findzadan(7, false);
                        // With isSan set, this adds the group only when three cards of 104 and up
                        // are held.
                        FindshuangWangza(false,true);
						Findzadan(8, false);
                        Findsiwang();
						break;
					case 4:

						Findzadan(4, true);
                        FindPutongwushik();
						Findzadan(5, false);
						Findqingyishewushik(false);
						Findzadan(6, false);
                        FindshuangWangza(false,false);
						Findzadan(7, false);
						Findzadan(8, false);
                        Findsiwang();
                        break;
					case 5:

						Findzadan(5, true);
						Findqingyishewushik(false);
						Findzadan(6, false);
                        FindshuangWangza(false,false);
						Findzadan(7, false);
						Findzadan(8, false);
                        Findsiwang();
                        break;
					case 6:

						Findzadan(6, true);
                        FindshuangWangza(false,false);
						Findzadan(7, false);
						Findzadan(8, false);
                        Findsiwang();
                        break;
					case 7:

						Findzadan(7, true);
						Findzadan(8, false);
                        Findsiwang();
                        break;
					case 8:

						Findzadan(8, true);
                        Findsiwang();
                        break;
				}

				break;
			case CardsType.liandui:

				Findliandui();
                Findzadan(3, false);
                Findzadan(4, false);
                FindPutongwushik();
                Findzadan(5, false);
                Findqingyishewushik(false);
                Findzadan(6, false);
                FindshuangWangza(false, false);
                Findzadan(7, false);
                Findzadan(8, false);
                Findsiwang();
                break;
			case CardsType.wangza:
				// A played group of three or four such cards gets no answers here.
				if (PlayCards.Count <= 2)
				{
					FindshuangWangza(true);
					Findzadan(7, false);
					Findzadan(8, false);
				}
				break;
            case CardsType.wsk:
                // Folds each card by 52 so both halves of a suit compare alike; a same-suit group
                // then reads c1, c1 + 5, c1 + 8. Example: [2, 7, 10] matches and only higher
                // same-suit groups answer it. [2, 20, 10] does not match, so any five-card bomb or
                // same-suit group answers.
                int c1 = PlayCards[0];
                int c2 = PlayCards[1];
                int c3 = PlayCards[2];
                if (c1 > 52)
                {
                    c1 -= 52;
                }
                if (c2 > 52)
                {
                    c2 -= 52;
                }
                if (c3 > 52)
                {
                    c3 -= 52;
                }
				if (c1 + 5 == c2 && c1 + 8 == c3)
				{
                    Debug.Log("出牌清一色510k");
					Findqingyishewushik(true);
				}
				else
				{
                    Debug.Log("出牌花色510k");
					Findzadan(5, false);
					Findqingyishewushik(false);
				}

				Findzadan(6, false);
                FindshuangWangza(false, false);
				Findzadan(7, false);
				Findzadan(8, false);
                Findsiwang();
                break;
            case CardsType.danlian:

				FindDanlian();
                Findzadan(3, false);
                Findzadan(4, false);
                FindPutongwushik();
                Findzadan(5, false);
                Findqingyishewushik(false);
                Findzadan(6, false);
                FindshuangWangza(false, false);
                Findzadan(7, false);
                Findzadan(8, false);
                Findsiwang();
                break;
			default:
				break;
		}

	}

	/// <summary>
	/// Overwrites to with the elements of from, in order; to's earlier contents are discarded.
	/// </summary>
	public void CopyTo(List<int> from, List<int> to)
	{
		to.Clear();
		foreach (var item in from)
		{
			to.Add(item);
		}
	}

	/// <summary>
	/// Numbering starts at 1, so an unclassified curtype of 0 matches no member and falls to Core's
	/// default branch, which adds nothing.
	/// </summary>
	public enum CardsType
	{
		danzhang=1,//1
		duizi,//2
		zadan,//3
		liandui,//4
		wangza,//5
		wsk,
		danlian,//7
	}
}

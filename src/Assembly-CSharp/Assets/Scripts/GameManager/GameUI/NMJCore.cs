/*
 * Checks a mahjong hand for concealed kongs, pongs that can be extended, chows, a win right now,
 * and the discard-then-draw pairs that would win. CleckHu and GetHu both call IsHu. IsHu counts
 * tiles into a 40-slot array, tries seven pairs, and otherwise takes a pair and hands the rest to
 * the recursive Melds. At each step, wildcard tiles fill in for missing tiles.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 麻将算法。牌：1-9万 11-19条 21-29筒；que是定缺的花色(0/10/20，-1未定)，定缺的牌不能杠、不能胡；
/// laizi是癞子牌，可以当任意一张牌用
/// </summary>
public class NMJCore : MonoBehaviour
{
    bool IsQue(int card, int que)
    {
        // With que 10 this accepts 11 to 19. A negative que, meaning no suit chosen yet, accepts
        // nothing.
        return que >= 0 && card > que && card < que + 10;
    }

    //暗杠：手里有四张的牌
    public List<int> CheckANGang(List<int> handCards, int que)
    {
        List<int> list = new List<int>();
        foreach (int card in handCards)
        {
            // list.Contains keeps each four-of-a-kind once, even though the loop meets that tile
            // four times.
            if (!list.Contains(card) && !IsQue(card, que) && handCards.FindAll(x => x == card).Count == 4)
                list.Add(card);
        }
        return list;
    }

    //边杠（补杠）：碰过的牌又有一张
    public bool cleckBianGang(Dictionary<int, List<int>> chipenggang, int card)
    {
        foreach (List<int> cards in chipenggang.Values)
        {
            if (cards.Count == 3 && cards.TrueForAll(x => x == card))
                return true;
        }
        return false;
    }

    //吃：card和手里两张牌连成的顺子
    public List<List<int>> GetChi(List<int> handCards, int card)
    {
        List<List<int>> chis = new List<List<int>>();
        // s runs over the three possible starts of a run that contains card. For card 13, the runs
        // 11-13, 12-14 and 13-15 are checked.
        for (int s = card - 2; s <= card; s++)
        {
            // s%10 from 1 to 7 keeps s+2 inside the suit. Card 18 therefore tries only 16-18 and
            // 17-19.
            bool ok = card < 30 && s % 10 >= 1 && s % 10 <= 7 && s / 10 == card / 10;
            for (int t = s; ok && t < s + 3; t++)
            {
                if (t != card && !handCards.Contains(t)) ok = false;
            }
            if (ok) chis.Add(new List<int> { s, s + 1, s + 2 });
        }
        return chis;
    }

    //手里的牌现在能不能胡
    public List<Hu> CleckHu(List<int> handCards, int laizi, Dictionary<int, List<int>> cpgs, int que)
    {
        List<Hu> hus = new List<Hu>();
        // The single result uses the last hand tile as both chu and mo.
        int last = handCards[handCards.Count - 1];
        if (IsHu(handCards, laizi, cpgs.Count == 0, que))
            hus.Add(new Hu { chu = last, mo = last });
        return hus;
    }

    //听牌：打出chu后摸到mo就能胡（chu==mo表示现在就能胡）
    public List<Hu> GetHu(List<int> handCards, int laizi, Dictionary<int, List<int>> cpgs, int que)
    {
        List<Hu> hus = new List<Hu>();
        List<int> chus = new List<int>();
        foreach (int chu in handCards)
        {
            // Each distinct tile is tried as the discard once, since a duplicate would only repeat
            // the same results.
            if (chus.Contains(chu)) continue;
            chus.Add(chu);
            List<int> rest = new List<int>(handCards);
            rest.Remove(chu);
            for (int mo = 1; mo < 30; mo++)
            {
                // Tiles 10 and 20, and the whole void suit, are skipped as draws.
                if (mo % 10 == 0 || IsQue(mo, que)) continue;
                rest.Add(mo);
                if (IsHu(rest, laizi, cpgs.Count == 0, que))
                    hus.Add(new Hu { chu = chu, mo = mo });
                // Removing the draw again leaves rest as the hand minus chu for the next mo.
                rest.RemoveAt(rest.Count - 1);
            }
        }
        return hus;
    }

    //一对将加若干顺子、刻子，或者没有吃碰杠时的七对
    bool IsHu(List<int> cards, int laizi, bool canQidui, int que)
    {
        int[] count = new int[40];
        int lai = 0;
        foreach (int card in cards)
        {
            // Wildcards are only counted. Any other tile from the void suit, or outside 1 to 39,
            // fails the hand.
            if (card == laizi) lai++;
            else if (IsQue(card, que) || card <= 0 || card >= 40) return false;
            else count[card]++;
        }
        // A winning hand has 3n+2 tiles: 14, 11, 8, 5 or 2.
        if (cards.Count % 3 != 2) return false;
        if (canQidui && cards.Count == 14)
        {
            int single = 0;
            // single counts tiles held an odd number of times, and each needs a wildcard as its
            // partner. So 14 tiles made of 5 pairs, 2 singles and 2 wildcards pass.
            foreach (int n in count) single += n % 2;
            if (single <= lai) return true;
        }
        for (int i = 1; i < 40; i++)
        {
            if (count[i] == 0) continue;
            // Up to two real copies of tile i form the pair, and wildcards make up the rest. A
            // single copy needs one wildcard.
            int use = Mathf.Min(count[i], 2);
            if (lai < 2 - use) continue;
            count[i] -= use;
            bool ok = Melds(count, lai - 2 + use);
            count[i] += use;
            if (ok) return true;
        }
        // The last option is two wildcards as the pair.
        return lai >= 2 && Melds(count, lai - 2);
    }

    //剩下的牌（加癞子）能不能全部组成顺子、刻子
    bool Melds(int[] count, int lai)
    {
        // Works on the lowest remaining tile i: first as a triplet, then as part of each run that
        // can contain it.
        int i = 1;
        while (i < 40 && count[i] == 0) i++;
        // Any leftover wildcards must form triplets among themselves.
        if (i == 40) return lai % 3 == 0;
        // A triplet can be, for example, one copy of i plus two wildcards.
        int use = Mathf.Min(count[i], 3);
        if (lai >= 3 - use)
        {
            count[i] -= use;
            bool ok = Melds(count, lai - 3 + use);
            count[i] += use;
            if (ok) return true;
        }
        for (int s = i - 2; s <= i; s++)
        {
            // Runs must stay in one suit and start at 1 to 7, so for i = 1 only s = 1 passes.
            // Example: with 1, 2 and 3 held once each and no wildcards, the triplet fails. Then s
            // = 1 takes all three, and the empty remainder succeeds.
            if (i >= 30 || s % 10 < 1 || s % 10 > 7 || s / 10 != i / 10) continue;
            bool[] took = new bool[3];
            int need = 3;
            for (int t = 0; t < 3; t++)
            {
                // need counts the tiles of the run that are missing, and each of those is filled
                // by a wildcard.
                took[t] = count[s + t] > 0;
                if (took[t]) need--;
            }
            if (lai < need) continue;
            for (int t = 0; t < 3; t++) if (took[t]) count[s + t]--;
            bool ok = Melds(count, lai - need);
            for (int t = 0; t < 3; t++) if (took[t]) count[s + t]++;
            if (ok) return true;
        }
        return false;
    }
}

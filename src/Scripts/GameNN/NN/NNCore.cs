/*
 * Holds a shared instance ins and searches every three-card combination of the hand.
 */
using System.Collections.Generic;

/// <summary>
/// 牛牛算牛：五张牌里找三张点数和是10的倍数（A=1，J、Q、K、10都算10），
/// 剩下两张点数和的个位就是牛几，个位是0为牛牛(10)，找不到为没牛(0)
/// </summary>
public class NNCore
{
    public static NNCore ins = new NNCore();
    //组成牛的三张牌的id
    public int i, j, k;

    public static int Point(int cardId)
    {
        // Remainders 10 to 12 and 0 score 10. For example, cardId 13 gives 0, so it scores 10, and
        // 14 scores 1.
        int num = cardId % 13;
        return num == 0 || num >= 10 ? 10 : num;
    }

    /// <summary>
    /// Any negative id gives 0 and leaves i, j and k at -1. Example: points 10, 3, 7, 5, 5 total
    /// 30. The triple 10+3+7 = 20 leaves 10, so niu is 10 and i, j, k hold those three ids.
    /// </summary>
    public int ClickNiu(List<int> cards)
    {
        int niu = 0;
        i = j = k = -1;
        int all = 0;
        foreach (int c in cards)
        {
            if (c < 0) return 0;
            all += Point(c);
        }
        for (int a = 0; a < cards.Count; a++)
            for (int b = a + 1; b < cards.Count; b++)
                for (int c = b + 1; c < cards.Count; c++)
                {
                    int three = Point(cards[a]) + Point(cards[b]) + Point(cards[c]);
                    if (three % 10 != 0) continue;
                    int n = (all - three) % 10 == 0 ? 10 : (all - three) % 10;
                    if (n > niu)
                    {
                        niu = n;
                        i = cards[a]; j = cards[b]; k = cards[c];
                    }
                }
        return niu;
    }
}

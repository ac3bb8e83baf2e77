/*
 * Chooses which hand card to suggest as the discard, returning the first match in this order: the
 * card that is the chu of the most Hu entries, a card in the que range, an isolated single card,
 * then the last hand card. NoticeChu stores huInfos in a field that GetMaxHuByHuInfo then reads,
 * so NoticeChu must be called first.
 */
using System.Collections.Generic; 
using UnityEngine;

public class MJNoticeChu : MonoBehaviour
{
    #region 吃手出牌
    public int NoticeChu(List<Hu> huInfos, int laizi, int que, List<int> nowHandCard)
    {
        this.huInfos = huInfos;
        if (huInfos.Count != 0)
        {
            // Whenever any Hu entry exists, the que and single-card rules are not consulted.
            return GetMaxHuByHuInfo(nowHandCard);
        }

        //优先缺牌
        List<int> queList = GetQueList(que, nowHandCard);
        // A negative que means no suit is being avoided.
        if (que >= 0 && queList.Count > 0)
        {
            return queList[0];
        }

        //优先单牌
        int single = GetSingle(nowHandCard);
        if (single != -1)
        {
            return single;
        }

        //默认最后一张
        return nowHandCard[nowHandCard.Count - 1];
    }

    public static List<int> GetQueList(int que, List<int> nowHandCard)
    {
        List<int> list = new List<int>();
        if (que >= 0)
        {
            // Bounds are exclusive, so que 10 matches only cards 11 to 19.
            list = nowHandCard.FindAll(g => g > que && g < que + 10);
        }

        return list;
    }

    #region 单牌
    /// <summary>
    /// 优先单牌
    /// </summary>
    public int GetSingle(List<int> nowHandCard)
    {

        List<int> fengList = GetFeng(nowHandCard);
        if (fengList != null)
        {
            foreach (var item in fengList)
            {
                //先出单个风牌
                if (fengList.FindAll(go => go == item).Count == 1)
                {
                    //癞子不能单牌
                    if (item != RoomInfo.laizi)
                    {
                        return item;
                    }
                }
            }
        }
        //去掉风牌
        List<int> noFengLisst = CopyTo(nowHandCard);
        // GetFeng returns a FindAll result, so this loop always has a list to walk.
        foreach (var item in fengList)
        {
            // Each Remove takes out one copy, and every honour copy appears in fengList, so all
            // honours are removed.
            noFengLisst.Remove(item);
        }

        //1.单牌 万 索 筒 一样
        if (noFengLisst.Count == 0)
        {
            return -1;
        }

        foreach (var item in noFengLisst)
        {
            if (noFengLisst.FindAll(go => go == item).Count == 1)
            {
                // For example, a lone 5 with no 4 or 6 in hand is returned, but a 5 next to a 6 is
                // not.
                if (noFengLisst.FindAll(go => go == item - 1).Count == 0 &&
                    noFengLisst.FindAll(go => go == item + 1).Count == 0)
                {
                    //先出单牌
                    return item;
                }
            }
        }


        return -1;
    }
    #endregion



    #region 风牌
    public List<int> GetFeng(List<int> nowHandCard)
    {
        //取出风牌
        List<int> noFengLisst = nowHandCard.FindAll(go => go > 30);

        return noFengLisst;
    }
    #endregion

    #region 去癞子
    public List<int> RemoveLai(List<int> handCards)
    {
        List<int> list = CopyTo(handCards);

        // Walks the original list while removing from the copy, so the list being enumerated is
        // never changed.
        foreach (var item in handCards)
        {
            if (item == RoomInfo.laizi)
            {
                list.Remove(item);
            }
        }

        return list;
    }
    #endregion

    #region 胡牌信息
    /// <summary>
    /// 麻将出牌
    /// </summary>
    private List<Hu> huInfos;
    /// <summary>
    /// 胡牌方案最多的牌
    /// </summary>
    public int GetMaxHuByHuInfo(List<int> handCards)
    {
        //保底第一张手牌
        int maxCard = handCards[0];
        // Only a strictly higher count replaces the best card, so on a tie the earlier card wins;
        // if no card matches any chu, handCards[0] is returned even when it is the laizi.
        int maxNum = 0;
        //遍历方案 
        foreach (int card in RemoveLai(handCards))
        {
            //计算方案数量
            int curNum = huInfos.FindAll(go => go.chu == card).Count;
            if (curNum > maxNum)
            {
                maxCard = card;
                maxNum = curNum;
            }

        }

        return maxCard;
    }

    #endregion

    #region 工具
    /// <summary>
    /// 浅copy
    /// </summary>
    public static List<T> CopyTo<T>(List<T> from)
    {
        List<T> to = new List<T>();
        to.AddRange(from);
        return to;
    }
    #endregion
    #endregion
}

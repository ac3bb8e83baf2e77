/*
 * Fills the ranking panel: it sorts the server's entries by prize, highest first, shows them with
 * pooled row copies, and writes the top entry into the game window's leizhu texts.
 */
using MY;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class CHRank : MonoBehaviour
{
    public Transform grid;
    public CHRankItem item;
    public Transform title_t;
    public Transform scroll_t;

    /// <summary>
    /// Pool of row copies. Inactive rows are reused before new ones are created.
    /// </summary>
    List<CHRankItem> items = new List<CHRankItem>();

    /// <summary>
    /// The title and scroll found here replace any assigned in the inspector; CHGameUI.OnClickRank
    /// and OnClickChat toggle them.
    /// </summary>
    private void Awake()
    {
        item.gameObject.SetActive(false);
        title_t = Tool.FindFormatLocal(this.transform, "title");
        scroll_t = Tool.FindFormatLocal(this.transform, "scroll");
    }
    public void ResRank(RankInfo info)
    {
        item.gameObject.SetActive(false);
        foreach (var ins in items)
        {
            ins.gameObject.SetActive(false);
        }
        List<RankInfo.RankInfoItem> tweenDatas = new List<RankInfo.RankInfoItem>();
        foreach (var i in info.items)//循环拷贝列表
        {
            tweenDatas.Add(i);
        }

        // Sorts info.items in place by prize, highest first, swapping whenever a later entry is
        // larger. For example [3,7,5] becomes [7,3,5] and then [7,5,3].
        for (int i = 0; i < info.items.Count-1; i++) //外循环是循环的次数
        {
            for (int j = i+1; j < info.items.Count; j++)
            {
                if (info.items[i].prize < info.items[j].prize)
                {
                    RankInfo.RankInfoItem temp;
                    temp = info.items[i];
                    info.items[i] = info.items[j];
                    info.items[j] = temp;
                }
            }
        }

        tweenDatas = info.items;//使用排序后的列表

        for (int i = 0; i < info.items.Count; i++)
        {
            // A row is reused when it is inactive. Otherwise a copy of the template is parented to
            // the grid at unit scale.
            var go = items.Find(rankItem => { return !rankItem.gameObject.activeSelf; });
            if (go == null)
            {
                go = Instantiate(item);
                go.transform.SetParent(grid);
                go.transform.localScale = Vector3.one;
                items.Add(go);
            }
            go.UpdateUI(info.items[i], i);
            // An empty list leaves the leizhu texts unchanged.
            if (i == 0)
            {
                CHGameController.UI.leizhuname_t.text = tweenDatas[i].nickName;
                CHGameController.UI.leizhuid_t.text = tweenDatas[i].uid.ToString();
                CHGameController.UI.leizhucount_t.text = tweenDatas[i].prize.ToString();
            }
        }

        // The grid is laid out again after rows are shown or hidden.
        grid.GetComponent<MyGrideUpdate>().RePostion();
    }

    public void OnEnable()
    {
        grid.GetComponent<MyGrideUpdate>().RePostion();
    }
}

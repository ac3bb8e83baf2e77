/*
 * Runs the card counter panel. A button toggles a panel listing how many of each card value
 * remain, but only while the user's jpqTime lies in the future; otherwise it offers the shop
 * instead. GetJPQ replaces the card lists with server data and redraws the counts. The first two
 * grid children count the values 66 and 65, and the rest count values below 52 grouped by
 * remainder modulo 13.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class JiPaiqi : MonoBehaviour
{
    /// <summary>
    /// Set to the latest instance in Awake.
    /// </summary>
    public static JiPaiqi Instance;
    public GameObject showCard;//记牌器打开
    public Transform grid;
    public Button jipaiqi;
    public List<int> allCards = new List<int>();
    public List<int> leftCards = new List<int>();

    void Awake()
    {
        Instance = this;
        FindGetChild();
    }

    private void FindGetChild()
    {
        showCard = transform.Find("Showcards").gameObject;
        grid = showCard.transform.Find("grid");
        jipaiqi = this.GetComponent<Button>();
        jipaiqi.onClick.AddListener(SHowJIpaiqi);
    }

    public void SHowJIpaiqi()
    {
        // jpqTime is parsed as a date; a positive difference means that date has already passed.
        System.DateTime c = System.Convert.ToDateTime(GameManager.user.jpqTime);
        System.TimeSpan d = System.DateTime.Now.Subtract(c);
        if (d.TotalSeconds > 0)
        {
            CommonController.ShowPopUp("您当前没有记牌器功能，是否跳转商城购买？", ToShop, null);
        }
        else
        {
            showCard.SetActive(!showCard.activeSelf);
        }
    }

    private void ToShop()
    {
        ShopController.ShowView(true);
        ShopController.UI.UpdateGold();
    }

    public void GetJPQ(JSONObject data)
    {
        JPQInfo jPQInfo = data.DeserializeObject<JPQInfo>();
        allCards.Clear();
        leftCards.Clear();
        // The lists are replaced by the deserialized ones, so the Clear calls above only empty the
        // previous lists.
        allCards = jPQInfo.allCards;
        leftCards = jPQInfo.leftCards;
        CardsCount();
    }

    /// <summary>
    /// 记牌器
    /// </summary>
    public void CardsCount()
    {
        List<int> grid1 = new List<int>();   //大小王
        for (int param = 0; param < 2; param++)
        {
            for (int i = 0; i < leftCards.Count; i++)
            {
                if (leftCards[i] == 66 - param)
                {
                    grid1.Add(leftCards[i]);
                }
            }
            // A count of zero leaves the text blank instead of showing 0.
            if (grid1.Count == 0)
            {
                grid.GetChild(param).GetComponent<Text>().text = null;
            }
            else
            {
                grid.GetChild(param).GetComponent<Text>().text = grid1.Count.ToString();
            }
            grid1.Clear();
        }

        for (int a = 2; a < grid.childCount; a++)
        {
            for (int i = 0; i < leftCards.Count; i++)
            {
                // Children are matched from the end: with 15 children, child 2 counts remainder 12
                // and child 14 counts remainder 0.
                if (leftCards[i] < 52 && leftCards[i] % 13 == grid.childCount - a - 1)
                {
                    grid1.Add(leftCards[i]);
                }
            }
            if (grid1.Count == 0)
            {
                grid.GetChild(a).GetComponent<Text>().text = null;
            }
            else
            {
                grid.GetChild(a).GetComponent<Text>().text = grid1.Count.ToString();
            }
            grid1.Clear();
        }
    }
}

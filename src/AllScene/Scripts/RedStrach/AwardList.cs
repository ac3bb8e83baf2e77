/*
 * Shows a room's remaining gold, ingot and red-chip counts and a list of big-reward items built
 * from a RedRoomInfo. ShowAllAward stores the latest info and works out a per-frame step for each
 * counter. Update then calls ChangeScore every frame, which moves each shown value toward its
 * target and writes it as zero-padded text. The first call also finds the child objects and starts
 * a coroutine that reveals the counters and big items one at a time, 0.1 seconds apart. Later
 * calls fill the big items at once, reusing hidden entries from the britems pool.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AwardList : MonoBehaviour
{
    /// <summary>
    /// Pool of big-item entries: ShowAllAward hides all of them, and GetItem reactivates or adds
    /// entries as needed.
    /// </summary>
    public List<AwardListItem> britems = new List<AwardListItem>();
    public Transform allredGrid;
    public Transform bigredGrid;
    public Transform entityGrid;

    public GameObject gold;
    public GameObject ingot;
    public GameObject red;

    public Text goldtext;
    public Text ingottext;
    public Text redtext;

    public AwardListItem alitem;
    RedRoomInfo redroominfo;

    /// <summary>
    /// Values currently on screen. Zero means not yet set, so ShowAllAward then starts straight at
    /// the target.
    /// </summary>
    private long nowgold;
    private long nowingot;
    private long nowred;

    /// <summary>
    /// Amount taken off the shown value each frame, about a fiftieth of the gap, so catching up
    /// takes roughly 50 frames.
    /// </summary>
    private long onceChangeGold;
    private long onceChangeIngot;
    private long onceChangeRed;

    bool IsFrist;
    private void Update()
    {
        ChangeScore();
    }
    void FindGetChild()
    {
        allredGrid = transform.Find("allredGrid").GetComponent<Transform>();
        bigredGrid = transform.Find("bigredGrid").GetComponent<Transform>();
        entityGrid = transform.Find("entityGrid").GetComponent<Transform>();

        gold = allredGrid.transform.Find("gold").gameObject;
        ingot = allredGrid.transform.Find("ingot").gameObject;
        red = allredGrid.transform.Find("redchip").gameObject;

        goldtext = gold.transform.Find("Text").GetComponent<Text>();
        ingottext = ingot.transform.Find("Text").GetComponent<Text>();
        redtext = red.transform.Find("Text").GetComponent<Text>();

        alitem = bigredGrid.transform.Find("bigreditem").GetComponent<AwardListItem>();
    }

    public void ShowAllAward(RedRoomInfo info)
    {
        // A null allredGrid marks the first call, so child lookup runs once and the staged reveal
        // is chosen.
        if (allredGrid == null)
        {
            FindGetChild();
            IsFrist = true;
        }
        redroominfo = info;

        foreach (var item in britems)
        {
            item.gameObject.SetActive(false);
        }
        // Because zero is the unset marker, a counter showing a real zero jumps to the new target
        // instead of counting.
        if(nowgold == 0)
        {
            nowgold = info.leftGoldCount;
        }
        if (nowingot == 0)
        {
            nowingot = info.leftIngotCount;
        }
        if (nowred == 0)
        {
            nowred = info.leftRedCount;
        }

        // Example: shown 1000 and target 900 gives 100 / 50 = 2 per frame. A gap of 101 gives
        // 2.02, rounded up to 3, and ChangeScore clamps the overshoot.
        onceChangeGold = CeilToInt((nowgold - info.leftGoldCount) / 50f);
        onceChangeIngot = CeilToInt((nowingot - info.leftIngotCount) / 50f);
        onceChangeRed = CeilToInt((nowred - info.leftRedCount) / 50f);

        if (IsFrist)
        {
            StartCoroutine(AddAwardList(info));
            IsFrist = false;
        }
        else
        {
            AddAwardBig(info);
        }
    }

    /// <summary>
    /// Rounds away from zero: 2.02 gives 3 and -2.02 gives -3, while whole numbers stay as they
    /// are.
    /// </summary>
    public int CeilToInt(float x)
    {
        if(x > 0)
        {
            if(x % 1 > 0)
            {
                x++;
            }
        }
        else if(x < 0)
        {
            if(x % 1 < 0)
            {
                x--;
            }
        }
        return (int)x;
    }

    public void ChangeScore()
    {
        // Runs every frame from Update, but the text fields are only found during the first
        // ShowAllAward.
        if(redroominfo == null)
        {
            return;
        }
        nowgold -= onceChangeGold;
        nowingot -= onceChangeIngot;
        nowred -= onceChangeRed;

        // Stops at the target from either side: a positive step counts down, and a negative step
        // counts up when the count has risen.
        if((nowgold < redroominfo.leftGoldCount && onceChangeGold >= 0) || (nowgold > redroominfo.leftGoldCount && onceChangeGold < 0))
        {
            nowgold = redroominfo.leftGoldCount;
        }
        if ((nowingot < redroominfo.leftIngotCount && onceChangeIngot >= 0) || (nowingot > redroominfo.leftIngotCount && onceChangeIngot < 0))
        {
            nowingot = redroominfo.leftIngotCount;
        }
        if ((nowred < redroominfo.leftRedCount && onceChangeRed >= 0) || (nowred > redroominfo.leftRedCount && onceChangeRed < 0))
        {
            nowred = redroominfo.leftRedCount;
        }

        goldtext.text = ChangeLong(nowgold);
        ingottext.text = ChangeLong(nowingot);
        redtext.text = ChangeLong(nowred);
    }

    /// <summary>
    /// Left-pads with zeros to the digit count of targetLong, 10 by default, so 12345 becomes
    /// "0000012345". Longer numbers get no padding.
    /// </summary>
    public string ChangeLong(long num, long targetLong = 1000000000)
    {
        int long1 = targetLong.ToString().Length - num.ToString().Length;
        string name = "";
        for (int i = 0; i < long1; i++)
        {
            name += "0";
        }
        name += num.ToString();
        return name;
    }

    IEnumerator AddAwardList(RedRoomInfo info)
    {
        yield return new WaitForSeconds(0.1f);
        gold.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.1f);
        ingot.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.1f);
        red.gameObject.SetActive(true);

        foreach (var item in info.bigReds)
        {
            // childCount includes the bigreditem template, which is itself a child of bigredGrid.
            if (bigredGrid.childCount <= info.bigReds.Count)
            {
                yield return new WaitForSeconds(0.1f);

                GetItem().UpdateBigItem(item);
                bigredGrid.GetComponent<MY.MyGrideUpdate>().RePostion();
            }

            if(bigredGrid.childCount > 4)
            {
                Debug.Log("大红包个数：" + info.bigReds.Count.ToString() + "   大红包生成个数：" + bigredGrid.childCount.ToString());
            }
        }
    }

    private void AddAwardBig(RedRoomInfo info)
    {
        foreach (var item in info.bigReds)
        {
            // Entries were hidden in ShowAllAward, so GetItem reuses them before it creates new
            // ones.
            GetItem().UpdateBigItem(item);
            bigredGrid.GetComponent<MY.MyGrideUpdate>().RePostion();
        }
    }

    AwardListItem GetItem()
    {
        // Reuses the first inactive entry. Otherwise it clones the template under bigredGrid and
        // resets the scale to one after reparenting.
        AwardListItem So = britems.Find(go => go.gameObject.activeSelf == false);

        if (So == null)
        {
            So = Instantiate(alitem);
            So.transform.SetParent(bigredGrid);
            So.transform.localScale = Vector3.one;
            britems.Add(So);
        }
        So.gameObject.SetActive(true);

        return So;
    }
}

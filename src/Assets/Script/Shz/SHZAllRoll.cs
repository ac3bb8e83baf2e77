/*
 * Drives a set of reel children as one spin. OnStart starts every reel and sets roll, so Update
 * ticks each reel every frame. OnGetInfo turns the server's flat result into per-reel columns and,
 * after 0.8 seconds, hands the first reel its result. OnChange moves on to the next reel and hands
 * it its result. OnFinish ends the spin once finishIndex reaches the reel count and tells
 * SHZGameUI. OnClickStop stops every reel on its result at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SHZAllRoll : MonoBehaviour
{
    public List<ShuihuzhuanRollItem> items = new List<ShuihuzhuanRollItem>();

    /// <summary>
    /// Holds one list per reel, with that reel's three symbols from top to bottom; it is cleared
    /// when a spin finishes.
    /// </summary>
    private List<List<int>> rs = new List<List<int>>();
    private SHZGameUI baseui;
    /// <summary>
    /// Index of the reel currently being given its result.
    /// </summary>
    private int finishIndex = 0;

    [HideInInspector]
    public bool roll = false;

    void Awake()
    {
        for (int i = 0; i < transform.childCount; ++i)
        {
            items.Add(transform.GetChild(i).GetComponent<ShuihuzhuanRollItem>());
        }
    }

    public void Init(SHZGameUI baseui)
    {
        this.baseui = baseui;

        foreach (ShuihuzhuanRollItem item in items)
        {
            item.Init(this);
        }
    }
    public void OnStart()
    {
        finishIndex = 0;
        foreach (ShuihuzhuanRollItem item in items)
        {
            item.OnStart();
        }
        roll = true;
    }
    public void OnGetInfo(List<int> map)
    {
        MapToRs(map);
        // Restarting the coroutine cancels a pending delay from an earlier result, so only one
        // delivery runs.
        StopCoroutine("WaitGet");
        StartCoroutine("WaitGet");
    }

    private void MapToRs(List<int> map)
    {
        rs.Clear();
        // The map is read as 3 rows of 5, and column j becomes reel j; for example, reel 1 gets
        // map[1], map[6] and map[11].
        for (int j = 0; j < 5; ++j)
        {
            List<int> row = new List<int>();
            for (int i = 0; i < 3; ++i)
            {
                row.Add(map[i * 5 + j]);
            }
            rs.Add(row);
        }
    }
    IEnumerator WaitGet()
    {
        yield return new WaitForSeconds(0.8f);
        // If the spin was stopped or finished during the delay, nothing is delivered.
        if (roll)
        {
            items[finishIndex].Get = true;
            items[finishIndex].SetRecordImage(rs[finishIndex]);
        }
    }
    public void OnChange()
    {
        ++finishIndex;

        // Past the last reel there is nothing left to feed; OnFinish decides when the spin ends.
        if (items.Count > finishIndex)
        {
            items[finishIndex].Get = true;
            items[finishIndex].SetRecordImage(rs[finishIndex]);
        }
    }
    /// <summary>
    /// 强制停止
    /// </summary>
    public void OnClickStop()
    {
        // Without a received result, there is nothing to stop the reels on.
        if (rs.Count == 0)
        {
            return;
        }
        for (int i = 0; i < items.Count; ++i)
        {
            items[i].NowStop(rs[i]);
        }
        // Marking every reel as done lets OnFinish pass its check.
        finishIndex = items.Count;
        OnFinish();
    }

    private void Update()
    {
        if (roll)
        {
            foreach (ShuihuzhuanRollItem item in items)
            {
                item.UpdateByBase();
            }
        }
    }

    public void OnFinish()
    {
        // Acts only once every reel is done, so calls made earlier are ignored.
        if (items.Count == finishIndex)
        {
            rs.Clear();

            Debug.Log("finish canRoll");

            roll = false;
            baseui.OnRollFinish();
        }
    }

    public void SetGray()
    {
        foreach (var item in items)
        {
            item.SetGray();
        }
    }
}

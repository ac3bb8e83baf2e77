/*
 * Draws a bar per betting slot from the running total of all bets, robots included. When
 * isJHKongzhi is set, it also passes non-robot bets on to the JHKZ panel. Init zeroes slots 0–17,
 * resets each child JHTableItem and shows or hides the control button. AddAllBetInfo then adds
 * each incoming bet and redraws every bar.
 */
using System.Collections.Generic;using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class JHTableInfo : MonoBehaviour
{
    public Dictionary<int,long > allBetInfo=new Dictionary<int, long> ();
    List<JHBetInfo> betInfos = new List<JHBetInfo>();
    public JHKZ jhkz;
    public GameObject kzButton;

    public void Init()
    {
        allBetInfo.Clear();
        for (int i = 0; i < 18; i++)
        {
            allBetInfo[i] = 0;
        }
        betInfos.Clear();
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).GetComponent<JHTableItem>().Init(this);
        }
        kzButton.SetActive(GameManager.ins.isJHKongzhi);
        if(GameManager.ins.isJHKongzhi)
            jhkz.Init();
    }

    public void AddAllBetInfo(JHBetInfo info)
    {
        betInfos.Add(info);
        foreach (int item in info.betinfo.Keys)
        {
            // Only keys 0–17 exist after Init; += on any other key throws KeyNotFoundException.
            allBetInfo[item] += info.betinfo[item];
        }
        ShowTable();
        // Only bets with isRobot equal to 0 reach JHKZ, and only while control mode is on.
        if (GameManager.ins.isJHKongzhi&&info.isRobot==0)
        {
            jhkz.ShowInfo (info);
        }
    }

    void ShowTable()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            long max = GetMaxValue();
            // Bar height weights the slot's share of the largest slot by 0.4 and a term by 0.6;
            // that term approaches 1 as the largest slot grows beyond 100,000,000. Example: max
            // 100,000,000 and slot 50,000,000 give 0.2 + 0.3 = 0.5. Children map to slots by
            // index, so there can be at most 18.
            transform.GetChild(i).GetComponent<JHTableItem>().SetShowValue(allBetInfo[i] * 1.0f / max * 0.4f+(max * 1.0f/(max+100000000))*0.6f, allBetInfo[i]);
        }
    }

    /// <summary>
    /// Largest slot total, or 0 when no slot is above 0.
    /// </summary>
    long GetMaxValue()
    {
        long max = 0;
        foreach (KeyValuePair<int ,long > item in allBetInfo)
        {
            if (item.Value > max)
            {
                max = item.Value;
            }
        }
        return max;
    }

    void UpdateAllBet()
    {

    }
}

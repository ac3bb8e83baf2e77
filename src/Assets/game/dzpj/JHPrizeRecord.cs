/*
 * Displays the prize history. Show reverses the list it is given, fills one JHPrizeRecordItem per
 * grid child from it and hides unused children. It also writes the group label of every record
 * into one line of text, so records beyond the grid's child count appear only in that line.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class JHPrizeRecord : MonoBehaviour
{
    List< JHPrizeInfo> infos = new List<JHPrizeInfo>();
    public Text zhenying;
    public Transform grid;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void Show(List<JHPrizeInfo>infos)
    {
        // Reverse works in place, so the caller's list is reordered too and infos refers to that
        // same list; calling Show twice with one list flips it back.
        infos.Reverse();
        this.infos = infos;
        for (int i = 0; i < grid.childCount; i++)
        {
            if(i< infos.Count)
            {
                grid.GetChild(i).GetComponent<JHPrizeRecordItem>().Set(infos[i]);
            }
            else
            {
                grid.GetChild(i).gameObject.SetActive(false);
            }
        }
        string str = "";
        for (int i = 0; i < infos.Count; i++)
        {
            // Each label is followed by a space, so the text ends with a trailing space.
            str+= GetZhenyin(infos[i].prizeIndex)+" ";
        }
        zhenying.text = str;
    }

    /// <summary>
    /// Maps the 18 prize indexes to five groups. Each of the first four covers two indexes and
    /// their +10 counterparts (0, 1, 10, 11 together), 8 and 9 share the fifth, and any other index
    /// gets the unknown label.
    /// </summary>
    string  GetZhenyin(int index)
    {
        switch (index)
        {
            case 0:
            case 1:
            case 10:
            case 11:
                return "东邪";
            case 2:
            case 3:
            case 12:
            case 13:
                return "西毒";
            case 4:
            case 5:
            case 14:
            case 15:
                return "南帝";
            case 6:
            case 7:
            case 16:
            case 17:
                return "北丐";
            case 8:
            case 9:
                return "武秘";
            default:
                return "未知";
        }
    }

    /// <summary>
    /// Only hides rows; the label line and stored infos stay as they were.
    /// </summary>
    public void HideAll()
    {
        for (int i = 0; i < grid.childCount; i++)
        {
            grid.GetChild(i).gameObject.SetActive(false);
        }
    }
}

/// <summary>
/// One history row; Set also activates it, undoing the hiding done by HideAll or Show.
/// </summary>
public class JHPrizeRecordItem:MonoBehaviour
{
    public Text roundNum;
    public Text nickname;
    public Text rate;

    public void Set(JHPrizeInfo info)
    {
        gameObject.SetActive(true);
        // Example: roundIndex 12 and rate 5 show as 第12局 and ×5.
        roundNum.text = "第"+info.roundIndex.ToString()+"局";
        nickname.text = CoreRateByIndex(info.prizeIndex);
        rate.text = "×"+info.rate.ToString();
    }

    /// <summary>
    /// Gives each of the 18 prize indexes its own name; an index outside 0–17 gives an empty
    /// string.
    /// </summary>
    string CoreRateByIndex(int index)
    {
        string name = "";
        switch (index)
        {
            case 0:
                name = "郭靖";
                break;
            case 1:
                name = "黄蓉";
                break;
            case 2:
                name = "杨过";
                break;
            case 3:
                name = "小龙女";
                break;
            case 4:
                name = "段誉";
                break;
            case 5:
                name = "王语嫣";
                break;
            case 6:
                name = "乔峰";
                break;
            case 7:
                name = "阿朱";
                break;
            case 8:
                name = "武林秘籍";
                break;
            case 9:
                name = "葵花宝典";
                break;
            case 10:
                name = "小郭靖";
                break;
            case 11:
                name = "小黄蓉";
                break;
            case 12:
                name = "小杨过";
                break;
            case 13:
                name = "小小龙女";
                break;
            case 14:
                name = "小段誉";
                break;
            case 15:
                name = "小王语嫣";
                break;
            case 16:
                name = "小乔峰";
                break;
            case 17:
                name = "小阿朱";
                break;
        }
        return name;
    }
}

/*
 * Shows the queue of players applying to be banker, with a scrollable window of rows and apply or
 * cancel buttons. ResBankerList rebuilds infos from the server list and reads the minimum gold
 * from leastBeBanker. ShowBankerItem copies the list to allinfos without the current banker and
 * fills tempinfos with the first rows, and ShowBankerList draws tempinfos into the grid children.
 * OnClickUp and OnClickDwon shift tempinfos by one, using the index each entry got from its place
 * in the server list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CHBanker : MonoBehaviour {
    public Transform grid;
    public Text xianzhi;
    /// <summary>
    /// infos keeps the server order; allinfos is infos without the current banker; tempinfos is the
    /// visible slice.
    /// </summary>
    List<CHbankerInfo> infos = new List<CHbankerInfo>();
    List<CHbankerInfo> allinfos = new List<CHbankerInfo>();
    List<CHbankerInfo> tempinfos = new List<CHbankerInfo>();
    public CHBankerItem item;
    private List<CHBankerItem> items = new List<CHBankerItem>();
    public MyToggle zidongzhuang;
    public Button applyIs;
    public Button applyNot;
    /// <summary>
    /// Auto-apply flag mirrored from the zidongzhuang toggle and read by ZiDongApply.
    /// </summary>
    public bool zd = false;

    /// <summary>
    /// Minimum gold needed to apply, taken from leastBeBanker.
    /// </summary>
    public long gold;
    public void IsBanker()
    {
        // Above 100000000, a whole multiple is shown in 亿 units, so 200000000 shows 2. Other
        // values are shown in 万 units: 150000000 shows 15000 and 5000000 shows 500.
        if (gold / 10000 > 10000)
        {
            if (gold % 100000000 == 0)
            {
                xianzhi.text = "余额不足" + (gold / 100000000) + "亿\n不能申请做店长";
            }
            else
            {
                xianzhi.text = "余额不足" + (gold / 10000) + "万\n不能申请做店长";
            }

        }
        else
        {
            xianzhi.text = "余额不足" + (gold / 10000) + "万\n不能申请做店长";
        }
        if (RoomInfo.nowBankerUID == GameManager.user.uid || infos.Find(go => go.uid == GameManager.user.uid) != null)
        {
            applyIs.gameObject.SetActive(false);
            applyNot.gameObject.SetActive(true);

        }
        // This check runs last, so the final buttons follow membership in infos alone: listed
        // users see cancel and all others see apply.
        if (infos.Find(go => go.uid == GameManager.user.uid) == null)
        {
            applyIs.gameObject.SetActive(true);
            applyNot.gameObject.SetActive(false);

        }
    }
    public void OnClickZidong()
    {
        if (zidongzhuang.isOn)
        {
            zd = true;
        }
        else
        {
            zd = false;
        }
    }
    public void ZiDongApply()
    {
        // Applies only when auto-apply is on, the user is not already banker and holds at least
        // the minimum.
        if (zd && RoomInfo.nowBankerUID != GameManager.user.uid && GameManager.user.gold >= gold)
        {
            OnClickBeBanker();
        }
    }
    /// <summary>
    /// 报名按钮
    /// </summary>
    public void OnClickBeBanker()
    {

        // A click with too little gold shows the shortfall message instead of sending a request.
        if (GameManager.user.gold < gold)
        {
            CommonController.ShowMessage("余额不足" + (gold / 10000) + "万,不能申请做店长", 2);
            return;
        }
        JSONObject data = new JSONObject();
        data.AddField("roomType", CHGameController.UI.roomType);
        MyClient.ins.Send(MsgEnum.CH_ZB_BeBanker, data);
    }
    /// <summary>
    /// 取消按钮
    /// </summary>
    public void OnClickNotBanker()
    {
        JSONObject data = new JSONObject();
        data.AddField("roomType", CHGameController.UI.roomType);
        MyClient.ins.Send(MsgEnum.CH_ZB_CancelBeBanker, data);
    }
    /// <summary>
    /// 收到庄家列表
    /// </summary>
    public void ResBankerList(JSONObject data)
    {
        JSONObject list = data.GetField("Bankers");
        gold = data.GetInt64("leastBeBanker");
        infos.Clear();
        allinfos.Clear();
        tempinfos.Clear();
        CHbankerInfo temp;
        for (int i = 0; i < list.Count; i++)
        {
            temp = new CHbankerInfo();
            // index records the position in the server list; scrolling looks entries up by it.
            temp.index = i;
            temp.name = list[i].GetString("nickName");
            temp.gold = list[i].GetInt64("gold");
            temp.uid = list[i].GetInt64("uid");
            infos.Add(temp);
        }
        ShowBankerItem();

    }
    /// <summary>
    /// 显示庄家列表
    /// </summary>
    private void ShowBankerItem()
    {
        // All rows are hidden first, so rows beyond the new list stay off.
        for (int i = 0; i < grid.childCount; i++)
        {
            grid.GetChild(i).gameObject.SetActive(false);
        }
        allinfos.AddRange(infos);
        // The current banker is left out of the queue display; if no entry matches, Remove gets
        // null and the list is unchanged.
        allinfos.Remove(allinfos.Find(go => go.uid == RoomInfo.nowBankerUID));
        // At first, only as many entries as there are grid children are shown.
        if (allinfos.Count > grid.childCount)
        {
            for (int i = 0; i < grid.childCount; i++)
            {
                tempinfos.Add(allinfos[i]);

            }

        }
        else
        {
            tempinfos.AddRange(allinfos);
        }
        IsBanker();
        ShowBankerList();

    }

    public void OnClickUp()
    {
        // Scrolling up does nothing when everything fits or the first entry is already visible.
        if (allinfos.Count <= grid.childCount || tempinfos[0].index == allinfos[0].index)
        {
            return;
        }
        // The window moves up by one and is refilled with three entries. For example, a window
        // showing indices 2, 3 and 4 then shows 1, 2 and 3.
        int start = tempinfos[0].index - 1;
        tempinfos.Clear();
        for (int i = start; i < start + 3; i++)
        {
            tempinfos.Add(allinfos.Find(go => go.index == i));

        }
        ShowBankerList();
    }
    public void OnClickDwon()
    {
        // Scrolling down stops once the last entry is already visible.
        if (allinfos.Count <= grid.childCount || tempinfos[tempinfos.Count - 1].index == allinfos[allinfos.Count - 1].index)
        {
            return;
        }
        int start = tempinfos[0].index + 1;
        tempinfos.Clear();
        for (int i = start; i < start + 3; i++)
        {
            tempinfos.Add(allinfos.Find(go => go.index == i));

        }
        ShowBankerList();

    }
    /// <summary>
    /// 显示庄家顺位情况
    /// </summary>
    public void ShowBankerList()
    {
        // Fills grid children from the first one onward; ShowBankerItem hides the rest beforehand.
        for (int i = 0; i < tempinfos.Count; i++)
        {
            grid.GetChild(i).GetComponent<CHBankerItem>().UpdateUI(tempinfos[i]);
        }
    }
}
public class CHbankerInfo
{
    public int index;
    public string name;
    public long gold;
    public long uid;
}

/*
 * Handles the Gzch table's betting areas and the local player's bet record. ResXiazhu receives
 * 1-based area numbers, shifts them to 0-based item indices, and keeps the player's per-area
 * totals in recordNow under the 1-based number. Init starts a round by resetting the items and
 * moving recordNow and nowSelfAllXiazhu into the "last" fields. OnClickReRecordLast replays those
 * fields as one bet message with fields "1" to "8". Xiazhu takes a 0-based index for both the item
 * and the record.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using UnityEngine.UI;

public class GzchChoose : MonoBehaviour
{
    public class RecordLastXiazhu
    {
        public int index;
        public long count;
    }

    public List<GzchChooseItem> items;

    /// <summary>
    /// The previous round's per-area bets, filled in Init from recordNow.
    /// </summary>
    public List<RecordLastXiazhu> recordLast = new List<RecordLastXiazhu>();
    public List<RecordLastXiazhu> recordNow = new List<RecordLastXiazhu>();

    public long nowSelfAllXiazhu;

    public long lastSelfAllXiazhu;

    void Awake()
    {
        // Items are gathered from children in sibling order only when none were assigned, so child
        // order defines every index used below.
        if (items.Count == 0)
        {
            for (int i = 0; i < transform.childCount; i++)
            {
                items.Add(transform.GetChild(i).GetComponent<GzchChooseItem>());
            }
        }
    }

    public void Init()
    {
        foreach (var item in items)
        {
            item.Init();
        }

        // CopyTo builds a separate list, so clearing recordNow leaves recordLast intact. The
        // shared record objects are no longer updated once they leave recordNow.
        recordLast = CopyTo(recordNow);
        recordNow.Clear();

        lastSelfAllXiazhu = nowSelfAllXiazhu;
        nowSelfAllXiazhu = 0;
    }

    public void NumClear()
    {
        foreach (var item in items)
        {
            item.NumClear();
        }
    }

    public void ShowChoose(int index)
    {
        foreach (var item in items)
        {
            item.CloseChoose();
        }
        // index is 0-based into items.
        items[index].SetChoose();

        FaceManager.Playface("ppcWin", items[index].transform.position);
    }

    public void UpdateKz()
    {
        Dictionary<int, long> t = PpcCore.ins.CoreGet();
        foreach (var item in t)
        {
            string msg = "";
            // Zero counts as not positive, so it gets "-" and the white digits. Positive values
            // get "+" and the yellow digits.
            if (t[item.Key]>0)
            {
                msg = "+";
            }
            else
            {
                msg = "-";
            }
            items[item.Key].selfXiazhu.Set(msg,t[item.Key], true, t[item.Key] > 0 ? "NumBers/YellowNum" : "NumBers/whiteNum");
        }
    }

    public void Xiazhu(long uid, long count,int index)
    {
        items[index].XiaZhu(uid, count);
        if (uid==GameManager.user.uid)
        {
            nowSelfAllXiazhu += count;

            // One record per area: repeated bets add up, so 100 then 200 in the same area give a
            // count of 300.
            RecordLastXiazhu ree = recordNow.Find(go => go.index == index);
            if (ree==null)
            {
                ree = new RecordLastXiazhu();
            }
            ree.index = index;
            ree.count += count;
            if (!recordNow.Contains(ree))
            {
                recordNow.Add(ree);
            }
        }
    }

    public void OnClickReRecordLast()
    {
        // Room types 0 and 2 compare gold and ingot, respectively, with last round's total. Other
        // room types skip this check.
        if (GzchGameController.UI.roomType == 0&&GameManager.user.gold<lastSelfAllXiazhu)
        {
            CommonController.ShowMessage("金币不足", 2);
            return;
        }
        if (GzchGameController.UI.roomType == 2 && GameManager.user.ingot < lastSelfAllXiazhu)
        {
            CommonController.ShowMessage("元宝不足", 2);
            return;
        }

        JSONObject data = new JSONObject();

        // All eight areas default to 0, so the message always carries every field. Only areas bet
        // on last round get a count.
        data.AddField("1", 0);
        data.AddField("2", 0);
        data.AddField("3", 0);
        data.AddField("4", 0);
        data.AddField("5", 0);
        data.AddField("6", 0);
        data.AddField("7", 0);
        data.AddField("8", 0);
        foreach (var item in recordLast)
        {
            // The state and banker checks run inside the loop. With an empty recordLast they are
            // skipped, and a bet of all zeros is still sent.
            if (GzchGameController.UI.state != 1)
            {
                CommonController.ShowMessage("当前不是下注时间", 2);
                return;
            }
            if (RoomInfo.nowBankerUID == GameManager.user.uid)
            {
                CommonController.ShowMessage("自己做庄不能下注", 2);
                return;
            }

            // Record indices outside 1 to 8 fall to default and add nothing.
            switch (item.index)
            {
                case 1:
                    data.SetField("1", item.count);
                    break;
                case 2:
                    data.SetField("2", item.count);
                    break;
                case 3:
                    data.SetField("3", item.count); 
                    break;
                case 4:
                    data.SetField("4", item.count); 
                    break;
                case 5:
                    data.SetField("5", item.count); 
                    break;
                case 6:
                    data.SetField("6", item.count); 
                    break;
                case 7:
                    data.SetField("7", item.count);
                    break;
                case 8:
                    data.SetField("8", item.count); 
                    break;
                default:
                    break;
            }
        }
        data.AddField("GameId", RoomInfo.nowRound);
        data.AddField("roomType", GzchGameController.UI.roomType);
        MyClient.ins.Send(MsgEnum.CH_GZ_Bet, data);
    }

    public List<RecordLastXiazhu> CopyTo(List<RecordLastXiazhu> from)
    {
        List<RecordLastXiazhu> to = new List<RecordLastXiazhu>();
        foreach (var item in from)
        {
            to.Add(item);
        }
        return to;
    }

    public void ResXiazhu(long uid, long gold, int index)
    {
        SoundManager.PlaySound("ppc/ADD_GOLD_EX", 5);
        // index is 1-based here: area 1 maps to items[0].
        items[index-1].XiaZhu(uid, gold);
        GzchGameController.UI.xiazhus.Xiazhu(uid, gold, index-1);
        SoundManager.PlaySound("ppc/ADD_GOLD", 5);
        if (uid == GameManager.user.uid)
        {
            nowSelfAllXiazhu += gold;

            // The record keeps the 1-based index, which matches the field names
            // OnClickReRecordLast sends.
            RecordLastXiazhu ree = recordNow.Find(go => go.index == index);
            if (ree == null)
            {
                ree = new RecordLastXiazhu();
            }
            ree.index = index;
            ree.count += gold;
            if (!recordNow.Contains(ree))
            {
                recordNow.Add(ree);
            }
        }
    }
}

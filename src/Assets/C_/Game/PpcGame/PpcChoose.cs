/*
 * Tracks bets on the betting areas held in items. Xiazhu and ResXiazhu add a bet to one area, and
 * for the local user they also add to this round's total and per-area record. Init, called at
 * round start, resets the areas and moves this round's record and total into the "last" fields.
 * OnClickReRecordLast then resends that record as one bet message. ShowChoose highlights the
 * winning area, and UpdateKz writes each area's signed result from PpcCore.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PpcChoose : MonoBehaviour
{
    /// <summary>
    /// When the Inspector list is empty, Awake fills it from the children in sibling order, so a
    /// list position is a child position.
    /// </summary>
    public List<PpcChooseItem> items;

    /// <summary>
    /// The local user's bet total this round; Init moves it to lastSelfAllXiazhu for the balance
    /// check before a repeat bet.
    /// </summary>
    public long nowSelfAllXiazhu;

    public long lastSelfAllXiazhu;
    void Awake()
    {
        if (items.Count == 0)
        {
            for (int i = 0; i < transform.childCount; i++)
            {
                items.Add(transform.GetChild(i).GetComponent<PpcChooseItem>());
            }
        }
    }

    public void Init()
    {
        foreach (var item in items)
        {
            item.Init();
        }

        // CopyTo builds a new list holding the same entries, so the Clear below empties only
        // recordNow and recordLast keeps last round's bets.
        recordLast = CopyTo(recordNow);
        recordNow.Clear();

        lastSelfAllXiazhu = nowSelfAllXiazhu;
        nowSelfAllXiazhu = 0;
    }


    public void ShowChoose(int index)
    {
        foreach (var item in items)
        {
            item.CloseChoose();
        }

        items[index].SetChoose();

        FaceManager.Playface("ppcWin", items[index].transform.position, 1);
    }

    public void UpdateKz()
    {
        Dictionary<int, long> kzs = PpcCore.ins.CoreGet();

        foreach (var item in kzs)
        {
            string x = "";

            // Zero and negative values both get a minus sign and white number art; only positive
            // values get a plus sign and yellow art. Each key is used directly as a position in
            // items.
            if (kzs[item.Key] > 0)
                x = "+";
            else
                x = "-";
            items[item.Key].selfXiazhu.Set(x, kzs[item.Key], true, kzs[item.Key] > 0 ? "NumBers/YellowNum" : "NumBers/whiteNum");
        }
    }

    public void Xiazhu(long uid, long count, int index)
    {
        items[index].XiaZhu(uid, count);

        if (uid == GameManager.user.uid)
        {
            nowSelfAllXiazhu += count;

            // Bets on the same area merge: an existing entry for this index grows, otherwise a new
            // one is appended.
            RecordLastXiazhu r = recordNow.Find((RecordLastXiazhu go) =>
            {
                return go.index == index;
            });

            if (r == null)
                r = new RecordLastXiazhu();

            r.index = index;
            r.count += count;

            if (!recordNow.Contains(r))
                recordNow.Add(r);
        }
    }
    public List<RecordLastXiazhu> recordLast = new List<RecordLastXiazhu>();
    public List<RecordLastXiazhu> recordNow = new List<RecordLastXiazhu>();

    public void OnClickReRecordLast()
    {
        // Room type 0 checks gold and room type 2 checks ingot; other room types skip the balance
        // check.
        if (PpcGameController.UI.roomType == 0
        && GameManager.user.gold < lastSelfAllXiazhu)
        {
            CommonController.ShowMessage("金币不足", 2f);
            return;
        }
        if (PpcGameController.UI.roomType == 2
        && GameManager.user.ingot < lastSelfAllXiazhu)
        {
            CommonController.ShowMessage("元宝不足", 2f);
            return;
        }

        JSONObject j = new JSONObject();
        j.AddField("1", 0);
        j.AddField("2", 0);
        j.AddField("3", 0);
        j.AddField("4", 0);
        j.AddField("5", 0);
        j.AddField("6", 0);
        j.AddField("7", 0);
        j.AddField("8", 0);

        // Each entry overwrites its zero default, so a record [{index 3, count 500}] sends 500
        // under "3" and 0 elsewhere; indexes outside 1–8 are ignored. The state and banker checks
        // sit inside the loop, so an empty record skips them.
        foreach (var item in recordLast)
        {
            if (PpcGameController.UI.state != 1)
            {
                CommonController.ShowMessage("当前不是下注时间", 2f);
                return;
            }
            if (RoomInfo.nowBankerUID == GameManager.user.uid)
            {
                CommonController.ShowMessage("自己做庄不能下注", 2f);
                return;
            }

            switch (item.index)
            {
                case 1:
                    j.SetField("1", item.count);
                    break;

                case 2:
                    j.SetField("2", item.count);
                    break;

                case 3:
                    j.SetField("3", item.count);
                    break;

                case 4:
                    j.SetField("4", item.count);
                    break;

                case 5:
                    j.SetField("5", item.count);
                    break;

                case 6:
                    j.SetField("6", item.count);
                    break;

                case 7:
                    j.SetField("7", item.count);
                    break;

                case 8:
                    j.SetField("8", item.count);
                    break;
            }
        }
        j.AddField("GameId", RoomInfo.nowRound);
        j.AddField("roomType", PpcGameController.UI.roomType);

        MyClient.ins.Send(MsgEnum.CH_PPC_Bet, j);
    }

    public List<RecordLastXiazhu> CopyTo(List<RecordLastXiazhu> from)
    {
        List<RecordLastXiazhu> l = new List<RecordLastXiazhu>();

        foreach (var item in from)
        {
            l.Add(item);
        }

        return l;
    }

    /// <summary>
    /// Here index is 1-based: it is lowered by one for items and xiazhus, but stored unchanged in
    /// the record, matching keys 1–8.
    /// </summary>
    public void ResXiazhu(long uid, long gold, int index)
    {
        SoundManager.PlaySound("ppc/ADD_GOLD_EX", 5);

        items[index - 1].XiaZhu(uid, gold);

        PpcGameController.UI.xiazhus.Xiazhu(uid, gold, index - 1);

        SoundManager.PlaySound("ppc/ADD_GOLD", 5);

        if (uid == GameManager.user.uid)
        {

            nowSelfAllXiazhu += gold;

            RecordLastXiazhu r = recordNow.Find((RecordLastXiazhu go) =>
            {
                return go.index == index;
            });

            if (r == null)
                r = new RecordLastXiazhu();

            r.index = index;
            r.count += gold;

            if (!recordNow.Contains(r))
                recordNow.Add(r);
        }
    }

    public class RecordLastXiazhu
    {
        public int index;

        public long count;
    }
}

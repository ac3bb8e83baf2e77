/*
 * Manages the bet areas of a round: it totals every bet, tracks the local user's own total and
 * per-area amounts, and can resend last round's own bets in one message. Init rolls the current
 * round's records into recordLast and zeroes the totals, so it has to run at round start before
 * any Xiazhu. OnClickReRecordLast then reads recordLast.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ChehangChoose : MonoBehaviour
{
    public List<ChehangChooseItem> items;

    public long allxiazhu;

    public long nowSelfAllXiazhu;
    public long lastSelfAllXiazhu;

    // Use this for initialization
    void Start()
    {
        if (items.Count == 0)
        {
            for (int i = 0; i < transform.childCount; i++)
            {
                items.Add(transform.GetChild(i).GetComponent<ChehangChooseItem>());

            }
        }

        foreach (ChehangChooseItem item in items)
        {
            item.Init();
        }
    }

    /// <summary>
    /// One area's accumulated own stake; index is the zero-based area position in items.
    /// </summary>
    public class RecordLastXiazhu
    {
        public int index;
        public long count;

    }

    public List<RecordLastXiazhu> recordLast = new List<RecordLastXiazhu>();
    public List<RecordLastXiazhu> recordNow = new List<RecordLastXiazhu>();

    public void Init()
    {
        foreach (ChehangChooseItem item in items)
        {
            item.Init();
        }

        // recordLast gets a new list holding the same record objects, so clearing recordNow
        // afterwards does not empty it.
        recordLast = CopyTo(recordNow);
        recordNow.Clear();

        lastSelfAllXiazhu = nowSelfAllXiazhu;
        nowSelfAllXiazhu = 0;
        allxiazhu = 0;
    }

    public void ShowChoose(int index)
    {
        foreach (ChehangChooseItem item in items)
        {
            item.CloseChoose();
        }

        // Only the given area stays marked after all areas are cleared.
        items[index].SetChoose();
    }

    // 控制结果：标出受控的下注区（同 Gzch/Ppc 的 ResKongzhi）
    public void ShowKongZhi(int index)
    {
        ShowChoose(index);
    }

    public void Xiazhu(long uid, int choumaindex, int index)
    {

        
        // Chip values come from CHGameController.UI.choumas by chip position. Every bet counts
        // toward allxiazhu, but only the local user's bets count toward the self totals below.
        allxiazhu += CHGameController.UI.choumas[choumaindex];
        items[index].XiaZhu(uid,choumaindex);

        foreach (ChehangChooseItem item in items)
        {
            item.ShowXiazhuCount();
        }

        if (uid == GameManager.user.uid)
        {
            nowSelfAllXiazhu += CHGameController.UI.choumas[choumaindex];
            // Find-or-create keeps one record per area: two 100 chips on area 3 leave one record
            // with count 200.
            RecordLastXiazhu nowclass = recordNow.Find(delegate (RecordLastXiazhu go) { return go.index == index; });
            if (nowclass == null)
            {
                nowclass = new RecordLastXiazhu();
            }

            nowclass.index = index;
            nowclass.count+= CHGameController.UI.choumas[choumaindex];

            if (!recordNow.Contains(nowclass))
            {
                recordNow.Add(nowclass);

            }

        }
    }

    public void OnClickReRecordLast()
    {
        // Room type 0 checks gold and type 2 checks ingots against last round's own total; other
        // room types skip the balance check.
        if (CHGameController.UI.roomType == 0 && GameManager.user.gold < lastSelfAllXiazhu)
        {
            CommonController.ShowMessage("金币不足", 2f);
            return;
        }
        if (CHGameController.UI.roomType == 2 && GameManager.user.ingot < lastSelfAllXiazhu)
        {
            CommonController.ShowMessage("元宝不足", 2f);
            return;
        }
        JSONObject xiazhu = new JSONObject();
        
      
        // All eight areas start at 0 so the message carries keys 1 to 8; areas without a record
        // stay 0.
        xiazhu.AddField("1", 0);
        xiazhu.AddField("2", 0);
        xiazhu.AddField("3", 0);
        xiazhu.AddField("4", 0);
        xiazhu.AddField("5", 0);
        xiazhu.AddField("6", 0);
        xiazhu.AddField("7", 0);
        xiazhu.AddField("8", 0);

        foreach(RecordLastXiazhu record in recordLast)
        {
            if (CHGameController.UI.state != 1)
            {
                //当前不是下注时间
                CommonController.ShowMessage("当前不是下注时间", 2f);
                return;
            }
            if (RoomInfo.nowBankerUID == GameManager.user.uid)
            {
                //自己做庄不能下注
                CommonController.ShowMessage("自己做庄不能下注", 2f);
                return;
            }
            // Area indices are zero-based while keys are one-based; an index outside 0–7 falls to
            // default and is ignored.
            switch (record.index + 1)
            {
                case 1:
                    xiazhu.SetField("1", record.count);
                    break;
                case 2:
                    xiazhu.SetField("2", record.count);
                    break;
                case 3:
                    xiazhu.SetField("3", record.count);
                    break;
                case 4:
                    xiazhu.SetField("4", record.count);
                    break;
                case 5:
                    xiazhu.SetField("5", record.count);
                    break;
                case 6:
                    xiazhu.SetField("6", record.count);
                    break;
                case 7:
                    xiazhu.SetField("7", record.count);
                    break;
                case 8:
                    xiazhu.SetField("8", record.count);
                    break;
                default:
                    break;
            }
        }



        // The round id and room type are appended before the fields are sent as a CH_ZB_Bet
        // message.
        xiazhu.AddField("GameId", RoomInfo.nowRound);
        xiazhu.AddField("roomType", CHGameController.UI.roomType);
        MyClient.ins.Send(MsgEnum.CH_ZB_Bet, xiazhu);
    }

    public List<RecordLastXiazhu> CopyTo(List<RecordLastXiazhu> from)
    {
        List<RecordLastXiazhu> to = new List<RecordLastXiazhu>();
        to.AddRange(from);
        return to;
    }
}

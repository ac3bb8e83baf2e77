/*
 * Edits the CH_GZ settings in the same way as the fish panel. Enabling the panel sends
 * CH_GZ_ReadSet, ResReadSet copies the CH_GZ_SetInfo reply into the ten fields, and SendSave
 * parses them back and sends CH_GZ_ChangeSet. SendSave has no empty-field check, so every numeric
 * field must parse when saving.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class CHBackGroundSZGzch : MonoBehaviour
{
    public InputField robotbanker;
    public InputField robotplayer;
    public InputField maxhold;
    public InputField leastbebanker;
    public InputField poolpercent;
    public InputField revenue;
    public InputField nowpoolgold;
    public InputField winrate;
    public InputField targetpool;
    public InputField allMaxBet;
    
    private void OnEnable()
    {
        ReqReadSet();
    }
    
    public void ReqReadSet()
    {
        print("sendReq");
        // The read request carries no payload.
        MyClient.ins.Send(MsgEnum.CH_GZ_ReadSet, null);
    }

    public void ResReadSet(JSONObject data)
    {
        // Logs the raw reply before it is deserialized.
        print(data.ToString());
        CH_GZ_SetInfo info = data.DeserializeObject<CH_GZ_SetInfo>();
        robotbanker.text = info.robotBanker.ToString();
        robotplayer.text = info.robotPlayer.ToString();
        leastbebanker.text = info.leastBeBanker.ToString();
        nowpoolgold.text = info.nowSystemBankerPoolGold.ToString();
        targetpool.text = info.targetPool.ToString();
        maxhold.text = info.maxHold.ToString();
        poolpercent.text = info.poolPercent.ToString();
        revenue.text = info.revenue.ToString();
        winrate.text = info.winRate.ToString();
        allMaxBet.text = info.allMaxBet.ToString();
    }

    public void SendSave()
    {
        CH_GZ_SetInfo info = new CH_GZ_SetInfo();
        // The two robot fields are sent as text. leastBeBanker, nowSystemBankerPoolGold,
        // targetPool and allMaxBet are parsed as long, and maxHold, poolPercent, revenue and
        // winRate as int, so a value beyond int range fails only in those four.
        info.robotBanker = robotbanker.text;
        info.robotPlayer = robotplayer.text;
        info.leastBeBanker = long.Parse(leastbebanker.text);
        // The current pool gold is sent back too, so saving writes whatever the field holds,
        // including an unchanged value read earlier.
        info.nowSystemBankerPoolGold = long.Parse(nowpoolgold.text);
        info.targetPool = long.Parse(targetpool.text);
        info.maxHold = int.Parse(maxhold.text);
        info.poolPercent = int.Parse(poolpercent.text);
        info.revenue = int.Parse(revenue.text);
        info.winRate = int.Parse(winrate.text);
        info.allMaxBet = long.Parse(allMaxBet.text);
        MyClient.ins.Send<CH_GZ_SetInfo>(MsgEnum.CH_GZ_ChangeSet, info);
    }
}

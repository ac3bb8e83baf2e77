/*
 * Shows and saves one group of settings held as a JHSetInfo. Enabling the panel sends ReadJHSet.
 * ResReadSet deserializes the JSONObject it receives and copies each value into its input field.
 * SendSave parses the fields back into a new JHSetInfo and sends it as ChangeJHSet.
 */
using UnityEngine;
using UnityEngine.UI;

public class CHBackGroundSZjianghu : MonoBehaviour {
    public InputField nowprizepool;
    public InputField targetprizepool;
    public InputField poolpercent;
    public InputField revenue;
    public InputField winrate;
    public InputField minrobotplayerid;
    public InputField maxrobotplayerid;
    public InputField onceMaxBet;

    private void OnEnable() {
        ReqReadSet();
    }

    public void ReqReadSet() {
        print("sendReq");
        MyClient.ins.Send(MsgEnum.ReadJHSet, null);
    }

    public void ResReadSet(JSONObject data) {
        print(data);
        JHSetInfo Source = data.DeserializeObject<JHSetInfo>();
        nowprizepool.text = Source.nowprizepool.ToString();
        targetprizepool.text = Source.targetprizepool.ToString();
        poolpercent.text = Source.poolpercent.ToString();
        revenue.text = Source.revenue.ToString();
        winrate.text = Source.winrate.ToString();
        minrobotplayerid.text = Source.minrobotplayerid.ToString();
        maxrobotplayerid.text = Source.maxrobotplayerid.ToString();
        onceMaxBet.text = Source.onceMaxBet.ToString();
    }

    public void SendSave() {
        JHSetInfo info = new JHSetInfo();
        // No ranges are checked, and text that does not parse throws before the send. poolpercent,
        // revenue and winrate use int.Parse, so a decimal such as 12.5 in any of them fails.
        info.nowprizepool = long.Parse(nowprizepool.text);
        info.targetprizepool = long.Parse(targetprizepool.text);
        info.poolpercent = int.Parse(poolpercent.text);
        info.revenue = int.Parse(revenue.text);
        info.winrate = int.Parse(winrate.text);
        info.minrobotplayerid = long.Parse(minrobotplayerid.text);
        info.maxrobotplayerid = long.Parse(maxrobotplayerid.text);
        info.onceMaxBet = long.Parse(onceMaxBet.text);

        MyClient.ins.Send<JHSetInfo>(MsgEnum.ChangeJHSet, info);
    }
}

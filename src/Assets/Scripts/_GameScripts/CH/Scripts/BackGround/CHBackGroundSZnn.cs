/*
 * Reads and saves an NNSetInfo: OnEnable sends ReadNNSet, ResReadSet writes the two robot id
 * bounds and revenue into the fields, and SendSave parses them back and sends ChangeNNSet.
 */
using UnityEngine;
using UnityEngine.UI;

public class CHBackGroundSZnn : MonoBehaviour {
    public InputField minrobotplayer;
    public InputField maxrobotplayer;
    public InputField revenue;

    private void OnEnable() {
        ReqReadSet();
    }

    public void ReqReadSet() {
        print("sendReq");
        MyClient.ins.Send(MsgEnum.ReadNNSet, null);
    }

    public void ResReadSet (JSONObject data) {
        print(data);
        NNSetInfo Source = data.DeserializeObject<NNSetInfo>();
        minrobotplayer.text = Source.minrobotPlayerid.ToString();
        maxrobotplayer.text = Source.maxrobotPlayerid.ToString();
        revenue.text = Source.revenue.ToString();
    }

    public void SendSave() {
        NNSetInfo info = new NNSetInfo();
        // The two ids are sent as typed, with no comparison between them. An unparsable field
        // throws before the send.
        info.minrobotPlayerid = long.Parse(minrobotplayer.text);
        info.maxrobotPlayerid = long.Parse(maxrobotplayer.text);
        info.revenue = int.Parse(revenue.text);

        MyClient.ins.Send<NNSetInfo>(MsgEnum.ChangeNNSet, info);
    }
}

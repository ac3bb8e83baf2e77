/*
 * Edits the shared PublicSetInfo settings. OnEnable sends ReadPublicSet, ResReadSet fills the
 * inputs and the two toggles from the deserialized object, and SaveData parses everything back and
 * sends ChangePublicSet. Switching the play toggle off goes through OnChooseCanPlay, which opens a
 * confirmation popup whose buttons call Sure or Cancal.
 */
using UnityEngine;
using UnityEngine.UI;

public class CHBackGroundSZpublic : MonoBehaviour {
    public InputField islimitIP;
    public InputField rankPrizeInfo;
    public InputField firltlogprize;
    // 签到数据
    public InputField signone;
    public InputField signtwo;
    public InputField signthree;
    public InputField signfour;
    public InputField signfive;
    public InputField signsix;
    public InputField signseven;
    public InputField hallnotice;
    public MyToggle sign;
    public MyToggle canplay;
    public InputField broadCost;
    public InputField chatLimit;

    /// <summary>
    /// These two fields are reassigned from fixed child paths, which replaces whatever the
    /// inspector set. The paths must exist under this transform.
    /// </summary>
    private void Awake() {
        broadCost = Tool.FindFormatLocal(transform, "scroll/grid/broadCost/broadCost/InputField").GetComponent<InputField>();
        chatLimit = Tool.FindFormatLocal(transform, "scroll/grid/chatLimit/chatLimit/InputField").GetComponent<InputField>();
    }

    private void OnEnable() {
        ReqReadSet();
    }

    public void ReqReadSet()
    {
        print("sendReq");
        MyClient.ins.Send(MsgEnum.ReadPublicSet, null);
    }

    public void ResReadSet(JSONObject data)
    {
        print(data);
        PublicSetInfo Source = data.DeserializeObject<PublicSetInfo>();
        firltlogprize.text = Source.FirstGetFreeGold.ToString();
        signone.text = Source.signPrize1.ToString();
        signtwo.text = Source.signPrize2.ToString();
        signthree.text = Source.signPrize3.ToString();
        signfour.text = Source.signPrize4.ToString();
        signfive.text = Source.signPrize5.ToString();
        signsix.text = Source.signPrize6.ToString();
        signseven.text = Source.signPrize7.ToString();
        hallnotice.text = Source.hallNotice.ToString();
        rankPrizeInfo.text = Source.rankPrizeInfo.ToString();
        islimitIP.text = Source.islimitIP.ToString();
        chatLimit.text = Source.chatLimit.ToString();
        broadCost.text = Source.broadCost.ToString();
        // The two flags arrive as integers. A value of 1 shows the toggle as on, and any other
        // value shows it as off.
        sign.JustShow(Source.signNeedContinue == 1 ? true : false);
        canplay.JustShow(Source.canPlay == 1 ? true : false);
    }

    public void SaveData() {
        print("发送保存");
        PublicSetInfo info = new PublicSetInfo();
        info.FirstGetFreeGold = long.Parse(firltlogprize.text);
        info.signPrize1 = int.Parse(signone.text);
        info.signPrize2 = int.Parse(signtwo.text);
        info.signPrize3 = int.Parse(signthree.text);
        info.signPrize4 = int.Parse(signfour.text);
        info.signPrize5 = int.Parse(signfive.text);
        info.signPrize6 = int.Parse(signsix.text);
        info.signPrize7 = int.Parse(signseven.text);
        info.rankPrizeInfo = rankPrizeInfo.text;
        info.hallNotice = hallnotice.text;
        info.broadCost = long.Parse(broadCost.text);
        info.chatLimit = int.Parse(chatLimit.text);
        // setid is fixed at 1 here rather than taken from the loaded data.
        info.setid = 1;
        // Toggle states map back to 1 for on and 0 for off, the reverse of the mapping in
        // ResReadSet.
        info.signNeedContinue = sign.isOn ? 1 : 0;
        info.islimitIP = int.Parse(islimitIP.text);
        info.canPlay = canplay.isOn ? 1 : 0;

        MyClient.ins.Send<PublicSetInfo>(MsgEnum.ChangePublicSet, info);
    }

    /// <summary>
    /// The parameter hides the canplay field. The check reads the toggle that is passed in, while
    /// Sure and Cancal act on the field. Only switching off opens the popup; switching on needs no
    /// confirmation.
    /// </summary>
    public void OnChooseCanPlay(MyToggle canplay) {
        if (!canplay.isOn) {
            CommonController.ShowPopUp("关闭时，玩家将不能进行下注，是否确认", Sure, Cancal);
        }
    }
    /// <summary>
    /// Called when the popup is declined. It shows the toggle as on again.
    /// </summary>
    private void Cancal() {
        canplay.JustShow(true);
    }
    private void Sure() {
        print("xx");
        canplay.JustHide(true);
    }
}

/*
 * One join-request row. UpDateUI fills the avatar, name and uid from a ClubApplyJoinInfo and keeps
 * its joinid. The agree and disagree buttons send a ClubCheckJoin carrying that id and a state.
 */
using UnityEngine;
using UnityEngine.UI;
public class ClubHomeApplyJoinItem : MonoBehaviour
{
    public RawImage head;
    public Text nameText;
    public Text uidText;
    public Button agree;
    public Button disagree;
    public int joinid;
    public void Awake()
    {
        if (head == null)
        {
            head = transform.Find("head").GetComponent<RawImage>();
            nameText = transform.Find("name").GetComponent<Text>();
            uidText = transform.Find("uid").GetComponent<Text>();
            agree = transform.Find("button").Find("agree").GetComponent<Button>();
            // Agree sends state 1 and disagree sends -1. Binding happens only once, guarded by
            // head being null.
            CommonController.AddOnClickListener<int>(agree, AgreeApplyJoin, 1);
            disagree = transform.Find("button").Find("disagree").GetComponent<Button>();
            CommonController.AddOnClickListener<int>(disagree, AgreeApplyJoin, -1);
        }
    }

    public void UpDateUI(ClubApplyJoinInfo info)
    {
        string url = info.headurl;
        // Strings of five or more characters are fetched as remote images after double quotes are
        // stripped. Shorter ones name a bundled texture, so "3" loads heads/head3.
        if (url.Length >= 5)
        {
            url = url.Replace("\"", "");
            HeadManager.ins.GetHead(head, url);
        }
        else
            head.texture = Resources.Load<Texture>("heads/head" + url);
        nameText.text = info.nickName;
        uidText.text = info.uid.ToString();
        // Kept so that AgreeApplyJoin and ClubHome.ResCheckJoin can identify this row.
        joinid = info.joinid;
    }

    public void AgreeApplyJoin(int type)
    {
        ClubCheckJoinInfo info = new ClubCheckJoinInfo();
        info.joinid = joinid;
        info.state = type;
        MyClient.ins.Send(MsgEnum.ClubCheckJoin, info);
    }
}

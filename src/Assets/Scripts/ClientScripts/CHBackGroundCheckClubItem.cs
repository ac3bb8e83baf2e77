/*
 * Shows one club-creation application and sends a ClubCheckCreate request with the chosen state
 * for it.
 */
using UnityEngine;
using UnityEngine.UI;

public class CHBackGroundCheckClubItem : MonoBehaviour {

    public Text clubname;
    public Text remark;
    public Text name;
    public Text uid;
    public Text time;
    public int applyid;
    public void UpdateUI(ClubApplyCreateInfo info)
    {
        gameObject.SetActive(true);
        clubname.text = info.clubName;
        remark.text = info.remark;
        name.text = info.nickName;
        uid.text = info.uid.ToString();
        time.text = info.applyTime;
        // Stores applyid so that Check and the parent's lookup can find this application.
        applyid = info.applyid;
    }


    public void Check(int type)
    {
        ClubCheckCreateInfo info = new ClubCheckCreateInfo();
        // Sends the caller's type unchanged as the state.
        info.state = type;
        info.applyid = applyid;
        MyClient.ins.Send(MsgEnum.ClubCheckCreate, info);

    }
}

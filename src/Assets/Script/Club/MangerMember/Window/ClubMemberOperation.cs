/*
 * Shows a floating panel of actions for one row of a club member list and sends the chosen action
 * to the server. FindChild must run before Show, since it fills the button fields by child index
 * and wires their click listeners. Show places the panel beside the row and reveals only the
 * buttons allowed for the viewer's own pos and the target's pos, uid, binding, partner and
 * play-limit state. Click handlers send a JSON request with clubid and targetuid, then hide the
 * panel. The Back methods apply the server's reply to the stored row and refresh it.
 */
using MY;
using UnityEngine;
using UnityEngine.UI;

public class ClubMemberOperation : MonoBehaviour
{
    public Button fu;
    public Button member;
    public Button remove;
    public Button tuichu;
    public Button setPartener;
    public Button canclePartener;
    public Button bindPartener;
    public Button jiechubind;
    public Button limitPlay;
    public Button canPlay;
    ClubMemberItem nowItem;
    /// <summary>
    /// Member data for the row the panel was last shown for; every request reads its uid from here.
    /// </summary>
    public ClubMemberInfo info = new ClubMemberInfo();
    public void FindChild()
    {
        fu = transform.GetChild(0).GetComponent<Button>();
        // The extra int becomes the pos argument: 2 from this button, 3 from member.
        CommonController.AddOnClickListener<int>(fu, OnClickSetMemberPostion, 2);
        member = transform.GetChild(1).GetComponent<Button>();
        CommonController.AddOnClickListener<int>(member, OnClickSetMemberPostion, 3);
        remove = transform.GetChild(2).GetComponent<Button>();
        remove.onClick.AddListener(OnClickRemove);
        tuichu = transform.GetChild(3).GetComponent<Button>();
        tuichu.onClick.AddListener(OnClickTuichu);
        setPartener = transform.GetChild(4).GetComponent<Button>();
        canclePartener = transform.GetChild(5).GetComponent<Button>();
        bindPartener = transform.GetChild(6).GetComponent<Button>();
        jiechubind = transform.GetChild(7).GetComponent<Button>();
        limitPlay = transform.GetChild(8).GetComponent<Button>();
        // limitPlay sends 1 to block play; canPlay below sends 0 to allow it.
        CommonController.AddOnClickListener<int>(limitPlay, OnClickLimitPlay, 1);
        canPlay = transform.GetChild(9).GetComponent<Button>();
        CommonController.AddOnClickListener<int>(canPlay, OnClickLimitPlay, 0);
    }
    public void Show(ClubMemberInfo info, ClubMemberItem item)
    {
        nowItem = item;
        this.info = info;
        // Keeps the panel's x and z and takes only y from the row, so the panel lines up with the
        // clicked member.
        transform.position = new Vector3(transform.position.x, nowItem.transform.position.y, transform.position.z);
        gameObject.SetActive(true);
        // Hides every child first so that buttons revealed by an earlier Show do not stay visible
        // for this member.
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(false);
        }
        // In these checks a smaller pos ranks higher: at selfPos 2 only members with pos above 2
        // can be managed, and at selfPos 1 anyone above 1.
        if (ClubController.UI.selfPos > 2)
        {
            if (info.uid == GameManager.user.uid)
            {
                tuichu.gameObject.SetActive(true);
            }
        }
        else if (ClubController.UI.selfPos == 2)
        {
            if (info.pos > 2)
            {
                remove.gameObject.SetActive(true);
                member.gameObject.SetActive(true);
            }
            if (info.uid == GameManager.user.uid)
            {
                tuichu.gameObject.SetActive(true);
            }
        }
        else if (ClubController.UI.selfPos == 1)
        {
            if (info.pos > 1)
            {
                // Exactly one of fu and member shows: a target at pos 3 gets fu (promote to 2),
                // and a target at pos 2 gets member (back to 3).
                fu.gameObject.SetActive(nowItem.info.pos != 2);
                member.gameObject.SetActive(nowItem.info.pos == 2);
                remove.gameObject.SetActive(true);
            }
        }
        if (ClubController.UI.selfPos == 1 || ClubController.UI.selfPos == 2)
        {
            // A member bound to someone else only offers unbinding; otherwise the partner buttons
            // follow ispartner, and binding is offered only when unbound and not a partner.
            if (info.binduid > 0 && info.binduid != info.uid)
            {
                jiechubind.gameObject.SetActive(true);
            }
            else
            {
                setPartener.gameObject.SetActive(info.ispartner == 0);
                canclePartener.gameObject.SetActive(info.ispartner == 1);
                bindPartener.gameObject.SetActive(info.binduid == 0 && info.ispartner == 0);
            }
            limitPlay.gameObject.SetActive(info.limitPlay == 0);
            canPlay.gameObject.SetActive(info.limitPlay == 1);
        }
        // Re-lays out the grid so the visible buttons close up around the hidden ones.
        transform.GetComponent<MyGrideUpdate>().RePostion();
    }
    public void OnClickSetMemberPostion(int pos)
    {
        JSONObject data = new JSONObject();
        data.AddField("clubid", ClubController.UI.clubid);
        data.AddField("targetuid", info.uid);
        data.AddField("pos", pos);
        MyClient.ins.Send(MsgEnum.ClubSetPos, data);
        CommonController.ShowLog();
        gameObject.SetActive(false);
    }
    public void OnClickRemove()
    {
        CommonController.ShowPopUp("\t是否要踢成员：\n" + info.nickname, RemoveMember);
    }
    public void OnClickTuichu()
    {
        // Leaving uses the same RemoveMember request as kicking; tuichu is only shown when the
        // target uid is the current user's, so targetuid is then the user.
        CommonController.ShowPopUp("\t是否要退出此亲友圈：\n" + info.nickname, RemoveMember);
    }
    void RemoveMember()
    {
        Debug.Log("亲友圈踢人请求");
        JSONObject data = new JSONObject();
        data.AddField("clubid", ClubController.UI.clubid);
        data.AddField("targetuid", info.uid);
        MyClient.ins.Send(MsgEnum.ClubQuit, data);
        CommonController.ShowLog();
        gameObject.SetActive(false);
    }
    public void OnClickLimitPlay(int limit)
    {
        Debug.Log("限制玩牌请求");
        JSONObject data = new JSONObject();
        data.AddField("clubid", ClubController.UI.clubid);
        data.AddField("targetuid", info.uid);
        data.AddField("limitPlay", limit);
        MyClient.ins.Send(MsgEnum.ClubLimitPlay, data);
        CommonController.ShowLog();
        gameObject.SetActive(false);
    }
    public void OnClickBindPartner(int bind)
    {

    }
    public void OnLimitBack()
    {
        // Flips the local flag instead of reading a server value, e.g. 0 becomes 1, so this must
        // run once per confirmed request.
        if (info.limitPlay == 1)
        {
            info.limitPlay = 0;
        }
        else
        {
            info.limitPlay = 1;
        }
        nowItem.UpdateUI(info);
        gameObject.SetActive(false);


    }
    public void OnclickCancleBindPartener()
    {
        Debug.Log("取消绑定目标合伙人请求 " + nowItem.info.uid.ToString());
        CommonController.ShowLog();
    }
    public void OnBindBack()
    {
        // An active partner window means the reply is for a bind made there; otherwise it is
        // treated as an unbind and binduid is cleared on the row.
        if (ClubController.UI.member.partner.gameObject.activeSelf)
        {
            CommonController.ShowMessage("绑定合伙人成功", 2);
            ClubController.UI.member.partner.BindBack();
        }
        else
        {
            CommonController.ShowMessage("解除绑定成功", 2);
            nowItem.info.binduid = 0;
            nowItem.UpdateUI(nowItem.info);
            gameObject.SetActive(false);

        }
    }
}

/*
 * Main club window that switches between six tab panels and feeds them the club data from server
 * replies. Awake wires the tab toggles to OnClickToggle with indexes 0 to 5, and each time the
 * window is enabled it reselects the room tab. SetClubid stores the club id and requests the club
 * info. ResClubInfo fills the notice, name, member position and card counts, passes them to the
 * home, room and inventory panels, and for positions below 3 requests the application list that
 * ResClubApplyJoinList hands to the home panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ClubUI : WindowBase
{
    public ClubHome home;
    public ClubRoom room;
    public ClubMember member;
    public ClubInvite invite;
    public ClubInventory inventory;
    public ClubMore more;

    public Text notice;
    public InputField clubname;

    public MyToggle hometg;
    public MyToggle roomtg;
    public MyToggle membertg;
    public MyToggle invitetg;
    public MyToggle inventorytg;
    public MyToggle moretg;

    public int clubid;
    /// <summary>
    /// This player's position in the club from the last info reply; ResClubInfo requests
    /// applications only when it is below 3.
    /// </summary>
    public int selfPos;
    public int clubcard;
    public int tempcard;

    /// <summary>
    /// Looks up every panel and control by child name, so a renamed child makes Find fail; each tab
    /// toggle passes its fixed index to OnClickToggle.
    /// </summary>
    public void Awake()
    {
        home = transform.Find("home").GetComponent<ClubHome>();
        room = transform.Find("room").GetComponent<ClubRoom>();
        member = transform.Find("member").GetComponent<ClubMember>();
        invite = transform.Find("invite").GetComponent<ClubInvite>();
        inventory = transform.Find("inventory").GetComponent<ClubInventory>();
        more = transform.Find("more").GetComponent<ClubMore>();

        var siFind = transform.Find("bg");
        var buttongrid = siFind.Find("button").Find("grid");
        notice = siFind.Find("top").Find("Image1").Find("Text").GetComponent<Text>();
        clubname = siFind.Find("top").Find("Image").Find("InputField").GetComponent<InputField>();
        clubname.onEndEdit.AddListener(ChangeClubName);
        hometg = buttongrid.Find("home").GetComponent<MyToggle>();
        hometg.AddOnChooseListener(OnClickToggle, 0);
        roomtg = buttongrid.Find("room").GetComponent<MyToggle>();
        roomtg.AddOnChooseListener(OnClickToggle, 1);
        membertg = buttongrid.Find("member").GetComponent<MyToggle>();
        membertg.AddOnChooseListener(OnClickToggle, 2);
        invitetg = buttongrid.Find("invite").GetComponent<MyToggle>();
        invitetg.AddOnChooseListener(OnClickToggle, 3);
        inventorytg = buttongrid.Find("inventory").GetComponent<MyToggle>();
        inventorytg.AddOnChooseListener(OnClickToggle, 4);
        moretg = buttongrid.Find("more").GetComponent<MyToggle>();
        moretg.AddOnChooseListener(OnClickToggle, 5);
        siFind.Find("close").GetComponent<Button>().onClick.AddListener(HideWindow);
    }

    public void OnEnable()
    {
        StartCoroutine(WaitforOpen());
    }

    /// <summary>
    /// Waits one fixed-update step, then clicks the room toggle, so every time the window becomes
    /// active it opens on the room tab.
    /// </summary>
    private IEnumerator WaitforOpen()
    {
        yield return new WaitForFixedUpdate();
        roomtg.OnClick();
    }


    //打开俱乐部
    public void SetClubid(int clubid)
    {
        this.clubid = clubid;
        // The id must be stored first, since ReqSelfClubInfo sends the clubid field.
        ReqSelfClubInfo();
    }

    //获取俱乐部信息
    public void ReqSelfClubInfo()
    {
        JSONObject jsonObject = new JSONObject();
        jsonObject.AddField("clubid", clubid);
        MyClient.ins.Send(MsgEnum.ClubGetSelfClubInfo, jsonObject);
    }

    //获取俱乐部申请列表
    public void ReqSelfClubApplyList()
    {
        JSONObject jsonObject = new JSONObject();
        jsonObject.AddField("clubid", clubid);
        MyClient.ins.Send(MsgEnum.ClubGetApplyJoinList, jsonObject);
    }

    /// <summary>
    /// Runs when editing of the name field ends; an empty name shows a message and restores the
    /// last name from the server reply, and any other text is only logged, with no request sent.
    /// </summary>
    public void ChangeClubName(string str)
    {
        if (string.IsNullOrEmpty(clubname.text))
        {
            CommonController.ShowMessage("俱乐部名字不能为空！", 2f);
            clubname.text = clubnm;
        }
        Debug.Log("ChangeClubName:  " + str);
    }

    public void OnClickToggle(int type)
    {
        HideAll();
        // For example, index 1 from the room toggle activates the room panel, finds its children,
        // requests its room list and clicks its alltg toggle.
        switch (type)
        {
            //home 0
            //room 1
            //member 2
            //invite 3
            //inventory 4
            //more 5
            case 0:
                home.gameObject.SetActive(true);
                home.FindChild();
                home.ApplyList();
                break;
            case 1:
                room.gameObject.SetActive(true);
                room.FindChild();
                room.ReqRoomList();
                room.alltg.OnClick();
                break;
            case 2:
                member.gameObject.SetActive(true);
                member.FindChild();
                member.MoreMember();
                break;
            case 3:
                // The invite panel is only activated; it gets no lookup or request here.
                invite.gameObject.SetActive(true);
                break;
            case 4:
                inventory.gameObject.SetActive(true);
                inventory.FindChild();
                break;
            case 5:
                more.gameObject.SetActive(true);
                more.FindChild();
                break;
            default:
                break;
        }
    }

    public void HideAll()
    {
        home.gameObject.SetActive(false);
        room.gameObject.SetActive(false);
        member.gameObject.SetActive(false);
        invite.gameObject.SetActive(false);
        inventory.gameObject.SetActive(false);
        more.gameObject.SetActive(false);
    }

    public void ResClubInfo(JSONObject data)
    {
        var cs = data.DeserializeObject<ClubSelfInfo>();
        var info = cs.club;
        notice.text = info.notice;
        // clubnm keeps the server's name so ChangeClubName can restore it after an empty edit.
        clubname.text = clubnm = info.clubName;
        selfPos = cs.selfMemberInfo.pos;
        clubcard = info.clubCard;
        tempcard = info.tempUsedCard;

        // Only positions below 3 request the join-application list.
        if (selfPos < 3)
        {
            ReqSelfClubApplyList();
        }
        home.UpDateUI(info);

        room.UpDateUI(selfPos);

        //俱乐部房卡、被占用的房卡
        inventory.UpDateCard(clubcard, tempcard);
    }

    public void ResClubApplyJoinList(JSONObject data)
    {
        var clist = data.DeserializeObject<List<ClubApplyJoinInfo>>();
        //有申请信息
        home.ApplyListInfo(clist);
        // The home toggle's new marker is shown only while the list has at least one application;
        // an empty list hides it.
        hometg.transform.Find("new").gameObject.SetActive(clist.Count > 0);
    }

    /// <summary>
    /// Last club name from the server; empty until the first info reply.
    /// </summary>
    string clubnm = "";
}

/*
 * Drives the join-club panel: a numeric keypad fills a fixed number of digit slots, and once every
 * slot holds a digit the typed number is sent as a club id to look the club up. The lookup reply
 * fills the club card and picks which of three status buttons shows. Pressing apply sends a join
 * request, and its reply swaps apply for the applied button. roomNum is the state shared by the
 * keypad, the display and both requests, and OnEnable clears it each time the panel opens.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ClubJoin : MonoBehaviour
{
    public Transform notice;
    public Transform item;
    public Transform grid;
    public Transform numgrid;
    //------------------------------加入亲友圈界面----------------------

    public RawImage head;
    public Text leader;
    public Text clubname;
    public Text id;
    public Text count;
    public Button close;
    public Button applybt;
    public Button haveapplybt;
    public Button havejoinbt;
    public string roomNum;
    /// <summary>
    /// Lookups and listener wiring run only while notice is unset, so if the references are already
    /// assigned none of the listeners below get attached.
    /// </summary>
    public void Awake()
    {
        if (notice == null)

        {
            notice = transform.Find("notice");
            item = transform.Find("item");
            grid = transform.Find("num").Find("grid");
            numgrid = transform.Find("num").Find("numgrid");
            head = item.Find("head").GetComponent<RawImage>();
            var gr = item.Find("grid");
            leader = gr.Find("leader").GetComponent<Text>();
            clubname = gr.Find("clubname").GetComponent<Text>();
            id = gr.Find("id").GetComponent<Text>();
            count = gr.Find("count").GetComponent<Text>();


            // Each keypad button passes its own child index to OnClick, so children 0 to 9 enter
            // that digit, child 10 clears and child 11 deletes.
            for (int i = 0; i < numgrid.childCount; i++)
            {
                CommonController.AddOnClickListener(numgrid.GetChild(i).GetComponent<Button>(), OnClick, i);
            }
            close = transform.Find("bg").Find("close").GetComponent<Button>();
            close.onClick.AddListener(CreateOrJoinClubController.UI.HideWindow);
            applybt = item.transform.Find("apply").GetComponent<Button>();
            applybt.onClick.AddListener(ReqJoinRoom);
            haveapplybt = item.transform.Find("haveApply").GetComponent<Button>();
            havejoinbt = item.transform.Find("haveJoin").GetComponent<Button>();
        }
    }
    public void OnEnable()
    {
        roomNum = "";
        UpdateShow();
        notice.gameObject.SetActive(true);
        item.gameObject.SetActive(false);
    }
    /// <summary>
    /// The maximum length is the number of slots in grid; with 6 slots, typing 1, 2, 3 gives "123",
    /// and a backspace then leaves "12".
    /// </summary>
    public void OnClick(int num)
    {
        if (num == 11)//退格
        {
            if (roomNum.Length > 0)
            {
                roomNum = roomNum.Remove(roomNum.Length - 1);
            }
            else
            {
                CommonController.ShowMessage("已经没有数字了", 2);
            }

        }
        else if (num == 10)
        {
            roomNum = "";
        }
        else
        {
            if (roomNum.Length < grid.childCount)
            {
                roomNum += num.ToString();
            }
            else
            {
                CommonController.ShowMessage("数字已满", 2);
            }
        }
        UpdateShow();
    }
    public void UpdateShow()//更新界面
    {
        for (int i = 0; i < grid.childCount; i++)
        {

            if (i < roomNum.Length)
            {

                grid.GetChild(i).GetChild(0).GetComponent<Text>().text = roomNum.Substring(i, 1);
            }
            else
            {
                grid.GetChild(i).GetChild(0).GetComponent<Text>().text = "";
            }
        }
        // UpdateShow runs after every key, so the lookup is sent again on each key pressed while
        // all slots are filled, not only when the last digit lands.
        if (roomNum.Length == grid.childCount)
        {
            ReqJoinNum();
        }

    }
    //请求亲友圈信息
    public void ReqJoinNum()
    {
        JSONObject req = new JSONObject();
        // The id is sent as a number, so leading zeros typed on the keypad are dropped, e.g.
        // "012345" is sent as 12345.
        req.AddField("clubid", int.Parse(roomNum));
        MyClient.ins.Send(MsgEnum.ClubGetByClubidAndUID, req);
        CommonController.ShowLog();
    }
    //请求加入亲友圈
    public void ReqJoinRoom()
    {
        JSONObject req = new JSONObject();
        req.AddField("clubid", int.Parse(roomNum));
        MyClient.ins.Send(MsgEnum.ClubApplyJoin, req);
        CommonController.ShowLog();
    }
    public void ResJoinNum(JSONObject data)
    {
        CommonController.ShowLog(false);
        notice.gameObject.SetActive(false);
        item.gameObject.SetActive(true);
        GetClubByClubAndUIDInfo info = data.DeserializeObject<GetClubByClubAndUIDInfo>();
        ClubInfo club = info.clubInfo;
        leader.text = club.leadername;
        clubname.text = club.clubName;
        id.text = club.clubid.ToString();
        count.text = club.memberCount.ToString() + "/" + club.maxMember.ToString();
        // State -2 shows apply, 0 shows the already-applied button and 1 the already-joined one;
        // any other value leaves all three hidden.
        applybt.gameObject.SetActive(info.state == -2);
        haveapplybt.gameObject.SetActive(info.state == 0);
        havejoinbt.gameObject.SetActive(info.state == 1);
    }
    public void ResApplyJoin(JSONObject data)
    {
        CommonController.ShowLog(false);
        applybt.gameObject.SetActive(false);
        haveapplybt.gameObject.SetActive(true);
    }
}

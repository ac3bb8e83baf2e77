/*
 * Club home page showing the member count, club id, a leaderboard game selector and the list of
 * pending join requests. UpDateUI and ApplyListInfo only store incoming data. FindChild renders
 * the stored ClubInfo and ApplyList renders the stored requests, so the store calls must come
 * first. ShowJoinList opens or closes the request panel. ResCheckJoin removes a request once the
 * server answers an agree or disagree sent by a ClubHomeApplyJoinItem.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using MY;


public class ClubHome : MonoBehaviour
{
    public Transform joinlist;
    public Transform joingrid;
    public Text memberText;
    public Text clubidText;
    public Text cityText;
    public Text gamenameText;
    public RawImage erweima;
    public ClubHomeApplyJoinItem joinitem;
    public MyToggle todaytg;
    public MyToggle yesterdaytg;
    public MyToggle thisWeektg;
    public MyToggle lastWeektg;
    public Button sharebt;
    public Button invitebt;
    public Button applylistbt;
    public Button closelistbt;
    public Button dz;
    public Button mj;
    /// <summary>
    /// Pool of cloned request rows. Inactive entries are reused before any new clones are made.
    /// </summary>
    private List<ClubHomeApplyJoinItem> items = new List<ClubHomeApplyJoinItem>();
    /// <summary>
    /// Leaderboard game selected through PaiHangGame: 6 for the dz button and 8 for mj.
    /// </summary>
    public int gameType = 6;
    public int time = 0;
   
    private List<ClubApplyJoinInfo> infos;
    /// <summary>
    /// True while the request panel is open. ApplyList fills rows only when this is set.
    /// </summary>
    private bool showapplylist;
    private ClubInfo info;
    /// <summary>
    /// Children are found and listeners added only on the first call, while joinlist is still null.
    /// Later calls just refresh the texts from info, which must already have been set by UpDateUI.
    /// </summary>
    public void FindChild()
    {
        if (joinlist == null)
        {
            joinlist = transform.Find("joinlist");
            joingrid = joinlist.Find("scroll").Find("grid");
            var zuo = transform.Find("zuo");
            var phbt = transform.Find("paihangbangtiao");
            var grid = zuo.Find("grid");
            memberText = grid.Find("member").GetComponent<Text>();
            clubidText = grid.Find("clubid").GetComponent<Text>();
            cityText = grid.Find("city").GetComponent<Text>();
            gamenameText = phbt.Find("game").Find("gamename").GetComponent<Text>();
            erweima = zuo.Find("erwm").GetComponent<RawImage>();
            joinitem = joingrid.Find("item").GetComponent<ClubHomeApplyJoinItem>();
            var grid1 = phbt.Find("grid");
            todaytg = grid1.Find("today").GetComponent<MyToggle>();
            yesterdaytg = grid1.Find("yesterday").GetComponent<MyToggle>();
            thisWeektg = grid1.Find("week").GetComponent<MyToggle>();
            lastWeektg = grid1.Find("lastweek").GetComponent<MyToggle>();
            var sharetrans = zuo.Find("share");
            sharebt = sharetrans.Find("share").GetComponent<Button>();
            invitebt = sharetrans.Find("invite").GetComponent<Button>();
            applylistbt = sharetrans.Find("applylist").GetComponent<Button>();
            CommonController.AddOnClickListener<int>(applylistbt, ShowJoinList, 1);
            closelistbt = joinlist.Find("bg").Find("close").GetComponent<Button>();
            CommonController.AddOnClickListener<int>(closelistbt, ShowJoinList, 0);

            var game = phbt.Find("game").Find("grid");
            dz = game.Find("dz").GetComponent<Button>();
            CommonController.AddOnClickListener<int>(dz, PaiHangGame, 6);
            mj = game.Find("mj").GetComponent<Button>();
            CommonController.AddOnClickListener<int>(mj, PaiHangGame, 8);
        }
        memberText.text = "成员：" + info.memberCount + "/" + info.maxMember;
        clubidText.text = "亲友圈ID：" + info.clubid;
    }


    /// <summary>
    /// 0 closes the panel. 1 requests the list from the server, opens the panel and hides every
    /// pooled row. Any other value changes nothing but still refreshes through ApplyList, which
    /// uses the infos stored at that moment.
    /// </summary>
    public void ShowJoinList(int type)
    {
        if (type == 0)
        {
            joinlist.gameObject.SetActive(false);
            showapplylist = false;
        }
        else if (type == 1)
        {
            ClubController.UI.ReqSelfClubApplyList();
            joinlist.gameObject.SetActive(true);
            showapplylist = true;
            foreach (var go in items)
            {
                go.gameObject.SetActive(false);
                
            }
        }
        ApplyList();
    }
    public void PaiHangGame(int type)
    {
        gameType = type;
        switch (type)
        {
            case 6:
                gamenameText.text = dz.transform.Find("Text").GetComponent<Text>().text;
                break;
            case 8:
                gamenameText.text = mj.transform.Find("Text").GetComponent<Text>().text;
                break;
        }
    }

    
    public void UpDateUI(ClubInfo info)
    {
        this.info = info;
    }


    public void ApplyListInfo(List<ClubApplyJoinInfo> infos)
    {
        this.infos = infos;
    }

    public void ApplyList()
    {
        // The "new" marker follows whether any requests are stored, even while the panel is
        // closed. infos must be set before this point.
        applylistbt.transform.Find("new").gameObject.SetActive(infos.Count > 0);
        if (showapplylist)
        {
            if (infos.Count == 0)
            {
                return;
            }
            // Example: with 3 requests and 2 hidden pooled rows, the first two iterations reuse
            // those rows and the third clones joinitem into joingrid and adds it to the pool.
            for (int i = 0; i < infos.Count; i++)
            {
                ClubHomeApplyJoinItem item = items.Find((go) =>
                {
                    return go.gameObject.activeSelf == false;
                });
                if (item == null)
                {
                    item = Instantiate<ClubHomeApplyJoinItem>(joinitem);
                    item.transform.parent = joingrid.transform;
                    item.transform.localScale = Vector3.one;
                    items.Add(item);
                }
                item.gameObject.SetActive(true);
                item.UpDateUI(infos[i]);
            }
            joingrid.GetComponent<MyGrideUpdate>().RePostion(true);
        }
    }

    /// <summary>
    /// Both the row and the stored request are matched by the reply's joinid. When the last request
    /// is gone, the "new" markers on hometg and on the apply-list button are cleared.
    /// </summary>
    public void ResCheckJoin(JSONObject data)
    {
        ClubCheckJoinInfo info = data.DeserializeObject<ClubCheckJoinInfo>();
        ClubHomeApplyJoinItem item = items.Find((go) =>
        {
            return go.joinid == info.joinid;
        });
        item.gameObject.SetActive(false);
        joingrid.GetComponent<MyGrideUpdate>().RePostion(true);
        infos.Remove(infos.Find((go) =>
        {
            return go.joinid == info.joinid;
        }));
        if (infos.Count == 0)
        {
            ClubController.UI.hometg.transform.Find("new").gameObject.SetActive(false);
            applylistbt.transform.Find("new").gameObject.SetActive(false);
        }
    }
}

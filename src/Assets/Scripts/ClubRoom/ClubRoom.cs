/*
 * Shows the club's room list and keeps it in step with server replies. ReqRoomList sends
 * ClubGetRoomList; ResRoomList deserializes the rooms into infos and calls ShowRoomList, which
 * orders them, fills pooled copies of the item template and hides rooms outside the chosen pay
 * filter. ResCloseRoom drops one room locally and requests the list again, and ResJoinRoom turns a
 * join reply into a JoinRoom request.
 */
using System.Collections.Generic;
using MY;
using UnityEngine;
using UnityEngine.UI;

public class ClubRoom : MonoBehaviour
{
    Transform playergrid;
    /// <summary>
    /// Template for rows; copies are parented under playergrid and kept in items as a pool that is
    /// reused, not destroyed.
    /// </summary>
    public ClubRoomItem item;

    public List<ClubRoomInfo> infos = new List<ClubRoomInfo>();
    List<ClubRoomItem> items = new List<ClubRoomItem>();

    public Text roomnumText;

    public MyToggle alltg;
    public MyToggle eachtg;
    public MyToggle clubtg;

    public Button zidongsetbt;
    public Button refreshbt;

    /// <summary>
    /// Filter chosen through the three toggles: 0 all, 1 only rooms with isEachGive 1, 2 only rooms
    /// with isEachGive 0; reapplied whenever a new list arrives.
    /// </summary>
    int nowroomType;

    public void FindChild()
    {

        // Lookups run once, guarded by roomnumText still being unset.
        if (roomnumText == null)
        {
            playergrid = transform.Find("scroll").Find("playergrid");
            item = playergrid.Find("item").GetComponent<ClubRoomItem>();
            Transform zuoTrans = transform.Find("zuo");
            roomnumText = zuoTrans.Find("roomcount").GetComponent<Text>();
            alltg = zuoTrans.Find("all").GetComponent<MyToggle>();
            alltg.AddOnChooseListener<int>(ShowRoomList, 0);
            eachtg = zuoTrans.Find("eachgive").GetComponent<MyToggle>();
            eachtg.AddOnChooseListener<int>(ShowRoomList, 1);
            clubtg = zuoTrans.Find("clubgive").GetComponent<MyToggle>();
            clubtg.AddOnChooseListener<int>(ShowRoomList, 2);
            zidongsetbt = zuoTrans.Find("zidongset").GetComponent<Button>();
            zidongsetbt.onClick.AddListener(ZidongSet);
            refreshbt = zuoTrans.Find("refresh").GetComponent<Button>();
            refreshbt.onClick.AddListener(ReqRoomList);
        }

    }

    /// <summary>
    /// The button shows only when num is below 3: num 2 shows it, num 3 hides it.
    /// </summary>
    public void UpDateUI(int num)
    {
        zidongsetbt.gameObject.SetActive(num < 3);
    }
    public void ZidongSet()
    {
        ClubController.UI.moretg.OnClick();
        ClubController.UI.more.ZidongSet();
    }
    public void ReqMoreRoom()
    {
        ReqRoomList();
    }
    /// <summary>
    /// 请求房间列表
    /// </summary>
    public void ReqRoomList()
    {
        JSONObject msg = new JSONObject();
        msg.AddField("clubid", ClubController.UI.clubid);
        MyClient.ins.Send(MsgEnum.ClubGetRoomList, msg);
    }
    /// <summary>
    /// 接收房间列表
    /// </summary>
    /// <param name="data"></param>
    public void ResRoomList(JSONObject data)
    {
        JSONObject rooms = data.GetField("rooms");
        int all = data.GetInt("all");
        int now = data.GetInt("now");
        infos = rooms.DeserializeObject<List<ClubRoomInfo>>();
        roomnumText.text = "房间总数：" + infos.Count.ToString()  + "间";
        // An empty list hides every pooled row directly instead of going through ShowRoomList, so
        // the grid is not repositioned in this case.
        if (infos.Count == 0)
        {
            CommonController.ShowMessage("暂无更多房间", 2);
            foreach (var item in items)
            {
                item.gameObject.SetActive(false);
            }
        }
        else
        {
            ShowRoomList(nowroomType);
        }
    }
    /// <summary>
    /// Rebuilds infos in place in three groups, keeping server order within each: waiting rooms
    /// with players, rooms whose nowState is not 0, then empty waiting rooms. Example: A waiting
    /// with 2 players, B playing, C waiting and empty, D waiting with 1 player gives A, D, B, C.
    /// Since infos is rewritten, later calls start from this order.
    /// </summary>
    public void ShowRoomList(int type)
    {
        nowroomType = type;
        List<ClubRoomInfo> inOk = new List<ClubRoomInfo>();
        List<ClubRoomInfo> inp = new List<ClubRoomInfo>();
        List<ClubRoomInfo> nop = new List<ClubRoomInfo>();
        foreach (var f in infos)
        {
            // 未开始
            if (f.roomInfo.nowState == 0)
            {
                //没人
                if (f.players.Count == 0)
                {
                    nop.Add(f);
                }
                else
                {
                    inOk.Add(f);
                }
            }
            else
            {
                inp.Add(f);//游戏中
            }
        }
        
        infos.Clear();
      

        infos.AddRange(inOk);
        infos.AddRange(inp);
        infos.AddRange(nop);
        // All rows are hidden first, then each room takes the first inactive row, so a new row is
        // instantiated only when no pooled row is free.
        foreach (var f in items)
        {
            f.gameObject.SetActive(false);
        }
        for (int i = 0; i < infos.Count; i++)
        {
            var v = items.Find(go => { return !go.gameObject.activeSelf; });
            if (v == null)
            {
                v = Instantiate(item);
                v.transform.parent = playergrid;
                v.transform.localScale = Vector3.one;
                items.Add(v);
            }
            v.gameObject.SetActive(true);

            v.UpDateUI(infos[i]);
        }
        // The filter runs after the rows are filled and hides rows by their rinfo; rows already
        // hidden above are simply hidden again.
        if (nowroomType == 1)
        {
            foreach (var item in items)
            {
                if (item.rinfo.isEachGive == 0)
                {
                    item.gameObject.SetActive(false);
                }
            }
        }
        else if (nowroomType == 2)
        {
            foreach (var item in items)
            {
                if (item.rinfo.isEachGive == 1)
                {
                    item.gameObject.SetActive(false);
                }
            }
        }
        // Repositioning comes after all visibility changes so the grid lays out only the rows
        // still shown.
        playergrid.GetComponent<MyGrideUpdate>().RePostion(true);
    }

    /// <summary>
    /// 关闭房间结果
    /// </summary>
    /// <param name="data"></param>
    public void ResCloseRoom(JSONObject data)
    {
        // Hides the row whose roomId matches and drops the matching entry from infos so the count
        // updates at once, then requests the full list to replace this local state.
        int roomNum = data.GetInt("roomNum");

        items.Find(go => { return go.roomId == roomNum; }).gameObject.SetActive(false);
        playergrid.GetComponent<MyGrideUpdate>().RePostion(true);
        infos.Remove(infos.Find(go => { return go.roomInfo.roomNum == roomNum; }));
        roomnumText.text = "房间总数：" + infos.Count.ToString() + "间";
        ReqRoomList();
    }
    //进入亲友圈房间：同开房后进入（CreateUI.ResCreate）
    public void ResJoinRoom(JSONObject data)
    {
        // The JoinRoom request reuses the reply's roomNum and gameType, with isDown fixed at 0.
        JSONObject jSONObject = new JSONObject();
        jSONObject.AddField("roomNum", data.GetInt("roomNum"));
        jSONObject.AddField("isDown", 0);
        jSONObject.AddField("gameType", data.GetInt("gameType"));
        MyClient.ins.Send(MsgEnum.JoinRoom, jSONObject);
    }
}

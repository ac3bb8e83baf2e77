/*
 * Shows the list of joinable room tiers and sends the join request for the tier the user picks.
 * ResRoomInfo reuses the grid's existing child entries, creates only the missing ones from the
 * item prefab, hides the extra ones and then fills the visible ones. Each visible entry later
 * calls back into ReqJoinRoom or ReqIngotJoinRoom with its own base score.
 */
using UnityEngine;

using System;
using System.Linq;
using UnityEngine.UI;
using MY;


public class PDKGoldRoomJoinUI : GameUIBase {

    // 原点坐标
    public Transform grid;
    public PDKGoldRoomJoinItem item;

    void OnEnable()
    {
        SoundManager.PlaySound("/", 5);
    }
    //获得可以加入的场次
    public void ResRoomInfo(JSONObject data) {
        var rooms = data.GetField("rooms").ToArrayJson();

        // With 4 rooms and 2 existing children, needCount is 2 and two entries are added. With
        // fewer rooms than children it is negative, so the loop is skipped and no child is
        // destroyed.
        int needCount = rooms.Count - grid.childCount;
        for (int i = 0; i < needCount; i++) {
            var g = Instantiate(item);
            g.transform.SetParent(grid);
            g.transform.localScale = Vector3.one;
        }
        for (int i = 0; i < grid.childCount; i++) {
            if (i < rooms.Count) {
                grid.GetChild(i).gameObject.SetActive(true);
                grid.GetChild(i).GetComponent<PDKGoldRoomJoinItem>().UpdateInfo(rooms[i],this);
            }
            else {
                grid.GetChild(i).gameObject.SetActive(false);
            }
        }
        grid.GetComponent<MyGrideUpdate>().RePostion();
    }

    public void ReqJoinRoom(int type,int difen) {
		JSONObject json = new JSONObject();
        json.AddField("difen", difen);
        json.AddField("roomType", type);
		MyClient.ins.Send(MsgEnum.PDKJoinGoldRoom,json);
    }

    public void ReqIngotJoinRoom(int type, int difen)
    {
        JSONObject json = new JSONObject();
        json.AddField("difen", difen);
        json.AddField("roomType", type);
        MyClient.ins.Send(MsgEnum.PDKJoinIntogRoom, json);
    }
    
}

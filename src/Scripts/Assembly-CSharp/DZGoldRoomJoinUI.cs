/*
 * Builds a grid with one entry per room from a server reply, reusing and hiding existing child
 * objects, and sends the server requests to join either a gold room or an ingot room.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DZGoldRoomJoinUI : WindowBase
{
    public Transform grid;
    public DZGoldRoomJoinItem item;

    private void OnEnable()
    {
        SoundManager.PlaySound("/", 5f);
    }

    public void ResRoomInfo(JSONObject data)
    {
        List<JSONObject> roobss = data.GetField("rooms").ToArrayJson();
        // Extra entries to create; for example, 5 rooms and 3 children gives 2 new entries. If
        // this is zero or negative, the loop below is skipped.
        int cool = roobss.Count - grid.childCount;
        for (int i = 0; i < cool; i++)
        {
            var t = Instantiate(item);
            t.transform.SetParent(grid);
            t.transform.localScale = Vector3.one;
        }
        // Children past the room count are hidden, not destroyed, so later replies can reuse them.
        for (int i = 0; i < grid.childCount; i++)
        {
            if (i < roobss.Count)
            {
                grid.GetChild(i).gameObject.SetActive(true);
                grid.GetChild(i).GetComponent<DZGoldRoomJoinItem>().UpdateInfo(roobss[i], this);
            }
            else
            {
                grid.GetChild(i).gameObject.SetActive(false);
            }
        }
        // Lays out the grid again once the active children have changed.
        grid.GetComponent<MY.MyGrideUpdate>().RePostion(true);
    }


    public void ReqJoinRoom(int type, int difen)
    {
        JSONObject obj1 = new JSONObject();
        obj1.AddField("difen", difen);
        obj1.AddField("roomType", type);
        // containLai is read from DZScenarioSelectionController.UI each time a request is sent.
        obj1.AddField("containLai", DZScenarioSelectionController.UI.containLai);
        MyClient.ins.Send(MsgEnum.DZJoinGoldRoom, obj1);
    }
    /// <summary>
    /// Sends the same payload as ReqJoinRoom, under a different message type.
    /// </summary>
    public void ReqIngotJoinRoom(int type, int difen)
    {
        JSONObject obj1 = new JSONObject();
        obj1.AddField("difen", difen);
        obj1.AddField("roomType", type);
        obj1.AddField("containLai", DZScenarioSelectionController.UI.containLai);
        MyClient.ins.Send(MsgEnum.DZJoinIntogRoom, obj1);
    }
}

/*
 * Lists joinable rooms from a server reply by reusing the child tiles under grid, creating only as
 * many extra tiles as the reply needs. It also builds and sends gold or ingot join requests from a
 * room type and a base score.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class NNGoldRoomJoinUI : WindowBase
{
    public Transform grid;
    public NNGoldRoomJoinItem item;
    // Use this for initialization
    void OnEnable()
    {
        SoundManager.PlaySound("sound_nn/createroomNN", 5f);
    }

    public void ResGoldRoomInfo(JSONObject data)
    {
        List<JSONObject> infos = data.GetField("rooms").ToArrayJson();

        // d is the number of missing tiles; when the grid already has enough children it is zero
        // or negative, and nothing is created.
        for (int i = 0, d = infos.Count - grid.childCount; i < d; i++)
        {
            var go = Instantiate(item);
            go.transform.SetParent(grid);
            go.transform.localScale = Vector3.one;
        }

        // Tiles left over from an earlier, longer list are hidden rather than destroyed, so the
        // grid can grow again later without new instances.
        for (int i = 0; i < grid.childCount; i++)
        {
            if (i < infos.Count)
            {
                grid.GetChild(i).gameObject.SetActive(true);
                grid.GetChild(i).GetComponent<NNGoldRoomJoinItem>().UpdateInfo(infos[i], this);
            }
            else
            {
                grid.GetChild(i).gameObject.SetActive(false);
            }
        }
        grid.GetComponent<MY.MyGrideUpdate>().RePostion(true);
    }

    public void ReqJoinRoom(int type, int difen)
    {
        JSONObject json = new JSONObject();
        json.AddField("roomType", type);
        json.AddField("difen", difen);
        MyClient.ins.Send(MsgEnum.NNGoldRoomJoin, json);
    }

    public void ReqIngotJoinRoom(int type, int difen)
    {
        JSONObject json = new JSONObject();
        json.AddField("roomType", type);
        json.AddField("difen", difen);
        MyClient.ins.Send(MsgEnum.NNIngotRoomJoin, json);
    }
}

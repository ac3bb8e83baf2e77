/*
 * Common base for in-game screens. It builds room requests from the static RoomInfo fields and
 * sends them through MyClient.ins. It also sets the table background from a saved preference and
 * switches the screen between live play and replay mode.
 */
using System.Collections;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;

public abstract class GameUIBase : WindowBase
{
    [HideInInspector]
    public bool isHuifang;
    [HideInInspector]
    public bool isZidongTuichu;
    public Image Bgs;
    public Button gps;
    public HuiFangUI huifangUI;
	
	public void SetBG()
	{
		// The background index comes from the gameBG preference and defaults to 1, giving
		// dating/dating1.
		Bgs.sprite = Resources.Load<Sprite>("dating/dating"+PlayerPrefs.GetInt("gameBG",1).ToString());
	}

    public void ReqLeaveRoom()
    {
        var json = new JSONObject();
        json.AddField("gameType", RoomInfo.type);
        json.AddField("roomNum", RoomInfo.roomNum);
		json.AddField("roomType", RoomInfo.roomType);
        MyClient.ins.Send(MsgEnum.LeaveRoom, json);
    }

    public void ReqDissolveRoom()
    {
        var json = new JSONObject();
        json.AddField("gameType", RoomInfo.type);
        json.AddField("roomNum", RoomInfo.roomNum);
        json.AddField("apply", 1);
        MyClient.ins.Send(MsgEnum.ApplyDissolveRoom, json);
    }

    public void SendSpeak(string str,long targetuid = 0)
    {
        SpeakInfo info = new SpeakInfo();
        info.gameType = RoomInfo.type;
        info.roomNum = RoomInfo.roomNum;
        info.uid = GameManager.user.uid;
        // The default target of 0 is used when no player is aimed at; PlayerSpeakUI passes the
        // profiled player's uid instead.
        info.tUID = targetuid;
        info.content = str;
        MyClient.ins.Send(MsgEnum.SendSpeakAndFace, info);
    }

    public IEnumerator WaitLog()
    {
        // Waits a random 10 to 30 seconds, then closes the client connection through ReLog.
        yield return new WaitForSeconds(Random.Range(10f, 30f));
        ReLog();
    }

    public void ReLog()
    {
        MyClient.ins.Close();
    }
    public void OnClickGPS()
    {
        var json = new GetGpsInfo();
        json.gameType = RoomInfo.type;
        json.roomNum = RoomInfo.roomNum;
        MyClient.ins.Send(MsgEnum.GetGps, json);
    }

    public void SetHuiFang(bool huifang)
    {
        isHuifang = huifang;
        huifangUI.gameObject.SetActive(huifang);
        // Replay mode hides the top bar and shows the replay controls; leaving replay mode does
        // the reverse.
        transform.Find("top").gameObject.SetActive(!huifang);
        if (huifang)
        {
            SoundManager.CloseSetBeijing(true);
        }
    }
}

/*
 * Scenario-picker window. Choices 1 and 2 send an ingot or gold room-info request to the server
 * and record the room kind in roomtype. Choice 3 closes this window and opens the normal hall.
 * Choice 4 only shows a "coming soon" notice.
 */
using MY;
using UnityEngine;
using UnityEngine.UI;

public class NNScenarioSelectionUI : WindowBase
{
    [HideInInspector]
    public int roomtype = 0;
    /// <summary>
    /// Any scene value other than 1–4 does nothing.
    /// </summary>
    public void OnJoinGame(int  scene)
    {
        JSONObject json = new JSONObject();
        switch (scene)
        {
            case 1:
                ReqGetIntogRoomInfo();
                break;
            case 2:
                ReqGetRoomInfo();
                break;
            case 3:
                HideWindow();
                HallController.UI.OnClickShowNormalHall();
                break;
            case 4:
                CommonController.ShowMessage(MyText.SetYellow("敬请期待……"), 2);
                break;
            default:
                break;
        }
      
    }




    

    public void ReqGetRoomInfo()
    {
        JSONObject json = new JSONObject();
        MyClient.ins.Send(MsgEnum.NNGoldRoomInfo, json);
        // 0 marks the gold room. This matches the code PlayerBase reads from RoomInfo.roomType to
        // choose gold.
        roomtype = 0;
    }
    public void ReqGetIntogRoomInfo()
    {
        JSONObject json = new JSONObject();
        MyClient.ins.Send(MsgEnum.NNIngotRoomInfo, json);
        // 2 marks the ingot room. This matches the roomType value that PlayerBase maps to ingot.
        roomtype = 2;
    }

}

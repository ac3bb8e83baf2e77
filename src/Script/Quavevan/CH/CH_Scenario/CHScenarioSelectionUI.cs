/*
 * Turns a scene choice into a JoinRoom request. JoinRoom stores the game type, and OnJoinGame maps
 * scene 2 to room type 0 and scene 4 to room type 2. Scenes 1 and 3 only show a coming-soon
 * message, and other values do nothing.
 */
using UnityEngine;

public class CHScenarioSelectionUI : WindowBase {
    private int gameType;
    public void OnJoinGame(int scene)
    {
        JSONObject data = new JSONObject();
        switch (scene)
        {
            case 1:
                CommonController.ShowMessage(MyText.SetYellow("敬请期待……"), 2);
                break;
            case 2:
                //普通房
                ReqGetRoomInfo(0);
                break;
            case 3:
                CommonController.ShowMessage(MyText.SetYellow("敬请期待……"), 2);
                break;
            case 4:
                //至尊房
                ReqGetRoomInfo(2);
                break;
            default:
                break;
        }
    }
    public void JoinRoom(int type)
    {
        // Must run before a room is requested; otherwise gameType keeps its default of 0.
        gameType = type;
    }
    public void ReqGetRoomInfo(int type)
    {
        JSONObject data = new JSONObject();
        data.AddField("gameType", gameType);
        data.AddField("roomType", type);
        MyClient.ins.Send(MsgEnum.JoinRoom, data);
    }
}

/*
 * Mode-selection window: each button under "scene" passes its sibling index to OnJoinGame, which
 * requests a room list from the server, opens the normal hall, shows a coming-soon message or
 * closes the window. roomtype keeps which list was last requested: 2 for PDKGetIntogRooms, 0 for
 * PDKGetGoldRooms.
 */
using MY;
using UnityEngine;
using UnityEngine.UI;

public class PDKScenarioSelectionUI : WindowBase
{
    public Transform scene;
    public int roomtype = 0;
    private void Awake()
    {
        FindGetChild();
    }
    private void FindGetChild()
    {
        scene = transform.Find("scene");

        // Hierarchy order decides the action: the first child maps to case 0 and the fifth to case
        // 4, and any further child falls into the empty default.
        for (int i = 0; i < scene.childCount; i++)
        {
            CommonController.AddOnClickListener<int>
                (scene.GetChild(i).GetComponent<Button>(), OnJoinGame, i);
        }
    }

    public void OnJoinGame(int scene)
    {
        switch (scene)
        {
            case 0:
                ReqGetIntogRoomInfo();
                break;
            case 1:
                ReqGetRoomInfo();
                break;
            case 2:
                HideWindow();
                HallController.UI.OnClickShowNormalHall();
                break;
            case 3:
                CommonController.ShowMessage(MyText.SetYellow("敬请期待……"),2);
                break;
            case 4:
                HideWindow();
                break;
            default:
                break;
        }
    }

    public void ReqGetRoomInfo()
    {
        JSONObject jSONObject = new JSONObject();
        MyClient.ins.Send(MsgEnum.PDKGetGoldRooms, jSONObject);
        roomtype = 0;
    }

    public void ReqGetIntogRoomInfo()
    {
        JSONObject jSONObject = new JSONObject();
        MyClient.ins.Send(MsgEnum.PDKGetIntogRooms,jSONObject);
        roomtype = 2;
    }
}

/*
 * Turns a scene button number into a join request. Scenes 1 and 2 send JoinRoom with roomType 0
 * and 2, scenes 3 and 4 show a yellow message, and other numbers do nothing.
 */
using UnityEngine;

public class SHZScenarioSelectionUI : WindowBase {

	int gameType;

	public void OnJoinGame(int scene) {
		JSONObject tempJson = new JSONObject();

		switch (scene) {
		case 1:
			ReqGetRoomInfo(0);
			break;
		case 2:
			ReqGetRoomInfo(2);
			break;
		case 3:
			CommonController.ShowMessage(MyText.SetYellow("敬请期待……"), 2f);
			break;
		case 4:
			CommonController.ShowMessage(MyText.SetYellow("敬请期待……"), 2f);
			break;
		default:
			break;
		}
	}

	public void JoinRoom(int type) {
		gameType = type;

	}

	/// <summary>
	/// gameType is whatever the last JoinRoom call stored, or 0 if it was never called.
	/// </summary>
	public void ReqGetRoomInfo(int type) {
		JSONObject tempJson = new JSONObject();
		tempJson.AddField("gameType", gameType);
		tempJson.AddField("roomType", type);

		MyClient.ins.Send(MsgEnum.JoinRoom, tempJson);
	}
}

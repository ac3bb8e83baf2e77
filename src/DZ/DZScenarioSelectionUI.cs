/*
 * Scene picker window: each child button under scene reports its index to OnJoinGame, which either
 * sends a room-list request or opens or hides another view. The request methods send containLai
 * and then record roomtype and containLai on the window.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class DZScenarioSelectionUI : WindowBase {
    public Transform scene;

    public int roomtype;
    public int containLai;

    void Awake() {
        FindGetChild();
    }

    void FindGetChild() {
        scene = transform.Find("scene");

        for (int i = 0; i < scene.childCount; i++) {
            // Child order fixes the case numbers in OnJoinGame, with the first child as 0.
            CommonController.AddOnClickListener( scene.GetChild( i).GetComponent<Button>(), OnJoinGame,i);
        }
    }

    void ShowEffect( Transform transform) {
        if (transform.gameObject == null) {
            return;
        }
        if (!transform.gameObject.activeSelf) {
            transform.gameObject.SetActive(true);
        }
        StartCoroutine( Effect(transform));
    }

    IEnumerator Effect( Transform transform) {
        float rate = 0.1f;
        // rate is 0.2 on the first step and multiplies the scale each fixed update, so a scale of
        // 1 shrinks (0.2, 0.06, ...) until rate passes 1, then grows until y exceeds 1.
        while (transform.localScale.y <= 1) {
            rate += 0.1f;
            transform.localScale = new Vector2( (rate) * transform.localScale.x,(rate) * transform.localScale.y);
            yield return new WaitForFixedUpdate();
        }
    }

    public void OnJoinGame( int scene) {

        switch (scene) {
            case 0: ReqGetIntogRoomInfo(0);
                break;
            case 1: ReqGetRoomInfo(0);
                break;
            case 2: HideWindow(); HallController.UI.OnClickShowNormalHall();
                break;
            case 3: DZSceneController.ShowView();
                break;
            case 4: ReqGetRoomInfo(1);
                break;
            case 5: HideWindow();
                break;
        }
        
    }

    public void ReqGetRoomInfo(int type) {

        JSONObject data = new JSONObject();
        data.AddField("containLai", type);

        MyClient.ins.Send(MsgEnum.DZGetGoldRooms,data);

        // roomtype 0 marks a gold-room request and 2 an Intog one.
        roomtype = 0;
        containLai = type;
    }

    public void ReqGetIntogRoomInfo(int type) {

        JSONObject data = new JSONObject();
        data.AddField("containLai", type);

        MyClient.ins.Send(MsgEnum.DZGetIntogRooms, data);

        roomtype = 2;
        containLai = type;
    }
}

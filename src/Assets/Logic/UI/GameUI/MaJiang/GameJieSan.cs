/*
 * Sets the dissolve-room prompt each time the object is enabled. Without a penalty setting, or by
 * round 1, the prompt is plain. For type 4 rooms it states a 12- or 6-point penalty depending on
 * continueLai. Other room types keep the previous text.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameJieSan : MonoBehaviour {
    public Text info;
    void OnEnable() {
        if (info == null) {
            info = GetComponent<Text>();
        }

        if (RoomInfo.jiesanfafen == 0 || RoomInfo.nowRound <= 1) {
            info.text = "是否申请提前解散？";
        }else{
            if (RoomInfo.type == 4) {
                if (RoomInfo.continueLai == 1) {
                    info.text = "发起解散房间，其它玩家同意后您将赔偿每人12分，是否还要解散？";
                }else{
                    info.text = "发起解散房间，其它玩家同意后您将赔偿每人6分，是否还要解散？";
                }
            }
        }
    }
}

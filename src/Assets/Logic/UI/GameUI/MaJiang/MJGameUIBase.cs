/*
 * Base for mahjong game windows: restores the saved table background, builds the dissolve-room
 * confirmation from room settings, and switches replay mode.
 */
using UnityEngine;
using UnityEngine.UI;

public abstract class MJGameUIBase:WindowBase {
    public bool isHuifang = false;
    public Transform Bgs;
    public HuiFangUI huifangUI;

    public void LoadGameBG(){
        // Every background child is hidden, then only the first is shown and given the chosen
        // sprite.
        for (int i = 0; i < Bgs.childCount; i++) {
            Bgs.GetChild(i).gameObject.SetActive(false);
        }

        // Without a saved value the index is 1, loading gamebg/bg1.
        int index = PlayerPrefs.GetInt("gameBG", 1);
        Bgs.GetChild(0).gameObject.SetActive(true);
        Bgs.GetChild(0).GetComponent<Image>().sprite = Resources.Load<Sprite>("gamebg/bg" + index);
    }

    public void SetBG(int index) {
        Bgs.GetChild(0).GetComponent<Image>().sprite= Resources.Load<Sprite>("gamebg/bg"+index);
        // Saving lets LoadGameBG restore this choice later.
        PlayerPrefs.SetInt("gameBG", index);
    }

    public void OnClickDissolve() {
        string str = "";
        // Plain request text when the flag is 0 or by round 1; otherwise wording depends on room
        // type, and unlisted types leave the string empty.
        if (RoomInfo.jiesanfafen == 0 || RoomInfo.nowRound <= 1) {
            str = "是否申请提前解散？";
        } else {
            if (RoomInfo.type == 1) {
                str = "发起解散房间，其它玩家同意后您将赔偿每人10分，是否还要解散？";
            } else if (RoomInfo.type == 2) {
                str = "发起解散房间，其它玩家同意后您将赔偿每人6分，是否还要解散？";
            } else if (RoomInfo.type == 4) {
                // A continueLai of 1 raises type 4's penalty from 6 to 12 points.
                if (RoomInfo.continueLai == 1) {
                    str = "发起解散房间，其它玩家同意后您将赔偿每人12分，是否还要解散？";
                } else {
                    str = "发起解散房间，其它玩家同意后您将赔偿每人6分，是否还要解散？";
                }
            } else if (RoomInfo.type == 5) {
                str = "发起解散房间，其它玩家同意后您将赔偿每人一个金顶分数，是否还要解散？";
            }else if (RoomInfo.type == 6) {
                str = "发起解散房间，其它玩家同意后您将赔偿每人6分，是否还要解散？";
            }
        }


        CommonController.ShowPopUp(str, SureApply);
    }
    public void SureApply() {
        ApplyJiesan(1);
    }

    public void ApplyJiesan(int agree) {
    }

    public void SetHuiFang(bool huifang) {
        isHuifang = huifang;
        huifangUI.gameObject.SetActive(huifang);
        transform.Find("menui").gameObject.SetActive(!huifang);
        if (huifang) {   
            // Only entering replay touches the background sound.
            SoundManager.CloseSetBeijing(true);           
        }
    }
}

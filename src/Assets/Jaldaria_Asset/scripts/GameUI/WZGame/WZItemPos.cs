/*
 * One clickable board cell: it holds its x, y and piece value in info, shows hei for value 1 and
 * bai for value 2, and can show the last-move marker. A click on an empty cell asks the local
 * user's WZPlayer to request a move there.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class WZItemPos : MonoBehaviour,IPointerClickHandler {
    public Image hei;
    public Image bai;
    public Image lastPos;

    WZGameUI wzgameui;
    public WZPosInfo info = new WZPosInfo();

    public void Init(int x,int y, WZGameUI wzgameui) {
        this.wzgameui = wzgameui;
        info.x = x;
        info.y = y;
    }

    public void SetNum(int num) {
        info.num = num;
        hei.gameObject.SetActive(num == 1);
        bai.gameObject.SetActive(num == 2);
    }
    public void OnPointerClick(PointerEventData eventData) {
        // A value of 0 means empty; occupied cells turn down the click with a message.
        if (info.num != 0) {
            CommonController.ShowMessage("请在空白部分落子",2);
            return;
        }
        // Needs Init to have run, since it uses the stored WZGameUI.
        wzgameui.FindPlayerByID(GameManager.user.uid).ReqPlay(info);
    }
    public void SetLast(bool isLast) {
        lastPos.gameObject.SetActive(isLast);
    }
}

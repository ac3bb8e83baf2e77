/*
 * Shows one choice per playable card type. Init hides the panel and wires its button once.
 * UpdatShow hides the local needchupai marker, shows one DZCanPlay child per type with substitutes
 * from DZCore.ins.CoreChu, and in auto mode clicks the last choice. Clicking the panel returns to
 * the desk.
 */
using UnityEngine;
using System.Collections.Generic;

public class DZShowCan : MonoBehaviour {

    public UnityEngine.UI.Button button;
    public void Init() {
        gameObject.SetActive(false);
        // The null check keeps repeated Init calls from adding the listener again.
        if (button == null) {
            button = transform.GetComponent<UnityEngine.UI.Button>();
            button.onClick.AddListener( OnClick);
        }
    }

    public void UpdatShow( List<CardsType> types, List<int> cards) {

        gameObject.SetActive( true);
        if (RoomInfo.type == 6) {
            DZGameController.UI.FindPlayerByID( GameManager.user.uid).needchupai.SetActive( false);
        }

        //先关闭所有的
        for (int i = 0; i < transform.childCount; i++) {
            transform.GetChild( i).gameObject.SetActive( false);
        }

        //开启对应的
        for (int i = 0; i < types.Count; i++) {
            transform.GetChild( i).gameObject.SetActive( true);
            List<int> laizi = new List<int>();
            if (RoomInfo.type == 6) {
                laizi = DZCore.ins.CoreChu( cards,RoomInfo.laizi,(int)types[i]);
            }
            transform.GetChild( i).GetComponent<DZCanPlay>().Init( cards,laizi,(int)types[i]);
        }

        if (GameManager.ins.zidong) {
            transform.GetChild( types.Count - 1).GetComponent<DZCanPlay>().OnPointerClick();
        }
    }

    public void OnClick() {
        if (RoomInfo.type == 6) {
            DZGameController.UI.OnClickDesk();
            DZGameController.UI.FindPlayerByID( GameManager.user.uid).needchupai.SetActive( true);
        }
        gameObject.SetActive( false);

    }

}

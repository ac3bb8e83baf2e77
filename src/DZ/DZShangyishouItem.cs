/*
 * ShangyishouInfo holds one player's record, with an empty card list by default. DZShangyishouItem
 * shows that record: the nickname comes from the matching DZPlayer in room type 6, the buyao image
 * appears when no cards were played, and otherwise card clones fill a pooled grid.
 */
using UnityEngine;
using System.Collections.Generic;


public class ShangyishouInfo {
    public long uid;        //玩家ID
    public int index;//slot下标
    public List<int> cards = new List<int>();

}
public class DZShangyishouItem : MonoBehaviour {

    public Transform grid;
    public DZCard item;
    public UnityEngine.UI.Text nickname;
    public UnityEngine.UI.Image buyao;

    void FindGetChild() {
        grid = transform.Find("grid");
        item = grid.Find("card").GetComponent<DZCard>();
        nickname = transform.Find( "nickname").GetComponent<UnityEngine.UI.Text>();
        buyao = transform.Find( "buyao").GetComponent<UnityEngine.UI.Image>();

    }

    public void Show(ShangyishouInfo info) {
        if (item == null) {
            FindGetChild();
        }
        gameObject.SetActive(true);

        long uId = info.uid;

        if (RoomInfo.type == 6) {
            // FindPlayerByID must find this uid, since its nickname is read without a check.
            DZPlayer curPlayer = DZGameController.UI.FindPlayerByID(uId);
            nickname.text = curPlayer.info.nickname;
        }

        // An empty list returns early and leaves the grid's card children as they were, hidden
        // along with the grid.
        if (info.cards.Count ==0) {
            buyao.gameObject.SetActive( true);
            grid.gameObject.SetActive( false);
            return;
        } else {
            buyao.gameObject.SetActive( false);
            grid.gameObject.SetActive( true);
        }

        List<int> cards =  info.cards;

        // The card template sits inside grid and counts as the first slot; extra children from a
        // longer earlier list are hidden, not destroyed.
        int count = cards.Count - grid.transform.childCount;
        for (int i = 0; i < count; i++) {
            Transform TransformItem = Instantiate(item).transform;
            TransformItem.SetParent(grid.transform);
            TransformItem.localScale = Vector3.one;
        }

        for (int i = 0; i < grid.transform.childCount; i++) {
            if (i < cards.Count) {
                grid.transform.GetChild( i).GetComponent<DZCard>().SetCard( cards[i],null);
                grid.transform.GetChild( i).gameObject.SetActive( true);
            } else {
                grid.transform.GetChild( i).gameObject.SetActive( false);
            }
        }

        grid.GetComponent<MY.MyGrideUpdate>().RePostion( true);
    }
}

/*
 * Flies a card object toward a target transform at a fixed speed each frame; on arrival it puts
 * the player's matching card at the target and hides itself.
 */
using UnityEngine;

public class DZRunCard : MonoBehaviour {

    private float speed = 10000f;

    bool move;
    Transform target;

    DZPlayer player;

    int cardid;
    float dis;
    public void MoveTo(Transform targetTran ,DZPlayer dZPlayer,int card) {
        gameObject.SetActive(true);
        player = dZPlayer;
        cardid = card;
        move = true;
        target = targetTran;
        if (dZPlayer.localIndex ==0) {
            dis = Vector2.Distance( transform.position, target.position);
        }
        transform.localScale = Vector3.one;
    }

    void Update() {
        if (move) {
            transform.position =  Vector2.MoveTowards( transform.position,target.position,speed*Time.deltaTime);
            if (Vector2.Distance( transform.position, target.position) <= 0.01f) {
                player.GetCard( cardid).transform.position = target.position;
                gameObject.SetActive(false);
                move = false;
            } else {
                if (player.localIndex == 0) {
                    // For the local player only, scale grows with progress from 1 to 2.5, so
                    // halfway gives 0.5 * 1.5 + 1 = 1.75; dis is set only for that player in
                    // MoveTo.
                    float xx =     (dis - Vector2.Distance(transform.position, target.position))/dis *1.5f + 1f;
                    transform.localScale = new Vector3( xx,xx);
                }
            }
        }
    }

}

/*
 * Animates the card reveal: SetLai rolls moveCard at movePos through DZRollLai, whose callback
 * FinishRoll starts Wait. Wait scales in the lai object, plays a sound and calls MoveTo. Update
 * then flies and shrinks moveCard to basecard, shows the card there and calls FinishMove.
 * JustSetLai shows basecard directly, with no animation.
 */
using UnityEngine;
using System.Collections;

public class DZSetLai : MonoBehaviour {

    public DZCard moveCard;
    public DZCard basecard;
    public GameObject lai;
    private float speed = 10000f;
    public Transform movePos;//癞子出现的位置


    bool move;
    Vector3 target;
    int cardid;
    float dis;
    public void Init() {
        moveCard.gameObject.SetActive(false);
        basecard.gameObject.SetActive(false);
        lai.gameObject.SetActive(false);
    }

    public void JustSetLai(int cardid) {
        // Room type 6 skips the direct display and leaves basecard as it is.
        if (RoomInfo.type == 6) {
            return;
        }
        basecard.gameObject.SetActive( true);
        basecard.SetCard( cardid,null);
    }


    public void SetLai(int cardid) {
        this.cardid = cardid;
        //在一个地方转动
        moveCard.transform.localScale = Vector3.one;
        moveCard.transform.position = movePos.position;
        moveCard.GetComponent<DZRollLai>().Roll(cardid, FinishRoll);
    }

    /// <summary>
    /// 移动癞子的方法
    /// </summary>
    public void MoveTo(Vector3 from,Vector3 targetTran, int card) {

        moveCard.transform.position = from;
        moveCard.gameObject.SetActive(true);

        cardid = card;
        move = true;
        target = targetTran;
        dis = Vector2.Distance(moveCard.transform.position, target);
    }
    void Update() {
        if (move) {
            moveCard.transform.position = Vector2.MoveTowards(moveCard.transform.position, target, speed*Time.deltaTime);
            if (Vector2.Distance(moveCard.transform.position, target) <= 0.01f) {
                moveCard.transform.localScale = new Vector2( 0.4f,0.4f);
                moveCard.gameObject.SetActive(false);
                move = false;

                basecard.gameObject.SetActive(true);
                basecard.SetCard( cardid,null);

                FinishMove();
            } else {

                // Shrinks with progress, from 1 at the start to 0.4 on arrival; halfway gives 0.5
                // * 0.6 + 0.4 = 0.7.
                float xx = Vector2.Distance(moveCard.transform.position, target) / dis * 0.6f + 0.4f;
                moveCard.transform.localScale = new Vector3( xx, xx);
            }
        }
    }

    public void FinishRoll() {
        StartCoroutine( Wait());
    }

    IEnumerator Wait() {
        lai.transform.localScale = new Vector3( 5,5);
        yield return new WaitForSeconds( 0.3f);
        lai.gameObject.SetActive(true);
        // Shrinks by 0.2 per fixed update, about 20 steps from 5; the loop can stop slightly off
        // 1, so the scale is snapped afterwards.
        while (lai.transform.localScale.x > 1) {
            yield return new WaitForFixedUpdate();
            lai.transform.localScale -= new Vector3( 0.2f,0.2f);
        }
        lai.transform.localScale = Vector3.one;

        SoundManager.PlaySound( "dzsound/common/seal",5);

        yield return new WaitForSeconds( 0.7f);

        // Flies from the roll spot to basecard, whose position is read while basecard is still
        // hidden.
        MoveTo( movePos.position,basecard.transform.position,cardid);
    }

    public void FinishMove() {
        if (RoomInfo.type == 6) {
            //移动完了之后  看看是否有多少了牌
            for (int i = 0; i < DZGameController.UI.players.Count; i++) {
                DZGameController.UI.players[i].RePosition();
            }
        }
    }



}

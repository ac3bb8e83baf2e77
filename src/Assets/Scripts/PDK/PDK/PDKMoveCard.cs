/*
 * Moves a card toward a target at a speed proportional to its starting distance. On arrival it
 * calls ResGetDeskCard on the player with the stored card id.
 */
using UnityEngine;

public class PDKMoveCard : MonoBehaviour {


    private float speed = 3000;
    bool move;
    Transform target;
    PDKPlayer player;
    int cardid;
    float dis;

    private void OnDisable()
    {
        move = false;
    }

    public void MoveTo(Transform targetTran,PDKPlayer PDKPlayer,int card)
    {
        gameObject.SetActive(true);
        target = targetTran;
        player = PDKPlayer;
        cardid = card;
        dis = Vector2.Distance(transform.position, targetTran.position);
        move = true;
    }

    private void Update()
    {
        if (move)
        {
            // The step is dis/180*speed per second, so every trip takes about 180/3000 = 0.06 s
            // whatever its length.
            transform.position = Vector2.MoveTowards(transform.position, target.position, dis / 180f * speed * Time.deltaTime);
          
            if (player.localIndex == 0)
            {
                // For the local player, the scale shrinks from 1 at the start to 0.5 on arrival.
                float change = 1 - (dis - Vector2.Distance(transform.position, target.position)) / dis * 0.5f;
                transform.localScale = new Vector3(change, change);
            }

            if (Vector2.Distance(transform.position, target.position) <= 0.01f)
            {
                move = false;
                player.ResGetDeskCard(cardid);

            }
        }
    }
}

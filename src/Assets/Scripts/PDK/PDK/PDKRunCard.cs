/*
 * Flies a dealt card to a hand slot at a fixed 10000 units per second. On arrival it hides itself
 * and puts the player's hand card for that id at the slot.
 */
using UnityEngine;

public class PDKRunCard : MonoBehaviour {


    private float speed = 10000;
    bool move;
    Transform target;
    PDKPlayer player;
    int cardid;
    float dis;

    public void MoveTo(Transform targetTran, PDKPlayer PDKPlayer, int card)
    {
        gameObject.SetActive(true);
        target = targetTran;
        player = PDKPlayer;
        cardid = card;
        // The starting distance is used only to scale the card.
        dis = Vector2.Distance(transform.position, targetTran.position);
        move = true;
    }

    private void Update()
    {
        if (move)
        {
            transform.position = Vector2.MoveTowards(transform.position, target.position, speed * Time.deltaTime);
            if (player.localIndex == 0)
            {
                // For the local player, the scale grows from 1 at the start to 2 on arrival.
                float change = (dis - Vector2.Distance(transform.position, target.position)) / dis + 1;
                transform.localScale = new Vector3(change, change);
            }

            if (Vector2.Distance(transform.position, target.position) <= 0.01f)
            {
                move = false;
                gameObject.SetActive(false);
                player.GetHandCard(cardid).transform.position = target.position;
            }
        }
    }
}

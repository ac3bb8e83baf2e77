/*
 * Flips a card from face-down to face-up. Roll stores the card id, shows the back and sets a
 * starting rotation, then Update spins the card about Y until the rotation's y component reaches
 * 0.
 */
using UnityEngine;

public class RollCard : MonoBehaviour
{

    private bool roll;
    private int card;

    public void Roll(int cardid)
    {
        card = cardid;
        GetComponent<UnityEngine.UI.Image>().sprite = Resources.Load<Sprite>("Cards/-1");
        transform.rotation = new Quaternion(0, -0.7f, 0, 0);
        roll = true;
    }

    private float rollSpeed = -500;

    private void Update()
    {
        if (roll)
        {
            transform.rotation *= Quaternion.Euler(0, rollSpeed * Time.deltaTime, 0);
            // Once y passes -0.7 the face is drawn each frame; at 0 the spin stops and the
            // rotation is snapped upright.
            if (transform.rotation.y > -0.7f && transform.rotation.y < 0)
                GetComponent<DZCard>().SetCard(card, null);
            else if (transform.rotation.y >= 0)
            {
                roll = false;
                transform.rotation = new Quaternion(transform.rotation.x, 0, transform.rotation.z, 1);
                GetComponent<DZCard>().SetCard(card, null);
            }
        }
    }
}

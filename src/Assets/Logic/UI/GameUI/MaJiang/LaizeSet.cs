/*
 * Shows this object with the given card, or hides it when the card id is zero or negative.
 */
using UnityEngine;
using UnityEngine.UI;

public class LaizeSet : MonoBehaviour {
    public NMJCard card;

	public void SetCard(int cardid){
        if (cardid <= 0) {
            gameObject.SetActive(false);
            return;
        }
        gameObject.SetActive(true);
        card.SetCard(cardid, null, true);
    }
}

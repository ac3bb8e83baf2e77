/*
 * Show loads the "pai" card once, sets it to the given card and activates this object. Update then
 * counts one second down and deactivates the object.
 */
using UnityEngine;

/// <summary>
/// 出牌时在玩家旁边把打出的牌放大显示一秒
/// </summary>
public class NMJShowChu : MonoBehaviour
{
    NMJCard card;
    float showTime;

    public void Show(int cardId)
    {
        if (card == null) card = transform.Find("pai").GetComponent<NMJCard>();
        gameObject.SetActive(true);
        card.SetCard(cardId, null, true);
        showTime = 1;
    }

    void Update()
    {
        showTime -= Time.deltaTime;
        if (showTime <= 0) gameObject.SetActive(false);
    }
}

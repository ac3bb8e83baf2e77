/*
 * One card image, loaded from Resources "nn/cards/<id>", with -1 as the back. Roll starts a flip:
 * Update turns the card from 180° to 0° at 540°/s, about a third of a second, and switches to the
 * face at 90°. A click raises or lowers the card by dis and adds or removes its id in the player's
 * shownn.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// 牛牛的一张牌：cardId为-1是牌背；自己选牛时点一下抬起并记入NNShowNN，再点放下
/// </summary>
public class NNCard : MonoBehaviour, IPointerClickHandler
{
    public int cardId = -1;
    NNPlayer player;
    bool isUp;
    int dis = 30;
    float rollAngle;//翻牌时绕y轴的角度，转过90度显示牌面

    public void SetCard(int cardId, bool roll, NNPlayer player)
    {
        this.cardId = cardId;
        this.player = player;
        ShowCard(cardId);
        if (roll) Roll();
    }

    void ShowCard(int id)
    {
        GetComponent<Image>().sprite = Resources.Load<Sprite>("nn/cards/" + id);
    }

    public void Roll()
    {
        ShowCard(-1);
        rollAngle = 180;
        transform.localRotation = Quaternion.Euler(0, rollAngle, 0);
    }

    void Update()
    {
        if (rollAngle <= 0) return;
        rollAngle -= 540 * Time.deltaTime;
        if (rollAngle <= 90) ShowCard(cardId);
        if (rollAngle < 0) rollAngle = 0;
        transform.localRotation = Quaternion.Euler(0, rollAngle, 0);
    }

    public void RePos()
    {
        // RePos only lowers a raised card, so calling it on a lowered card changes nothing.
        if (isUp) transform.localPosition -= new Vector3(0, dis);
        isUp = false;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // Clicks do nothing on a card back, when there is no player, or while shownn is missing or
        // hidden.
        if (cardId < 0 || player == null || player.shownn == null || !player.shownn.gameObject.activeSelf) return;
        isUp = !isUp;
        transform.localPosition += new Vector3(0, isUp ? dis : -dis);
        if (isUp) player.shownn.Add(cardId);
        else player.shownn.Remove(cardId);
    }
}

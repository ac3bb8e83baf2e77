/*
 * Holding the pointer on this panel sets the local player's MouseDown flag in the fish game, and
 * releasing clears it.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class AtkPanel : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public void OnPointerDown(PointerEventData eventData)
    {
        FishGameController.UI.FindPlayerByID(GameManager.user.uid).MouseDown = true;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        FishGameController.UI.FindPlayerByID(GameManager.user.uid).MouseDown = false;
    }
}

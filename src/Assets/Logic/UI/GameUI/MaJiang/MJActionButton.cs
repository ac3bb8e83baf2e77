/*
 * Handles a click on one action button whose type is set in the inspector. It uses the same
 * routing as MJAction.OnPointerClick: chi and own-turn gang open choice lists, peng, hu and
 * off-turn gang send the operated card, and pass sends -2 as the target card.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
public class MJActionButton : MonoBehaviour,IPointerClickHandler {
    public MJActionType type;

    public void OnPointerClick(PointerEventData eventData) {
        switch (type) {
            case MJActionType.chi:
                MJGameController.UI.action.ShowChis();
                break;
            case MJActionType.peng:
            case MJActionType.hu:
                MJGameController.UI.action.ActionReq(type, new List<int>() { MJGameController.UI.OperaPai }, MJGameController.UI.OperaPai);
                break;
            case MJActionType.guo:
                MJGameController.UI.action.ActionReq(type, new List<int>() { MJGameController.UI.OperaPai }, -2);
                break;
            case MJActionType.gang:
                if (MJGameController.UI.canPlay) {
                    MJGameController.UI.action.ShowGang();
                }else
                    MJGameController.UI.action.ActionReq(type, new List<int>() { MJGameController.UI.OperaPai }, MJGameController.UI.OperaPai);
                break;
        }        
    }
}

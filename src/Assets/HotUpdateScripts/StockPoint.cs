/*
 * Makes a selectable option on the scenario-selection screen. Pressing it clears the "liang"
 * highlight on five fixed buttons, records this option's type in
 * StockScenarioSelectionController.UI and lights its own highlight. Releasing it sets IsShan and
 * starts ShanGuang. FindGetChild must run first to hook these handlers into the EventSprite on the
 * same object.
 */
using UnityEngine;
using UnityEngine.UI;

public class StockPoint : MonoBehaviour {
    public Image liang;
    public int type;

    public void FindGetChild() {
        this.liang = transform.Find("liang").GetComponent<Image>();

        // Replaces any handlers already assigned on the EventSprite rather than adding to them.
        gameObject.GetComponent<EventSprite>().downe = OnDown;
        gameObject.GetComponent<EventSprite>().upe = OnUp;
        gameObject.GetComponent<EventSprite>().exite = OnExit;
    }

    /// <summary>
    /// IsShan is cleared while the pointer is held, and the highlight is reset before this option's
    /// own highlight is switched on.
    /// </summary>
    private void OnDown(UnityEngine.EventSystems.PointerEventData downPoint) {
        StockScenarioSelectionController.UI.guanqiabutton.transform.Find("liang").gameObject.SetActive(false);
        StockScenarioSelectionController.UI.drillbutton.transform.Find("liang").gameObject.SetActive(false);
        StockScenarioSelectionController.UI.goldbutton.transform.Find("liang").gameObject.SetActive(false);
        StockScenarioSelectionController.UI.gamebutton.transform.Find("liang").gameObject.SetActive(false);
        StockScenarioSelectionController.UI.stockRankButton.transform.Find("liang").gameObject.SetActive(false);
        StockScenarioSelectionController.UI.type = type;
        StockScenarioSelectionController.UI.IsShan = false;
        liang.gameObject.SetActive(true);
    }
    private void OnUp(UnityEngine.EventSystems.PointerEventData upPoint) {
        StockScenarioSelectionController.UI.IsShan = true;
        StockScenarioSelectionController.UI.ShanGuang();
    }
    private void OnExit(UnityEngine.EventSystems.PointerEventData exitPoint) {
    }
}

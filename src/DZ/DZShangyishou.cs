/*
 * Shows the history list from DZGameController.UI.historyRecory in room type 6. Show finds its
 * children once, clones the item template until the grid has enough rows, fills and shows the
 * first rows, hides the rest and lays the grid out again.
 */
using UnityEngine;
using System.Collections.Generic;

public class DZShangyishou : MonoBehaviour {

    public Transform grid;
    public DZShangyishouItem item;
    public UnityEngine.UI.Button back;

    void FindGetChild() {
        grid = transform.Find( "scroll").Find( "grid");
        item = grid.Find( "item").GetComponent<DZShangyishouItem>();
        back = transform.Find( "bgs").Find( "back").GetComponent<UnityEngine.UI.Button>();
        back.onClick.AddListener( CloseShow);
    }

    public void Show() {
        if (item == null) {
            FindGetChild();
        }

        List<ShangyishouInfo> shangBaoFeiList = null;
        if (RoomInfo.type == 6) {
            shangBaoFeiList = DZGameController.UI.historyRecory;
        }

        // item is itself a child of grid, so it serves as row 0; with 3 children and 5 entries, 2
        // clones are added, and a negative count adds none.
        int count = shangBaoFeiList.Count - grid.transform.childCount;
        for (int i = 0; i < count; i++) {
            Transform TransformItem = Instantiate(item).transform;
            TransformItem.SetParent(grid.transform);
            TransformItem.localScale = Vector3.one;
        }

        for (int i = 0; i < grid.transform.childCount; i++) {
            if (i < shangBaoFeiList.Count) {
                grid.GetChild( i).GetComponent<DZShangyishouItem>().Show( shangBaoFeiList[i]);
                grid.GetChild( i).gameObject.SetActive( true);
            } else {
                grid.transform.GetChild(i).gameObject.SetActive(false);
            }
        }

        grid.GetComponent<MY.MyGrideUpdate>().RePostion( true);
    }

    public void CloseShow() {
        gameObject.SetActive( false);
    }
}

/*
 * Builds and resets the 15x15 grid of WZItemPos cells and tracks the cell of the last move, so
 * only one marker shows at a time.
 */
using System.Collections.Generic;
using UnityEngine;

public class WZMap : MonoBehaviour {
    public List<WZItemPos> maps = new List<WZItemPos>();

    WZItemPos last;
    public void Init(WZGameUI wzgameui) {
        if (maps.Count == 0) {
            // First call only: clones the first child until there are 225 cells, then gives each
            // cell coordinates by child order, so child 37 becomes x 2, y 7.
            while (transform.childCount < 225) {
                Transform t = Instantiate(transform.GetChild(0));
                t.SetParent(transform);
                t.localScale = Vector3.one;
            }
            GetComponent<MY.MyGrideUpdate>().RePostion(true);
            for (int i = 0; i < transform.childCount; i++) {
                WZItemPos item = transform.GetChild(i).GetComponent<WZItemPos>();
                item.Init(i / 15, i % 15, wzgameui);
                if (maps.Count < 225) {
                    maps.Add(item);
                }
            }
        }
        // Every call empties all cells and drops the last-move marker.
        last = null;
        foreach (var item in maps) {
            item.SetNum(0);
            item.SetLast(false);
        }
    }
    public void SetNum(WZPosInfo posInfo) {
        if(last != null) {
            last.SetLast(false);
        }
        // posInfo has to match an existing cell's x and y, otherwise last is null.
        last = maps.Find(go =>{
            return go.info.x == posInfo.x && go.info.y == posInfo.y;
        });
        last.SetNum(posInfo.num);
        last.SetLast(true);
    }
}

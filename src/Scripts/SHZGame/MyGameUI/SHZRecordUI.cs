/*
 * Keeps the ten most recent round records and shows them as rows cloned from a template row. Awake
 * sets the static ins and moves the grid's first child out of the grid as a hidden template. Res
 * stores a record, adds rows until there is one per record, refreshes every row and then asks
 * MyGrideUpdate to lay out the grid again.
 */
using System.Collections.Generic;
using MY;
using UnityEngine;
using UnityEngine.UI;

public class SHZRecordUI : MonoBehaviour {

	public static SHZRecordUI ins;

	public Transform itemGrid;
	public Transform item;


	public List<SHZRecordItem> items = new List<SHZRecordItem>();

	public void Awake() {
		ins = this;
		FindChild();
	}

	private void FindChild() {
		itemGrid = Tool.FindFormat(transform, "recordbg/scroll/grid");
		item = itemGrid.GetChild(0);
		item.gameObject.SetActive(false);
		// Moving the template out of the grid keeps it from being counted or laid out as a row.
		item.SetParent(transform);


	}

	List<SHZRecordInfo> records = new List<SHZRecordInfo>();

	public void Res(SHZRecordInfo data) {
		// Once ten records are held, the oldest is removed before the new one is added, so there
		// are never more than ten.
		if (records.Count >= 10) {
			records.RemoveAt(0);
		}

		records.Add(data);

		//更新长度
		int count = records.Count - items.Count;
		// Adds only the missing rows. For example, 3 records and 2 rows gives one new clone.
		for (int i = 0; i < count; i++) {
			Transform newItem = Instantiate(item);
			newItem.SetParent(itemGrid);
			newItem.localScale = Vector3.one;
			SHZRecordItem newRecord = newItem.GetComponent<SHZRecordItem>();
			items.Add(newRecord);
		}


		for (int i = 0; i < items.Count; i++) {
			if (i < records.Count) {
				items[i].UpdateUI(records[i]);
			} else {
				itemGrid.GetChild(i).gameObject.SetActive(false);
			}
		}

		itemGrid.GetComponent<MyGrideUpdate>().RePostion();
	}
}

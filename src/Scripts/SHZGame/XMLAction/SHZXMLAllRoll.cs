/*
 * Runs a row of roll items, one per child, and hands each its target image in turn. OnStart starts
 * every item rolling and builds four image numbers from the prize. After half a second, the first
 * item gets its number. Each OnChange call moves on to the next item, and Update drives every item
 * through UpdateByBase while roll is set. OnFinish clears roll once finishIndex has reached the
 * item count.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SHZXMLAllRoll : MonoBehaviour {

	public List<SHZXMLRollItem> items = new List<SHZXMLRollItem>();
	private SHZXMLGameUI baseui;




	void Awake() {
		for (int i = 0; i < transform.childCount; i++) {

			items.Add(transform.GetChild(i).GetComponent<SHZXMLRollItem>());

		}
	}

	public void Init(SHZXMLGameUI baseui) {
		this.baseui = baseui;

		foreach (var item in items) {
			item.Init(this);
		}
	}
	int finishIndex = 0;
	bool roll = false;
	public void OnStart(SHZXMLPrize.SHZXMLPrizeItem info) {
		finishIndex = 0;
		foreach (var item in items) {
			item.OnStart();
		}
		roll = true;



		List<int> arr;
		arr = new List<int>();
		// A win puts the prize image in one random slot of four and random images from 4 to 9 in
		// the others. A loss redraws any slot that matches the prize image, so that image never
		// appears.
		if (info.rate > 0) {
			//赢
			int win = Random.Range(0, 4);
			for (int i = 0; i < 4; i++) {
				if (i == win) {//记录的用小玛丽的
					print("list " + ChangeIndex(info.index));
					arr.Add(ChangeIndex(info.index));
				} else {
					arr.Add(Random.Range(4, 10));
				}
			}
		} else {
			for (int i = 0; i < 4; i++) {
				int nums = Random.Range(4, 10);
				while (nums == ChangeIndex(info.index)) {
					nums = Random.Range(4, 10);
				}
				arr.Add(nums);
			}
		}

		OnGetInfo(arr);
	}

	/// <summary>
	/// Maps 1 to 6 onto 4 to 9, the same range the filler images are drawn from. For example, x=3
	/// gives a=4 and returns 6, and x=6 gives a=1 and returns 9.
	/// </summary>
	private int ChangeIndex(int x) {
		int a = (7 - x) % 7;
		return (10 - a) % 10;
	}


	List<int> xmlMap = new List<int>();
	public void OnGetInfo(List<int> map) {
		xmlMap = map;
		StartCoroutine(WaitGet());
	}

	/// <summary>
	/// Waits 0.5 s before the first item receives its target. Later items get theirs through
	/// OnChange.
	/// </summary>
	IEnumerator WaitGet() {
		yield return new WaitForSeconds(0.5f);
		items[finishIndex].Get = true;
		items[finishIndex].SetRecordImage(xmlMap[finishIndex]);

	}

	public void OnChange() {
		finishIndex++;
		if (items.Count > finishIndex) {
			items[finishIndex].Get = true;
			items[finishIndex].SetRecordImage(xmlMap[finishIndex]);
		}
	}

	private void Update() {
		if (roll) {
			foreach (var item in items) {
				item.UpdateByBase();
			}
		}

	}

	/// <summary>
	/// Rolling only stops after OnChange has moved finishIndex past the last item.
	/// </summary>
	public void OnFinish() {
		if (items.Count == finishIndex) {
			print("allfinish");
			roll = false;
		}
	}

	public void SetGray() {
		foreach (var item in items) {
			item.SetGray();
		}
	}
}

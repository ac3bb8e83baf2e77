/*
 * Shows one SHZRecordInfo in three Text children, which are looked up on the first UpdateUI call.
 */
using UnityEngine;
using UnityEngine.UI;

public class SHZRecordItem : MonoBehaviour {
	Text bet_t;
	Text win_t;
	Text time_t;

	SHZRecordInfo info;

	private void FindChild() {

		bet_t = Tool.FindFormatLocal(transform, "bet").GetComponent<Text>();
		win_t = Tool.FindFormatLocal(transform, "win").GetComponent<Text>();
		time_t = Tool.FindFormatLocal(transform, "time").GetComponent<Text>();
	}


	public void UpdateUI(SHZRecordInfo info) {

		if (bet_t == null) {
			FindChild();
		}

		this.info = info;

		gameObject.SetActive(true);

		bet_t.text = GameManager.GetDoubStr(info.bet);
		// Keeps the text after the first space in the time string, so "a b" shows "b". A time
		// without a space throws.
		time_t.text = info.time.Split(' ')[1];
		// Shows the net result, for example win 30 and bet 10 shows 20.
		win_t.text = GameManager.GetDoubStr(info.win - info.bet);
	}
}

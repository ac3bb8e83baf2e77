/*
 * Shows the round's total win, line score plus the extra score, with its rate. When the score is
 * set, it passes that total straight to the main game UI, which credits it and may turn this
 * window's big-win marker back on.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SHZResultUI : WindowBase {

	public Text scoreText;
	public Text rateText;
	double score = 0;

	public void ShowBigWin(bool show = false) {
		Tool.FindFormatLocal(transform, "bigWin").gameObject.SetActive(show);
	}

	public void SetScore(SHZPrizeInfo info) {
		// Hides the marker first, so only the game UI's later call can show it again.
		ShowBigWin();

		score = info.xmlScore + info.normalScore;

		rateText.text = "（倍率：" + info.allRate + "）";
		scoreText.text = GameManager.GetDoubStr(score);

		SHZGameController.UI.OnClickGetScore(score);
	}

	IEnumerator WaitGet() {
		yield return new WaitForSeconds(1.5f);
		OnClickGetScore();
	}

	public void OnClickGetScore() {
		HideWindow();
	}

	public void OnClickBetSize() {
		HideWindow();
		SHZBetSizeController.ShowView();
		SHZBetSizeController.UI.Show(score);
	}
}

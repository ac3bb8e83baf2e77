/*
 * Counts down the phase time shown in timeText, flooring lefttime to whole seconds each frame.
 * ChangeState sets the phase label and time. In state 1, a one-shot flag starts a warning sound
 * that repeats each second below 5 s until the state changes. In state 2, a delayed coroutine
 * switches to a 3 s rest and resets the game UI's board, wheel, chooser and result window.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PpcWait : MonoBehaviour
{
	public Text timeText;

	public Text statusText;

	public float lefttime;

	private int nowstate;

	private bool baojing;

	private void Update()
	{
		SurplusTime();
	}

	public void SurplusTime()
	{
		if (lefttime > 0f)
		{
			lefttime -= Time.deltaTime;
		}
		else
		{
			lefttime = 0f;
		}
		timeText.text = ((int)lefttime).ToString();

		// baojing is raised only by ChangeState(1) and cleared here, so the warning coroutine
		// starts once per betting phase.
		if (lefttime < 5 && baojing)
		{
			baojing = false;
			StartCoroutine(BaoJing());
		}
	}

	IEnumerator BaoJing()
	{
		while (nowstate == 1)
		{
			SoundManager.PlaySound("ppc/TIME_WARNING", 5f);
			yield return new WaitForSeconds(1);
		}
	}

	public void ChangeState(int state, int leftTime)
	{
		nowstate = state;
		if (state == 1)
		{
			lefttime = leftTime;
			statusText.text = "下注时间：";
			baojing = true;
		}

		if (state == 2)
		{
			// The draw time excludes the last three seconds, which ChangeStateTime then shows as
			// the rest period.
			lefttime = leftTime - 3;
			statusText.text = "开奖时间：";
			StartCoroutine(ChangeStateTime(leftTime - 3));
		}
	}

	IEnumerator ChangeStateTime(float time)
	{
		yield return new WaitForSeconds(time);
		lefttime = 3;
		statusText.text = "休息时间：";

		PpcGameController.UI.Init();
		PpcGameController.UI.core.ReStart();
		PpcGameController.UI.ppcChoose.Init();
		PpcGameController.UI.result.gameObject.SetActive(value: false);
	}
}

/*
 * Runs one slot round on the client. OnClickStart checks the total bet against the balance,
 * deducts it locally and sends the roll. OnResRoll stores the reply in lastRecordRoll and hands
 * its symbol map to allRoll. OnRollFinish then either resyncs balances on a loss or plays the win
 * animations before opening the bonus game or the result window, which calls back into
 * OnClickGetScore to credit the win and schedule the next automatic roll. canStart gates every
 * start, and the static leftZDCount and difenIndex keep the auto-roll count and bet level across
 * instances.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SHZGameUI : WindowBase {
	public Transform difenGrid;
	public CoinPool coinPool;
	public PenCoin pengcoin;
	public SHZSoundManager sHZSound;

	#region 下注列表
	/// <summary>
	/// difenlist holds the selectable bet levels; bigwinRate is the allRate at or above which a win
	/// gets big-win effects, and maxBigWin is the rate from which the result window's marker
	/// replaces the coin shower.
	/// </summary>
	public List<Text> difenlistText = new List<Text> { };
	public List<double> difenlist = new List<double> { };
	internal int bigwinRate = 20;
	internal int maxBigWin = 50;


	#endregion


	#region 自动开始
	/// <summary>
	/// Static, so a pending auto-roll count outlives this window; GetRoomInfo resumes rolling when
	/// it is still above zero.
	/// </summary>
	public static int leftZDCount = 0;
	/// <summary>
	/// 0 means the bet is paid in gold, 2 means in ingot; other values leave balances untouched by
	/// ChangeGold.
	/// </summary>
	public int roomType = 0;
	#endregion

	#region 线条
	public Transform lineGrid;
	#endregion

	#region 加找
	public SHZActionMap actionMap;
	#endregion




	private double nowDifen = 100;
	/// <summary>
	/// The line count is fixed, so the total bet is always difen times 9, e.g. 100 * 9 = 900.
	/// </summary>
	private long nowLineCount = 9;


	public MyToggle zidong;//自动
	public MyToggle yafen;//压分



	public Button startButton;
	public Button stopButton;
	public Button daili;

	public Text leftZDCountText;

	public Text difenText;
	public Text userGold;
	public Text nowAllBetText;
	public Text winText;
	public Text noticeInfo;
	public Text Winlable;

	public Text idtext;

	public void OnChooseZDCount(int count) {
		leftZDCount = count;
		UpdateZDCount();
		// A very short delay, so the first auto roll starts almost at once; WaitRoll still
		// requires canStart.
		StartCoroutine(WaitRoll(0.02f));
	}
	private void UpdateZDCount() {
		leftZDCountText.text = leftZDCount.ToString();
	}
	/// <summary>
	/// Static index into difenlist, kept across instances and reapplied by GetRoomInfo and
	/// OnResChangeBetList.
	/// </summary>
	public static int difenIndex = 0;

	public SHZAllRoll allRoll;




	#region 带高级界面的金币更改

	public CHChatUI cHChatUI;
	Vector2 chatSpos;
	private bool chatShow = true;
	/// <summary>
	/// 设置金币数量
	/// </summary>
	/// <param name="gold"></param>
	public void SetGold(double gold, double ingot) {
		print(" SetGold");
		GameManager.user.gold = gold;
		GameManager.user.ingot = ingot;
		if (roomType == 0) {
			userGold.text = GameManager.GetDoubStr(GameManager.user.gold);
		}
		if (roomType == 2) {
			userGold.text = GameManager.user.ingot.ToString();
		}
	}

	/// <summary>
	/// Steps the bet level, refusing to go past either end of difenlist; e.g. with 5 levels at
	/// index 4, a +1 click only shows the maximum message.
	/// </summary>
	public void OnClickChangeDIfen(int change) {

		if (change > 0) {
			if (difenIndex >= difenlist.Count - 1) {
				CommonController.ShowMessage("已经最大", 2f);
				return;
			}
		} else if (change < 0) {
			if (difenIndex == 0) {
				CommonController.ShowMessage("已经最低", 2f);
				return;
			}
		}

		difenIndex += change;
		nowDifen = difenlist[difenIndex];
		nowAllBetText.text = GameManager.GetDoubStr(nowDifen * nowLineCount).ToString();
		difenText.text = GameManager.GetDoubStr(nowDifen).ToString();

		yafen.JustHide(true);
	}

	public void OnClickDifen(int index) {
		nowDifen = difenlist[index];
		nowAllBetText.text = GameManager.GetDoubStr(nowDifen * nowLineCount).ToString();
		difenText.text = GameManager.GetDoubStr(nowDifen).ToString();
		yafen.JustHide(true);
	}



	public void OnClickDesk() {
		yafen.JustHide(true);
	}

	/// <summary>
	/// Sends the leave-room request with game type 3 and the current room type.
	/// </summary>
	public void Close() {
		JSONObject tempJson = new JSONObject();
		tempJson.AddField("gameType", 3);
		tempJson.AddField("roomType", roomType);

		MyClient.ins.Send(MsgEnum.LeaveRoom, tempJson);
		CommonController.ShowLog(true);

	}
	public void OnClickStop() {
		// Disabled so the stop cannot be sent twice; OnResRoll re-enables it for the next spin.
		stopButton.interactable = false;
		allRoll.OnClickStop();
	}

	public void OnClickChat() {
		// Slides the chat panel 400 units right of its starting position, or back, on alternate
		// clicks.
		if (chatShow) {
			Tool.LocalMoveTo(cHChatUI.transform, new Vector3(chatSpos.x + 400, chatSpos.y), 0.3f);
		} else {
			Tool.LocalMoveTo(cHChatUI.transform, chatSpos, 0.3f);
		}
		chatShow = !chatShow;
	}
	#endregion



	void Start() {

		cHChatUI = Tool.FindFormatLocal(transform, "chatButton/chatUI").GetComponent<CHChatUI>();
		// The start position is captured before any slide, because OnClickChat measures both
		// positions from it.
		chatSpos = cHChatUI.transform.localPosition;

		Tool.AddOnClick(Tool.FindFormatLocal(transform, "chatButton"), OnClickChat);

		if (!GameManager.ins.containChat) {
			cHChatUI.gameObject.SetActive(false);
			CHChatUI.ins = null;
			Tool.FindFormatLocal(transform, "chatButton").gameObject.SetActive(false);
		}

		OnClickDesk();
		// Clear and SetCanStart(0) put the board in its idle state before allRoll is initialised.
		Clear();
		SetCanStart(0);



		allRoll.Init(this);





		if (SoundManager.Sound == 0) {
			soundToggle.JustHide(true);
		} else {
			soundToggle.JustShow(true);
		}



		// The extra button appears only for users whose manager level is at least 6.
		daili.gameObject.SetActive(GameManager.user.isManager >= 6);


		idtext.text = ("ID:" + GameManager.user.uid.ToString());

		Transform setButton = Tool.FindFormatLocal(transform, "top/GameObject/set");
		Transform closeButton = Tool.FindFormatLocal(transform, "top/GameObject/close");
		if (GameManager.ins.mark == 0) {
			setButton.gameObject.SetActive(false);
			closeButton.gameObject.SetActive(true);
		} else {
			setButton.gameObject.SetActive(true);
			closeButton.gameObject.SetActive(false);
		}
	}


	private bool canStart = true;
	/// <summary>
	/// Type 0 is idle, type 1 is spinning and type 2 is showing a score. Only type 0 enables the
	/// start button, and only type 0 hides the stop button.
	/// </summary>
	public void SetCanStart(int type, double score = 0) {

		canStart = type == 0;
		startButton.interactable = canStart;
		if (type == 0) {
			stopButton.gameObject.SetActive(false);
			noticeInfo.text = ("请按【开始】键");
		} else if (type == 1) {
			noticeInfo.text = ("祝您好运！");
		} else if (type == 2) {
			noticeInfo.text = ("得分：" + score.ToString());
		}
	}

	public void GetRoomInfo(JSONObject data) {

		SHZRoomInfo info = data.DeserializeObject<SHZRoomInfo>();

		roomType = info.roomType;

		difenlist = info.difenList;
		// showBigPrize[0] sets bigwinRate and showBigPrize[1] sets maxBigWin.
		bigwinRate = info.showBigPrize[0];
		maxBigWin = info.showBigPrize[1];

		SetGold(GameManager.user.gold, GameManager.user.ingot);


		int tempChildCount = difenGrid.childCount;
		for (int i = 0; i < tempChildCount; i++) {

			// Labels are filled in reverse order: child childCount-1-i gets difenlist[i], so the
			// last child shows the first level. The list needs at least as many entries as the
			// grid has children.
			difenGrid.GetChild(tempChildCount - i - 1).GetComponentInChildren<Text>().text = GameManager.GetDoubStr(difenlist[i]);
		}

		OnClickDifen(difenIndex);

		if (leftZDCount > 0) {

			OnChooseZDCount(leftZDCount);
		}
	}

	/// <summary>
	/// The auto count is spent only when a start is allowed; if a spin is still running, this
	/// pending roll does nothing.
	/// </summary>
	IEnumerator WaitRoll(float wait) {
		yield return new WaitForSeconds(wait);
		if (canStart && leftZDCount > 0) {
			leftZDCount--;
			OnClickStart();
			UpdateZDCount();
		}
	}

	IEnumerator WatiStop(float wait) {
		// After the delay, stops the reels only if a spin is still in progress.
		yield return new WaitForSeconds(wait);
		if (!canStart) {
			if (allRoll) {
				OnClickStop();
			}
		}
	}

	public void OnClickStart() {
		// Hides the result window's big-win marker and closes that window before a new round
		// starts.
		ShowBigWin(0);
		//关闭界面
		if (SHZResultController.UI != null && SHZResultController.UI.gameObject.activeSelf) {
			SHZResultController.HideView();
		}
		if (canStart) {

			// Compares the whole bet, difen times line count, with the balance of the room's
			// currency.
			if (roomType == 0 && nowDifen * nowLineCount > GameManager.user.gold) {
				CommonController.ShowMessage("金币不足  " + (nowDifen * nowLineCount).ToString(), 2f);
				return;
			} else if (roomType == 2 && nowDifen * nowLineCount > GameManager.user.ingot) {
				CommonController.ShowMessage("元宝不足  " + (nowDifen * nowLineCount).ToString(), 2f);
				return;
			}

			// Cleared so that GetIndexByMap reports no data until OnResRoll stores the new result.
			lastRecordRoll = null;

			sHZSound.PlayStart();
			SetCanStart(1);
			Clear();



			allRoll.OnStart();


			lastStartTime = Time.time;

			JSONObject tempJson = new JSONObject();
			tempJson.AddField("difen", nowDifen);
			tempJson.AddField("lineCount", nowLineCount);
			tempJson.AddField("roomType", roomType);

			// The bet is deducted locally before the request is sent; on a losing round
			// OnRollFinish later overwrites both balances with the server's values.
			ChangeGold(-nowDifen * nowLineCount);
			MyClient.ins.Send(MsgEnum.SHZRoll, tempJson);
		} else {
			CommonController.ShowMessage("状态不对", 2f);
		}

		if (GameManager.ins.isTestClose) {
			StartCoroutine(DelayTest());
		}
	}
	/// <summary>
	/// Repeats the same roll request and local deduction every 0.5 s for as long as this coroutine
	/// runs.
	/// </summary>
	IEnumerator DelayTest() {
		while (true) {
			yield return new WaitForSeconds(0.5f);

			JSONObject tempJson = new JSONObject();
			tempJson.AddField("difen", nowDifen);
			tempJson.AddField("lineCount", nowLineCount);
			tempJson.AddField("roomType", roomType);

			ChangeGold(-nowDifen * nowLineCount);
			MyClient.ins.Send(MsgEnum.SHZRoll, tempJson);
		}
	}

	void ChangeGold(double change) {
		if (roomType == 0) {
			GameManager.user.gold += change;
		} else if (roomType == 2) {
			GameManager.user.ingot += change;
		}
		SetGold(GameManager.user.gold, GameManager.user.ingot);
	}


	private float lastStartTime = 0;
	public SHZPrizeInfo lastRecordRoll;

	#region 滚动事件
	public void OnResRoll(JSONObject data) {

		lastRecordRoll = data.DeserializeObject<SHZPrizeInfo>();
		Debug.Log("中奖解析");
		// The stop button becomes usable only once the result arrives, since the reels need the
		// map to stop on.
		stopButton.gameObject.SetActive(true);
		stopButton.interactable = true;
		allRoll.OnGetInfo(lastRecordRoll.map);
	}



	/// <summary>
	/// A winning round plays line animations for prize type 0 and full-grid ones otherwise. A round
	/// with no line score syncs both balances from the reply, reopens start and schedules the next
	/// auto roll after 1 s. Every round is then recorded with bet = betScore * betLineCount and a
	/// win that includes the extra score.
	/// </summary>
	public void OnRollFinish() {

		sHZSound.Clear();
		Debug.Log("中奖： " + lastRecordRoll.normalScore);
		if (lastRecordRoll.normalScore > 0) {

			if (lastRecordRoll.prizeType == 0) {
				StartCoroutine(WaitShowRollResult());
			} else {

				StartCoroutine(WaitShowQuanping());
			}

		} else {
			SHZGameController.UI.SetGold(lastRecordRoll.nowGold, lastRecordRoll.nowIngot);
			SetCanStart(0);
			if (leftZDCount > 0) {
				StartCoroutine(WaitRoll(1));
			}
		}

		double win = lastRecordRoll.xmlScore + lastRecordRoll.normalScore;
		SHZRecordUI.ins.Res(new SHZRecordInfo() {
			time = DateTime.Now.ToString(),
			bet = lastRecordRoll.betScore * lastRecordRoll.betLineCount,
			win = win
		});
	}


	public void OnResChangeBetList(JSONObject data) {
		difenlist = data.ToArrayDouble();
		// Keeps the current index, so the new list must still have an entry at difenIndex.
		nowDifen = difenlist[difenIndex];
		nowAllBetText.text = GameManager.GetDoubStr(nowDifen * nowLineCount).ToString();
		difenText.text = GameManager.GetDoubStr(nowDifen).ToString();
	}
	#endregion


	#region 展示进度
	IEnumerator WaitShowRollResult() {
		yield return new WaitForSeconds(0);

		lineGrid.gameObject.SetActive(true);
		if (lastRecordRoll.lines.Count != 0) {
			// The reels are greyed only when at least one line won.
			allRoll.SetGray();
		}
		foreach (var item in lastRecordRoll.lines) {

			lineGrid.GetChild(item.line - 1).gameObject.SetActive(true);
			foreach (var pos in item.pos) {
				// Phase 0 starts the highlight on each winning cell; phase 1, after 1.44 s, ends
				// it.
				actionMap.PlayAction(pos.x, pos.y, GetIndexByMap(pos.x, pos.y), 0);
			}
			SoundManager.PlaySound("shz/choose", 5f);
		}

		yield return new WaitForSeconds(1.44f);
		SoundManager.PlaySound("shz/shzend", 5f);

		foreach (var item in lastRecordRoll.lines) {
			lineGrid.GetChild(item.line - 1).gameObject.SetActive(false);
		}
		foreach (var item in lastRecordRoll.lines) {
			foreach (var pos in item.pos) {
				actionMap.PlayAction(pos.x, pos.y, GetIndexByMap(pos.x, pos.y), 1);
			}
		}

		yield return new WaitForSeconds(0.2f);

		SetCanStart(2, lastRecordRoll.normalScore);


		// A remaining bonus count opens the bonus game instead of the result window; XMLEnd later
		// opens the result window.
		if (lastRecordRoll.xmlprize.leftCount > 0) {
			CommonController.ShowMessage("中小玛丽", 2f);
			sHZSound.Clear();
			print("小玛丽");
			SHZXMLGameController.ShowView();
			SHZXMLGameController.UI.ResXMLInfo(lastRecordRoll);
		} else


		{
			SHZResultController.ShowView();
			SHZResultController.UI.SetScore(lastRecordRoll);
			sHZSound.PlayBigWin(lastRecordRoll);
		}
		winText.text = GameManager.GetDoubStr(lastRecordRoll.normalScore);
	}

	/// <summary>
	/// Animates every cell of the 3 x 5 grid, ends the animation after 1.54 - 0.88 = 0.66 s, then
	/// waits 2 s before the bonus game or result window; the bonus game gets one more second.
	/// </summary>
	IEnumerator WaitShowQuanping() {
		for (int i = 0; i < 3; i++) {
			for (int j = 0; j < 5; j++) {
				actionMap.PlayAction(i, j, GetIndexByMap(i, j), 0);
			}
		}
		SoundManager.PlaySound("shz/choose", 5f);


		yield return new WaitForSeconds(1.54f - 0.88f);
		for (int i = 0; i < 3; i++) {
			for (int j = 0; j < 5; j++) {
				actionMap.PlayAction(i, j, GetIndexByMap(i, j), 1);
			}
		}


		sHZSound.PlayBigWin(lastRecordRoll);
		winText.text = GameManager.GetDoubStr(lastRecordRoll.normalScore);


		yield return new WaitForSeconds(2);
		if (lastRecordRoll.xmlprize.leftCount > 0) {
			yield return new WaitForSeconds(1);
			CommonController.ShowMessage("中小玛丽", 2f);
			sHZSound.Clear();
			print("小玛丽");
			SHZXMLGameController.ShowView();
			SHZXMLGameController.UI.ResXMLInfo(lastRecordRoll);
		} else {
			SHZResultController.ShowView();
			SHZResultController.UI.SetScore(lastRecordRoll);
		}
	}

	public void XMLEnd() {
		SHZResultController.ShowView();
		SHZResultController.UI.SetScore(lastRecordRoll);
		sHZSound.PlayBigWin(lastRecordRoll);
		winText.text = GameManager.GetDoubStr(lastRecordRoll.normalScore);
	}

	/// <summary>
	/// Called from the result window's SetScore. Start is re-enabled in every case, but a zero
	/// score skips crediting and auto-roll. E.g. with bigwinRate 20, allRate 25 gets the big-win
	/// effect and a 3 s wait before the next auto roll, and allRate 10 gets the count-up and 1.2 s.
	/// </summary>
	public void OnClickGetScore(double score) {
		SetCanStart(0);
		if (score != 0) {
			if (lastRecordRoll.allRate >= bigwinRate) {
				ShowBigWin(lastRecordRoll.allRate, true);
			} else {
				StartCoroutine(ChangeWin(score));
			}

			ChangeGold(score);

			StartCoroutine(WaitRoll(lastRecordRoll.allRate >= bigwinRate ? 3 : 1.2f));
		}
	}
	#endregion

	/// <summary>
	/// big is the round's allRate. With an extra score, both the coin shower and the marker play.
	/// Otherwise, rates below maxBigWin get only coins and higher rates only the marker; e.g. with
	/// maxBigWin 50, rate 30 shows coins. Passing show = false just hides the marker.
	/// </summary>
	private void ShowBigWin(int big, bool show = false) {

		if (show) {

			//如果 有小玛丽
			if (lastRecordRoll.xmlScore > 0) {
				StartCoroutine(WaitBigWin());


				if (SHZResultController.UI != null) {
					SHZResultController.UI.ShowBigWin(show);
				}
			} else {
				if (big < maxBigWin) {
					StartCoroutine(WaitBigWin());
				} else if (big >= maxBigWin) {
					if (SHZResultController.UI != null) {
						SHZResultController.UI.ShowBigWin(show);
					}
				}
			}

		} else {
			if (SHZResultController.UI != null) {
				SHZResultController.UI.ShowBigWin(show);
			}
		}
	}

	/// <summary>
	/// Plays 20 coin sounds 0.1 s apart, about 2 s, then disables the pool component while leaving
	/// its object active.
	/// </summary>
	IEnumerator WaitBigWin() {
		coinPool.gameObject.SetActive(true);
		coinPool.enabled = true;
		for (int i = 20; i > 0; i--) {
			yield return new WaitForSeconds(0.1f);
			SoundManager.PlaySound("coin", 5f);
		}
		coinPool.enabled = false;
	}

	/// <summary>
	/// Each step adds a fifth of what remains, so the remainder shrinks by 4/5 per step. For a
	/// score of 1000 the label reads 200, 360, 488, and so on, reaching about 893 after 10 steps;
	/// the last line then shows the exact score.
	/// </summary>
	IEnumerator ChangeWin(double score) {
		StartCoroutine(pengcoin.Pen());

		Winlable.gameObject.SetActive(true);
		Winlable.text = "$0";
		double v = 0;
		double rdif = score;
		for (int i = 0; i < 10; i++) {



			double last = rdif;
			rdif /= 5f;
			v += (rdif);
			// Drops the fractional part so the running label shows whole units.
			Winlable.text = "$" + GameManager.GetDoubStr(v - (v % 1)).ToString();
			rdif = last - rdif;


			yield return new WaitForSeconds(0.07f);
		}
		Winlable.text = "$" + GameManager.GetDoubStr(score);

		yield return new WaitForSeconds(1);
		Winlable.gameObject.SetActive(false);
	}




	#region 图片行为
	/// <summary>
	/// Reads the symbol in row-major order over 3 rows of 5 columns, e.g. x = 1, y = 3 gives index
	/// 8. Returns -1 while there is no result.
	/// </summary>
	private int GetIndexByMap(int x, int y) {
		if (lastRecordRoll == null) {
			Debug.LogError("未赋值");
			return -1;
		}
		int index = x * 5 + y;
		return lastRecordRoll.map[index];
	}
	#endregion

	/// <summary>
	/// Resets the board for a new round: all pay lines are hidden, cell animations are cleared and
	/// the win label is zeroed.
	/// </summary>
	private void Clear() {
		int childCount = lineGrid.childCount;
		for (int i = 0; i < childCount; i++) {
			lineGrid.GetChild(i).gameObject.SetActive(false);
		}
		actionMap.Clear();

		winText.text = "0";
	}

	#region 排行相关回调



	public void OnClickRank() {
		RankController.ShowView();
	}
	#endregion

	public MyToggle soundToggle;

	public void OnClickSound() {
		// Switches sound, music and the game's own sounds together between 0.8 and 0.
		if (soundToggle.isOn) {
			SoundManager.SetSound(0.8f);
			SoundManager.SetMusic(0.8f);
			sHZSound.SetAllSound(0.8f);
		} else {
			SoundManager.SetSound(0);
			SoundManager.SetMusic(0);
			sHZSound.SetAllSound(0);
		}
	}

	public void OnClickDaili() {
		BackController.ShowView();
	}

	public void OnClickSet() {
		SetController.ShowView(true);
	}
}

/*
 * Plays frame-sequence animations through the PlayResourcesTexture on the same object, setting
 * frame count, sprite path and looping for each status. PlayAction picks the clip: win and fail
 * play a one-shot clip and register a follow-up clip as the callback; ready registers the looping
 * idle clip; idle and openBet go straight to idle. The win follow-up registers baseui.Close, so
 * Init must run before a win plays.
 */
using UnityEngine;

public class SHZMan2Action : MonoBehaviour {
	public enum Status {
		ready = 0,
		idel = 1,
		openBet = 2,
		win = 3,
		fail = 4,
	}

	[HideInInspector]
	public PlayResourcesTexture pt;
	Status status;
	SHZBetSizeUI baseui;
	float nowTime;
	private void Awake() {
		print("awake");
		pt = GetComponent<PlayResourcesTexture>();
		pt.startWith = 1;
		pt.enabled = false;
		pt.OnFinishHide = false;
		nowTime = Time.time - 1;
		pt.enabled = false;
	}

	public void Init(SHZBetSizeUI baseui) {
		print("init");
		this.baseui = baseui;
	}

	public void PlayAction(Status status) {
		this.status = status;
		switch (status) {
		case Status.win: PlayWin(); break;
		case Status.fail: PlayFail(); break;
		case Status.ready: PlayReady(); break;
		default: PlayIdle(); break;
		}
	}
	/// <summary>
	/// Looping clip used for idle and openBet. The player is switched off while its settings change
	/// and back on afterwards.
	/// </summary>
	void PlayIdle() {
		pt.enabled = false;
		pt.spriteCount = 24;
		pt.spriteBasePath = ("shz/man2/gamesshzresxyxman2man2_action2_0");
		pt.loop = true;
		pt.enabled = true;
	}

	void PlayReady() {
		pt.spriteCount = 26;
		pt.spriteBasePath = ("shz/man2/gamesshzresxyxman2man2_action3_0");
		pt.loop = false;
		pt.SetCallBack(PlayIdle);
	}
	void PlayWin() {
		pt.enabled = false;
		pt.spriteCount = 8;
		pt.spriteBasePath = ("shz/man2/gamesshzresxyxman2man2_action4_0");
		pt.loop = false;
		pt.SetCallBack(LaterWin);
		pt.enabled = true;
	}

	/// <summary>
	/// Second stage of a win: registers baseui.Close as the callback, which throws if Init was
	/// never called.
	/// </summary>
	void LaterWin() {
		pt.spriteCount = 12;
		pt.spriteBasePath = ("shz/man2/gamesshzresxyxman2man2_action5_0");
		pt.loop = false;
		pt.SetCallBack(baseui.Close);
	}

	void PlayFail() {
		pt.enabled = false;
		pt.spriteCount = 8;
		pt.spriteBasePath = ("shz/man2/gamesshzresxyxman2man2_action4_0");
		pt.loop = false;
		pt.SetCallBack(LaterFail);
		pt.enabled = true;
	}

	void LaterFail() {
		pt.spriteCount = 24;
		pt.spriteBasePath = ("shz/man2/gamesshzresxyxman2man2_action4_0");
		pt.loop = false;
		pt.SetCallBack(PlayIdle);
	}
}

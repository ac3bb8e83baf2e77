/*
 * Runs the client table screen for a mahjong game with up to four seats. It binds scene children
 * to fields once, turns server messages into calls on the four MJPlayer views, and sends the local
 * player's requests through MyClient. Those messages cover the room snapshot, deal, draw, discard,
 * claims, dingque, ready and leave. Static RoomInfo holds the room state these handlers share;
 * they set status to 0 on Awake, 1 on a dingque request, 2 on a discard turn and 3 on a round
 * result. UpdatePlayers maps server seat numbers to view indices so the reference player, normally
 * the local user, sits at index 0. GetFindChild must run before any other member, because all of
 * them read the fields it fills.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DraveRia;
using MY;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;

public class MJGameUI : GameUIBase
{
	/// <summary>
	/// Current time-scale factor. ChangeTimeScale flips it between 1 and 2 together with
	/// Time.timeScale.
	/// </summary>
	public int scale = 1;

	public Transform dingqueobj;

	public MJStart mjstart;

	/// <summary>
	/// Start-screen anchors taken from the children of "poss". SetStartPlayersPos pairs them with
	/// players by list index.
	/// </summary>
	public List<Transform> p0 = new List<Transform>();

	public NMJCore core;

	public ShowLaizi showlaizi;

	public GameObject center;

	public GameObject invite;

	public Flag flag;

	public NumSet reducetime;

	public Text versionText;

	public Text roomId;

	public Text time;

	public Text jushu;

	public Text difen;

	public Text shengyu;

	public Text ersan;

	public Text sansi;

	public Text ersi;

	public Image xiezhan;

	public SetTingHU SetTinghu;

	public MJAction action;

	public List<GameObject> dongnanxibei = new List<GameObject>();

	public NMJCard followCard;

	private float lastReadyTime = -1f;

	public LaizeSet laizi;

	public MJPlayer nowFirstPlayer;

	public Button clearDesk;

	public Button ready;

	public Button cancleReady;

	public Button errenkais;

	public Button sanrenkais;

	public Button jiesan;

	public Button tuichu;

	public Button dingqueWan;

	public Button dingqueTiao;

	public Button dingqueTong;

	/// <summary>
	/// Card last drawn or discarded, or the snapshot's last played card on reconnect. Automatic hu
	/// and peng requests in ShowAction use it as their target card.
	/// </summary>
	public int OperaPai;

	public bool reconnect;

	public bool canPlay;

	public bool canAction;

	/// <summary>
	/// The four seat views. GetFindChild sets each view's localIndex equal to its list index, and
	/// index 0 is the view bound to MJAction.
	/// </summary>
	public List<MJPlayer> players = new List<MJPlayer>();

	/// <summary>
	/// Layout-time local positions of the seat views, captured in Awake and restored by
	/// RePlayersPos.
	/// </summary>
	private List<Vector2> starP = new List<Vector2>();

	/// <summary>
	/// Number of players whose hu was restored from a snapshot. NewPlay resets it to 0.
	/// </summary>
	public int huindex;

	private float rlogTime;

	/// <summary>
	/// Time.time of the last GPS refresh. Setting it 11 seconds in the past makes Update send a
	/// refresh on the next frame.
	/// </summary>
	private float now;

	private void Awake()
	{
		// This must come first: the loop below reads players, which is empty until GetFindChild
		// fills it.
		GetFindChild();
		SetBG();
		for (int i = 0; i < players.Count; i++)
		{
			starP.Add(players[i].transform.localPosition);
		}
		RoomInfo.status = 0;
	}

	private void OnEnable()
	{
		rlogTime = Time.time;
		// The first enabled instance registers itself as the controller's UI, and a later one does
		// not replace it.
		if (MJGameController.UI == null)
		{
			MJGameController.UI = this;
		}
		// Init hides every seat view and resets it before the saved hand-card skin is applied.
		Init();
		SetHandCard();
		if (!isHuifang)
		{
			SoundManager.PlayMusic("mjSound/game_back");
		}
	}

	private void Update()
	{
		// This local shadows the field of the same name; the 10-second GPS throttle below uses
		// this.now.
		DateTime now = DateTime.Now.ToLocalTime();
		time.text = now.ToString("HH:mm:ss");
		// GPS is refreshed at most every 10 seconds, and only when RoomInfo.type is 2 and this is
		// not a replay.
		if (Time.time - this.now >= 10f && RoomInfo.type == 2 && !isHuifang)
		{
			this.now = Time.time;
			UpdateGpsReq();
		}
	}

	public void GetFindChild()
	{
		// The Bgs check makes lookups and listener registration run only once, so calling this
		// again only repeats action.FindChild.
		if (Bgs == null)
		{
			Bgs = base.transform.Find("bgs").GetComponent<Image>();
			Transform top = base.transform.Find("top");
			gps = top.Find("gps").GetComponent<Button>();
			gps.onClick.AddListener(OnClickGPS);
			huifangUI = base.transform.Find("HuiFangUI").GetComponent<HuiFangUI>();
			mjstart = base.transform.Find("mjStart").GetComponent<MJStart>();
			core = GetComponent<NMJCore>();
			showlaizi = base.transform.Find("showlaizi").GetComponent<ShowLaizi>();
			Transform menue = base.transform.Find("Menue");
			center = menue.transform.Find("center").gameObject;
			invite = top.Find("invite").gameObject;
			dingqueobj = base.transform.Find("dingque");
			flag = base.transform.Find("flag").GetComponent<Flag>();
			reducetime = center.transform.Find("time").GetComponent<NumSet>();
			versionText = menue.transform.Find("version").GetComponent<Text>();
			roomId = menue.transform.Find("roomid").GetComponent<Text>();
			time = menue.transform.Find("time").GetComponent<Text>();
			jushu = center.transform.Find("changci").GetComponent<Text>();
			difen = center.transform.Find("fen").GetComponent<Text>();
			shengyu = center.transform.Find("shengyu").GetComponent<Text>();
			Transform playersRoot = base.transform.Find("players");
			ersan = playersRoot.Find("ersan").Find("ersan").GetComponent<Text>();
			sansi = playersRoot.Find("sansi").Find("sansi").GetComponent<Text>();
			ersi = playersRoot.Find("ersi").Find("ersi").GetComponent<Text>();
			xiezhan = menue.Find("xiezhan").GetComponent<Image>();
			SetTinghu = base.transform.Find("SetTingHU").GetComponent<SetTingHU>();
			action = base.transform.Find("Action").GetComponent<MJAction>();
			followCard = base.transform.Find("followcard").GetComponent<NMJCard>();
			laizi = center.transform.Find("Image").GetComponent<LaizeSet>();
			clearDesk = Bgs.transform.Find("bg").GetComponent<Button>();
			clearDesk.onClick.AddListener(ClearDesk);
			Transform startButtons = top.Find("startButton");
			ready = startButtons.Find("readyButton").GetComponent<Button>();
			// The ready and cancel buttons share ReqReady and pass 1 and 0 as the ready flag.
			ready.AddOnClickListener(ReqReady, 1);
			cancleReady = startButtons.Find("cancleReady").GetComponent<Button>();
			cancleReady.AddOnClickListener(ReqReady, 0);
			errenkais = startButtons.Find("errenkais").GetComponent<Button>();
			sanrenkais = startButtons.Find("sanrenkais").GetComponent<Button>();
			jiesan = startButtons.Find("jiesan").GetComponent<Button>();
			jiesan.onClick.AddListener(OnClickLeaveRoom);
			tuichu = startButtons.Find("tuichu").GetComponent<Button>();
			tuichu.onClick.AddListener(OnClickLeaveRoom);
			dingqueWan = dingqueobj.transform.Find("Button").GetComponent<Button>();
			// The three dingque buttons send que values 0, 10 and 20.
			dingqueWan.AddOnClickListener(ReqDingque, 0);
			dingqueTiao = dingqueobj.transform.Find("Button1").GetComponent<Button>();
			dingqueTiao.AddOnClickListener(ReqDingque, 10);
			dingqueTong = dingqueobj.transform.Find("Button2").GetComponent<Button>();
			dingqueTong.AddOnClickListener(ReqDingque, 20);
			Transform poss = playersRoot.Find("poss");
			for (int i = 0; i < poss.childCount; i++)
			{
				p0.Add(poss.GetChild(i));
			}
			// The first four children of "players" are taken as seat views, so those objects must
			// stay first in hierarchy order; the other named children come after them.
			for (int j = 0; j < 4; j++)
			{
				players.Add(playersRoot.GetChild(j).GetComponent<MJPlayer>());
				players[j].localIndex = j;
			}
			action.player = players[0];
			Transform direction = center.transform.Find("direction");
			for (int k = 0; k < direction.childCount; k++)
			{
				dongnanxibei.Add(direction.GetChild(k).gameObject);
			}
		}
		action.FindChild();
	}

	/// <summary>
	/// Applies a full room snapshot, as on joining or reconnecting, and rebuilds the screen to
	/// match the room's current phase.
	/// </summary>
	public void GetRoomInfo(JSONObject data)
	{
		canPlay = false;
		foreach (MJPlayer player in players)
		{
			player.info = new PlayerInfo();
		}
		// Backdates the GPS timer so a refresh goes out right after the snapshot.
		now = Time.time - 11f;
		CommonController.ShowLog(false);
		CommonController.ShowMessage("");
		SCMJRoomInfo roomData = data.DeserializeObject<SCMJRoomInfo>();
		RoomInfo.roomNum = roomData.roomNum;
		RoomInfo.status = roomData.nowState;
		RoomInfo.roomType = roomData.roomType;
		RoomInfo.baseCost = roomData.baseCost;
		RoomInfo.nowRound = roomData.nowRound;
		RoomInfo.maxRound = roomData.maxRound;
		RoomInfo.payType = roomData.isEachGive;
		RoomInfo.laizi = roomData.laizi;
		CloseAllStatus();
		SetMenue();
		// In the playing phase, table state is cleared here before ReadPlayer assigns the new
		// player data to the views.
		if (RoomInfo.status == 2)
		{
			NewPlay();
		}
		RoomInfo.players.Clear();
		ReadPlayer(roomData.players);
		// During play or the round result, seat numbers in RoomInfo.players are renumbered for
		// two- and three-player tables.
		if (RoomInfo.status == 2 || RoomInfo.status == 3)
		{
			ChangePlayerSetNo();
		}
		laizi.SetCard(RoomInfo.laizi);
		switch ((MJState)roomData.nowState)
		{
		case MJState.waiting:
			// Shows the ready or cancel button according to the local view's isReady.
			SetZhunBeiStatus((players[0].info.isReady == 1) ? 1 : 0);
			if (RoomInfo.nowRound == 0)
			{
				// Round 0 means no hand has been dealt yet, so the views use the start-screen
				// layout.
				SetStartPlayersPos();
			}
			break;
		case MJState.dingque:
		{
			// Builds a dingque request from the snapshot's times and feeds it through the live
			// handler, so reconnect and live play share one path.
			SCMJNeedDingque needDingque = new SCMJNeedDingque();
			needDingque.leftTime = roomData.leftTime;
			needDingque.allTime = roomData.allTime;
			ResNeedDingque(JSONObject.GetJson(needDingque));
			break;
		}
		case MJState.playIng:
			RePlayersPos();
			OperaPai = roomData.lastPlayCards;
			// A positive lastCPUID marks that player's last move as a claim, and the discard flag
			// is hidden. Otherwise the flag goes back on the last discarder, who may be absent,
			// hence the null-conditional call.
			if (roomData.lastCPUID > 0)
			{
				FindPlayerByID(roomData.lastCPUID).peng = true;
				flag.gameObject.SetActive(false);
			}
			else
			{
				FindPlayerByID(roomData.lastPlayUID)?.SetReLogFlag();
			}
			// If the player whose turn it is also owns the pending action, the turn is replayed as
			// a discard request. Otherwise a pending claim is re-shown only when it belongs to the
			// local user.
			if (roomData.nowActivityPlayer == roomData.nowActionPlayer)
			{
				SCMJNeedChupaiInfo needChupai = new SCMJNeedChupaiInfo();
				needChupai.uid = roomData.nowActivityPlayer;
				needChupai.leftTime = roomData.leftTime;
				needChupai.allTime = roomData.allTime;
				NeedChupai(JSONObject.GetJson(needChupai));
				FindPlayerByID(needChupai.uid).GetDic();
			}
			else if (roomData.nowAction.uid == GameManager.user.uid)
			{
				roomData.nowAction.leftTime = roomData.leftTime;
				ShowAction(JSONObject.GetJson(roomData.nowAction));
			}
			foreach (MJPlayer huPlayer in players)
			{
				if (huPlayer.info.hus.Count != 0)
				{
					huindex++;
					// HuIndex receives the first hu's round plus one and the uid of the player who
					// dealt the winning tile; for example, huRound 0 gives 1.
					FindPlayerByID(huPlayer.info.uid).HuIndex(huPlayer.info.hus[0].huRound + 1, huPlayer.info.uid, huPlayer.info.hus[0].dianpaouid);
				}
			}
			SetHuiFang(false);
			break;
		case MJState.singleResult:
			UnityEngine.Debug.Log("小结算阶段");
			SetHuiFang(false);
			jiesan.gameObject.SetActive(false);
			invite.gameObject.SetActive(false);
			tuichu.gameObject.SetActive(false);
			break;
		case MJState.dissolving:
			break;
		case MJState.dissolved:
			break;
		}
		// Re-lays out the button grid after buttons were shown or hidden.
		jiesan.transform.parent.GetComponent<MyGrideUpdate>().RePostion(true);
	}

	private void ReadPlayer(List<SCMJPlayerInfo> infos)
	{
		// Replaces the whole list, then remaps every seat view.
		RoomInfo.players = new List<PlayerInfo>();
		foreach (SCMJPlayerInfo info in infos)
		{
			PlayerInfo playerInfo = ReadOncePlayer(info);
			RoomInfo.players.Add(playerInfo);
		}
		UpdatePlayers();
	}

	public void SetMenue()
	{
		// Club auto rooms show a generic label instead of the room number.
		if (RoomInfo.isClubZidong == 0)
		{
			roomId.text = "房号:" + RoomInfo.roomNum;
		}
		else
		{
			roomId.text = "俱乐部房间";
		}
		// The remaining-tile count restarts at 108 until GetCard sends the live count.
		shengyu.text = "剩余 " + MyText.SetOrange(108.ToString()) + " 张";
		// Room types 0 and 2 show only the current round; other types show current/max, such as
		// "3/8".
		if (RoomInfo.roomType == 0 || RoomInfo.roomType == 2)
		{
			jushu.text = "局数: " + MyText.SetOrange(RoomInfo.nowRound.ToString());
		}
		else
		{
			jushu.text = "局数: " + MyText.SetOrange(RoomInfo.nowRound + "/" + RoomInfo.maxRound);
		}
	}

	public void ReqReady(int ready)
	{
		PlayerReadyInfo playerReadyInfo = new PlayerReadyInfo();
		playerReadyInfo.uid = GameManager.user.uid;
		playerReadyInfo.isReady = ready;
		playerReadyInfo.roomNum = RoomInfo.roomNum;
		MyClient.ins.Send(MsgEnum.SCMJReady, playerReadyInfo);
	}

	public void ResNeedDingque(JSONObject data)
	{
		// Status 1 marks the dingque phase, the phase before play.
		RoomInfo.status = 1;
		SCMJNeedDingque needDingque = data.DeserializeObject<SCMJNeedDingque>();
		SetDelayTime(needDingque.leftTime);
		dingqueobj.gameObject.SetActive(true);
		foreach (MJPlayer player in players)
		{
			player.ResNeedDingque();
		}
	}

	public void ReqDingque(int que)
	{
		SCMJDingqueInfo dingqueInfo = new SCMJDingqueInfo();
		dingqueInfo.uid = GameManager.user.uid;
		dingqueInfo.roomNum = RoomInfo.roomNum;
		dingqueInfo.que = que;
		MyClient.ins.Send(MsgEnum.SCMJDingque, dingqueInfo);
	}

	public void ResDingque(JSONObject data)
	{
		SCMJDingqueInfo dingqueInfo = data.DeserializeObject<SCMJDingqueInfo>();
		FindPlayerByID(dingqueInfo.uid).ResDingque(dingqueInfo.que);
		if (dingqueInfo.uid == GameManager.user.uid)
		{
			// Only the local user's choice closes the dingque panel. For any player, the direction
			// marker at that player's view index is then hidden.
			dingqueobj.gameObject.SetActive(false);
		}
		dongnanxibei[FindPlayerByID(dingqueInfo.uid).localIndex].gameObject.SetActive(false);
	}

	/// <summary>
	/// Hides every pre-game button, plus the parent objects of the ersan, sansi and ersi labels.
	/// </summary>
	private void CloseAllStatus()
	{
		invite.gameObject.SetActive(false);
		jiesan.gameObject.SetActive(false);
		tuichu.gameObject.SetActive(false);
		errenkais.gameObject.SetActive(false);
		sanrenkais.gameObject.SetActive(false);
		ready.gameObject.SetActive(false);
		cancleReady.gameObject.SetActive(false);
		ersan.transform.parent.gameObject.SetActive(false);
		ersi.transform.parent.gameObject.SetActive(false);
		sansi.transform.parent.gameObject.SetActive(false);
	}

	/// <summary>
	/// For 0, shows ready plus either dissolve or leave; for 1, shows cancel and hides both. Any
	/// other value hides both ready and cancel.
	/// </summary>
	public void SetZhunBeiStatus(int isReady)
	{
		invite.gameObject.SetActive(value: true);
		ready.gameObject.SetActive(isReady == 0);
		cancleReady.gameObject.SetActive(isReady == 1);
		if (isReady == 0)
		{
			MJPlayer self = players.Find((MJPlayer go) => go.info.uid == GameManager.user.uid);
			// Dissolve is offered when the local user has no seat view, or owns the room and it is
			// not a club auto room; everyone else gets leave.
			if (self == null || (self.info.isHouseOwner == 1 && RoomInfo.isClubZidong == 0))
			{
				jiesan.gameObject.SetActive(value: true);
			}
			else
			{
				tuichu.gameObject.SetActive(value: true);
			}
			// -1 hides both early-start buttons.
			CanStartPlay(-1);
		}
		else if (isReady == 1)
		{
			tuichu.gameObject.SetActive(value: false);
			jiesan.gameObject.SetActive(value: false);
		}
		jiesan.transform.parent.GetComponent<MyGrideUpdate>().RePostion(true);
	}

	public void SetZIDong(JSONObject data)
	{
		FindPlayerByID(data.GetInt("uid")).SetTuoguan(data.GetInt("iszidong"));
	}

	public void SingleResult(JSONObject data)
	{
		// Status 3 marks the round-result phase, which OnClickLeaveRoom and IsZiDongTuichu check.
		RoomInfo.status = 3;
		SCMJSingleResultInfo resultInfo = data.DeserializeObject<SCMJSingleResultInfo>();
		MJSingleResultController.ShowView();
		MJSingleResultController.UI.Get(resultInfo);
	}

	public void ResDissOnline(JSONObject data)
	{
		DissOnlineInfo info = data.DeserializeObject<DissOnlineInfo>();
		// isOnline 1 maps to type 0, and any other value maps to 1.
		Diaoxian((int)info.uid, (info.isOnline == 1) ? 0 : 1);
	}

	public void SetGps(Dictionary<DataKey, DataValue> dic)
	{
	}

	public void SetStartGps(Dictionary<DataKey, DataValue> dic)
	{
	}

	public void Init()
	{
		mjstart.gameObject.SetActive(value: false);
		flag.gameObject.SetActive(value: false);
		SetHuiFang(false);
		laizi.gameObject.SetActive(value: false);
		foreach (MJPlayer player in players)
		{
			player.Init();
			player.gameObject.SetActive(value: false);
		}
		SetTinghu.Init();
		action.CloseAction();
	}

	public void ChooseStart(int choose)
	{
		JSONObject json = new JSONObject();
		json.AddField("uid", GameManager.user.uid);
		json.AddField("roomNum", RoomInfo.roomNum);
		json.AddField("choose", choose);
		MyClient.ins.Send(MsgEnum.SCMJFowardApplyStart, json);
	}

	public void ResReady(JSONObject data)
	{
		PlayerReadyInfo playerReadyInfo = data.DeserializeObject<PlayerReadyInfo>();
		// An unknown uid logs an error and switches auto-play off before returning.
		if (FindPlayerByID(playerReadyInfo.uid) == null)
		{
			UnityEngine.Debug.LogError("没找到玩家");
			GameManager.ins.SetZiDong(false);
			return;
		}
		FindPlayerByID(playerReadyInfo.uid).SetReady(playerReadyInfo.isReady);
		// Other players' ready messages only update their own seat marker.
		if (playerReadyInfo.uid != GameManager.user.uid)
		{
			return;
		}
		if (null != MJSingleResultController.UI)
		{
			MJSingleResultController.UI.gameObject.SetActive(value: false);
		}
		if (RoomInfo.nowRound == 0)
		{
			// The local ready/cancel buttons are switched only before the first deal.
			SetZhunBeiStatus(playerReadyInfo.isReady);
		}
	}

	public void PlayerReady(int uid, int isReady)
	{
		FindPlayerByID(uid).SetReady(isReady);
	}

	public void CloseAllReady()
	{
		foreach (MJPlayer player in players)
		{
			player.ready.gameObject.SetActive(value: false);
		}
		CloseAllStatus();
	}

	public void SetZhuang()
	{
		// The dealer is the first RoomInfo entry with zhuang set to 1. All markers are cleared
		// before that one is set.
		long uid = RoomInfo.players.Find((PlayerInfo go) => go.zhuang == 1).uid;
		foreach (MJPlayer player in players)
		{
			player.SetZhuang(state: false);
		}
		FindPlayerByID(uid).SetZhuang(state: true);
	}

	public void SetDelayTime(int delay)
	{
		reducetime.SetChange("", delay, false, "NumBers/clockNum");
	}

	public void Shaertofriend()
	{
		ShaertofriendIsWeixin(isWeixin: true);
	}

	public void ShaertofriendByXianliao()
	{
		ShaertofriendIsWeixin(isWeixin: false);
	}

	private void ShaertofriendIsWeixin(bool isWeixin)
	{
	}

	private void ShareClubToFriends(bool isWeixin)
	{
		CommonController.ShowMessage("分享功能仅安卓苹果手机上可用", 2f);
	}

	public void OnClickChat()
	{
		ChatController.ShowView(false);
	}

	public void OnClick()
	{
		UnityEngine.Debug.Log("down");
		foreach (NMJCard handCard in FindPlayerByID(GameManager.user.uid).handCards)
		{
			handCard.InitPos();
		}
		SetTinghu.CloseTing();
	}

	/// <summary>
	/// Time.timeScale is global, so the 2x setting also speeds up coroutine waits such as those in
	/// Fapai.
	/// </summary>
	public void ChangeTimeScale()
	{
		if (scale == 1)
		{
			Time.timeScale = 2f;
			scale = 2;
		}
		else
		{
			Time.timeScale = 1f;
			scale = 1;
		}
	}

	public void SetFlagPos(Vector3 pos)
	{
		flag.gameObject.SetActive(value: true);
		flag.SetPos(pos);
	}

	public void SetStartPlayersPos()
	{
		// Sets world positions from the anchors, while RePlayersPos restores local positions.
		for (int i = 0; i < p0.Count; i++)
		{
			players[i].transform.position = p0[i].transform.position;
		}
		center.gameObject.SetActive(value: false);
		StartGpsReq();
	}

	public void RePlayersPos()
	{
		for (int i = 0; i < starP.Count; i++)
		{
			players[i].transform.localPosition = starP[i];
		}
		center.gameObject.SetActive(value: true);
	}

	public void CanStartPlay(int can)
	{
		errenkais.gameObject.SetActive(value: false);
		sanrenkais.gameObject.SetActive(value: false);
		// 2 shows the two-player start button and 3 shows the three-player one. Any other value,
		// such as -1, leaves both hidden.
		if (can == 2)
		{
			print("可以二人开始");
			errenkais.gameObject.SetActive(value: true);
		}
		else if (can == 3)
		{
			sanrenkais.gameObject.SetActive(value: true);
		}
		jiesan.transform.parent.GetComponent<MyGrideUpdate>().RePostion(true);
	}

	public void ResPlayerJoin(JSONObject data)
	{
		SCMJPlayerInfo info = data.DeserializeObject<SCMJPlayerInfo>();
		PlayerInfo playerInfo = ReadOncePlayer(info);
		CommonController.ShowMessage("玩家 " + MyText.SetBlue(playerInfo.nickname) + " 加入房间", 2f);
		// The new player is appended and all views are remapped, so seats stay relative to the
		// local user.
		RoomInfo.players.Add(playerInfo);
		UpdatePlayers();
		SoundManager.PlaySound("DZSound/common/maopao", 5f);
		StartGpsReq();
	}

	/// <summary>
	/// Copies a server player record into a PlayerInfo. score and allScore both come from allScore,
	/// and tempScore and allScore are cast to int.
	/// </summary>
	private PlayerInfo ReadOncePlayer(SCMJPlayerInfo info)
	{
		PlayerInfo playerInfo = new PlayerInfo
		{
			uid = info.uid,
			ingot = info.ingot,
			score = info.allScore,
			gold = info.gold,
			headUrl = info.headUrl,
			isReady = info.isReady,
			que = info.que,
			isOnline = info.isOnline,
			isHouseOwner = info.isHouseOwner,
			nickname = info.nickName,
			seatNo = info.seatNum
		};
		playerInfo.handcards.AddRange(info.nowHandCard);
		playerInfo.iszidong = info.iszidonging;
		playerInfo.deskcards.AddRange(info.lastPlayCard);
		playerInfo.tempScore = (int)info.tempScore;
		playerInfo.allScore = (int)info.allScore;
		playerInfo.cpgs = info.actions;
		// This assignment replaces the deskcards list filled two lines above with the server's
		// deskCards list.
		playerInfo.deskcards = info.deskCards;
		playerInfo.hus = info.hus;
		return playerInfo;
	}

	public void PlayerLeave(Dictionary<DataKey, DataValue> info)
	{
	}

	/// <summary>
	/// Maps every RoomInfo player to a seat view by seat offset from a reference player, then
	/// refreshes all views.
	/// </summary>
	public void UpdatePlayers()
	{
		// A previous reference player who was not the local user, while the local user is now in
		// the room, means the old mapping is stale. All views are emptied before remapping.
		if (nowFirstPlayer != null && nowFirstPlayer.info.uid != GameManager.user.uid && RoomInfo.players.Find((PlayerInfo go) => go.uid == GameManager.user.uid) != null)
		{
			foreach (MJPlayer player in players)
			{
				player.SetPlayer(null);
				player.UpdatePlayer();
			}
		}
		int count = players.Count;
		PlayerInfo playerInfo = RoomInfo.players.Find((PlayerInfo go) => go.uid == GameManager.user.uid);
		if (playerInfo == null)
		{
			// With no local user in the room, the reference is the first entry whose seat number
			// is above -1.
			int minSeat = -1;
			foreach (PlayerInfo info in RoomInfo.players)
			{
				if (info.seatNo > minSeat)
				{
					playerInfo = info;
					break;
				}
			}
		}
		if (playerInfo == null)
		{
			return;
		}
		int seatNo = playerInfo.seatNo;
		foreach (PlayerInfo info in RoomInfo.players)
		{
			int index = 0;
			// The offset wraps around the view count. With 4 views and reference seat 2: seat 3
			// gives index 1, seat 0 gives 4-(2-0)=2, and seat 1 gives 3.
			index = ((info.seatNo < seatNo) ? (count - (seatNo - info.seatNo)) : (info.seatNo - seatNo));
			FindPlayerByLocalIndex(index).SetPlayer(info);
		}
		nowFirstPlayer = FindPlayerByID(playerInfo.uid);
		foreach (MJPlayer player in players)
		{
			player.UpdatePlayer();
		}
		// The start prompt on view 0 is updated only in the waiting phase, and only when the local
		// user has a view.
		if (RoomInfo.status != 0)
		{
			return;
		}
		MJPlayer self = FindPlayerByID(GameManager.user.uid);
		if (self != null && self.info.isReady == 0)
		{
			players[0].NeedKaishi(need: true);
		}
		else if (self != null && self.info.isReady > 0)
		{
			players[0].NeedKaishi(need: false);
		}
	}

	public void GetCard(JSONObject data)
	{
		SCMJGetCardInfo cardInfo = data.DeserializeObject<SCMJGetCardInfo>();
		// A draw closes any open claim panel before the card is added to that player's hand.
		action.CloseAction();
		OperaPai = cardInfo.card;
		FindPlayerByID(cardInfo.uid).GetCard(cardInfo.card);
		shengyu.text = "剩余 " + MyText.SetOrange(cardInfo.leftCardsCount.ToString()) + " 张";
	}

	public void NeedChupai(JSONObject data)
	{
		// Status 2 marks the playing phase. The turn marker and countdown move to the requested
		// player, and only the local user gets canPlay and canAction.
		RoomInfo.status = 2;
		SCMJNeedChupaiInfo needChupai = data.DeserializeObject<SCMJNeedChupaiInfo>();
		SetWait(needChupai.uid);
		SetDelayTime(needChupai.leftTime);
		if (needChupai.uid == GameManager.user.uid)
		{
			canPlay = true;
			canAction = true;
		}
	}

	public void ChangePlayerSetNo()
	{
		// With two players, the lower seat becomes 0 and the other 2, so they sit opposite. For
		// example, seats 1 and 3 become 0 and 2.
		if (RoomInfo.players.Count == 2)
		{
			PlayerInfo mine = RoomInfo.players.Find((PlayerInfo go) => go.uid == GameManager.user.uid);
			PlayerInfo other = RoomInfo.players.Find((PlayerInfo go) => go.uid != GameManager.user.uid);
			if (mine.seatNo < other.seatNo)
			{
				mine.seatNo = 0;
				other.seatNo = 2;
			}
			else
			{
				mine.seatNo = 2;
				other.seatNo = 0;
			}
		}
		else
		{
			// Only tables of two or three players are renumbered; any other count leaves seats
			// unchanged.
			if (RoomInfo.players.Count != 3)
			{
				return;
			}
			PlayerInfo mine = RoomInfo.players.Find((PlayerInfo go) => go.uid == GameManager.user.uid);
			// The local user's next seat is taken from seat+1 or else seat+2, then renumbered to
			// seat+1, and the remaining player gets seat+3. For example, local 0 with others at 2
			// and 3 gives 0, 1 and 3.
			PlayerInfo next = RoomInfo.players.Find((PlayerInfo go) => go.seatNo == (mine.seatNo + 1) % 4);
			if (next == null)
			{
				next = RoomInfo.players.Find((PlayerInfo go) => go.seatNo == (mine.seatNo + 2) % 4);
			}
			next.seatNo = (mine.seatNo + 1) % 4;
			print("p2setno  " + next.seatNo);
			PlayerInfo last = RoomInfo.players.Find((PlayerInfo go) => go.seatNo != mine.seatNo && go.seatNo != next.seatNo);
			last.seatNo = (mine.seatNo + 3) % 4;
			print("p3setno  " + last.seatNo);
		}
	}

	public void ResGetFapai(JSONObject data)
	{
		foreach (MJPlayer player in players)
		{
			// Every seat view and the local user's wallet pay the base cost. Room type 0 charges
			// gold, 1 charges cards and 2 charges ingots.
			player.ChangeGoldOrIngot(-RoomInfo.baseCost);
		}
		if (RoomInfo.roomType == 0)
		{
			GameManager.user.gold -= RoomInfo.baseCost;
		}
		if (RoomInfo.roomType == 1)
		{
			GameManager.user.card -= RoomInfo.baseCost;
		}
		if (RoomInfo.roomType == 2)
		{
			GameManager.user.ingot -= RoomInfo.baseCost;
		}
		SCMJFapaiInfo fapaiInfo = data.DeserializeObject<SCMJFapaiInfo>();
		RoomInfo.nowRound = fapaiInfo.nowRound;
		List<int> cards1 = null;
		List<int> cards2 = null;
		List<int> cards3 = null;
		// playerCards is indexed by server seat number, so each view fetches its hand through its
		// mapped seatNo. Views 2 and 3 are read only if the list is long enough.
		List<int> myCards = fapaiInfo.playerCards[FindPlayerByLocalIndex(0).info.seatNo];
		cards1 = fapaiInfo.playerCards[FindPlayerByLocalIndex(1).info.seatNo];
		if (fapaiInfo.playerCards.Count > 2)
		{
			cards2 = fapaiInfo.playerCards[FindPlayerByLocalIndex(2).info.seatNo];
		}
		if (fapaiInfo.playerCards.Count > 3)
		{
			cards3 = fapaiInfo.playerCards[FindPlayerByLocalIndex(3).info.seatNo];
		}
		if (RoomInfo.nowRound == 1)
		{
			SoundManager.Shake();
		}
		// On the first round or in a replay, seats are renumbered and the views restored and
		// remapped before dealing.
		if (RoomInfo.nowRound == 1 || isHuifang)
		{
			ChangePlayerSetNo();
			RePlayersPos();
			UpdatePlayers();
		}
		center.gameObject.SetActive(value: true);
		mjstart.gameObject.SetActive(value: false);
		// Backdates the GPS timer so a refresh goes out on the next frame.
		now = Time.time - 11f;
		NewPlay();
		CloseAllReady();
		laizi.SetCard(RoomInfo.laizi);
		jiesan.gameObject.SetActive(value: false);
		invite.gameObject.SetActive(value: false);
		tuichu.gameObject.SetActive(value: false);
		SetCommonCard(-1);
		SetMenue();
		// A null hand for view 1 means opponents' tiles are not sent. All three opponents then
		// share a list of 13 placeholder 1s.
		if (cards1 == null)
		{
			List<int> hiddenCards = new List<int>();
			hiddenCards.Add(1);
			hiddenCards.Add(1);
			hiddenCards.Add(1);
			hiddenCards.Add(1);
			hiddenCards.Add(1);
			hiddenCards.Add(1);
			hiddenCards.Add(1);
			hiddenCards.Add(1);
			hiddenCards.Add(1);
			hiddenCards.Add(1);
			hiddenCards.Add(1);
			hiddenCards.Add(1);
			hiddenCards.Add(1);
			cards3 = (cards1 = (cards2 = hiddenCards));
		}
		cards2 = cards2 ?? new List<int>();
		cards3 = cards3 ?? new List<int>();
		int index = 0;
		// Deals round-robin, one card per view per step. At index 13 only the local view takes its
		// 14th card, calls GetDic and stops, so opponents get at most 13.
		foreach (int card in myCards)
		{
			players[0].GetCard(card, addCardOnDesk: false, flag: false);
			if (index == 13)
			{
				players[0].GetDic();
				break;
			}
			if (cards1.Count > index)
			{
				players[1].GetCard(cards1[index], addCardOnDesk: false, flag: false);
			}
			if (cards2.Count > index)
			{
				players[2].GetCard(cards2[index], addCardOnDesk: false, flag: false);
			}
			if (cards3.Count > index)
			{
				players[3].GetCard(cards3[index], addCardOnDesk: false, flag: false);
			}
			index++;
		}
		players[0].RePosition();
		// Fourteen tiles after the deal means the local player holds the extra tile, and
		// ZidongPlay is called.
		if (players[0].handCards.Count == 14)
		{
			players[0].ZidongPlay();
		}
	}

	/// <summary>
	/// Resets per-hand state: hu count, discard flag, laizi display (-1), every seat view and the
	/// ting panel.
	/// </summary>
	public void NewPlay()
	{
		huindex = 0;
		flag.gameObject.SetActive(value: false);
		laizi.SetCard(-1);
		foreach (MJPlayer player in players)
		{
			player.Init();
		}
		SetTinghu.Init();
	}

	/// <summary>
	/// After 0.5s, shows the local hand's back for 0.25s, then restores the face-up hand and lays
	/// it out again.
	/// </summary>
	private IEnumerator Fapai()
	{
		yield return new WaitForSeconds(0.5f);
		players[0].hands.gameObject.SetActive(value: false);
		players[0].bei.gameObject.SetActive(value: true);
		yield return new WaitForSeconds(0.25f);
		players[0].hands.gameObject.SetActive(value: true);
		players[0].bei.gameObject.SetActive(value: false);
		players[0].RePosition();
	}

	public void Diaoxian(int id, int type)
	{
		MJPlayer player = FindPlayerByID(id);
		// An unknown id logs an error and turns auto-play off, the same as in ResReady.
		if (player == null)
		{
			UnityEngine.Debug.LogError("没找到玩家");
			GameManager.ins.SetZiDong(false);
		}
		else
		{
			player.Diaoxian(type);
		}
	}

	public void SetCommonCard(int card)
	{
	}

	public void ResPlayCard(JSONObject data)
	{
		SCMJPlayCardSInfo playCardInfo = data.DeserializeObject<SCMJPlayCardSInfo>();
		OperaPai = playCardInfo.card;
		if (playCardInfo.uid == GameManager.user.uid)
		{
			// Only the local user's own discard closes the claim panel.
			action.CloseAction();
		}
		FindPlayerByID(playCardInfo.uid).PlayCardRes(playCardInfo.card);
	}

	public void PlayerNeedDao(Dictionary<DataKey, DataValue> dic)
	{
		int uid = (int)dic[(DataKey)"uid"];
		// The time value is read from the message but not used.
		_ = (int)dic[(DataKey)"time"];
		if (uid == GameManager.user.uid)
		{
			canPlay = true;
			UnityEngine.Debug.Log("可倒    " + RoomInfo.nowRound);
			action.CloseAction();
			action.OpenAction(9);
			if (GameManager.ins.zidong)
			{
				// Range(0, 2) on ints returns 0 or 1, so auto mode clicks dao or guo with even
				// odds.
				int roll = UnityEngine.Random.Range(0, 2);
				if (roll > 0)
				{
					UnityEngine.Debug.LogError("倒");
					action.transform.Find("dao").GetComponent<MJActionButton>().OnPointerClick(null);
				}
				else
				{
					UnityEngine.Debug.LogError("不倒    " + roll);
					action.transform.Find("guo").GetComponent<MJActionButton>().OnPointerClick(null);
				}
			}
		}
	}

	public void WaitFor(int id)
	{
		SetWait(id);
	}

	public void OnClickJieshan()
	{
		if (isHuifang)
		{
			SetHuiFang(false);
			Time.timeScale = 1f;
			WindowsManager.ToHall();
		}
	}

	public void Speak(int id, string str, int to)
	{
		FindPlayerByID(id).Speak(str, to);
	}

	/// <summary>
	/// Each of these lookups returns the first matching view, or null when none matches.
	/// </summary>
	public MJPlayer FindPlayerBySeatNum(int seatNum)
	{
		foreach (MJPlayer player in players)
		{
			if (player.info.seatNo == seatNum)
			{
				return player;
			}
		}
		return null;
	}

	public MJPlayer FindPlayerByID(long id)
	{
		foreach (MJPlayer player in players)
		{
			if (player.info.uid == id)
			{
				return player;
			}
		}
		return null;
	}

	public MJPlayer FindPlayerByLocalIndex(int num)
	{
		MJPlayer player = players.Find((MJPlayer go) => go.localIndex == num);
		if (player == null)
		{
			UnityEngine.Debug.LogError("没找到玩家 座位  " + num);
		}
		return player;
	}

	/// <summary>
	/// Clears every wait marker and direction object, then lights the ones for this player. The id
	/// must belong to a seated view.
	/// </summary>
	public void SetWait(long id)
	{
		foreach (MJPlayer player in players)
		{
			player.SetWait(state: false);
		}
		FindPlayerByID(id).SetWait(state: true);
		foreach (GameObject item in dongnanxibei)
		{
			item.gameObject.SetActive(value: false);
		}
		dongnanxibei[FindPlayerByID(id).localIndex].gameObject.SetActive(value: true);
	}

	public void ClearDesk()
	{
		SetTinghu.CloseTing();
		players[0].ReView();
		action.HideAll();
	}

	public void OnClickSet(int x)
	{
		SetController.ShowView();
	}

	public void ActionRsp(JSONObject data)
	{
		SCMJActionInfo actionInfo = data.DeserializeObject<SCMJActionInfo>();
		long auid = actionInfo.auid;
		long tuid = actionInfo.tuid;
		int type = actionInfo.type;
		int tcard = actionInfo.tcard;
		// Score changes in sc are applied by view index, so entry i goes to view i.
		for (int i = 0; i < actionInfo.sc.Count; i++)
		{
			FindPlayerByLocalIndex(i).ChangeGoldOrIngot(actionInfo.sc[i]);
		}
		if (isHuifang)
		{
			// In replays, type 4 marks the actor with 4 and the target with 24; type 14 marks only
			// the actor.
			if (type == 4)
			{
				UnityEngine.Debug.Log("id   " + auid + "  other   " + tuid);
				FindPlayerByID(auid).SetShuiying(4);
				FindPlayerByID(tuid).SetShuiying(24);
			}
			if (type == 14)
			{
				FindPlayerByID(auid).SetShuiying(14);
			}
		}
		// Type 5 only closes the panel. Listed types close it and apply the meld, and any other
		// type shows a 100-second warning and stops.
		if (type == 5)
		{
			action.CloseAction();
			return;
		}
		if (type == 1 || type == 2 || type == 3 || type == 4 || type == 9 || type == 12 || type == 13 || type == 14)
		{
			action.CloseAction();
		}
		else
		{
			UnityEngine.Debug.LogError("意外字段    :" + type);
			CommonController.ShowMessage("意外字段警告请截图    " + type, 100f);
			return;
		}
		List<int> modCards = actionInfo.aCards;
		FindPlayerByID(auid).Chipenggang(tuid, type, modCards, tcard);
		// In auto mode, after the local user's own claim, the next move is played by ZidongPlay.
		if (GameManager.ins.zidong && auid == GameManager.user.uid)
		{
			players[0].ZidongPlay();
		}
	}

	public void ShowAction(JSONObject data)
	{
		SCMJNeedActionInfo needAction = data.DeserializeObject<SCMJNeedActionInfo>();
		if (needAction.uid != GameManager.user.uid)
		{
			return;
		}
		FindPlayerByID(GameManager.user.uid).SetLeftTime(true, GameManager.user.uid);
		canAction = true;
		// canActs codes used here: 1 chi, 2 peng, 3 gang, 4 hu.
		int canChi = needAction.canActs.Contains(1) ? 1 : 0;
		int canPeng = needAction.canActs.Contains(2) ? 1 : 0;
		int canGang = needAction.canActs.Contains(3) ? 1 : 0;
		int canHu = needAction.canActs.Contains(4) ? 1 : 0;
		int leftTime = needAction.leftTime;
		SetDelayTime(leftTime);
		// Options are checked in priority order: hu, gang, peng, chi. In auto mode the first
		// available option is requested and the method returns.
		if (canHu == 1)
		{
			action.OpenAction(4);
			if (GameManager.ins.zidong)
			{
				UnityEngine.Debug.Log("碰 胡自动req");
				action.ActionReq(MJActionType.MAT_Hu, new List<int> { OperaPai }, OperaPai);
				return;
			}
		}
		if (canGang == 1)
		{
			action.OpenAction(3);
			if (GameManager.ins.zidong)
			{
				UnityEngine.Debug.Log("碰 杠自动req");
				action.ShowGang();
				// An automatic gang or chi clicks the first grid option only if it is active. An
				// inactive gang option falls through to peng.
				if (action.mygrid.transform.GetChild(0).gameObject.activeSelf)
				{
					action.mygrid.transform.GetChild(0).GetComponent<NChiGangItem>().OnClick();
					return;
				}
			}
		}
		if (canPeng == 1)
		{
			action.OpenAction(2);
			if (GameManager.ins.zidong)
			{
				UnityEngine.Debug.Log("碰 自动req");
				action.ActionReq(MJActionType.MAT_Peng, new List<int> { OperaPai }, OperaPai);
				return;
			}
		}
		if (canChi != 1)
		{
			return;
		}
		action.OpenAction(1);
		if (GameManager.ins.zidong)
		{
			UnityEngine.Debug.Log("碰 吃自动req");
			action.ShowChis();
			if (action.mygrid.transform.GetChild(0).gameObject.activeSelf)
			{
				action.mygrid.transform.GetChild(0).GetComponent<NChiGangItem>().OnClick();
			}
		}
	}

	public void GetTingHuInfo(JSONObject data)
	{
		MJGetTingHuInfo info = data.DeserializeObject<MJGetTingHuInfo>();
		FindPlayerByID(info.uid).SetHuInfos(info.hus);
	}

	public void StartGpsReq()
	{
		GameManager.ins.GetGps();
	}

	public void UpdateGpsReq()
	{
		GameManager.ins.GetGps();
	}

	public void SomeOneApplyStart(Dictionary<DataKey, DataValue> dic)
	{
		// Rebuilds the early-start vote list from scratch. A choose value of 0 also shows a
		// refusal notice with that player's name.
		mjstart.agrees.Clear();
		Dictionary<DataKey, DataValue> obj = dic;
		Dictionary<DataKey, DataValue> firstChoose = (Dictionary<DataKey, DataValue>)obj[(DataKey)"firstChoose"];
		List<DataValue> chooseInfo = (List<DataValue>)obj[(DataKey)"chooseInfo"];
		mjstart.leftTime = (int)obj[(DataKey)"leftTime"];
		mjstart.shenqingplayer.text = (string)firstChoose[(DataKey)"nickname"];
		foreach (DataValue item in chooseInfo)
		{
			Dictionary<DataKey, DataValue> choose = (Dictionary<DataKey, DataValue>)item;
			AgreePlayer agreePlayer = new AgreePlayer();
			agreePlayer.nickname = (string)choose[(DataKey)"nickname"];
			agreePlayer.uid = (int)choose[(DataKey)"uid"];
			agreePlayer.agree = (int)choose[(DataKey)"choose"];
			if (agreePlayer.agree == 0)
			{
				CommonController.ShowMessage(agreePlayer.nickname + "拒绝提前开始", 2f);
			}
			agreePlayer.headimage = (string)choose[(DataKey)"avatar"];
			mjstart.agrees.Add(agreePlayer);
		}
		mjstart.UpdatePlayer();
	}

	public void SetHandCard()
	{
		// The skin name comes from the "mjhandcard" preference, with "hand2" as default. It is
		// applied to the hand template and to every card in mjcards[0].
		players[0].hands.GetChild(0).GetComponent<Image>().sprite = Resources.Load<Sprite>("mjcards/" + PlayerPrefs.GetString("mjhandcard", "hand2"));
		if (players[0].mjcards.ContainsKey(0))
		{
			foreach (NMJCard item in players[0].mjcards[0])
			{
				item.GetComponent<Image>().sprite = Resources.Load<Sprite>("mjcards/" + PlayerPrefs.GetString("mjhandcard", "hand2"));
			}
		}
		players[0].RePosition();
	}

	public void OnClickLeaveRoom()
	{
		// In the waiting phase the request goes out at once. Room type 1 asks for a dissolve vote.
		// Other rooms book a leave after the round, except during the result phase, when the
		// request goes out at once.
		if (RoomInfo.status == 0)
		{
			ReqLeaveRoom();
			return;
		}
		UnityEngine.Debug.Log("RoomInfo.roomType: " + RoomInfo.roomType);
		if (RoomInfo.roomType == 1)
		{
			CommonController.ShowPopUp("是否申请离开房间，征求其他玩家同意后自动离开房间", ReqDissolveRoom);
		}
		else if (RoomInfo.status != 3)
		{
			CommonController.ShowPopUp("是否预约离开房间，预约成功将在本局结束后自动离开房间", IsZiDongTuichu);
		}
		else
		{
			ReqLeaveRoom();
		}
	}

	public void IsZiDongTuichu()
	{
		// Sets the flag for leaving after this round; if the result phase is already showing, the
		// request goes out at once.
		isZidongTuichu = true;
		if (RoomInfo.status == 3)
		{
			ReqLeaveRoom();
		}
	}

	public void ResLeaveRoom(JSONObject data)
	{
		int type = data.GetInt("type");
		string nickName = data.GetString("nickName");
		switch (type)
		{
		// Type 0 means the room was dissolved, so the screen returns to the hall.
		case 0:
			WindowsManager.ToHall();
			CommonController.ShowMessage("房间已被" + MyText.SetBlue(nickName) + "解散", 2f);
			break;
		case 1:
		{
			// Type 1 for the local user returns to the hall. For anyone else it removes their
			// record, resets their view and remaps the seats; other types are ignored.
			if (data.GetInt("uid") == GameManager.user.uid)
			{
				WindowsManager.ToHall();
				CommonController.ShowMessage("您已离开房间", 2f);
				break;
			}
			PlayerInfo playerInfo = RoomInfo.players.Find((PlayerInfo go) => go.uid == data.GetInt("uid"));
			RoomInfo.players.Remove(playerInfo);
			MJPlayer player = FindPlayerByID(playerInfo.uid);
			player.Init();
			player.SetPlayer(null);
			player.UpdatePlayer();
			UpdatePlayers();
			CommonController.ShowMessage(MyText.SetBlue(nickName) + "已离开房间", 2f);
			break;
		}
		}
	}
}

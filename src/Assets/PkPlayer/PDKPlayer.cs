/*
 * Drives one seat of a three-seat card table: it builds that seat's widgets, keeps the visible
 * hand and desk cards in line with the seat's PlayerInfo, and sends the local player's play, pass
 * and trusteeship requests. Server results enter through ResChupai, NeedChupai, ShowLeftHandCard
 * and ReStoreHandCards. These draw cards from a shared pool (GetInsCard), fly played cards through
 * tempGrid to desk slots, and rebuild the desk once ResGetDeskCard has counted every arrival.
 * Hints and legality checks go to PDKCore, using the table-wide last play kept in
 * PDKGameController.UI.RecordPlay and RecordType. Seat 0 (localIndex 0) is the only seat wired
 * with action buttons, so their handlers assume it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using MY;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PDKPlayer : PlayerBase
{

	public Transform handGrid;
	/// <summary>
	/// Template card cloned by GetInsCard; it is taken from the first child of handGrid in
	/// InitHandsPos, so InitHandsPos must run before any card is drawn from the pool.
	/// </summary>
	private PDKCard handcard;
	public Transform deskGrid;
	public Transform tempGrid;

	public PDKRecordcards recordcards;

	public PDKCore pdkCore;

	public PDKClocktime clock;

	public PlaySprite alarm;

	private int cardid;
	/// <summary>
	/// Index of the next suggestion in ts to raise when the hint button is pressed; NeedChupai and
	/// ReView reset it to 0.
	/// </summary>
	private int ti = 0;
	/// <summary>
	/// Scratch list of card transforms being flown to the desk in ResChupai; it is cleared at the
	/// end of each play.
	/// </summary>
	public List<Transform> childs = new List<Transform>();

	int cardsIndex = 0; //当前下标

	/// <summary>
	/// Live card objects currently in the hand, in the same order as the grid layout after
	/// RePosition.
	/// </summary>
	public List<PDKCard> handcards = new List<PDKCard>(); //牌对应的下标
	private List<PDKCard> deskcards = new List<PDKCard>();


	/// <summary>
	/// Plays that can beat the last play, as computed by PDKCore; while it holds any entry,
	/// ReqChupai refuses to pass.
	/// </summary>
	private List<CanPlayInfo> ts = new List<CanPlayInfo>();

	/// <summary>
	/// The play most recently received; ResGetDeskCard compares arrivals against its card count.
	/// </summary>
	private PDKPlayCardSInfo lastPlayCardsInfo;

	#region layout
	public GameObject yaodeqi;
	public GameObject yaobuqi;
	public GameObject shengli;
	public GameObject guan;
	public GameObject tuoguan;

	public Button headButton, chupai, tishi, buyao, closetg;

	[HideInInspector]
	public List<Transform> handPoss = new List<Transform>();
	public List<Transform> deskPoss = new List<Transform>();
	#endregion

	/// <summary>
	/// Pool of every card object this seat has created; inactive entries are free for reuse.
	/// </summary>
	List<PDKCard> pDKCards = new List<PDKCard>();

	private void FindGetChild()
	{
		headButton = transform.Find("head").GetComponent<Button>();
		headButton.onClick.AddListener(OnClickHead);

		head = headButton.transform.Find("headurl").GetComponent<RawImage>();
		nametext = headButton.transform.Find("name").GetComponent<Text>();
		goldOrIngottext = headButton.transform.Find("gold").Find("gold").GetComponent<Text>();

		num = transform.Find("guan").Find("num").GetComponent<NumSet>();
		speak = transform.Find("speak").GetComponent<Speak>();

		goldOrIngot = headButton.transform.Find("gold").Find("Image").GetComponent<Image>();


		ready = transform.Find("zhunbei").GetComponent<Image>();
		headtc = headButton.transform.Find("Slider").GetComponent<HeadTanCore>();

		handGrid = transform.Find("handGrid");
		deskGrid = transform.Find("deskGrid");
		tempGrid = transform.Find("tempcard");

		clock = transform.Find("clock").GetComponent<PDKClocktime>();

		alarm = transform.Find("alarm").GetComponent<PlaySprite>();
		shengli = transform.Find("shengli").gameObject;
		guan = transform.Find("guan").gameObject;

		// Seat 0 gets the action buttons, the selection tracker and the rule core; it returns
		// early, so it never looks up cardNum or a per-seat tuoguan.
		if (this.localIndex == 0)
		{
			recordcards = handGrid.GetComponent<PDKRecordcards>();
			pdkCore = transform.Find("core").GetComponent<PDKCore>();
			tuoguan = transform.parent.parent.Find("selftuoguan").gameObject;

			Transform action = transform.Find("action");
			yaodeqi = action.Find("yaodeqi").gameObject;
			yaobuqi = action.Find("yaobuqi").gameObject;
			chupai = yaodeqi.transform.Find("chupai").GetComponent<Button>();

			// Buttons share OnClink, told apart by the id passed: 1 plays, 2 hints, 3 passes.
			CommonController.AddOnClickListener(chupai, OnClink, 1);
			tishi = yaodeqi.transform.Find("tishi").GetComponent<Button>();
			CommonController.AddOnClickListener(tishi, OnClink, 2);

			buyao = yaobuqi.transform.Find("buyao").GetComponent<Button>();
			CommonController.AddOnClickListener(buyao, OnClink, 3);

			closetg = tuoguan.transform.Find("close").GetComponent<Button>();
			closetg.onClick.AddListener(CloseTrusteeShip);
			return;
		}

		cardNum = transform.Find("cardNum").GetComponent<NumSet>();

		tuoguan = transform.Find("tuoguan").gameObject;
	}

	public void SetPlayer(PlayerInfo player)
	{
		info = player;
	}

	//更新玩家资料
	public void UpdatePlayer()
	{
		// An empty seat is hidden and given a blank PlayerInfo, so later calls that read info
		// fields do not hit null.
		if (info == null || info.uid <= 0)
		{
			gameObject.SetActive(false);
			info = new PlayerInfo();
			return;
		}

		gameObject.SetActive(true);
		nametext.text = info.nickname;
		UpdateGoldOrScore(info.gold, info.score, info.ingot);


		if (RoomInfo.status == 0)
		{
			if (info.uid == GameManager.user.uid)
			{
				//本人的话,更新准备
				PDKGameController.UI.ready.gameObject.SetActive(info.isReady == 0);
				PDKGameController.UI.noready.gameObject.SetActive(info.isReady == 1);
			}
		}

		//更新卡片
		if (RoomInfo.status != 2)
		{
			// Other players' hands are rebuilt as -1 placeholders with the same count, so only the
			// card backs and the card count show.
			if (info.uid != GameManager.user.uid)
			{
				List<int> lastCard = new List<int>();
				for (int i = 0; i < info.handcards.Count; i++)
				{
					lastCard.Add(-1);
				}
				ReStoreHandCards(lastCard, info.deskcards);
			}
			else
			{
				ReStoreHandCards(info.handcards, info.deskcards);
			}
		}
		SetReady(info.isReady);
		SetTuoguan(info.iszidong);

		//更新头像
		string hu = info.headUrl;
		// Values of five or more characters are treated as a remote URL (quotes stripped); shorter
		// ones pick a bundled texture, e.g. "3" loads "heads/head3".
		if (info.headUrl.Length >= 5)
		{
			info.headUrl = info.headUrl.Replace("\"", "");
			HeadManager.ins.GetHead(head, info.headUrl);
		}
		else
		{
			head.texture = Resources.Load<Texture>("heads/head" + hu);
		}
	}

	//得到头像的coroutine
	IEnumerator GetImage(string url)
	{
		url = url.Replace("http://", "https://");
		if (GameManager.ins.TextureS.ContainsKey(url))
		{
			head.texture = (Texture)GameManager.ins.TextureS[url];
			yield break;
		}

		string savePath = GameManager.ins.GetSpritePath(url);

		if (!string.IsNullOrEmpty(savePath))
		{
			url = "file://" + savePath;
		}

		WWW www = new WWW(url);

		yield return www;
		head.texture = (Texture)www.texture;
		if (string.IsNullOrEmpty(savePath))
		{
			GameManager.ins.SaveTexturePath(url, www.bytes);
			GameManager.ins.TextureS[url] = www.texture;
		}
	}

	public void SetReady(int isreay)
	{
		info.isReady = isreay;
		ready.gameObject.SetActive(isreay == 1);
	}

	public void SetChupaiLiang(bool liang)
	{
		if (localIndex != 0)
			return;
		if (liang)
		{
			chupai.GetComponent<Image>().sprite = Resources.Load<Sprite>("button/出牌");
		}
		else
			chupai.GetComponent<Image>().sprite = Resources.Load<Sprite>("button/灰色出牌");
	}
	/// <summary>
	/// Finds the child widgets lazily on first use (detected by ready still being null), then
	/// resets the desk, hand and markers for a new round.
	/// </summary>
	public void init()
	{
		if (ready == null)
		{
			FindGetChild();
		}
		ClearDesk();

		ClearHandCards();
		ShowCardNum();
		ready.gameObject.SetActive(false);
		shengli.gameObject.SetActive(false);
		guan.gameObject.SetActive(false);
	}
	public void InitHandsPos()
	{
		handPoss.Clear();
		// The hand grid's existing children become the slot list and are hidden; child 0 doubles
		// as the clone template.
		for (int i = 0; i < handGrid.childCount; i++)
		{
			handPoss.Add(handGrid.GetChild(i));
			handGrid.GetChild(i).gameObject.SetActive(false);
		}
		if (handcard == null)
		{
			handcard = handGrid.GetChild(0).GetComponent<PDKCard>();
		}
	}
	/// <summary>
	/// Lays out the first num desk slots with 30 spacing, records them as deskPoss, then hides
	/// them, so they serve only as flight targets for MoveTo.
	/// </summary>
	public void InitDesksPos(int num)
	{
		deskPoss.Clear();
		for (int i = 0; i < num; i++)
		{
			deskGrid.GetChild(i).gameObject.SetActive(true);
		}
		deskGrid.GetComponent<MyGrideUpdate>().disX = 30;
		deskGrid.GetComponent<MyGrideUpdate>().RePostion();
		Debug.Log("隐藏所有桌面牌！");
		for (int i = 0; i < deskGrid.childCount; i++)
		{
			deskPoss.Add(deskGrid.GetChild(i));
			deskGrid.GetChild(i).gameObject.SetActive(false);
		}
	}

	//增加一张手牌
	public PDKCard GetHandCard(int card)
	{
		// Keeps info.handcards and the handcards objects growing in step; the grid is laid out
		// again once the 16th card arrives.
		info.handcards.Add(card);
		PDKCard one = GetInsCard();
		one.transform.SetParent(handGrid);
		one.transform.localScale = Vector3.one;
		one.transform.SetAsLastSibling();

		one.gameObject.SetActive(true);
		one.SetCard(card, false, this);
		one.RecordPos();
		handcards.Add(one);
		cardsIndex++;
		ShowCardNum();
		if (handcards.Count == 16)
		{
			RePosition();
		}
		return one;
	}

	/// <summary>
	/// Counts cards landing on the desk; when the count equals the last play's size, the flying
	/// copies in tempGrid are hidden and the desk is rebuilt from info.deskcards.
	/// </summary>
	public void ResGetDeskCard(int card)
	{
		info.deskcards.Add(card);
		if (info.deskcards.Count == lastPlayCardsInfo.cards.Count)
		{
			//桌面上生成后才移动,且移动完成才删除描边牌
			ClearTemp();
			UpdateDesk();
		}
	}

	public void ShowCardNum()
	{
		if (cardNum != null)
		{
			cardNum.gameObject.SetActive(true);
			cardNum.Set("", handcards.Count, false, "NumBers/kongNum");
		}
	}

	public void OnClink(int num)
	{
		switch (num)
		{
			case 1:
				ReqChupai();
				break;
			case 2:
				TiShi();
				break;
			case 3:
				// Pass clears the selection first, so ReqChupai goes down its empty-selection path
				// and sends type 0.
				ClearChu();
				ReqChupai();
				break;
		}
	}
	//请求出牌
	public void ReqChupai()
	{
		PDKPlayCardSInfo info = new PDKPlayCardSInfo();
		info.roomNum = RoomInfo.roomNum;
		info.uid = this.info.uid;

		// Nothing is on the table and nothing is selected, so the player must lead.
		if (PDKGameController.UI.RecordPlay.Count == 0 && recordcards.cardids.Count == 0)
		{
			CommonController.ShowMessage("该你第一个出牌", 2f);
			return;
		}

		// An empty selection is a pass, allowed only when no playable suggestion exists.
		if (recordcards.cardids.Count == 0)
		{
			//有牌没选择
			if (ts.Count > 0)
			{
				CommonController.ShowMessage("有大过上家的牌，必须出", 2f);
				return;
			}


			info.type = 0;
			MyClient.ins.Send(MsgEnum.PDKPlayCards, info);
			return;
		}

		//获取牌的类型
		List<CardsType> cardstypes = pdkCore.CoreType(recordcards.cardids, RoomInfo.laizi);
		if (cardstypes.Count == 0)
		{
			Debug.LogError("牌型不对");
			CommonController.ShowMessage("牌型不对", 2f);
			return;
		}

		//判断能不能压得上对方的牌
		if (pdkCore.CoreBig(recordcards.cardids, PDKGameController.UI.RecordPlay, (int)cardstypes[0], PDKGameController.UI.RecordType, RoomInfo.laizi) < 1)
		{
			CommonController.ShowMessage("大不过上家的牌", 2f);
			return;
		}

		//判断能不能压得上对方的牌完成

		CardsType c = cardstypes[0];
		//当前可出牌型中第0个牌型的牌
		info.cards = pdkCore.CoreChu(recordcards.cardids, RoomInfo.laizi, (int)c);

		// These types are accepted only as the last hand: the cards sent must equal every card
		// still held.
		if (c == CardsType.sandaiyi && handcards.Count != info.cards.Count)
		{
			CommonController.ShowMessage("牌型不对，三带一只能在最后出", 2f);
			return;
		}

		if (c == CardsType.santiao && handcards.Count != info.cards.Count)
		{
			CommonController.ShowMessage("牌型不对，三条只能在最后出", 2f);
			return;
		}

		if (c == CardsType.feiji && handcards.Count != info.cards.Count)
		{
			CommonController.ShowMessage("最后一手才能出飞机带二以外的飞机", 2f);
			return;
		}

		if (c == CardsType.feijidaiyi && handcards.Count != info.cards.Count)
		{
			CommonController.ShowMessage("最后一手才能出飞机带二以外的飞机", 2f);
			return;
		}

		info.type = (int)cardstypes[0];
		MyClient.ins.Send(MsgEnum.PDKPlayCards, info);
	}

	/// <summary>
	/// 收到服务器出牌指令
	/// </summary>
	/// <param name="info"></param>
	public void ResChupai(PDKPlayCardSInfo info)
	{
		// Stored before the animation starts, because ResGetDeskCard needs its card count as cards
		// land.
		lastPlayCardsInfo = info;

		#region 动画特效
		//检测炸弹、火箭、顺子、连对
		ClearDesk();
		ClearTemp();
		int index = 0;
		PlayEffert(info.type);
		PlayCardsSound(info.cards, info.type);
		this.clock.gameObject.SetActive(false);
		SetHeadTanCore(false, 0, 0);
		if (info.uid == GameManager.user.uid)
		{
			yaodeqi.gameObject.SetActive(false);
			yaobuqi.gameObject.SetActive(false);
		}
		#endregion

		// A pass has no cards and leaves the table's last play and type unchanged, so the next
		// player must still beat it.
		if (info.cards.Count > 0)
		{
			PDKGameController.UI.RecordPlay = info.cards;
			PDKGameController.UI.RecordType = info.type;
		}

		//隐藏所有场上牌
		InitDesksPos(info.cards.Count);

		//出牌的自己视角

		if (info.uid == GameManager.user.uid)
		{
			recordcards.Clear();

			// The local player's played ids are sorted with the hand ordering and their own card
			// objects are looked up; each is reparented to tempGrid and dropped from handcards
			// while it flies.
			List<int> temp = Sort(info.cards);

			recordcards.cardids.AddRange(temp);
			temp.Clear();
			for (int i = 0; i < recordcards.cardids.Count; i++)
			{
				childs.Add(GetCardByCardid(recordcards.cardids[i]).transform);
				GetCardByCardid(recordcards.cardids[i]).transform.gameObject.SetActive(true);
			}

			foreach (var item in info.cards)
			{
				childs[index].GetComponent<PDKMoveCard>().MoveTo(deskPoss[index], this, item);
				childs[index].transform.SetParent(tempGrid.transform);
				handcards.Remove(childs[index].GetComponent<PDKCard>());
				SoundManager.PlaySound("dzsound/common/sendpoker");
				index++;
			}
			recordcards.Clear();

		}
		//其他人视角
		else
		{
			// Other seats hold placeholders, so the first N hand objects stand in for the N cards
			// played.
			for (int i = 0; i < info.cards.Count; i++)
			{
				childs.Add(handcards[i].transform);
				handcards[i].transform.gameObject.SetActive(true);
			}

			foreach (var item in info.cards)
			{
				childs[index].GetComponent<PDKMoveCard>().MoveTo(deskPoss[index], this, item);
				childs[index].transform.SetParent(tempGrid.transform);
				handcards.Remove(childs[index].GetComponent<PDKCard>());
				SoundManager.PlaySound("dzsound/common/sendpoker");
				index++;
			}
			ShowCardNum();
		}


		RePosition();
		//清空子物体集合
		childs.Clear();

		// On reaching one card the alarm shows once; the voice line follows half a second later
		// via OneCard.
		if (handcards.Count == 1 && !alarm.gameObject.activeSelf)
		{
			alarm.gameObject.SetActive(true);
			SoundManager.PlaySound("dzsound/Alarm");
			StartCoroutine(OneCard());
		}
	}
	IEnumerator OneCard()
	{
		yield return new WaitForSeconds(.5f);
		SoundManager.PlaySound("DZSound/female/quick_wj1zpl");
	}


	//看别人牌
	public void ShowLeftHandCard(List<int> cards)
	{
		// Reveals a hand at round end: other seats spread at 30, the local seat at 65.
		ClearTemp();
		if (info.uid != GameManager.user.uid)
			handGrid.GetComponent<MyGrideUpdate>().disX = 30;
		else
			handGrid.GetComponent<MyGrideUpdate>().disX = 65;
		alarm.gameObject.SetActive(false);
		List<int> newcards = new List<int>();

		// Copied first because the argument may be info.handcards itself, which ClearHandCards
		// empties.
		CopyTo(cards, newcards);
		ClearHandCards();
		foreach (var item in newcards)
		{
			GetHandCard(item);
		}

		Sort(handcards);//横向排列手牌
		RePosition();

		// After the local reveal, auto-leave takes priority over auto-continue.
		if (this.info.uid == GameManager.user.uid && PDKGameController.UI.isZidongTuichu)
		{
			PDKGameController.UI.OnClickLeaveRoom();
		}
		else if (this.info.uid == GameManager.user.uid && GameManager.ins.zidong)
		{
			PDKSingleResultController.UI.ContinueGame();
		}
	}
	public void ReStoreHandCards(List<int> card, List<int> cards)
	{
		List<int> newhandcards = new List<int>();
		List<int> newdeskcards = new List<int>();

		if (RoomInfo.status == 2)
		{
			ShowLeftHandCard(card);
		}
		else
		{
			// Copies are taken before clearing, because callers pass info.handcards and
			// info.deskcards directly.
			CopyTo(card, newhandcards);
			info.handcards.Clear();
			ClearHandCards();
			foreach (var item in newhandcards)
			{
				GetHandCard(item);
			}
			RePosition();
		}


		CopyTo(cards, newdeskcards);

		info.deskcards.Clear();
		ReStoreDeskCards(newdeskcards);

		newdeskcards.Clear();
		ShowCardNum();
	}

	public void ReStoreDeskCards(List<int> cs)
	{
		var tempDeskCards = cs;

		List<PDKCard> alldesks = new List<PDKCard>();
		List<int> newdesks = new List<int>();
		CopyTo(tempDeskCards, newdesks);

		// Seat 1 shows desk cards in reverse; after layout each card is moved to first sibling, so
		// the draw order flips too.
		if (localIndex == 1)
		{
			newdesks.Clear();
			for (int i = tempDeskCards.Count - 1; i >= 0; i--)
			{
				newdesks.Add(tempDeskCards[i]);
			}
		}
		foreach (var item in newdesks)
		{
			PDKCard one = GetInsCard();
			one.transform.SetParent(deskGrid);
			one.transform.SetAsLastSibling();
			one.gameObject.SetActive(true);
			// The local seat's desk cards are drawn at half scale.
			if (info.uid == GameManager.user.uid)
			{
				one.transform.localScale = new Vector3(.5f, .5f, 0);
			}
			else
			{
				one.transform.localScale = Vector3.one;
			}
			one.SetCard(item, false, this);
			deskcards.Add(one);
		}
		deskGrid.GetComponent<MyGrideUpdate>().RePostion();
		if (localIndex == 1)
		{
			foreach (var item in deskcards)
			{
				item.transform.SetAsFirstSibling();
			}
		}
	}

	//通知该出牌了
	public void NeedChupai(PDKNeedChupaiInfo info)
	{
		ClearDesk();
		ClearTemp();
		clock.gameObject.SetActive(true);
		SetHeadTanCore(true, info.leftTime, info.allTime);
		clock.StartTimeKeep(info.leftTime);
		// While the deal animation is still running for the local player, the action prompt waits
		// one second.
		if (PDKGameController.UI.fapai.isFapai && info.uid == GameManager.user.uid)
		{
			StartCoroutine(WaitNeedChupai());
		}
		else
		{
			NeedChupai(true);
		}
		if (info.uid == GameManager.user.uid)
		{
			if (recordcards.cardids.Count != 0)
			{
				recordcards.SetLiang();
			}
			// The local hand is checked for duplicate ids each turn.
			IsRepeat(GetCardids(handcards));
		}
	}

	IEnumerator WaitNeedChupai()
	{
		yield return new WaitForSeconds(1);
		NeedChupai(true);
	}

	void NeedChupai(bool need)
	{
		ti = 0;
		if (info.uid == GameManager.user.uid)
		{
			if (need)
			{
				ts.Clear();
				JudgeCan();
			}
		}
	}

	void JudgeCan()
	{
		// Seats wrap 0→1→2→0; the next seat's hand size is passed to PDKCore, e.g. seatNo 2 looks
		// at seat 0.
		int b = info.seatNo + 1;
		if (b == 3)
			b = 0;
		int handlength = PDKGameController.UI.FindPlayerBySeat(b).handcards.Count;
		ts = pdkCore.Get(GetCardids(handcards), PDKGameController.UI.RecordPlay, PDKGameController.UI.RecordType, RoomInfo.laizi, handlength);
		if (info.uid == GameManager.user.uid)
		{
			ClearDesk();
			ClearTemp();
			// The pass button appears alone only when nothing can beat a play that is on the
			// table; on a free lead the play buttons show even if ts is empty.
			if (ts.Count == 0 && PDKGameController.UI.RecordPlay.Count > 0)
			{
				//只能选择不要
				yaobuqi.gameObject.SetActive(true);
			}
			else
			{
				//有可以出的牌	
				SetChupaiLiang(false);
				yaodeqi.gameObject.SetActive(true);

				//如果是自动
				if (GameManager.ins.zidong)
				{
					TiShi();
				}
			}
			if (GameManager.ins.zidong)
			{
				ReqChupai();
				return;
			}
		}
		else
		{
			yaodeqi.gameObject.SetActive(false);
			yaobuqi.gameObject.SetActive(false);
		}
	}

	public void RePosition()
	{
		// Spacing is 65 for the local hand; other seats use 30 during replay or status 2 and 0
		// otherwise, stacking their backs.
		if (info.uid == GameManager.user.uid)
		{
			Sort(handcards);
			handGrid.GetComponent<MyGrideUpdate>().disX = 65;
			handGrid.GetComponent<MyGrideUpdate>().RePostion();
			recordcards.Clear();
		}
		else
		{
			Sort(handcards);
			if (PDKGameController.UI.isHuifang || RoomInfo.status == 2)
			{
				handGrid.GetComponent<MyGrideUpdate>().disX = 30;
				handGrid.GetComponent<MyGrideUpdate>().RePostion();
			}
			else
			{
				handGrid.GetComponent<MyGrideUpdate>().disX = 0;
				handGrid.GetComponent<MyGrideUpdate>().RePostion();
			}
		}
		// Positions are recorded after layout so that RestorePos returns lowered cards here; seat
		// 1 reverses sibling order.
		for (int i = 0; i < handGrid.transform.childCount; i++)
		{
			Transform child = handGrid.transform.GetChild(i);
			if (child.gameObject.activeSelf)
			{
				child.GetComponent<PDKCard>().RecordPos();
				if (localIndex == 1)
				{
					child.SetAsFirstSibling();
				}
			}
		}
		// More than 32 children in the grid is treated as out of sync and triggers ReLog.
		if (handGrid.childCount > 32)
		{
			PDKGameController.UI.ReLog();
		}
	}


	/// <summary>
	/// Returns a sorted copy: higher id % 13 first, ties by higher id; e.g. [3, 16, 12] becomes
	/// [12, 16, 3].
	/// </summary>
	public List<int> Sort(List<int> card)
	{
		List<int> cs = new List<int>();
		CopyTo(card, cs);
		for (int i = 0; i < cs.Count - 1; i++)
		{
			for (int j = i + 1; j < cs.Count; j++)
			{
				if ((cs[i] < cs[j] && cs[i] % 13 == cs[j] % 13) || (cs[i] % 13 < cs[j] % 13))
				{
					int temp = cs[i];
					cs[i] = cs[j];
					cs[j] = temp;
				}
			}

		}
		return cs;
	}

	/// <summary>
	/// Sorts ids with the same rule but keeps objects in place, writing the sorted ids back into
	/// the existing card objects in order.
	/// </summary>
	public void Sort(List<PDKCard> cs)
	{
		List<int> cards = new List<int>();
		cards.AddRange(GetCardids(cs));

		List<int> newcards = new List<int>();
		for (int i = 0; i < cards.Count - 1; i++)
		{

			for (int j = i + 1; j < cards.Count; j++)
			{

				if ((cards[i] < cards[j] && cards[i] % 13 == cards[j] % 13) || (cards[i] % 13 < cards[j] % 13))
				{
					int temp = cards[i];
					cards[i] = cards[j];
					cards[j] = temp;
				}
			}

		}
		newcards.AddRange(cards);

		for (int i = 0; i < cs.Count; i++)
		{
			cs[i].SetCard(newcards[i], false, this);
		}

	}



	//桌面牌
	public void SortDesk(List<PDKCard> cs)
	{
		//获取牌ID
		List<int> cards = GetCardids(cs);
		List<int> same = new List<int>();
		List<List<int>> sames = new List<List<int>>();
		//先找同值
		for (int i = 12; i >= 13; i++)
		{
			same = cards.FindAll((go) => { return go < 52 && go % 13 == i; });
			if (same.Count == 3)
			{
				sames.Add(same);
				foreach (var item in same)
				{
					cards.Remove(item);
				}
				for (int j = (sames.Count - 1) * 3; j < cards.Count - 1; j++)
				{
					for (int z = 0; z < same.Count; z++)
					{
						for (int y = 0; y < same.Count; y++)
						{
							if (same[z] < same[y])
							{
								int temp = cards[j];
								cards[j] = same[y];
								same[y] = temp;
							}
						}
					}
				}
				for (int j = sames.Count * 3; j < cards.Count - 1; j++)
				{
					for (int z = sames.Count * 3 + 1; z < cards.Count; z++)
					{
						if ((cards[j] < cards[z] && cards[j] % 13 == cards[z] % 13) || (cards[j] % 13 < cards[z] % 13))
						{
							int temp = cards[j];
							cards[j] = cards[z];
							cards[z] = temp;
						}
					}

				}
			}

		}
		//最后写赋值
		for (int i = 0; i < cs.Count; i++)
		{
			// The resulting ids are written back into the existing objects in list order.
			cs[i].SetCard(cards[i], false, this);
		}

	}

	public List<int> GetCardids(List<PDKCard> cs)
	{
		List<int> ids = new List<int>();
		foreach (var item in cs)
		{
			ids.Add(item.cardId);
		}
		return ids;
	}

	public PDKCard GetCardByCardid(int cardid)
	{
		foreach (var item in handcards)
		{
			if (item.cardId == cardid)
			{
				return item;
			}
		}
		// Returns null when the id is not in the hand, so callers must expect it.
		Debug.LogError("出错，未找到牌 " + cardid);
		return null;
	}

	/// <summary>
	/// Result follows the order of cardids; an id found more than once in cards, or listed twice,
	/// appears more than once.
	/// </summary>
	public List<PDKCard> GetCardsByCardids(List<int> cardids, List<PDKCard> cards)
	{
		List<PDKCard> hascards = new List<PDKCard>();
		foreach (var item in cardids)
		{
			foreach (var c in cards)
			{
				if (c.cardId == item)
				{
					hascards.Add(c);
				}
			}
		}
		return hascards;
	}

	//提示
	public void TiShi()
	{
		// On a free lead the hint comes from LocalOnceTiShi rather than the beat list.
		if (PDKGameController.UI.RecordPlay.Count == 0)
		{
			this.ClearChu();
			this.LocalOnceTiShi();
			return;
		}

		int seatnum = info.seatNo + 1;
		if (seatnum == 3)
			seatnum = 0;
		int handlength = PDKGameController.UI.FindPlayerBySeat(seatnum).handcards.Count;
		ts = pdkCore.Get(GetCardids(handcards), PDKGameController.UI.RecordPlay, PDKGameController.UI.RecordType, RoomInfo.laizi, handlength);
		ClearChu();
		if (yaobuqi.gameObject.activeSelf)
		{
			ReqChupai();
		}
		// Suggestions cycle on each press: with three suggestions, presses raise 0, 1, 2, then 0
		// again.
		List<int> temp = ts[ti].cards;
		string a = "";
		foreach (var item in temp)
		{
			a += "  " + item;
		}
		foreach (var item in temp)
		{
			PDKCard outone = handcards.Find((go) => { return go.cardId == item; });
			if (outone == null)
			{
				Debug.LogError("没找到 " + item);
			}
			outone.UpOrDown(true);
		}
		ti++;
		if (ti >= ts.Count)
		{
			ti = 0;
		}
		recordcards.Up();
	}

	/// <summary>
	/// 自由出牌的第一手提示
	/// </summary>
	public void LocalOnceTiShi()
	{
		if (handcards.Count <= 0)
		{
			return;
		}
		int b = info.seatNo + 1;
		if (b == 3)
			b = 0;
		int handlength = PDKGameController.UI.FindPlayerBySeat(b).handcards.Count;
		// FindFirst picks a leading play from the hand, given the next seat's hand size, and each
		// of its cards is raised.
		var re = pdkCore.GetFirstChu.FindFirst(GetCardids(handcards), handlength);
		foreach (var id in re.cards)
		{
			FindCard(id).UpOrDown(true);
		}
		recordcards.Up();
	}

	public void SetTuoguan(int zidong = 0)
	{
		info.iszidong = zidong;
		tuoguan.gameObject.SetActive(zidong == 1);
	}

	/// <summary>
	/// 自动转手动
	/// </summary>
	public void CloseTrusteeShip()
	{
		// Only sends the request; the overlay stays until SetTuoguan is called with 0.
		JSONObject obj = new JSONObject();
		obj.AddField("uid", info.uid);
		obj.AddField("iszidong", 0);
		obj.AddField("roomNum", RoomInfo.roomNum);
		MyClient.ins.Send(MsgEnum.PDKPlayerIszidong, obj);
	}

	/// <summary>
	/// Any duplicate id in the hand calls ReLog, once for each matching pair found.
	/// </summary>
	public void IsRepeat(List<int> cards)
	{
		for (int i = 0; i < cards.Count - 1; i++)
		{
			for (int j = i + 1; j < cards.Count; j++)
			{
				if (cards[i] == cards[j])
				{
					PDKGameController.UI.ReLog();
				}
			}
		}
	}

	//说话
	public void Speak(string str, long to)
	{
		// Messages carry a prefix: face@: plays an emote (flying from this head to the target's
		// head when to is nonzero), speak@: plays a voice clip and shows a bubble, sound@: starts
		// LoadSound, and any other text is recorded and shown as chat.
		if (str.StartsWith("face@:"))
		{
			str = str.Replace("face@:", "");
			if (to != 0)
			{
				FaceManager.Playface("myFace/" + str, this.transform).GetComponent<MyMoveTo>().
					MoveTo(head.transform.position, PDKGameController.UI.FindPlayerByID(to).head.transform.position);
			}
			else
			{
				FaceManager.Playface("myFace/" + str, head.transform, 2f);
			}
		}
		else if (str.StartsWith("speak@:"))
		{
			str = str.Replace("speak@:", "");
			if (info.sex == 1)
				SoundManager.PlaySound("DZSound/female/" + str);
			else
				SoundManager.PlaySound("DZSound/female/" + str);
			Debug.Log(str);
			ChatController.Record(info.nickname + "：" + str);
			speak.speak(str);

		}
		else if (str.StartsWith("sound@:"))
		{
			str = str.Replace("sound@:", "");
			StartCoroutine(LoadSound(str));

		}
		else
		{
			ChatController.Record(info.nickname + "：" + str);
			speak.speak(str);
		}
	}

	/// <summary>
	/// Builds desk card objects from info.deskcards with the same reversal, scale and sibling rules
	/// as ReStoreDeskCards.
	/// </summary>
	public void UpdateDesk()
	{
		List<int> dcards = info.deskcards;
		List<PDKCard> alldesks = new List<PDKCard>();
		List<int> newdesks = new List<int>();
		CopyTo(dcards, newdesks);

		if (localIndex == 1)
		{
			newdesks.Clear();
			for (int i = dcards.Count - 1; i >= 0; i--)
			{
				newdesks.Add(dcards[i]);
			}
		}
		foreach (var item in newdesks)
		{
			PDKCard one = GetInsCard();
			one.transform.SetParent(deskGrid);
			one.transform.SetAsLastSibling();
			one.gameObject.SetActive(true);
			if (info.uid == GameManager.user.uid)
			{
				one.transform.localScale = new Vector3(.5f, .5f, 0);
			}
			else
			{
				one.transform.localScale = Vector3.one;
			}
			one.SetCard(item, false, this);
			deskcards.Add(one);
		}
		deskGrid.GetComponent<MyGrideUpdate>().RePostion();
		if (localIndex == 1)
		{
			foreach (var item in deskcards)
			{
				item.transform.SetAsFirstSibling();
			}
		}
	}

	PDKCard GetInsCard()
	{
		// Reuses any inactive pooled card before cloning, so hiding a card (ClearDesk, ClearTemp,
		// ClearHandCards) returns it to the pool.
		PDKCard one = pDKCards.Find((go) => { return !go.gameObject.activeSelf; });
		if (one == null)
		{
			one = Instantiate(handcard);
			pDKCards.Add(one);
		}
		return one;
	}

	public void ClearDesk()
	{
		foreach (var item in deskcards)
		{
			item.gameObject.SetActive(false);
		}
		deskcards.Clear();
		// Both the objects and info.deskcards are cleared, so the counting in ResGetDeskCard
		// starts from zero.
		info.deskcards.Clear();
	}

	public void ClearChu()
	{
		if (info.uid == GameManager.user.uid)
		{
			recordcards.Clear();
		}
		foreach (var item in handcards)
		{
			item.RestorePos();
		}
	}
	public void ClearTemp()
	{
		for (int i = 0; i < tempGrid.childCount; i++)
		{
			tempGrid.GetChild(i).gameObject.SetActive(false);
		}
	}
	public void ClearHandCards()
	{
		for (int i = 0; i < handcards.Count; i++)
		{
			Transform transform = handcards[i].transform;
			// Cards go to tempGrid hidden, which keeps them out of the hand layout and free for
			// reuse.
			transform.SetParent(tempGrid.transform);
			transform.gameObject.SetActive(false);
		}
		handcards.Clear();
		info.handcards.Clear();
		if (cardNum != null)
		{
			cardNum.gameObject.SetActive(false);
		}

	}
	void CopyTo(List<int> from, List<int> to)
	{
		to.Clear();
		to.AddRange(from);
	}

	//重新回放，清除数据，只保留牌
	public void ReView()
	{
		// Drops hints and lowers every card but keeps the hand, for restarting a replay.
		ts.Clear();
		ti = 0;
		foreach (var item in handcards)
		{
			item.RestorePos();
		}
		if (info.uid == GameManager.user.uid)
		{
			recordcards.Clear();
		}
	}


	//是否设置闹钟 倒计时
	public void SetAlarm(bool set = true)
	{
		alarm.gameObject.SetActive(set);
		if (set)
			SoundManager.Shake();
	}
	public PDKCard FindCard(int cardId, bool error = true)
	{
		PDKCard outone = handcards.Find((go) => { return go.cardId == cardId; });
		// Logs only when error is true; null is returned either way.
		if (outone == null & error)
		{
			Debug.LogError("没找到这张牌  " + cardId);
		}
		return outone;
	}

	public void PlayEffert(int type)
	{
		switch ((CardsType)type)
		{
			case CardsType.zhadan:
				FaceManager.PlayfaceAtLocalPos("dzeffert/zhadan", new Vector3(0, 150), 5f);
				break;
			case CardsType.lianpai:
				FaceManager.PlayfaceAtLocalPos("dzeffert/shunzi", new Vector3(0, 150));
				break;
			case CardsType.liandui:
				FaceManager.PlayfaceAtLocalPos("dzeffert/liandui", new Vector3(0, 150));
				break;
			case CardsType.feiji:
			case CardsType.feijidaiyi:
			case CardsType.feijidaier:
				FaceManager.PlayfaceAtLocalPos("dzeffert/feiji", new Vector3(0, 150), 5f);
				break;
			case CardsType.wangza:
				FaceManager.PlayfaceAtLocalPos("dzeffert/rocket", new Vector3(0, 150), 5f);
				break;
			case CardsType.sandaiyi:
			case CardsType.sandaier:
				break;
			default:
				break;
		}
	}

	public void PlayCardsSound(List<int> rcards, int type)
	{
		string s = "dzsound";
		if (info.sex == 1)
		{
			s += "/male/poker";
		}
		else
		{
			s += "/female/poker";
		}

		if (rcards.Count == 0)
		{
			// A pass uses the seat folder without "poker", e.g. "dzsound/male/poker" becomes
			// "dzsound/male/voicebuyao".
			SoundManager.PlaySound(s.Replace("poker", "") + "voicebuyao");
			return;
		}

		CardsType mChoosedCardsType = (CardsType)type;
		int card = rcards[0];//获取List中第一张牌 
		// Ids below 65 map to a clip number by (card + 2) % 13 + 1, e.g. 0 gives 3, 11 gives 1 and
		// 24 gives 1; 65 and 66 stay as they are for the joker clips.
		if (card < 65)
			card = (card + 2) % 13 + 1;
		switch (mChoosedCardsType)
		{
			case CardsType.danzhang:
				if (card < 65)
				{
					s += card;
				}
				else if (card == 65)
				{
					s += "xiaowang";
				}
				else if (card == 66)
				{
					s += "dawang";
				}
				break;
			case CardsType.duizi:
				s += "dui" + card;
				break;
			case CardsType.santiao:
				s += "sange" + card;
				break;
			case CardsType.zhadan:
				s += "zhadan";
				break;
			case CardsType.lianpai:
				s += "shunzi";
				break;
			case CardsType.liandui:
				s += "liandui";
				break;
			case CardsType.sandaiyi:
				s += "3d1";
				break;
			case CardsType.sandaier:
				s += "3d2";
				break;
			case CardsType.feiji:
			case CardsType.feijidaiyi:
			case CardsType.feijidaier:
				s += "feiji";
				break;
			case CardsType.wangza:
				s += "huojian";
				break;
			case CardsType.sidaier:
				s += "4d2";
				break;
			case CardsType.sidaierdui:
				s += "4d4";
				break;
			default:
				break;
		}
		SoundManager.PlaySound(s);
	}
}

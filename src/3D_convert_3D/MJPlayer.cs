/*
 * Drives one mahjong seat on screen: it finds its child UI objects, lays hand and discarded cards
 * onto preset slot transforms, and reacts to server events for dealing, drawing, playing, claiming
 * and settling. Card views come from a per-kind pool in mjcards and go back to it by being hidden.
 * handCards with cardsIndex and handPoss, and deskCards with deskcardindex and deskPoss, must stay
 * in step. Init must run before UpdatePlayer, GetCard or UpdateDesk, because it finds the child
 * objects and builds the slot lists. For the local user, GetDic checks the hand after draws and
 * claims to offer gang or hu actions, or acts on its own when GameManager.ins.zidong is set.
 */
using MY;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class MJPlayer : PlayerBase
{

	public Transform ActionPos;
	public Transform win;
	public NMJShowChu showchu;
	public GameObject zhuang;
	public GameObject wait;
	public GameObject diaoxian;
	public GameObject gpsguanbi;
	[HideInInspector]
	public bool peng;
	public NChipenggangs chipenggangs;
	public List<NMJCard> handCards = new List<NMJCard>();
	public List<NMJCard> deskCards = new List<NMJCard>();
	public Transform hands;
	public Transform desks;
	public Transform bei;
	public Image shuiying;
	/// <summary>
	/// Working copy of the hand slots; meld claims remove entries from its front, so the hand
	/// shifts past the meld area, and ClearHandCards refills it from handpos.
	/// </summary>
	public List<Transform> handPoss = new List<Transform>();
	public List<Transform> deskPoss = new List<Transform>();
	public Button tuoguan;
	[HideInInspector]
	public NMJCard deskcard;
	[HideInInspector]
	public NMJCard handcard;
	[HideInInspector]
	public int cardsIndex;
	[HideInInspector]
	public int deskcardindex;
	private Dictionary<int, List<int>> dic = new Dictionary<int, List<int>>();
	/// <summary>
	/// Master list of hand slot transforms, taken once from the children of hands; it is never
	/// shrunk.
	/// </summary>
	public List<Transform> handpos;
	public List<Transform> deskpos;
	private Transform wan;
	private Transform tiao;
	private Transform tong;
	private Transform numindex;
	private Transform hu;
	private List<Hu> huInfos = new List<Hu>();
	private bool isShowOther;
	private MJNoticeChu notice;
	/// <summary>
	/// Card view pool keyed by kind: 0 holds clones of the hand template, 1 holds clones of the
	/// desk template.
	/// </summary>
	public Dictionary<int, List<NMJCard>> mjcards = new Dictionary<int, List<NMJCard>>();
	/// <summary>
	/// Resets the seat for a new round: hides the overlays, returns every card view to the pool and
	/// restores the full slot lists.
	/// </summary>
	public void Init()
	{
		FindChild();
		peng = false;
		win.gameObject.SetActive(false);
		speakSound.gameObject.SetActive(false);
		shuiying.gameObject.SetActive(false);
		ready.gameObject.SetActive(false);
		if (bei != null)
		{
			bei.gameObject.SetActive(false);
		}
		// Guarded so the grid children are collected only once; a second collection would append
		// the same slots again.
		if (handpos.Count == 0)
		{
			InitHandsPos();
			InitDesksPos();
		}
		ClearHandCards();
		ClearDeskCards();
		// The first child of each grid serves as the template that GetInsCard clones.
		if (deskcard == null)
		{
			deskcard = desks.GetChild(0).GetComponent<NMJCard>();
		}
		if (handcard == null)
		{
			handcard = hands.GetChild(0).GetComponent<NMJCard>();
		}
		SetWait(false);
		SetZhuang(false);
		wan.gameObject.SetActive(false);
		tiao.gameObject.SetActive(false);
		tong.gameObject.SetActive(false);
		// -1 matches none of 0, 10 or 20, so ResDingque will show no suit icon.
		info.que = -1;
		chipenggangs.Init();
	}

	public void FindChild()
	{
		// head doubles as a flag that the lookups have already run, so repeated calls cost
		// nothing.
		if (head == null)
		{
			head = transform.Find("head").GetComponent<RawImage>();
			nametext = head.transform.Find("nickname").GetComponent<Text>();
			goldOrIngottext = head.transform.Find("gold").Find("gold").GetComponent<Text>();
			speak = transform.Find("speak").GetComponent<Speak>();
			goldOrIngot = head.transform.Find("gold").Find("Image").GetComponent<Image>();
			ready = head.transform.Find("ready").GetComponent<Image>();
			speakSound = head.transform.Find("speakSound").GetComponent<Image>();
			ActionPos = transform.Find("ActionPos");
			win = transform.Find("win");
			showchu = transform.Find("showChu").GetComponent<NMJShowChu>();
			zhuang = head.transform.Find("zhuang").gameObject;
			wait = head.transform.Find("wait").gameObject;
			diaoxian = head.transform.Find("diaoxian").gameObject;
			gpsguanbi = head.transform.Find("gps").gameObject;
			chipenggangs = transform.Find("chipenggangs").GetComponent<NChipenggangs>();
			hands = transform.Find("handgrid");
			desks = transform.Find("deskgrid");
			bei = transform.Find("bei");
			shuiying = transform.Find("shuiying").GetComponent<Image>();
			Transform queGrid = head.transform.Find("queGrid");
			wan = queGrid.transform.Find("wan");
			tiao = queGrid.transform.Find("tiao");
			tong = queGrid.transform.Find("tong");
			// Seat 0 uses a button two levels up the hierarchy, and its click sends the request
			// that turns auto-play off; the other seats use an icon under head.
			if (localIndex == 0)
			{
				tuoguan = base.transform.parent.parent.Find("selftuoguan").GetComponent<Button>();
				tuoguan.onClick.AddListener(CloseTrusteeShip);
			}
			else
			{
				tuoguan = head.transform.Find("tuoguan").GetComponent<Button>();
			}
		}
	}

	public void SetZhuang()
	{
		zhuang.gameObject.SetActive(true);
	}

	/// <summary>
	/// With containLine false, every copy of RoomInfo.laizi is left out; for example hand [3,
	/// laizi, 15] gives [3, 15].
	/// </summary>
	public List<int> GetHandCards(bool containLine = true)
	{
		List<int> list = new List<int>();
		foreach (NMJCard handCard in handCards)
		{
			if (containLine || handCard.cardId != RoomInfo.laizi)
			{
				list.Add(handCard.cardId);
			}
		}
		return list;
	}

	public void Diaoxian(int type)
	{
		info.diaoxian = type;
		diaoxian.gameObject.SetActive(type == 1);
	}

	public void SetPlayer(PlayerInfo player)
	{
		info = player;
	}

	/// <summary>
	/// Rebuilds the whole seat from info, which is used both for a fresh seat and for restoring a
	/// game in progress.
	/// </summary>
	public void UpdatePlayer()
	{
		if (info == null || info.uid <= 0)
		{
			base.gameObject.SetActive(false);
			// Replaces info with an empty object so that later accesses to info do not meet null.
			info = new PlayerInfo();
		}
		else
		{
			base.gameObject.SetActive(true);
			nametext.text = info.nickname;
			ResDingque(info.que);
			SetTuoguan(info.iszidong);
			UpdateGoldOrScore(info.gold, info.score, info.ingot);
			if (info.banker == 1)
			{
				RoomInfo.bankerSetNo = info.seatNo;
			}
			diaoxian.gameObject.SetActive(info.diaoxian == 1);
			// Status 0 or 3 only shows the ready state; any other status rebuilds melds, discards
			// and hand from the stored data.
			if (RoomInfo.status == 0 || RoomInfo.status == 3)
			{
				SetReady(info.isReady);
				if (info.uid == GameManager.user.uid)
				{
					MJGameController.UI.SetZhunBeiStatus(info.isReady);
				}
			}
			else
			{
				int num = 0;
				foreach (SCMJActionInfo cpg in info.cpgs)
				{
					long auid = cpg.auid;
					long tuid = cpg.tuid;
					int type = cpg.type;
					int tcard = cpg.tcard;
					List<int> list = new List<int>();
					list = cpg.aCards;
					// Each meld of type 1, 2, 3, 9, 12 or 13 takes three hand slots; for example a
					// type 1 and a type 13 meld remove 6 slots.
					switch (type)
					{
						case 1:
						case 2:
						case 3:
						case 9:
						case 12:
						case 13:
							num += 3;
							break;
					}
					chipenggangs.SetChiPengGang(false, auid, tuid, type, list, tcard, true, false);
				}
				ready.gameObject.SetActive(false);
				List<int> deskcards = info.deskcards;
				using (List<int>.Enumerator enumerator3 = deskcards.GetEnumerator())
				{
					while (enumerator3.MoveNext())
					{
						int current2 = enumerator3.Current;
						UpdateDesk(current2);
					}
				}
				// This must come before dealing, because GetCard places cards at
				// handPoss[cardsIndex].
				handPoss.RemoveRange(0, num);
				for (int i = 0; i < info.handcards.Count; i++)
				{
					GetCard(info.handcards[i]);
				}
				RePosition();
			}
			nametext.text = info.nickname;
			base.gameObject.SetActive(true);
			if (info.zhuang == 1)
			{
				zhuang.gameObject.SetActive(true);
			}
			if (info.diaoxian == 0)
			{
				diaoxian.gameObject.SetActive(false);
			}
			else
			{
				diaoxian.gameObject.SetActive(true);
			}
			string text = info.headUrl;
			// Values of five characters or more are treated as a remote head image once quotes are
			// stripped; shorter values name a local resource under heads/head.
			if (text.Length >= 5)
			{
				text = text.Replace("\"", "");
				HeadManager.ins.GetHead(head, text);
			}
			else
			{
				head.texture = Resources.Load<Texture>("heads/head" + text);
			}
		}
	}

	/// <summary>
	/// Updates only the banker fields and the ready flag from the given object and does not store
	/// it in this seat.
	/// </summary>
	public void UpdatePlayer(PlayerInfo info)
	{
		if (info.uid <= 0)
		{
			base.gameObject.SetActive(false);
			return;
		}
		if (info.banker == 1)
		{
			RoomInfo.bankerSetNo = info.seatNo;
			RoomInfo.bankerId = info.uid;
		}
		int status = RoomInfo.status;
		if (status == 0 || status == 3)
		{
			SetReady(info.isReady);
		}
	}

	public void SetTuoguan(int zidong)
	{
		info.iszidong = zidong;
		tuoguan.gameObject.SetActive(zidong == 1);
	}

	public void SetReady(int isready)
	{
		info.isReady = isready;
		ready.gameObject.SetActive(isready == 1);
	}

	/// <summary>
	/// Places one new card view at slot handPoss[cardsIndex] and advances cardsIndex.
	/// </summary>
	public void GetCard(int cardId, bool addCardOnDesk = false, bool flag = false)
	{
		// When the slots are used up, it logs, shows a long message, turns auto-play off and
		// returns without adding a card.
		if (cardsIndex >= handPoss.Count)
		{
			Debug.LogError("牌越界  ：" + cardsIndex + "    id  " + cardId + "  handposcount  " + handPoss.Count + " name " + base.gameObject.name + " setno   " + info.seatNo + " count   " + info.handcards.Count + "  handposcount  " + handPoss.Count);
			CommonController.ShowMessage("牌越界  ：" + cardsIndex + "    id  " + cardId + "  handposcount  " + handPoss.Count, 9999f);
			GameManager.ins.SetZiDong(false);
			return;
		}
		// In replay, or when other hands are shown, seats 1 to 3 switch the hand template to the
		// desk template; the switch stays for later clones.
		if (MJGameController.UI.isHuifang || isShowOther)
		{
			if (localIndex == 1 || localIndex == 2 || localIndex == 3)
			{
				handcard = deskcard;
			}
		}
		NMJCard cardIns = GetInsCard(0);
		cardIns.transform.position = handPoss[cardsIndex].position;
		cardIns.transform.rotation = handPoss[cardsIndex].rotation;
		cardIns.transform.SetParent(hands);
		cardIns.SetCard(cardId, this, true);
		cardIns.transform.localScale = Vector3.one;
		// Seat 1 sends each card to the front of the sibling order, so cards added later are drawn
		// behind earlier ones.
		if (localIndex == 1)
		{
			cardIns.transform.SetAsFirstSibling();
		}
		if (MJGameController.UI.isHuifang || isShowOther)
		{
			if (localIndex == 1 || localIndex == 3)
			{
				cardIns.transform.localScale = new Vector3(0.36f, 0.36f);
			}
		}
		cardIns.RecordPos();
		cardIns.gameObject.SetActive(true);
		handCards.Add(cardIns);
		cardIns.Choose = false;
		cardsIndex++;
		// addCardOnDesk marks the drawn card with Down(true) and, further down, triggers
		// ZidongPlay.
		if (addCardOnDesk)
		{
			cardIns.Down(true);
		}
		// flag marks a turn draw: it starts the turn timer, and for the local user it clears peng
		// and checks actions. For other users it returns early, which also skips ZidongPlay.
		if (flag)
		{
			SetLeftTime(true, info.uid);
			if (info.uid != GameManager.user.uid)
			{
				return;
			}
			peng = false;
			GetDic();
		}
		if (addCardOnDesk)
		{
			ZidongPlay();
		}
	}

	/// <summary>
	/// index is 1-based into the children of num; for example index 2 shows child 1. Child 0 of hu
	/// is shown when uid equals otheruid, child 1 otherwise.
	/// </summary>
	public void HuIndex(int index, long uid, long otheruid)
	{
		Debug.Log(" uid: " + uid + "  otheruid: " + otheruid);
		win.gameObject.SetActive(true);
		if (numindex == null)
		{
			numindex = win.transform.Find("num");
			hu = win.transform.Find("hu");
		}
		for (int i = 0; i < numindex.childCount; i++)
		{
			numindex.GetChild(i).gameObject.SetActive(false);
		}
		for (int j = 0; j < hu.childCount; j++)
		{
			hu.GetChild(j).gameObject.SetActive(false);
		}
		numindex.GetChild(index - 1).gameObject.SetActive(true);
		if (uid == otheruid)
		{
			hu.GetChild(0).gameObject.SetActive(true);
		}
		else
		{
			hu.GetChild(1).gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// In auto mode, MJNoticeChu picks a card from huInfos, the laizi, the chosen suit and the
	/// hand, and that card is sent as a play request.
	/// </summary>
	public void ZidongPlay()
	{
		if (GameManager.ins.zidong)
		{
			MonoBehaviour.print("检测自动 ");
			if (notice == null)
			{
				notice = new MJNoticeChu();
			}
			int x = notice.NoticeChu(huInfos, RoomInfo.laizi, info.que, GetHandCards());
			PlayCardReq(x);
		}
	}

	public void CloseTrusteeShip()
	{
		JSONObject jSONObject = new JSONObject();
		jSONObject.AddField("uid", info.uid);
		jSONObject.AddField("iszidong", 0);
		jSONObject.AddField("roomNum", RoomInfo.roomNum);
		MyClient.ins.Send(MsgEnum.SCMJPlayerIszidong, jSONObject);
	}

	/// <summary>
	/// Types 4, 14 and 24 choose a sprite; any other type still shows the image with whatever
	/// sprite it already had.
	/// </summary>
	public void SetShuiying(int type)
	{
		shuiying.gameObject.SetActive(true);
		switch (type)
		{
			case 4:
				shuiying.sprite = Resources.Load<Sprite>("shuiying/hupai");
				break;
			case 14:
				shuiying.sprite = Resources.Load<Sprite>("shuiying/zimo");
				break;
			case 24:
				shuiying.sprite = Resources.Load<Sprite>("shuiying/dianpao");
				break;
		}
	}

	/// <summary>
	/// Copies every meld list into new lists, so changes made by the caller do not reach
	/// chipenggangs.
	/// </summary>
	public Dictionary<int, List<int>> GetCPGS()
	{
		Dictionary<int, List<int>> dictionary = new Dictionary<int, List<int>>();
		foreach (int key in chipenggangs.findchipenggangindex.Keys)
		{
			dictionary[key] = new List<int>();
			dictionary[key].AddRange(chipenggangs.findchipenggangindex[key]);
		}
		return dictionary;
	}

	/// <summary>
	/// Runs only for the local user. It enables play and actions, and in replay it stops there.
	/// </summary>
	public void GetDic()
	{
		if (info.uid != GameManager.user.uid)
		{
			return;
		}
		MJGameController.UI.canPlay = true;
		MJGameController.UI.canAction = true;
		if (MJGameController.UI.isHuifang)
		{
			MonoBehaviour.print("return0");
			return;
		}
		NMJCore core = MJGameController.UI.core;
		// Stops at the first hand card for which cleckBianGang succeeds, so action 3 opens at most
		// once from this loop.
		foreach (int handCard in GetHandCards())
		{
			if (core.cleckBianGang(chipenggangs.findchipenggangindex, handCard))
			{
				MJGameController.UI.action.OpenAction(3);
				Debug.Log("选择杠中 判定得到边杠");
				if (GameManager.ins.zidong)
				{
					MJGameController.UI.action.ShowGang();
				}
				break;
			}
		}
		List<int> handCards = GetHandCards();
		List<int> list = new List<int>();
		// Gives the same laizi-free list as GetHandCards(false).
		foreach (int item in handCards)
		{
			if (item != RoomInfo.laizi)
			{
				list.Add(item);
			}
		}
		List<int> list2 = core.CheckANGang(list, info.que);
		if (list2.Contains(RoomInfo.laizi))
		{
			list2.Remove(RoomInfo.laizi);
		}
		if (list2.Count > 0)
		{
			MJGameController.UI.action.OpenAction(3);
			if (GameManager.ins.zidong)
			{
				Debug.Log("杠自动req");
				MJGameController.UI.action.ShowGang();
				// In auto mode, if the first gang option item is active, it is clicked and the
				// method returns, which skips the hu checks.
				if (MJGameController.UI.action.mygrid.transform.GetChild(0).gameObject.activeSelf)
				{
					MJGameController.UI.action.mygrid.transform.GetChild(0).GetComponent<NChiGangItem>().OnClick();
					return;
				}
			}
		}
		// PlayerPrefs mjCanTing defaults to 1. Only when it is 0 is just CleckHu used; otherwise
		// GetHu fills huInfos, which SetTingHu and ZidongPlay read later.
		if (PlayerPrefs.GetInt("mjCanTing", 1) == 0)
		{
			List<Hu> list4 = core.CleckHu(GetHandCards(), RoomInfo.laizi, GetCPGS(), info.que);
			if (!peng && list4.Count > 0)
			{
				MJGameController.UI.action.OpenAction(4);
				if (GameManager.ins.zidong)
				{
					MJGameController.UI.action.ActionReq(MJActionType.Hu, new List<int>
				{
					MJGameController.UI.OperaPai
				}, MJGameController.UI.OperaPai);
				}
			}
		}
		else
		{
			huInfos.Clear();
			huInfos = core.GetHu(GetHandCards(), RoomInfo.laizi, GetCPGS(), info.que);
			MJGameController.UI.SetTinghu.CloseFlag();
			bool flag = false;
			foreach (Hu huInfo in huInfos)
			{
				// peng blocks the hu offer right after a type 1 or 2 claim. An entry whose chu
				// equals mo opens action 4 once, or in auto mode requests hu with OperaPai and
				// returns before ShowFlag.
				if (!peng && !flag && huInfo.chu == huInfo.mo)
				{
					MJGameController.UI.action.OpenAction(4);
					if (GameManager.ins.zidong)
					{
						MJGameController.UI.action.ActionReq(MJActionType.Hu, new List<int>
					{
						MJGameController.UI.OperaPai
					}, MJGameController.UI.OperaPai);
						return;
					}
					flag = true;
				}
			}
			MJGameController.UI.SetTinghu.ShowFlag();
		}
	}

	public void SetHuInfos(List<Hu> hus)
	{
		huInfos = hus;
	}

	/// <summary>
	/// Collects the mo of every huInfos entry whose chu equals x, then opens the listening view
	/// with them, or closes it when none match.
	/// </summary>
	public void SetTingHu(int x)
	{
		List<Hu> list = huInfos.FindAll((Hu go) => go.chu == x);
		if (list.Count > 0)
		{
			List<int> list2 = new List<int>();
			foreach (Hu item in list)
			{
				list2.Add(item.mo);
			}
			MJGameController.UI.SetTinghu.OpenTing(list2);
		}
		else
		{
			MJGameController.UI.SetTinghu.CloseTing();
		}
	}

	private void CopyTo(List<int> from, List<int> to)
	{
		to.Clear();
		to.AddRange(from);
	}

	/// <summary>
	/// Type 1 swaps the below-10 and 21–29 ranges: 5 becomes 25, 25 becomes 5, and 15 stays. Type 0
	/// returns the id unchanged, and any other type returns -1.
	/// </summary>
	private int Change(int cardid, int type = 0)
	{
		switch (type)
		{
			case 0:
				return cardid;
			case 1:
				if (cardid < 10)
				{
					return cardid + 20;
				}
				if (cardid > 20 && cardid < 30)
				{
					return cardid - 20;
				}
				return cardid;
			default:
				return -1;
		}
	}

	/// <summary>
	/// Order matters: the discard is added to the desk, cardsIndex drops by one, the card view
	/// leaves the hand, and then RePosition re-lays the rest from slot 0.
	/// </summary>
	public void PlayCardRes(int cardId)
	{
		SetLeftTime(false, info.uid);
		MJGameController.UI.followCard.gameObject.SetActive(false);
		if (info.sex == 1)
		{
			// The swapped id from Change(cardId, 1) names the sound file.
			SoundManager.PlaySound("mjSound/boy/" + Change(cardId, 1), 5f);
		}
		else
		{
			SoundManager.PlaySound("mjSound/gril/" + Change(cardId, 1), 5f);
		}
		SoundManager.PlaySound("mjSound/ondesk", 5f);
		MJGameController.UI.SetTinghu.CloseFlag();
		MJGameController.UI.SetTinghu.CloseTing();
		MJGameController.UI.canPlay = false;
		showchu.Show(cardId);
		UpdateDesk(cardId);
		cardsIndex--;
		UpdateHand(cardId);
		RePosition();
	}

	public void PlayCardReq(int card)
	{
		SCMJPlayCardSInfo sCMJPlayCardSInfo = new SCMJPlayCardSInfo();
		sCMJPlayCardSInfo.card = card;
		sCMJPlayCardSInfo.uid = info.uid;
		sCMJPlayCardSInfo.roomNum = RoomInfo.roomNum;
		MyClient.ins.Send(MsgEnum.SCMJPlayCards, sCMJPlayCardSInfo);
	}

	/// <summary>
	/// The values 0, 10 and 20 each light one suit icon, and any other value hides all three.
	/// </summary>
	public void ResDingque(int que)
	{
		info.que = que;
		wan.gameObject.SetActive(que == 0);
		tiao.gameObject.SetActive(que == 10);
		tong.gameObject.SetActive(que == 20);
		RePosition();
	}

	public void ResNeedDingque()
	{
		if (info.uid == GameManager.user.uid)
		{
			for (int i = 0; i < MJGameController.UI.dingqueobj.childCount; i++)
			{
				MJGameController.UI.dingqueobj.GetChild(i).GetChild(0).gameObject.SetActive(false);
			}
			// CoreQue returns 0, 10 or 20 here, and dividing by 10 turns that into child index 0,
			// 1 or 2.
			MJGameController.UI.dingqueobj.GetChild(CoreQue() / 10).GetChild(0).gameObject.SetActive(true);
			if (GameManager.ins.zidong)
			{
				MJGameController.UI.ReqDingque(CoreQue());
			}
		}
	}

	/// <summary>
	/// Counts the cards in each range (below 10, 11–19, 21–29) and returns the range with the
	/// fewest. Ties go to the lower range: counts 4, 4, 5 return 0.
	/// </summary>
	private int CoreQue()
	{
		List<int> handCards = GetHandCards();
		int count = handCards.FindAll((int g) => g < 10).Count;
		int count2 = handCards.FindAll((int g) => g < 20 && g > 10).Count;
		int count3 = handCards.FindAll((int g) => g < 30 && g > 20).Count;
		int num = 99;
		if (count < num)
		{
			num = count;
		}
		if (count2 < num)
		{
			num = count2;
		}
		if (count3 < num)
		{
			num = count3;
		}
		if (num == count)
		{
			return 0;
		}
		if (num == count2)
		{
			return 10;
		}
		if (num == count3)
		{
			return 20;
		}
		return -1;
	}

	/// <summary>
	/// Visible hands remove the exact card. Hidden hands remove the first view, since the id does
	/// not matter there.
	/// </summary>
	public void UpdateHand(int cardId)
	{
		if (info.uid == GameManager.user.uid || MJGameController.UI.isHuifang || isShowOther)
		{
			NMJCard item = FindCard(cardId);
			handCards.Remove(item);
			item.gameObject.transform.SetParent(base.transform);
			item.gameObject.SetActive(false);
		}
		else
		{
			handCards[0].gameObject.transform.SetParent(base.transform);
			handCards[0].gameObject.SetActive(false);
			handCards.RemoveAt(0);
		}
	}

	/// <summary>
	/// At 22 discards the pile is cleared and starts again at slot 0.
	/// </summary>
	public void UpdateDesk(int cardId)
	{
		if (deskCards.Count >= 22)
		{
			ClearDeskCards();
		}
		NMJCard insCard = GetInsCard(1);
		insCard.transform.SetParent(desks);
		insCard.gameObject.SetActive(true);
		// Seat 1 always, and seat 2 from its 11th discard onward, send new views to the front of
		// the sibling order.
		if (localIndex == 1)
		{
			insCard.transform.SetAsFirstSibling();
		}
		else if (localIndex == 2 && deskcardindex >= 10)
		{
			insCard.transform.SetAsFirstSibling();
		}
		insCard.transform.rotation = deskPoss[deskcardindex].rotation;
		insCard.transform.position = deskPoss[deskcardindex].position;
		insCard.transform.localScale = Vector3.one;
		deskcardindex++;
		insCard.SetCard(cardId, this, false);
		deskCards.Add(insCard);
		// Moves the last-discard marker onto the new card.
		MJGameController.UI.SetFlagPos(insCard.transform.position);
	}

	/// <summary>
	/// Expects at least one desk card.
	/// </summary>
	public void SetReLogFlag()
	{
		MJGameController.UI.SetFlagPos(deskCards[deskCards.Count - 1].transform.position);
	}

	/// <summary>
	/// Applies a claim to this seat. num is the number of hand cards involved; type 6 only restarts
	/// the timer and returns.
	/// </summary>
	public void Chipenggang(long otherid, int type, List<int> cards, int operCard)
	{
		SetLeftTime(true, info.uid);
		if (info.uid == GameManager.user.uid && type <= 2)
		{
			MJGameController.UI.canPlay = true;
			MJGameController.UI.canAction = true;
		}
		if (type == 6)
		{
			return;
		}
		// Unless the seat claims its own card or the type is 4, the discarder loses its most
		// recent desk card.
		if (otherid != info.uid && type != 4)
		{
			MJGameController.UI.FindPlayerByID(otherid).ClearDesk();
		}
		int num = 0;
		int num2 = 0;
		switch (type)
		{
			case 1:
				peng = true;
				num = 3;
				break;
			case 2:
				peng = true;
				num = 3;
				break;
			case 3:
				num = 3;
				break;
			case 9:
				num = 3;
				break;
			case 10:
				num = 1;
				break;
			case 11:
				num = 0;
				break;
			case 12:
				num = 1;
				break;
			case 13:
				num = 4;
				break;
			case 22:
				num = 3;
				break;
		}
		if (!MJGameController.UI.reconnect)
		{
			SetFace(otherid, type);
		}
		Debug.Log("type :   " + type + " x   :" + num + "   card    " + cards[0]);
		// Types 12 and 13 free one slot fewer than num.
		if (type == 12 || type == 13)
		{
			num2 = num - 1;
		}
		else
		{
			num2 = num;
		}
		// For types 1 and 2 one card comes from another player, so a num of 3 lowers cardsIndex by
		// 2; other types lower it by num.
		if (type < 3)
		{
			cardsIndex -= num - 1;
		}
		else
		{
			cardsIndex -= num;
		}
		// Visible hands remove the matching ids. Type 2 removes num-1 copies of cards[0], type 1
		// removes each listed card except OperaPai, type 9 removes every card other than operCard,
		// and the rest remove num copies of cards[0].
		if (info.uid == GameManager.user.uid || MJGameController.UI.isHuifang || isShowOther)
		{
			if (type == 2)
			{
				for (int i = 0; i < num - 1; i++)
				{
					NMJCard nMJCard = FindCard(cards[0]);
					nMJCard.gameObject.SetActive(false);
					nMJCard.transform.SetParent(base.transform);
					handCards.Remove(nMJCard);
				}
				Debug.Log("吃的牌    " + MJGameController.UI.OperaPai);
			}
			else if (type == 1)
			{
				for (int j = 0; j < num; j++)
				{
					NMJCard nMJCard2 = FindCard(cards[j], false);
					if (nMJCard2 != null && cards[j] != MJGameController.UI.OperaPai)
					{
						nMJCard2.gameObject.SetActive(false);
						nMJCard2.transform.SetParent(base.transform);
						handCards.Remove(nMJCard2);
					}
					else
					{
						Debug.Log("吃的牌    " + MJGameController.UI.OperaPai);
					}
				}
			}
			else if (type == 9)
			{
				foreach (int item in cards)
				{
					if (item != operCard)
					{
						NMJCard nMJCard3 = FindCard(item);
						nMJCard3.gameObject.SetActive(false);
						nMJCard3.transform.SetParent(base.transform);
						handCards.Remove(nMJCard3);
					}
				}
			}
			else
			{
				for (int k = 0; k < num; k++)
				{
					NMJCard nMJCard4 = FindCard(cards[0]);
					if (nMJCard4 != null)
					{
						nMJCard4.gameObject.SetActive(false);
						nMJCard4.transform.SetParent(base.transform);
						handCards.Remove(nMJCard4);
					}
					else
					{
						Debug.LogError("碰杠出错    " + cards[0]);
					}
				}
			}
			// The slots are removed from the front, so the remaining hand starts after the meld
			// area.
			for (int l = 0; l < num2; l++)
			{
				handPoss.RemoveAt(0);
			}
		}
		else
		{
			// Hidden hands remove the first views, because their ids are not shown.
			Debug.Log("吃前手牌数量:  " + handPoss.Count + "    " + handCards.Count);
			if (type < 3)
			{
				Debug.Log("吃碰的人id    " + info.uid + " 其它人的id   " + otherid);
				for (int m = 0; m < num - 1; m++)
				{
					handCards[m].gameObject.SetActive(false);
					handCards[m].gameObject.transform.SetParent(base.transform);
				}
				handCards.RemoveRange(0, num - 1);
				handPoss.RemoveRange(0, num2);
			}
			else
			{
				for (int n = 0; n < num; n++)
				{
					handCards[n].gameObject.SetActive(false);
					handCards[n].gameObject.transform.SetParent(base.transform);
				}
				handCards.RemoveRange(0, num);
				handPoss.RemoveRange(0, num2);
			}
			Debug.Log("吃后手牌数量:  " + handPoss.Count + "    " + handCards.Count);
		}
		// Types 10, 11 and 12 pass false as the seventh argument; every other type passes true.
		if (type == 12 || type == 11 || type == 10)
		{
			chipenggangs.SetChiPengGang(false, info.uid, otherid, type, cards, operCard, false, true);
		}
		else if (type == 1)
		{
			chipenggangs.SetChiPengGang(false, info.uid, otherid, type, cards, operCard, true, true);
		}
		else
		{
			chipenggangs.SetChiPengGang(false, info.uid, otherid, type, cards, operCard, true, true);
		}
		RePosition();
		// After a type 1 or 2 claim, the local user must discard, so the possible actions are
		// checked again.
		if (type <= 2 && info.uid == GameManager.user.uid)
		{
			GetDic();
		}
	}

	/// <summary>
	/// Removes the most recent discard and hides the marker; it expects deskcardindex to be at
	/// least 1.
	/// </summary>
	public void ClearDesk()
	{
		MJGameController.UI.flag.gameObject.SetActive(false);
		deskcardindex--;
		deskCards[deskcardindex].gameObject.transform.SetParent(base.transform);
		deskCards[deskcardindex].gameObject.SetActive(false);
		deskCards.RemoveAt(deskcardindex);
	}

	public void InitHandsPos()
	{
		for (int i = 0; i < hands.childCount; i++)
		{
			handpos.Add(hands.GetChild(i));
		}
		foreach (Transform item in handpos)
		{
			item.gameObject.SetActive(false);
		}
	}

	public void InitDesksPos()
	{
		for (int i = 0; i < desks.childCount; i++)
		{
			deskpos.Add(desks.GetChild(i));
		}
		foreach (Transform item in deskpos)
		{
			item.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Cards are returned to the pool by reparenting them to the player and hiding them, since
	/// GetInsCard reuses inactive views.
	/// </summary>
	private void ClearDeskCards()
	{
		deskPoss.Clear();
		foreach (Transform item in deskpos)
		{
			deskPoss.Add(item);
		}
		deskcardindex = 0;
		foreach (NMJCard deskCard in deskCards)
		{
			Component component = deskCard;
			component.transform.SetParent(base.transform);
			component.gameObject.SetActive(false);
		}
		deskCards.Clear();
	}

	private void ClearHandCards()
	{
		cardsIndex = 0;
		handPoss.Clear();
		foreach (Transform item in handpos)
		{
			handPoss.Add(item);
		}
		foreach (NMJCard handCard in handCards)
		{
			Component component = handCard;
			component.transform.SetParent(base.transform);
			component.gameObject.SetActive(false);
		}
		handCards.Clear();
	}

	public void ReView()
	{
		foreach (NMJCard handCard in handCards)
		{
			handCard.InitPos();
		}
	}

	public NMJCard FindCard(int cardId, bool error = true)
	{
		// Returns the first view with this id, or null, and logs the miss when error is true.
		NMJCard nMJCard = handCards.Find((NMJCard go) => go.cardId == cardId);
		if (nMJCard == null & error)
		{
			Debug.LogError("没找到这张牌  " + cardId);
		}
		return nMJCard;
	}

	/// <summary>
	/// Runs only for seat 0 or in replay. Laizi copies come first and the rest follow in ascending
	/// order; for example [23, L, 5, 12] becomes [L, 5, 12, 23].
	/// </summary>
	public void Sort(bool Laizi = true)
	{
		if (MJGameController.UI.isHuifang || localIndex == 0)
		{
			List<int> list = new List<int>();
			list.AddRange(GetHandCards());
			List<int> list2 = new List<int>();
			if (Laizi)
			{
				list2 = list.FindAll((int go) => go == RoomInfo.laizi);
				foreach (int item in list2)
				{
					list.Remove(item);
				}
			}
			for (int i = 0; i < list.Count; i++)
			{
				for (int j = i + 1; j < list.Count; j++)
				{
					if (list[i] > list[j])
					{
						int value = list[i];
						list[i] = list[j];
						list[j] = value;
					}
				}
			}
			list2.AddRange(list);
			for (int k = 0; k < handCards.Count; k++)
			{
				// Writes the sorted ids onto the existing views in order instead of reordering the
				// views.
				handCards[k].SetCard(list2[k], this, true);
			}
		}
	}

	/// <summary>
	/// Only for the local user: the cancel-ready button is shown only before the first round, and
	/// the ready button only while status is 0.
	/// </summary>
	public void NeedKaishi(bool need)
	{
		if (info.uid == GameManager.user.uid)
		{
			MJGameController.UI.cancleReady.gameObject.SetActive(false);
			MJGameController.UI.errenkais.gameObject.SetActive(false);
			if (RoomInfo.status == 0 && RoomInfo.nowRound == 0)
			{
				MJGameController.UI.cancleReady.gameObject.SetActive(!need);
			}
			if (RoomInfo.status == 0)
			{
				MJGameController.UI.ready.gameObject.SetActive(need);
			}
			MJGameController.UI.ready.transform.parent.GetComponent<MyGrideUpdate>().RePostion(true);
		}
	}

	/// <summary>
	/// Snaps card i to slot handPoss[i], so handCards must not outnumber handPoss.
	/// </summary>
	public void RePosition()
	{
		Sort();
		for (int i = 0; i < handCards.Count; i++)
		{
			handCards[i].transform.localPosition = handPoss[i].transform.localPosition;
			handCards[i].RecordPos();
		}
	}

	public void SetWait(bool state)
	{
		wait.gameObject.SetActive(state);
	}

	public void SetZhuang(bool state)
	{
		if (state)
		{
			zhuang.gameObject.SetActive(true);
		}
		else
		{
			zhuang.gameObject.SetActive(false);
		}
	}

	public void Speak(string str, int to)
	{
		// The prefixes face@:, speak@: and sound@: pick a face animation, a prerecorded line or a
		// loaded sound. Any other text is logged to chat and shown as a bubble.
		if (str.StartsWith("face@:"))
		{
			str = str.Replace("face@:", "");
			// A nonzero target makes the face move from this head to the target player's head.
			if (to != 0)
			{
				FaceManager.Playface("myFace/" + str, base.transform, 4f).GetComponent<MyMoveTo>().MoveTo(head.transform.position, MJGameController.UI.FindPlayerByID(to).head.transform.position);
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
			{
				SoundManager.PlaySound("mjSound/chat/man/" + str, 5f);
			}
			else
			{
				SoundManager.PlaySound("mjSound/chat/girl/" + str, 5f);
			}
			Debug.Log(str);
			ChatController.Record(info.nickname + "：" + str);
			speak.speak(str, 2.5f);
		}
		else if (str.StartsWith("sound@:"))
		{
			str = str.Replace("sound@:", "");
			StartCoroutine(LoadSound(str));
		}
		else
		{
			ChatController.Record(info.nickname + "：" + str);
			speak.speak(str, 2.5f);
		}
	}

	public void SetFace(long otherid, int type)
	{
	}

	public void SendSpeak(string str, int otherid = 0)
	{
		MJGameController.UI.SendSpeak(str, otherid);
	}

	/// <summary>
	/// Reuses the first inactive view of this kind, or clones the matching template and adds it to
	/// the pool.
	/// </summary>
	private NMJCard GetInsCard(int type)
	{
		if (!mjcards.ContainsKey(type))
		{
			mjcards[type] = new List<NMJCard>();
		}
		NMJCard nMJCard = mjcards[type].Find((NMJCard go) => !go.gameObject.activeSelf);
		if (nMJCard == null)
		{
			switch (type)
			{
				case 0:
					nMJCard = Object.Instantiate(handcard);
					break;
				case 1:
					nMJCard = Object.Instantiate(deskcard);
					break;
			}
			if (!mjcards.ContainsKey(type))
			{
				mjcards[type] = new List<NMJCard>();
			}
			mjcards[type].Add(nMJCard);
		}
		return nMJCard;
	}
}

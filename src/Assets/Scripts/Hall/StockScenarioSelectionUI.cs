/*
 * Drives the stock hall screen. On the first ToHall call it looks up its child objects by
 * hierarchy path and wires its buttons; every call then refreshes the player panel from
 * GameManager.user, requests online counts and the rank list, and starts a coroutine that
 * highlights the five scene entries in turn. Click handlers either open another controller's view
 * or send a MsgEnum request through MyClient.ins. The Res* methods take JSON replies and update
 * the counts, badges, three rank slots and chat. Request senders often call
 * CommonController.ShowLog(true), and several reply handlers call ShowLog(false).
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StockScenarioSelectionUI : WindowBase
{
	public Transform top;
	public Transform guanqia;
	public Transform danren;
	public Transform gold;
	public Transform duizhan;
	public Transform stockrank;

	public StockChat chat;

	public RawImage head;
	public Image vip;
	public Text nickname;
	public Text id;

	public Text goldText;
	public Text intogText;
	public Text redText;
	public Text notReadEmailText;

	public Text xlcountText;
	public Text goldcountText;
	public Text dzcountText;

	/// <summary>
	/// Filled by FindGetChild with exactly three slots (player, player1, player2); index i shows
	/// rank item i in ResRankGoldInfo.
	/// </summary>
	public List<StockRankPlayer> rankplayers = new List<StockRankPlayer>();

	public GameObject rank;
	public GameObject sign;
	public GameObject cansign;
	public GameObject newemail;

	public List<Text> chatTexts = new List<Text>();

	public Button headButton;
	public Button goldButton;   //充值
	public Button ingotButton;   //充值
	public Button redButton;   //充值
	public Button emailButton;
	public Button kefuButton;
	public Button setButton;
	public Button backButton;
	public Button guanqiabutton;
	public Button drillbutton;
	public Button goldbutton;
	public Button gamebutton;
	public Button stockRankButton;
	public Button rankButton;
	public Button newpeopleButton;
	public Button dailiButton;
	public Button shopButton;
	public Button zhanjiButton;
	public Button activityButton;
	public Button shareButton;
	public Button helpButton;
	public Button signButton;
	public Button fuliButton;

	/// <summary>
	/// While true the highlight coroutine keeps looping; setting it false ends the loop after the
	/// current highlight step finishes its waits.
	/// </summary>
	public bool IsShan = true;
	public int type; //0闪光到关卡，1闪光到单人，2闪光到金币，3闪光到对战，4闪光到股票排行

	/// <summary>
	/// Last unread-mail count from the server; UpdateEmailCount shows the badge only when it is
	/// above zero.
	/// </summary>
	public int notReadEmailCount;
	[HideInInspector]
	public long uid;

	/// <summary>
	/// top doubles as an "already initialised" flag: only the first call runs FindGetChild, so
	/// listeners are added once and rankplayers gets only three entries. Later calls skip straight
	/// to the refresh steps.
	/// </summary>
	public void ToHall()
	{
		if (top == null)
		{
			FindGetChild();
			foreach (var roomplayer in rankplayers)
			{
				roomplayer.Init();
			}
			chat.Init();
		}

		UpdateSelf();

		ReqCount();
		backButton.gameObject.SetActive(true);
		top.gameObject.SetActive(false);
		ReqLimitRank();
		ShanGuang();
	}

	/// <summary>
	/// Every lookup depends on the exact child names in the prefab. A renamed or missing node makes
	/// Find return null, and the chained Find or GetComponent then throws. Calling this twice would
	/// add every listener again and grow rankplayers past three.
	/// </summary>
	private void FindGetChild()
	{
		top = transform.Find("top");
		guanqia = transform.Find("scene").Find("guanqia");
		danren = transform.Find("scene").Find("danren");
		gold = transform.Find("scene").Find("gold");
		duizhan = transform.Find("scene").Find("game");
		stockrank = transform.Find("scene").Find("stockrank");
		chat = top.Find("chat").GetComponent<StockChat>();

		head = transform.Find("top").Find("User").Find("head").GetComponent<RawImage>();
		vip = head.transform.Find("vip").GetComponent<Image>();
		nickname = transform.Find("top").Find("User").Find("name").GetComponent<Text>();
		id = transform.Find("top").Find("User").Find("id").GetComponent<Text>();
		goldText = transform.Find("top").Find("User").Find("gold").Find("Text").GetComponent<Text>();
		intogText = transform.Find("top").Find("User").Find("ingot").Find("Text").GetComponent<Text>();
		redText = transform.Find("top").Find("User").Find("red").Find("Text").GetComponent<Text>();
		notReadEmailText = transform.Find("top").Find("top").Find("email").Find("Text").GetComponent<Text>();

		xlcountText = danren.Find("count").Find("Text").GetComponent<Text>();
		goldcountText = gold.Find("count").Find("Text").GetComponent<Text>();
		dzcountText = duizhan.Find("count").Find("Text").GetComponent<Text>();
		rank = stockrank.Find("rank").gameObject;
		sign = transform.Find("top").Find("botton").Find("sign").gameObject;
		cansign = sign.transform.Find("new").gameObject;
		newemail = transform.Find("top").Find("top").Find("email").Find("new").gameObject;

		headButton = transform.Find("top").Find("User").Find("head").GetComponent<Button>();
		headButton.onClick.AddListener(OnClickHead);
		goldButton = transform.Find("top").Find("User").Find("gold").Find("button").GetComponent<Button>();
		// Gold and ingot both pair OnClickCz with 1 and red pairs it with 4, but OnClickCz ignores
		// its argument, so all three open the same shop view.
		goldButton.AddOnClickListener(OnClickCz, 1);
		ingotButton = transform.Find("top").Find("User").Find("ingot").Find("button").GetComponent<Button>();
		ingotButton.AddOnClickListener(OnClickCz, 1);
		redButton = transform.Find("top").Find("User").Find("red").Find("button").GetComponent<Button>();
		redButton.AddOnClickListener(OnClickCz, 4);
		emailButton = transform.Find("top").Find("top").Find("email").Find("email").GetComponent<Button>();
		emailButton.onClick.AddListener(OnClickEmail);
		kefuButton = transform.Find("top").Find("top").Find("kefu").Find("kefu").GetComponent<Button>();
		kefuButton.onClick.AddListener(OnClickKefu);
		setButton = transform.Find("top").Find("top").Find("set").Find("set").GetComponent<Button>();
		setButton.onClick.AddListener(OnClickSet);
		backButton = transform.Find("scene").Find("close").GetComponent<Button>();
		backButton.onClick.AddListener(HideWindow);
		//中间
		guanqiabutton = guanqia.Find("Image").GetComponent<Button>();
		guanqiabutton.onClick.AddListener(OnClickGQ);
		// Each of the five scene entries is set up the same way: click handler, StarTwinkle
		// started on its inner Image, and StockPoint children located.
		guanqiabutton.transform.Find("Image").GetComponent<StarTwinkle>().Shan();
		guanqiabutton.GetComponent<StockPoint>().FindGetChild();
		drillbutton = danren.Find("Image").GetComponent<Button>();
		drillbutton.onClick.AddListener(OnClickDR);
		drillbutton.transform.Find("Image").GetComponent<StarTwinkle>().Shan();
		drillbutton.GetComponent<StockPoint>().FindGetChild();
		goldbutton = gold.Find("Image").GetComponent<Button>();
		goldbutton.onClick.AddListener(OnClickGold);
		goldbutton.transform.Find("Image").GetComponent<StarTwinkle>().Shan();
		goldbutton.GetComponent<StockPoint>().FindGetChild();
		gamebutton = duizhan.Find("Image").GetComponent<Button>();
		gamebutton.onClick.AddListener(OnClickGame);
		gamebutton.transform.Find("Image").GetComponent<StarTwinkle>().Shan();
		gamebutton.GetComponent<StockPoint>().FindGetChild();
		stockRankButton = stockrank.Find("Image").GetComponent<Button>();
		stockRankButton.onClick.AddListener(OnClickStockRank);
		stockRankButton.transform.Find("Image").GetComponent<StarTwinkle>().Shan();
		stockRankButton.GetComponent<StockPoint>().FindGetChild();
		//下边
		rankButton = transform.Find("top").Find("top").Find("rank").GetComponent<Button>();
		rankButton.onClick.AddListener(OnClickRank);
		newpeopleButton = transform.Find("top").Find("first").Find("grid").Find("newpeople").GetComponent<Button>();
		newpeopleButton.AddOnClickListener(OnClickFirstCZ, 100);
		dailiButton = transform.Find("top").Find("top").Find("background").GetComponent<Button>();
		dailiButton.onClick.AddListener(OnClickBackGround);
		shopButton = transform.Find("top").Find("botton").Find("shop").GetComponent<Button>();
		shopButton.onClick.AddListener(OnClickShop);
		zhanjiButton = transform.Find("top").Find("botton").Find("zhanji").GetComponent<Button>();
		zhanjiButton.AddOnClickListener(OnClickZhanji, 1);
		activityButton = transform.Find("top").Find("botton").Find("active").GetComponent<Button>();
		activityButton.onClick.AddListener(OnClickActivity);
		shareButton = transform.Find("top").Find("botton").Find("share").GetComponent<Button>();
		shareButton.onClick.AddListener(OnClickShare);
		helpButton = transform.Find("top").Find("botton").Find("help").GetComponent<Button>();
		helpButton.onClick.AddListener(OnClickHelp);
		signButton = transform.Find("top").Find("botton").Find("sign").GetComponent<Button>();
		signButton.onClick.AddListener(OnClickSign);
		fuliButton = transform.Find("top").Find("botton").Find("fuli").GetComponent<Button>();
		fuliButton.onClick.AddListener(OnClickFuli);

		// Order matters: slot 0 shows the first rank item, slot 1 the second, slot 2 the third.
		rankplayers.Add(rank.transform.Find("player").GetComponent<StockRankPlayer>());
		rankplayers.Add(rank.transform.Find("player1").GetComponent<StockRankPlayer>());
		rankplayers.Add(rank.transform.Find("player2").GetComponent<StockRankPlayer>());
	}

	/// <summary>
	/// Copies two bundled textures out of Resources into persistentDataPath as JPG files. Each is
	/// written only when its file does not exist yet, so a file already on disk is kept as is.
	/// </summary>
	void SaveLog()
	{
		Texture2D img = null;
		Texture2D zl = null;
		img = Resources.Load<Texture2D>("log");
		zl = Resources.Load<Texture2D>("shareCard");
		if (!System.IO.File.Exists(Application.persistentDataPath + "/log.jpg"))
		{
			Debug.Log("不包含log");
			byte[] info = img.EncodeToJPG();
			System.IO.File.WriteAllBytes(Application.persistentDataPath + "/log.jpg", info);
		}
		else
		{
			Debug.Log("包含路径" + Application.persistentDataPath + "/log.jpg");
		}
		if (zl != null && !System.IO.File.Exists(Application.persistentDataPath + "/shareCard.jpg"))
		{
			Debug.Log("不包含shareCard");
			byte[] info = zl.EncodeToJPG();
			System.IO.File.WriteAllBytes(Application.persistentDataPath + "/shareCard.jpg", info);
			Debug.Log("存储Log成功 " + info.Length);
		}
		else
		{
			Debug.Log("包含路径" + Application.persistentDataPath + "/log.jpg");
		}
	}

	public void ShanGuang()
	{
		StartCoroutine(ShanGuang(1.0f, 0.1f));
	}
	/// <summary>
	/// Before looping, the highlight child "liang" is turned off on four entries; the guanqia entry
	/// is left as is. Each step lights the entry selected by type for time seconds, turns it off,
	/// and waits time1 seconds. type then advances 0→1→2→3→4→0. With the defaults 1.0 and 0.1 from
	/// ShanGuang(), a full cycle of five entries takes 5 × 1.1 = 5.5 s.
	/// </summary>
	IEnumerator ShanGuang(float time, float time1)
	{
		drillbutton.transform.Find("liang").gameObject.SetActive(false);
		goldbutton.transform.Find("liang").gameObject.SetActive(false);
		gamebutton.transform.Find("liang").gameObject.SetActive(false);
		stockRankButton.transform.Find("liang").gameObject.SetActive(false);

		while (IsShan)
		{
			if (type == 0)
			{
				guanqiabutton.transform.Find("liang").gameObject.SetActive(true);
				yield return new WaitForSeconds(time);
				guanqiabutton.transform.Find("liang").gameObject.SetActive(false);
				yield return new WaitForSeconds(time1);
				// type is rechecked after the waits, so if other code stops the flashing or jumps
				// type to another entry during a wait, that choice is kept instead of being
				// overwritten by the automatic advance.
				if (IsShan)
				{
					if (type == 0)
					{
						type = 1;
					}
				}
			}
			else if (type == 1)
			{
				drillbutton.transform.Find("liang").gameObject.SetActive(true);
				yield return new WaitForSeconds(time);
				drillbutton.transform.Find("liang").gameObject.SetActive(false);
				yield return new WaitForSeconds(time1);
				if (IsShan)
				{
					if (type == 1)
					{
						type = 2;
					}
				}
			}
			else if (type == 2)
			{
				goldbutton.transform.Find("liang").gameObject.SetActive(true);
				yield return new WaitForSeconds(time);
				goldbutton.transform.Find("liang").gameObject.SetActive(false);
				yield return new WaitForSeconds(time1);
				if (IsShan)
				{
					if (type == 2)
					{
						type = 3;
					}
				}
			}
			else if (type == 3)
			{
				gamebutton.transform.Find("liang").gameObject.SetActive(true);
				yield return new WaitForSeconds(time);
				gamebutton.transform.Find("liang").gameObject.SetActive(false);
				yield return new WaitForSeconds(time1);
				if (IsShan)
				{
					if (type == 3)
					{
						type = 4;
					}
				}
			}
			else if (type == 4)
			{
				stockRankButton.transform.Find("liang").gameObject.SetActive(true);
				yield return new WaitForSeconds(time);
				stockRankButton.transform.Find("liang").gameObject.SetActive(false);
				yield return new WaitForSeconds(time1);
				if (IsShan)
				{
					if (type == 4)
					{
						type = 0;
					}
				}
			}
		}
	}


	/// <summary>
	/// Sends an empty StockOnlineNumInfo; ResCount consumes the reply and fills the three "online"
	/// labels.
	/// </summary>
	private void ReqCount()
	{
		//在线人数
		StockOnlineNumInfo roominfo = new StockOnlineNumInfo();
		MyClient.ins.Send(MsgEnum.StockOnlineNum, roominfo);
	}
	public void ReqSelfInfo()
	{
		CommonController.ShowLog(true);
		JSONObject json = new JSONObject();
		MyClient.ins.Send(MsgEnum.getSelfInfo, json);
	}
	/// <summary>
	/// Unlike UpdateSelf, this refreshes only the three currency labels and the VIP badge. It
	/// leaves the name, ID and head image untouched.
	/// </summary>
	public void UpdateGold()
	{
		goldText.text = GameManager.user.gold.ToString();
		intogText.text = GameManager.user.ingot.ToString();
		redText.text = GameManager.user.redChip.ToString();
		// Convert.ToDateTime throws a FormatException on a malformed string and gives
		// DateTime.MinValue for null. A VIP time one day ahead gives TotalSeconds ≈ -86400, which
		// is ≤ 0, so isVIP is set to 1. A past time leaves isVIP as it was, because this method
		// never sets it back to 0.
		var vips = Convert.ToDateTime(GameManager.user.VIPTime);
		var time = DateTime.Now.Subtract(vips);
		if (time.TotalSeconds <= 0)
		{
			GameManager.user.isVIP = 1;
		}
		vip.gameObject.SetActive(GameManager.user.isVIP == 1);
	}

	/// <summary>
	/// Also calls ShowLog(false). With needJudgeInGame true it additionally asks the server, via
	/// ReqInGame, whether the player is in a room.
	/// </summary>
	public void UpdateSelf(bool needJudgeInGame = false)
	{
		CommonController.ShowLog(false);
		nickname.text = GameManager.user.nickName;
		id.text = "ID：" + GameManager.user.uid;
		goldText.text = GameManager.user.gold.ToString();
		intogText.text = GameManager.user.ingot.ToString();
		redText.text = GameManager.user.redChip.ToString();
		if (needJudgeInGame)
		{
			ReqInGame();
		}

		string headid = GameManager.user.headUrl;
		// Values of length 5 or more go to HeadManager with double quotes stripped. Shorter values
		// are used as a built-in head number, e.g. "3" loads Resources path "heads/head3".
		if (headid.Length >= 5)
		{
			headid = headid.Replace("\"", "");
			HeadManager.ins.GetHead(head, headid);
		}
		else
		{
			head.texture = Resources.Load<Texture>("heads/head" + headid);
		}
		var vips = Convert.ToDateTime(GameManager.user.VIPTime);
		var time = DateTime.Now.Subtract(vips);
		if (time.TotalSeconds <= 0)
		{
			GameManager.user.isVIP = 1;
		}
		vip.gameObject.SetActive(GameManager.user.isVIP == 1);
	}

	/// <summary>
	/// Static, so other code can send the in-room check without a reference to this window.
	/// </summary>
	public static void ReqInGame()
	{
		CommonController.ShowLog(true);
		JSONObject json = new JSONObject();
		MyClient.ins.Send(MsgEnum.JudgeInRoom, json);
	}

	/// <summary>
	/// Fires four requests back to back: sign info, first-purchase/daily packages, unread mail
	/// count and the rank list. ResSign, ResFristAwards, ResGetNewEmailCount and ResRankGoldInfo
	/// take those kinds of data.
	/// </summary>
	public void NotInGame()
	{
		CommonController.ShowLog(true);
		JSONObject json = new JSONObject();
		MyClient.ins.Send(MsgEnum.GetSignInfo, json);
		MyClient.ins.Send(MsgEnum.GetCanBuyFirstAndEveryDay);
		ReqGetNewEmailCount();
		ReqLimitRank();
	}

	private void ReqGetNewEmailCount()
	{
		CommonController.ShowLog(true);
		JSONObject json = new JSONObject();
		MyClient.ins.Send(MsgEnum.GetNewEmailCount, json);
	}


	/// <summary>
	/// Asks for the first page (nowCount 0) of the rank list. ResRankGoldInfo recognises this reply
	/// by limit 7 and fills only the three hall slots from it.
	/// </summary>
	public void ReqLimitRank()
	{
		//请求富豪榜
		JSONObject json = new JSONObject();
		json.AddField("nowCount", 0);
		json.AddField("limit", 7);
		MyClient.ins.Send(MsgEnum.StockGetRankInfo, json);
	}

	public void OnClickQuite() //退出游戏
	{
		CommonController.ShowPopUp("是否退出游戏", Application.Quit);
	}
	public void OnClickHead() //头像
	{
		PlayerController.ShowView(false);
	}
	public void OnClickCz(int type)
	{
		ShopController.ShowView(true);
		ShopController.UI.UpdateGold();
	}
	public void OnClickEmail() //邮箱
	{
		EmailController.ShowView();
	}
	public void OnClickKefu() //客服
	{
		KefuController.ShowView();
	}

	public void OnClickSet() //设置
	{
		SetController.ShowView();
	}
	/// <summary>
	/// gameType 99 is the value this request joins with; it is not wired to any button here.
	/// </summary>
	public void OnClickRed() //红包
	{
		JSONObject json = new JSONObject();
		json.AddField("gameType", 99);
		MyClient.ins.Send(MsgEnum.JoinRoom, json);
	}

	public void OnClickRank()//排行
	{
		RankTreasureController.ShowView(false);
	}

	public void OnClickFirstCZ(int count)
	{
		FirstAwardsController.ShowView();
		FirstAwardsController.UI.GetCzCount(count);
	}

	public void OnClickBackGround() //推荐人
	{
		BackController.ShowView(false);
	}
	/// <summary>
	/// The guanqia entry opens the customs view directly instead of going through OnJoinGame.
	/// </summary>
	public void OnClickGQ()
	{
		StockCustomsController.ShowView();
		StockCustomsController.UI.ReqStockGuanqia();
	}
	public void OnClickDR()
	{
		OnJoinGame(1);
	}
	public void OnClickGold()
	{
		OnJoinGame(2);
	}
	public void OnClickIngot()
	{
		OnJoinGame(3);
	}
	public void OnClickGame()
	{
		OnJoinGame(4);
	}
	public void OnClickStockRank()
	{
		OnJoinGame(5);
	}

	/// <summary>
	/// Maps entry numbers to actions: 1 and 2 request gold rooms with difen 0 and 1, 3 does
	/// nothing, 4 asks for confirmation in a popup and only then calls ReqGetDuizhanRoom, and 5
	/// opens the stock rank view.
	/// </summary>
	void OnJoinGame(int scene)
	{
		JSONObject json = new JSONObject();
		switch (scene)
		{
			case 1:
				ReqGetRoomInfo(0);
				break;
			case 2:
				ReqGetRoomInfo(1);
				break;
			case 3:
				break;
			case 4:
				CommonController.ShowPopUp("该房间需要500元宝才能加入\n开局送10万金币，赢多少都归你！", ReqGetDuizhanRoom);
				break;
			case 5:
				StockRankController.ShowView();
				StockRankController.UI.Show();
				break;
		}
	}

	/// <summary>
	/// 请求获取房间信息
	/// </summary>
	/// <param name="type">0：新手，1；初级，2：中级，3：高级</param>
	void ReqGetRoomInfo(int type)
	{
		JSONObject json = new JSONObject();
		json.AddField("difen", type);
		MyClient.ins.Send(MsgEnum.StockGetGoldRooms, json);
	}

	void ReqGetIngotRoom(int type)
	{
		JSONObject json = new JSONObject();
		json.AddField("difen", type);
		MyClient.ins.Send(MsgEnum.StockGetIntogRooms, json);
	}

	/// <summary>
	/// Matches ReqGetIngotRoom(0) but takes no argument, so it can be passed as the popup's confirm
	/// callback.
	/// </summary>
	void ReqGetDuizhanRoom()
	{
		JSONObject json = new JSONObject();
		json.AddField("difen", 0);
		MyClient.ins.Send(MsgEnum.StockGetIntogRooms, json);
	}

	public void OnClickShop()
	{
		ShopController.ShowView(true);
		ShopController.UI.UpdateGold();
	}
	public void OnClickFuli()//福利
	{
		CZFLController.ShowView();
	}

	/// <summary>
	/// The view is shown before the request goes out. Type 1 asks for the current user's record and
	/// type 2 for the uid field's record; any other type sends the request with no uid field.
	/// </summary>
	public void OnClickZhanji(int type)
	{
		ZhanjiController.ShowView(true);
		CommonController.ShowLog(true);
		JSONObject json = new JSONObject();
		if (type == 1)
		{
			json.AddField("uid", GameManager.user.uid);
		}
		if (type == 2)
		{
			json.AddField("uid", uid);
		}
		MyClient.ins.Send(MsgEnum.StockGetUIDRecord, json);
	}
	public void OnClickActivity()
	{
		ActivityController.ShowView();
	}
	public void OnClickShare()
	{
		ShareController.ShowView();
		ShareController.UI.Init();
	}

	public void OnClickHelp()
	{
		HelpController.ShowView();
		// Opens help on the page for the game type currently held in RoomInfo.type.
		HelpController.UI.OnClickGame(RoomInfo.type);
	}
	/// <summary>
	/// The sign view is shown right after the request is sent; ResSign fills it once the reply
	/// arrives.
	/// </summary>
	public void OnClickSign()
	{
		CommonController.ShowLog(true);
		JSONObject json = new JSONObject();
		MyClient.ins.Send(MsgEnum.GetSignInfo, json);
		SignController.ShowView();
	}
	/// <summary>
	/// Only three roomType/difen pairs have a label: (0, 0) for the single-player count, (0, 100)
	/// for the gold count and (2, 0) for the duel count. Any other pair is skipped. For example
	/// {roomType 0, difen 100, count 35} sets the gold label to "在线：35".
	/// </summary>
	public void ResCount(JSONObject data)
	{
		var info = data.DeserializeObject<StockOnlineNumInfo>();
		foreach (var item in info.infos)
		{
			if ((item.roomType == 0) && (item.difen == 0))
			{
				xlcountText.text = "在线：" + item.count;
			}
			else if ((item.roomType == 0) && (item.difen == 100))
			{
				goldcountText.text = "在线：" + item.count;
			}
			else if ((item.roomType == 2) && (item.difen == 0))
			{
				dzcountText.text = "在线：" + item.count;
			}
			else
			{
				continue;
			}
		}
	}

	public void ResGetNewEmailCount(JSONObject data)
	{
		CommonController.ShowLog(false);
		notReadEmailCount = data.GetInt("count");
		UpdateEmailCount();
	}

	/// <summary>
	/// A positive count shows the badge, shows the number and pops a 2-second message on every
	/// call. Zero or less hides both.
	/// </summary>
	public void UpdateEmailCount()
	{
		if (notReadEmailCount > 0)
		{
			newemail.SetActive(true);
			CommonController.ShowMessage("收到新邮件", 2);
			notReadEmailText.gameObject.SetActive(true);
			notReadEmailText.text = notReadEmailCount.ToString();
		}
		else
		{
			newemail.SetActive(false);
			notReadEmailText.gameObject.SetActive(false);
		}
	}
	/// <summary>
	/// The sign view is fed only if it already exists and is active, so a reply arriving while the
	/// view is closed only updates the hall's can-sign badge.
	/// </summary>
	public void ResSign(JSONObject data)
	{
		CommonController.ShowLog(false);
		if (SignController.UI != null && SignController.UI.gameObject.activeSelf)
		{
			SignController.ShowView();
			SignController.UI.ResSignInfo(data);
		}
		cansign.SetActive(data.GetInt("canSign") == 1);
	}

	/// <summary>
	/// Only a package with type 1 makes the new-player button visible.
	/// </summary>
	public void ResFristAwards(JSONObject data)
	{
		CommonController.ShowLog(false);
		CanByPackageInfo info = data.DeserializeObject<CanByPackageInfo>();
		CanByPackageInfo.packageInfo packageInfo = info.packages.Find(go => go.type == 1);
		if (packageInfo != null)
		{
			newpeopleButton.gameObject.SetActive(true);
		}
		else
		{
			newpeopleButton.gameObject.SetActive(false);
		}

		// The saved value is compared with today's day of month. The default "-1" never matches,
		// so the first run always passes the check. When the value differs, the pack pops once and
		// today's value is stored so later replies the same day do not pop it again.
		if (PlayerPrefs.GetString("recordActivityDay", "-1") != GetDayTime())
		{
			if (packageInfo != null)//登录切日之后弹出新人礼包
			{
				OnClickFirstCZ(100);
			}
			PlayerPrefs.SetString("recordActivityDay", GetDayTime());
		}
	}
	/// <summary>
	/// Day of month only: on the 3rd of any month this returns "3".
	/// </summary>
	string GetDayTime()
	{
		return DateTime.Now.Day.ToString();
	}
	/// <summary>
	/// The hall slots take at most rankplayers.Count items, so a reply with more than three items
	/// fills slots 0–2 and ignores the rest. Replies of any limit are also passed to the stock rank
	/// view whenever it is open.
	/// </summary>
	public void ResRankGoldInfo(JSONObject data)
	{
		//当前页获取排行信息
		RankInfo info = data.DeserializeObject<RankInfo>();
		if (info.limit == 7)
		{
			for (int i = 0; i < info.items.Count; i++)
			{
				if (i >= rankplayers.Count)
				{
					break;
				}
				rankplayers[i].UpdateUI(info.items[i]);
			}
		}

		if (StockRankController.UI != null)
		{
			if (StockRankController.UI.gameObject.activeSelf)
			{
				StockRankController.UI.ResRankGoldInfo(data);
			}

		}
	}


	public void ResSpeak(JSONObject data)
	{
		chat.ResSpeak(data);
	}

	public void ResRecord(JSONObject data)
	{
		CommonController.ShowLog(false);
		ZhanjiController.UI.ResRecord(data);
	}
}

/*
 * Hall window built on the stock selection window. Awake registers it as
 * StockScenarioSelectionController.UI, finds each panel and button by child name, and routes every
 * button to OnClickHall with a fixed code. Start calls NotInGame and requests the club list, and
 * ResClubList fills the club grid from the reply. ResSign opens the sign window only after a click
 * has set IsOnClickSign.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 大厅：股票大厅(StockScenarioSelectionUI)的全部内容，再加上各游戏场次、开房/加入房间、俱乐部、免费金币
/// </summary>
public class HallUI : StockScenarioSelectionUI
{
	public bool IsOnClickSign;//福利中心点的签到：收到签到信息后打开签到窗口
	public List<MyClubItem> clubitems = new List<MyClubItem>();//我的俱乐部
	public Transform clubgrid;
	public Transform normal;//普通场：开房、加入房间

	public Button normalButton;
	public Button createButton;
	public Button joinButton;
	public Button normalBackButton;
	public Button clubButton;
	public Button freeGoldButton;
	public Button nnButton;
	public Button pdkButton;
	public Button chButton;
	public Button shzButton;

	void Awake()
	{
		// Messages sent to StockScenarioSelectionController.UI therefore reach this hall instance.
		StockScenarioSelectionController.UI = this;//股票大厅的消息也由大厅处理
		ToHall();
		top.gameObject.SetActive(true);
		backButton.gameObject.SetActive(false);

		Transform games = transform.Find("games");
		normal = transform.Find("normal");
		normal.gameObject.SetActive(false);
		clubgrid = transform.Find("club").Find("grid");
		// The first club item is the template that ResClubList clones, and it starts hidden.
		clubitems.Add(clubgrid.GetChild(0).GetComponent<MyClubItem>());
		clubitems[0].gameObject.SetActive(false);
		normalButton = games.Find("normal").GetComponent<Button>();
		// Codes 0 to 9 given here match the cases in OnClickHall, so changing a code means
		// changing the switch as well.
		CommonController.AddOnClickListener(normalButton, OnClickHall, 0);
		createButton = normal.Find("create").GetComponent<Button>();
		CommonController.AddOnClickListener(createButton, OnClickHall, 1);
		joinButton = normal.Find("join").GetComponent<Button>();
		CommonController.AddOnClickListener(joinButton, OnClickHall, 2);
		normalBackButton = normal.Find("back").GetComponent<Button>();
		CommonController.AddOnClickListener(normalBackButton, OnClickHall, 3);
		clubButton = games.Find("club").GetComponent<Button>();
		CommonController.AddOnClickListener(clubButton, OnClickHall, 4);
		freeGoldButton = games.Find("freegold").GetComponent<Button>();
		CommonController.AddOnClickListener(freeGoldButton, OnClickHall, 5);
		nnButton = games.Find("nn").GetComponent<Button>();
		CommonController.AddOnClickListener(nnButton, OnClickHall, 6);
		pdkButton = games.Find("pdk").GetComponent<Button>();
		CommonController.AddOnClickListener(pdkButton, OnClickHall, 7);
		chButton = games.Find("ch").GetComponent<Button>();
		CommonController.AddOnClickListener(chButton, OnClickHall, 8);
		shzButton = games.Find("shz").GetComponent<Button>();
		CommonController.AddOnClickListener(shzButton, OnClickHall, 9);
	}

	void Start()
	{
		NotInGame();//签到、首充、新邮件、排行
		MyClient.ins.Send(MsgEnum.ClubGetClubListByUID, new JSONObject());
	}

	public void OnClickHall(int type)
	{
		switch (type)
		{
			case 0: OnClickShowNormalHall(); break;
			case 1: CreateController.ShowView(true); break;//开房
			case 2: JoinController.ShowView(true); break;//加入房间
			case 3: normal.gameObject.SetActive(false); break;
			case 4: CreateOrJoinClubController.ShowView(true); break;//创建或加入俱乐部
			case 5: FreeGoldController.ShowView(true); break;//免费金币
			case 6: NNScenarioSelectionController.ShowView(true); break;
			case 7: PDKScenarioSelectionController.ShowView(true); break;
			// Codes 8 and 9 open the selection view and immediately join a room, passing the game
			// type as an int.
			case 8:
				CHScenarioSelectionController.ShowView(true);
				CHScenarioSelectionController.UI.JoinRoom((int)GameType.ch);
				break;
			case 9:
				SHZScenarioSelectionController.ShowView(true);
				SHZScenarioSelectionController.UI.JoinRoom((int)GameType.shz);
				break;
		}
	}

	//各游戏场次里的“普通场”：回到大厅开房或加入房间
	public void OnClickShowNormalHall()
	{
		normal.gameObject.SetActive(true);
	}

	/// <summary>
	/// new hides the base ResSign, so only calls made through a HallUI reference run this version.
	/// Calls through the base type go straight to base.ResSign.
	/// </summary>
	public new void ResSign(JSONObject data)
	{
		if (IsOnClickSign)
		{
			// The flag is cleared first, so later sign responses do not reopen the window.
			IsOnClickSign = false;
			SignController.ShowView();
		}
		base.ResSign(data);
	}

	public void ResClubList(JSONObject data)
	{
		CommonController.ShowLog(false);
		List<ClubBaseInfo> infos = data.DeserializeObject<List<ClubBaseInfo>>();
		// All items are hidden first. Items beyond infos.Count stay hidden, and with an empty list
		// the template stays hidden too.
		foreach (MyClubItem item in clubitems)
		{
			item.gameObject.SetActive(false);
		}
		for (int i = 0; i < infos.Count; i++)
		{
			// Extra items are cloned from the template and kept for reuse on the next refresh.
			if (i >= clubitems.Count)
			{
				MyClubItem item = Instantiate(clubitems[0]);
				item.transform.SetParent(clubgrid);
				item.transform.localScale = Vector3.one;
				clubitems.Add(item);
			}
			clubitems[i].UpDateUI(infos[i]);
		}
	}

	//去充值后等一会儿再取自己的信息
	public void WaitUpdateInfo()
	{
		StartCoroutine(WaitUpdate());
	}

	IEnumerator WaitUpdate()
	{
		// ReqSelfInfo runs once, 5 seconds after WaitUpdateInfo. Deactivating the object before
		// then cancels it.
		yield return new WaitForSeconds(5f);
		ReqSelfInfo();
	}
}

/*
 * Routes incoming server messages to the screens that handle them. OnMessage reads the integer
 * "act" field as a MsgEnum, logs the envelope when allowed, takes the "msg" sub-object and hands
 * it to a static UI instance of a game, hall, club, shop or back-office controller. Several cases
 * first switch scenes through WindowsManager, so the target controller's UI exists before it is
 * called. The private helpers below cover acts whose handling depends on shared state:
 * RoomInfo.type, the current game type where 0 stands for the hall, and GameManager.user, the
 * cached player record that UpdateSelf reassigns.
 */
using UnityEngine;

public class OnMessageIn : MonoBehaviour
{
	//处理消息
	public void OnMessage(JSONObject data)
	{
		// A null message is taken as the server having gone offline: the client connection is
		// closed and nothing is dispatched, so no handler ever receives a null payload.
		if (data == null)
		{
			print("error    " + data);
			MyClient.ins.Close();//服务器已离线
			return;
		}
		//跳动不处理no
		MsgEnum act = (MsgEnum)data.GetInt("act");
		// Heartbeats and red-envelope room info are never logged, and neither are the
		// high-frequency fish frame, fish spawn and chehang bet broadcasts. Every other act is
		// logged only while GameManager.ins.isShowLog is set, so turning that flag on does not
		// flood the console with per-frame traffic.
		if (act != MsgEnum.heart && act != MsgEnum.RedGetRedInfo)
		{
            if(act != MsgEnum.FishFID && act != MsgEnum.FishSwanpFish && act != MsgEnum.CH_ZB_Bet)
            {
                if (GameManager.ins.isShowLog)
                {
                    Debug.Log("收到消息 " + act.ToString() + data.ToString());
                }
            }

		}

		// Handlers receive only this inner "msg" object; the act itself was read from the outer
		// envelope, so a handler cannot tell which act produced its payload unless it reads that
		// from the payload.
		JSONObject msg = data.GetField("msg");
		// Cases without a null check call the controller's UI directly, so the matching screen
		// must already be open when such a message arrives; the cases that check for null either
		// switch scenes first or drop the message.
		switch (act)
		{
            //-------------免费找家------
            case MsgEnum.FLGetChild:
                // The three FL acts feed the child list, FL record and withdrawal record views of
                // the same CZFLController screen.
                CZFLController.UI.ResFLChild(msg);
                break;

            case MsgEnum.FLFLRecord:
                CZFLController.UI.ResFLRecord(msg);
                break;

            case MsgEnum.FLTixianRecord:
                CZFLController.UI.ResTXRecord(msg);
                break;

            //-------------免费找家-----------
			case MsgEnum.updateSelfInfo:
				// updateSelf only refreshes the cached user record and the hall header;
				// getSelfInfo below does the same and also informs the player screen.
				UpdateSelf(msg);
				break;
			case MsgEnum.register:
                // One register act serves two screens: a payload carrying a "phoneNumber" key is a
                // phone registration reply, and any other goes to the account-creation view of the
                // back-office screen.
                if (msg.ContainsKey("phoneNumber"))//判断是否为手机注册
                {
                    PhoneLogController.UI.OnPhoneRegister(msg);
                }
                else
                {
                    BackController.UI.create.OnResCreate(msg);
                }
				break;
			case MsgEnum.content:
				// This reply confirms the gateway connection; MyClient takes over from here with
				// the payload.
				MyClient.ins.OnConnect(msg);//连接网关成功
				break;
			case MsgEnum.getSelfInfo:
				// The same refresh as updateSelf runs first, so GameManager.user is already
				// current when the player screen, if open, reads the reply.
				UpdateSelf(msg);
                if (PlayerController.UI != null) PlayerController.UI.ResSelfInfo(msg);
				break;
			case MsgEnum.CreateRoom:
				CreateController.UI.ResCreate(msg);
				break;
			case MsgEnum.JoinRoom:
				// Joining needs the game type from the payload to pick a scene, so it is handled
				// in JoinRoom below.
				JoinRoom(msg);
				break;
			case MsgEnum.LeaveRoom:
			case MsgEnum.leaveCH://碰碰车、贵州车行的返回
				// Both a normal leave and the chehang-style leave share one helper, which picks
				// the game by RoomInfo.type rather than by act.
				LeaveRoom(msg);
				break;
			case MsgEnum.JudgeInRoom:
                // The loading indicator is hidden first. If the client still believes it is in a
                // room (type above 0) in normal mode, the player is told they left and sent back
                // to the hall; in the hall, type 0, only the indicator is hidden.
                CommonController.ShowLog(false);
                if (RoomInfo.type > 0 && GameManager.ins.mark == RoomMark.Normal)
                {
                    CommonController.ShowMessage(MyText.SetYellow("退出房间！"), 2.0f);
                    WindowsManager.ToHall();
                }
				break;
			case MsgEnum.WXlog:
				LogUI.ResWXLog(msg);
				break;
            case MsgEnum.AccountLog:
                LogController.UI.ResAccountLog(msg);
                break;

            case MsgEnum.tell:
                // The two false flags are passed to hide the log overlay before the notice text
                // shows for three seconds.
                CommonController.ShowLog(false, false);
                CommonController.ShowMessage(msg.GetString("content"),3f);
                break;
			case MsgEnum.CH_ZB_StartBet:
                // A bet round can start while the player is still in the hall; the scene is
                // switched first so that CHGameController.UI exists when StartBet runs.
                if (CHGameController.UI == null || CHGameController.UI.gameObject == null) WindowsManager.HallToChehang();
				CHGameController.UI.StartBet(msg);
				break;
			case MsgEnum.CH_ZB_Bet:
				CHGameController.UI.SumBodyXiazhu(msg);
				break;
			case MsgEnum.CH_ZB_ControllerPrize:
				CHGameController.UI.ResKongzhi(msg);
				break;
			case MsgEnum.CH_ZB_BeBanker:
			case MsgEnum.CH_ZB_CancelBeBanker:
				// The payload is not used here; after applying for or cancelling the banker role,
				// the banker list is requested again so the screen shows the server's current
				// list.
				CHGameController.UI.ReqBankerList();//申请或取消店长后重取店长列表
				break;
			case MsgEnum.CH_ZB_EndBet:
                // Only a null UI triggers the scene switch here, unlike StartBet, which also
                // checks the game object.
                if (CHGameController.UI == null) WindowsManager.HallToChehang();
				CHGameController.UI.EndBet(msg);
				break;
			case MsgEnum.CH_ZB_MaxWinnner:
				// The biggest winner is reported to two places independently: the game screen and
				// the chat panel, each only when it exists, so either may be closed without error.
				if (CHGameController.UI != null)
				{
					CHGameController.UI.MaxWinner(msg);
				}

				if (CHChatUI.ins != null)
					CHChatUI.ins.ResSpeakInfo(msg);
				break;
			case MsgEnum.CH_ZB_GetBankerList:
				CHGameController.UI.banker.ResBankerList(msg);
				break;
			case MsgEnum.CH_ZB_RankInfo:
				CHGameController.UI.ResRankInfo(msg);
				break;
			case MsgEnum.CH_ZB_ChangeStorage:
				CHGameController.UI.cun.ResCun(msg);
				break;
			case MsgEnum.CH_ZB_JoinOrLeave:
                CHGameController.UI.ResPlayerJoinOrLeave(msg);
                break;

            case MsgEnum.World_Chat:
                // World chat lines are dropped when the chat panel is not open.
                if (CHChatUI.ins != null)
                    CHChatUI.ins.AddSpeakInfo(msg);
                break;

			case MsgEnum.CH_PPC_StartBet:
				// Same pattern as chehang: the bumper-car scene is opened from the hall first so
				// the round start and end can be applied to an existing UI.
				if (PpcGameController.UI == null)
					WindowsManager.HallToPpc();
				PpcGameController.UI.StartBet(msg);
				break;
			case MsgEnum.CH_PPC_EndBet:
				if (PpcGameController.UI == null)
					WindowsManager.HallToPpc();
				PpcGameController.UI.EndBet(msg);
				break;
			case MsgEnum.CH_PPC_Bet:
				PpcGameController.UI.SumBodyXiazhu(msg);
				break;
			case MsgEnum.CH_PPC_MaxWinnner:
				if (PpcGameController.UI != null)
					PpcGameController.UI.MaxWinner(msg);
				break;
			case MsgEnum.CH_PPC_GetBankerList:
				// The main screen always gets the banker list; the separate banker list panel is
				// refreshed as well only while it is visible.
				PpcGameController.UI.ResBankerList(msg);
				if (PpcGameController.UI.bankerList.gameObject.activeSelf)
				{
					PpcGameController.UI.bankerList.ResBankerList(msg);
				}
				break;
			case MsgEnum.CH_PPC_GetPlayersList:
				PpcGameController.UI.ResPlayerList(msg);
				break;
			case MsgEnum.CH_PPC_BeBanker:
				PpcGameController.UI.bankerList.ResBeBanker(msg);
				break;
			case MsgEnum.CH_PPC_CancelBeBanker:
				PpcGameController.UI.bankerList.ResCancelBanker(msg);
				break;
			case MsgEnum.CH_PPC_JoinOrLeave:
				PpcGameController.UI.ResPlayerJoinOrLeave(msg);
				break;
			case MsgEnum.CH_PPC_Speak:
				PpcGameController.UI.ResSpeak(msg);
				break;
			case MsgEnum.CH_PPC_ControllerPrize:
				PpcGameController.UI.ResKongzhi(msg);
				break;

			case MsgEnum.CH_GZ_StartBet:
				if (GzchGameController.UI == null)
					WindowsManager.HallToGzch();
				GzchGameController.UI.StartBet(msg);
				break;
			case MsgEnum.CH_GZ_EndBet:
				if (GzchGameController.UI == null)
					WindowsManager.HallToGzch();
				GzchGameController.UI.EndBet(msg);
				break;
			case MsgEnum.CH_GZ_Bet:
				GzchGameController.UI.SumBodyXiazhu(msg);
				break;
			case MsgEnum.CH_GZ_MaxWinnner:
				GzchGameController.UI.MaxWinner(msg);
				break;
			case MsgEnum.CH_GZ_GetBankerList:
				GzchGameController.UI.ResBankerList(msg);
				// Same two-step update as the bumper-car banker list: main screen always, banker
				// panel only while active.
				if (GzchGameController.UI.banker.gameObject.activeSelf)
				{
					GzchGameController.UI.banker.ResBankerList(msg);
				}
				break;
			case MsgEnum.CH_GZ_PlayerJoinOrLeave:
				GzchGameController.UI.ResPlayerJoinOrLeave(msg);
				break;
			case MsgEnum.CH_GZ_BeBanker:
				GzchGameController.UI.banker.ResBeBanker(msg);
				break;
			case MsgEnum.CH_GZ_CancelBeBanker:
				GzchGameController.UI.banker.ResCancelBanker(msg);
				break;
			case MsgEnum.CH_GZ_ControllerPrize:
				GzchGameController.UI.ResKongzhi(msg);
				break;
			case MsgEnum.CH_GZ_GetPlayersList:
				GzchGameController.UI.ResPlayerList(msg);
				break;
			case MsgEnum.CH_GZ_PlayerSpeak:
				GzchGameController.UI.ResSpeak(msg);
				break;
			case MsgEnum.Fish_ReadSet:
				// From here, most acts serve the back-office screen, whose sub-panels read
				// settings, records and lists; these assume BackController.UI is open.
				BackController.UI.gameset.fish.ResReadSet(msg);
				break;
			case MsgEnum.GetGiveGoldRecordSum:
				BackController.UI.giveGoldui.ResSumInfo(msg);
				break;
			case MsgEnum.ChangeBankGold:
				BackController.UI.cz.ResChangeBankGold(msg);
				break;
			case MsgEnum.Club_CZClubCard:
				BackController.UI.cz.ResClubCZ(msg);
				break;
			case MsgEnum.DeleteUser:
				BackController.UI.playerList.ResDelete();
				break;
			case MsgEnum.ChangeRankBackList:
				BackController.UI.rankBackUI.OnResChange();
				break;
			case MsgEnum.ReadRankBackList:
				BackController.UI.rankBackUI.ResInfo(msg);
				break;
			case MsgEnum.GetGiveGoldRecord:
				BackController.UI.giveGoldui.ResParticulars(msg);
				break;
			case MsgEnum.GiveGold:
				BackController.UI.giveGoldui.ResGiveGold(msg);
				break;
			case MsgEnum.GetRankPrizeRecord:
				BackController.UI.rankPrizeUI.ResParticulars(msg);
				break;
			case MsgEnum.GetBankRecord:
				BankController.UI.ResBankRecord(msg);
				break;
			case MsgEnum.GetOpenPrize:
				BackController.UI.openPrizeui.ResParticulars(msg);
				break;
			case MsgEnum.FindPlayerByUID:
				BackController.UI.playerList.ResFind(msg);
				break;
			case MsgEnum.ChangeStorage:
				// A storage change goes to the bank screen when it is open, otherwise to the bank
				// panel inside the chehang game; with neither open the reply is dropped.
				if (BankController.UI != null)
				{
					BankController.UI.ResChange(msg);
				}
				else if (CHGameController.UI != null)
				{
					CHGameController.UI.bankUI.ResChange(msg);
				}
				break;
			case MsgEnum.ChangeBackList:
				BackController.UI.backlist.OnResChange();
				break;
			case MsgEnum.ReadBackList:
				BackController.UI.backlist.ResInfo(msg);
				break;
			case MsgEnum.GetWhiteList:
				BackController.UI.whiteList.ResInfo(msg);
				break;
			case MsgEnum.AddWhiteUserInfo:
				// Adding and removing a whitelist user both just tell the panel that the list
				// changed; the payload is ignored.
				BackController.UI.whiteList.OnResChange();
				break;
			case MsgEnum.RemoveWhieUserInfo:
				BackController.UI.whiteList.OnResChange();
				break;
			case MsgEnum.GetOtherInfo:
                // ShowView runs before UpdateUI so that the view's UI instance exists when it is
                // filled; GetGps below follows the same order.
                PlayerSpeakController.ShowView();
                PlayerSpeakController.UI.UpdateUI(msg);
                break;
            case MsgEnum.GetGps:
                GPSController.ShowView();
                GPSController.UI.UpdateUI(msg);
                break;
            case MsgEnum.GetJPQ:
                // The card counter is reached through its own singleton, not a controller UI.
                JiPaiqi.Instance.GetJPQ(msg);
                break;

			case MsgEnum.ReadRankPrizeSet:
				BackController.UI.rankset.ResGetRankPrizeInfo(msg);
				break;

			case MsgEnum.CZRMB:
				// ShopUI is called statically rather than through an instance.
				ShopUI.ResCz(msg);
				break;

			case MsgEnum.JHKZ:
				// This reply lands on a panel nested in the JH game's bet table, so that game
				// screen must be loaded.
				JHGameController.UI.betTable.jhkz.ResKZ(msg);
				break;
				
			case MsgEnum.ReadPublicSet:
				BackController.UI.gameset.publicset.ResReadSet(msg);
				break;
				
			case MsgEnum.ReadCHSet:
				BackController.UI.gameset.chehang.ResReadSet(msg);
				break;
			case MsgEnum.ReadNNSet:
				BackController.UI.gameset.nn.ResReadSet(msg);
				break;
			case MsgEnum.ReadSHZSet:
				BackController.UI.gameset.shuihu.ResReadSet(msg);
				break;
			case MsgEnum.ReadJHSet:
				BackController.UI.gameset.jianghu.ResReadSet(msg);
				break;
			case MsgEnum.PPC_ReadSet:
				BackController.UI.gameset.ppc.ResReadSet(msg);
				break;
			case MsgEnum.CH_GZ_ReadSet:
				BackController.UI.gameset.gzch.ResReadSet(msg);
				break;
			case MsgEnum.CanStart:
				NNGameController.UI.CanStart(msg);
				break;
			case MsgEnum.NNQiangzhuang:
				NNGameController.UI.ResQiangzhuang(msg);
				break;
			case MsgEnum.NNQiangzhuangResult:
				NNGameController.UI.ResQiangzhuangResult(msg);
				break;
			case MsgEnum.NNStart:
				// NNStart is handled by ResGetCardS, while NNGetCardS goes to ResGetLastCard; the
				// act and handler names do not line up one-to-one.
				NNGameController.UI.ResGetCardS(msg);
				break;
			case MsgEnum.NNGetCardS:
				NNGameController.UI.ResGetLastCard(msg);
				break;
			case MsgEnum.NNNeedQiangzhuang:
				NNGameController.UI.ResNeedQiangzhuang(msg);
				break;
			case MsgEnum.NNJiaoFen:
				NNGameController.UI.ResJiaofen(msg);
				break;
			case MsgEnum.NNDelayNeedJiaofen:
				NNGameController.UI.ResNeedDelayJiaofen(msg);
				break;
			case MsgEnum.NNNeedLiangpai:
				NNGameController.UI.ResNeedLiangpai(msg);
				break;
			case MsgEnum.NNLiangpai:
				NNGameController.UI.ResLiangPai(msg);
				break;
			case MsgEnum.NNSingleResult:
				NNGameController.UI.ResSingleResult(msg);
				break;
			case MsgEnum.NNReady:
				NNGameController.UI.ResReady(msg);
				break;
			case MsgEnum.NNAllResultUI:
				NNGameController.UI.ResAllResultUI(msg);
				break;
			case MsgEnum.NNDissOnline:
				NNGameController.UI.ResDissOnline(msg);
				break;
			case MsgEnum.PlayerDownNN:
				NNGameController.UI.ResPlayerJoin(msg);
				break;
			case MsgEnum.heart:
				// Heartbeat replies go to the client connection and are never logged by the filter
				// at the top.
				MyClient.ins.GetHeart(msg);
				break;
			case MsgEnum.JHStartBet:
                JHGameController.UI.ResStartBet(msg);
				break;
			case MsgEnum.JHPlayerBet:
				JHGameController.UI.OnResBet(msg);
                break;
			case MsgEnum.JHEdnBet:
                JHGameController.UI.ResEndBet(msg);
				break;
			case MsgEnum.JHHundredRecord:
				JHGameController.UI.ResJHHundredRecord(msg);
				break;
            case MsgEnum.JHJoinRoom:
              // Entering JH switches the scene before handing over the player data; JoinRoom's
              // game type 4 case does the same.
              WindowsManager.HallToJH();
                JHGameController.UI.ResSelfInfo(msg);
                break;
			case MsgEnum.GlobalNotice:
				// Global notices pass only the "content" string, while broadcasts below pass the
				// whole payload.
				CommonController.GetGlobalNotice(msg.GetString("content"));
				break;
			case MsgEnum.Broad:
				CommonController.GetBroad(msg);
				break;
			case MsgEnum.SHZBetSize:
				SHZBetSizeController.UI.ResBetSize(msg);
				break;
			case MsgEnum.SHZRoll:
				SHZGameController.UI.OnResRoll(msg);
				break;
			case MsgEnum.SHZChangeBetList:
				SHZGameController.UI.OnResChangeBetList(msg);
				break;
            case MsgEnum.RunDial:
                DialController.UI.ResRunDial(msg);
                break;
            case MsgEnum.DialInfos:
                DialController.UI.ResGetDialPrizes(msg);
                break;
            case MsgEnum.FinishTask:
                // A finished task can update two panels: the task screen when it exists and the
                // red chip screen only when it is also visible.
                if (TaskController.UI != null)
                    TaskController.UI.ResFinishTask(msg);
                if (RedChipController.UI != null && RedChipController.UI.gameObject.activeSelf)
                    RedChipController.UI.ResFinishTask(msg);
                break;
            case MsgEnum.GetTaskInfo:
                // Task info is stored first and then shown according to the current game, see
                // ResTaskInfo.
                ResTaskInfo(msg);
                break;
            case MsgEnum.GetGoldRankInfo:
                RankTreasureController.UI.ResRankGoldInfo(msg);
                break;
			case MsgEnum.GetRankInfo:
                RankController.UI.ResGetRankInfo(msg);
                break;

            case MsgEnum.GetFirstLogPrizeInfo:
                // The first-login prize view is shown before data is set so its UI instance
                // exists; both first-login acts use this order.
                GetFirstLogPrizeController.ShowView(true);
                GetFirstLogPrizeController.UI.Set(msg);
                break;
            case MsgEnum.GetFirstLogPrize:
                GetFirstLogPrizeController.ShowView(true);
                GetFirstLogPrizeController.UI.ResGetFirstPrize(msg);
                break;

			case MsgEnum.GetSignInfo:
				ResSign(msg);
				break;
			case MsgEnum.Sign:
				SignController.UI.ResSign(msg);
				break;
			case MsgEnum.GetNewEmailCount:
				ResGetNewEmailCount(msg);
				break;
			case MsgEnum.GetEmail:
				EmailController.UI.ResEmailInfo(msg);
				break;
			case MsgEnum.SetEmailRead:
				EmailController.UI.ResSetEmailRead(msg);
				break;
					
			case MsgEnum.GetBindInfo:
				// The bind view is opened before the bind info is applied, while the Bind reply
				// below assumes it is already open.
				BindController.ShowView(true);
				BindController.UI.ResBindInfo(msg);
				break;
			case MsgEnum.Bind:
				BindController.UI.ResBind(msg);
				break;
				
			case MsgEnum.ShopBy:
				ShopController.UI.ResShopBuy(msg);
				break;
			case MsgEnum.ShopGetCZInfo:
				ShopBuyRecordController.UI.ResCZRecord(msg);
				break;
			case MsgEnum.ShopUpAddressAndName:
				ShopPlayerController.UI.ResSelfMessage(msg);
				break;
			case MsgEnum.ShopOrder:
				ShopController.UI.OnResOrder(msg);
				break;
			case MsgEnum.FLTixianApply:
				ShopController.UI.ResTiXian(msg);
				break;

            case MsgEnum.GetSpeakCost:
                // The broadcast cost only matters to the chat panel and is dropped when that panel
                // is closed.
                if(CHChatUI.ins != null)
                    CHChatUI.ins.UpdateBroadCost(msg);
                break;
			case MsgEnum.popNotice:
				CommonController.ShowPopNotice(msg.GetString("content"));
				break;
			case MsgEnum.GetPrize:
				// A prize reply opens the prize view, see ResPrize.
				ResPrize(msg);
				break;


			case MsgEnum.ClubLimitPlay:
					ClubController.UI.member.ResLimitPlay(msg);
				break;
			case MsgEnum.GetCanBuyFirstAndEveryDay:
				// First-purchase and daily offers, like sign-in and mail counts, are shown on the
				// hall screen.
				ResFristAwards(msg);
				break;
				
			case MsgEnum.getChild:
				BackController.UI.playerList.ResChild(msg);
				break;

			case MsgEnum.GetBetSum:
				// Whichever of the two bet panels is visible gets the sum; if both are active the
				// game-species panel wins, and if neither is, the reply is dropped.
				if(BackController.UI.gamesepcies.gameObject.activeSelf)
					BackController.UI.gamesepcies.ResSum(msg);
				else if (BackController.UI.betRecord.gameObject.activeSelf)
					BackController.UI.betRecord.ResSum(msg);
				break;
			case MsgEnum.GetBetParticulars:
				// Same panel choice as GetBetSum, applied to the detail rows.
				if (BackController.UI.gamesepcies.gameObject.activeSelf)
					BackController.UI.gamesepcies.ResParticulars(msg);
				else if (BackController.UI.betRecord.gameObject.activeSelf)
					BackController.UI.betRecord.ResParticulars(msg);
				break;
			case MsgEnum.Chongzhi:
				BackController.UI.cz.OnResCX(msg);
				break;
			case MsgEnum.GetCZSum:
				BackController.UI.czRecord.ResSum(msg);
				break;
			case MsgEnum.GetCZParticulars:
				BackController.UI.czRecord.ResParticulars(msg);
				break;

			case MsgEnum.byLostOut:
				// This act carries no data the client uses; GameManager handles it alone.
				GameManager.ins.ByLostOut();
				break;

			case MsgEnum.SetPos:
				BackController.UI.playerList.ResPos(msg);
				break;

            case MsgEnum.ClubQuit:
                    ClubController.UI.member.ResRemoveOrTuichu(msg);
                break;
            case MsgEnum.ClubSetPos:
                ClubController.UI.member.ResSetMemberPos(msg);
                break;
            case MsgEnum.ClubGetMemberList:
                ClubController.UI.member.ResMoreMember(msg);
                break;
            case MsgEnum.ClubCloseRoom:
                ClubController.UI.room.ResCloseRoom(msg);
                break;
            case MsgEnum.ClubJoinRoom:
                ClubController.UI.room.ResJoinRoom(msg);
                break;
            case MsgEnum.ClubGetRoomList:
                ClubController.UI.room.ResRoomList(msg);
                break;
            case MsgEnum.ClubChangeRoomConfiger:
                ClubController.UI.more.zidong.ResSvaSet(msg);
                break;
            case MsgEnum.ClubGetRoomConfiger:
                ClubController.UI.more.zidong.ResSet(msg);
                break;
            case MsgEnum.ClubCheckJoin:
                ClubController.UI.home.ResCheckJoin(msg);
                break;
            case MsgEnum.ClubGetApplyJoinList:
                ClubController.UI.ResClubApplyJoinList(msg);
                break;
            case MsgEnum.ClubGetSelfClubInfo:
                ClubController.UI.ResClubInfo(msg);
                break;
            case MsgEnum.ClubGetClubListByUID:
                HallController.UI.ResClubList(msg);
                break;
            case MsgEnum.ClubApplyJoin:
                CreateOrJoinClubController.UI.join.ResApplyJoin(msg);
                break;
            case MsgEnum.ClubGetByClubidAndUID:
                CreateOrJoinClubController.UI.join.ResJoinNum(msg);
                break;
            case MsgEnum.ClubApplyCreate:
                CreateOrJoinClubController.UI.create.ResApplySuccess(msg);
                break;
            case MsgEnum.ClubGetApplyCreateList:
                BackController.UI.checkClub.ResClubList(msg);
                break;
            case MsgEnum.ClubCheckCreate:
                BackController.UI.checkClub.Check(msg);
                break;
            case MsgEnum.ClubSetPartner:
                // ClubSetPartner is accepted with no action, which keeps it out of the unknown-act
                // error in the default case.
                break;

			#region 斗地主
			// Both room-list acts for this game open the same join view and fill it through
			// ResRoomInfo.
			case MsgEnum.DZGetGoldRooms://押金房信息
                DZGoldRoomJoinController.ShowView();
                DZGoldRoomJoinController.UI.ResRoomInfo(msg);
				break;
			case MsgEnum.DZDissOnline://解散在线
			{
				DZGameController.UI.ResDissOnline(msg);
			}
				break;
			case MsgEnum.DZAllResult://总结算
			{
				// The final score goes to a static method on the result controller, not to a UI
				// instance.
				DZAllResultController.ReadPlayerScore(msg);
			}
				break;
			case MsgEnum.DZSingleResult://单局结算
			{
				DZGameController.UI.DzSingleResult(msg);
			}
				break;
			case MsgEnum.DZPlayerIszidong://玩家是否是托管状态
			{
				DZGameController.UI.TrusteeShip(msg);
			}
				break;
			case MsgEnum.DZPlayCards://玩家出牌
			{
				DZGameController.UI.ResPlayCard(msg);
			}
				break;
			case MsgEnum.DZNeedChupai://要求玩家出牌
			{
				DZGameController.UI.NeedChupai(msg);
			}
				break;
			case MsgEnum.DZJiaofenResult://玩家叫分结果
			{
				DZGameController.UI.GetDiZhuPai(msg);
			}
				break;
			case MsgEnum.DZJiaofen://玩家叫地主
			{
				DZGameController.UI.ResJiaofen(msg);
			}
				break;
			case MsgEnum.DZNeedJiaofen://玩家叫地主
			{
				DZGameController.UI.NeedJiaofen(msg);
			}
				break;
			case MsgEnum.DZFapai://玩家发牌
			{
				DZGameController.UI.ResGetFapai(msg);
			}
				break;
			case MsgEnum.DZReady://玩家准备消息
			{
				DZGameController.UI.ResReady(msg);
			}
				break;
			case MsgEnum.DZPlayerDown://玩家下线消息
			{
				DZGameController.UI.ResPlayerJoin(msg);
			}
				break;
			case MsgEnum.DZGetIntogRooms://押金房信息
                DZGoldRoomJoinController.ShowView();
				DZGoldRoomJoinController.UI.ResRoomInfo(msg);
				break;
			#endregion

			#region 跑得快
			case MsgEnum.PDKGetGoldRooms://押金房信息
                PDKGoldRoomJoinController.ShowView();
                PDKGoldRoomJoinController.UI.ResRoomInfo(msg);
				break;
			case MsgEnum.PDKDissOnline://解散在线
			{
				PDKGameController.UI.ResDissOnline(msg);
			}
				break;
			case MsgEnum.PDKAllResult://总结算
			{
				PDKAllResultController.ReadPlayerScore(msg);
			}
				break;
			case MsgEnum.PDKPlayerIszidong://玩家是否是托管状态
			{
				PDKGameController.UI.TrusteeShip(msg);
			}
				break;
			case MsgEnum.PDKReady://玩家准备消息
			{
				PDKGameController.UI.ResReady(msg);
			}
				break;
			// For this game the single-round result act shows each player's remaining hand.
			case MsgEnum.PDKSingleResult://玩家剩余牌信息
			{
				PDKGameController.UI.ShowLeftHandCard(msg);
			}
				break;
			case MsgEnum.PDKNeedChupai://玩家出牌
			{
				PDKGameController.UI.NeedChupai(msg);
			}
				break;
			case MsgEnum.PDKPlayCards://玩家出牌
			{
				PDKGameController.UI.PlayerPlayCard(msg);
			}
				break;
			case MsgEnum.PDKFapai://玩家发牌
			{
				PDKGameController.UI.GetFapaiCards(msg);
			}
				break;
			case MsgEnum.PDKPlayerDown://玩家下线消息
			{
				PDKGameController.UI.ResPlayerJoin(msg);	
			}
				break;
			case MsgEnum.PDKGetIntogRooms://押金房信息
                PDKGoldRoomJoinController.ShowView();
                PDKGoldRoomJoinController.UI.ResRoomInfo(msg);
				break;
			#endregion
			case MsgEnum.NNApplyDissolveRoom:
				NNGameController.UI.ResApplyDissolveRoom(msg);
				break;
			case MsgEnum.NNApplyDissolveRoomResult:
				NNGameController.UI.ResApplyDissolveRoomResult(msg);
				break;
			case MsgEnum.NNLeaveGoldRoom:
				NNGameController.UI.ResLeaveGoldRoom(msg);
				break;
			case MsgEnum.NNGoldRoomInfo:
                // Gold and ingot room info share one join view and one handler.
                NNGoldRoomJoinController.ShowView();
				NNGoldRoomJoinController.UI.ResGoldRoomInfo(msg);
				break;
			case MsgEnum.NNIngotRoomInfo:
                NNGoldRoomJoinController.ShowView();
				NNGoldRoomJoinController.UI.ResGoldRoomInfo(msg);
				break;
			case MsgEnum.NNDelayNewGame:
				NNGameController.UI.ResNNDelayNewGame(msg);
				break;
			case MsgEnum.ApplyDissolveRoom:
				// The dissolve request view is opened before its player list is filled.
				ApplyDissolveController.ShowView ();
				ApplyDissolveController.UI.UpdatePlayer (msg);
				break;
			case MsgEnum.SendSpeakAndFace:
				
				// Speech and emoji messages are routed by the current game type, see Speak.
				Speak (msg);
				break;
			case MsgEnum.GetActivityInfo:
				ActivityController.UI.ResActivity(msg);
				break;
			case MsgEnum.FinishActivity:
				ActivityController.UI.ResFinishActivity(msg);
				break;

            case MsgEnum.StockGetNromalPrize:
                StockGameController.UI.ResNromalPrize(msg);
                break;
            case MsgEnum.StockSingleResult:
                StockGameController.UI.ResSingleResult(msg);
                break;
            case MsgEnum.StockDissOnline:
                StockGameController.UI.ResDissOnline(msg);
                break;
            case MsgEnum.StockAddRound:
                StockGameController.UI.ResAddRound(msg);
                break;
            case MsgEnum.StockAction:
                StockGameController.UI.ResClick(msg);
                break;
            case MsgEnum.StockStart:
                StockGameController.UI.ResStartGame(msg);
                break;
            case MsgEnum.StockPlayerDown:
                StockGameController.UI.ResPlayerJoin(msg);
                break;
            case MsgEnum.StockGetSpecialPrize:
                StockCustomsController.UI.ResStockSpecialPrize(msg);
                break;
            case MsgEnum.StockGetGKInfo:
                StockCustomsController.UI.ResStockGuanqia(msg);
                break;
            case MsgEnum.StockGetUIDRecord:
                // The scenario selection screen may be closed, so these replies are null-checked
                // and otherwise dropped.
                if (StockScenarioSelectionController.UI != null)
                    StockScenarioSelectionController.UI.ResRecord(msg);
                break;
            case MsgEnum.StockSpeak:
                if (StockScenarioSelectionController.UI != null)
                    StockScenarioSelectionController.UI.ResSpeak(msg);
                break;
            case MsgEnum.StockGetRankInfo:
                if (StockScenarioSelectionController.UI != null)
                    StockScenarioSelectionController.UI.ResRankGoldInfo(msg);
                break;
            case MsgEnum.StockOnlineNum:
                // Online counts are shown only while in the hall (RoomInfo.type 0); inside a room
                // they are ignored.
                if (RoomInfo.type == 0 && StockScenarioSelectionController.UI != null)
                    StockScenarioSelectionController.UI.ResCount(msg);
                break;
            case MsgEnum.StockReady:
                // StockReady needs no client action but is listed so it does not reach the default
                // error log.
                break;

            case MsgEnum.RedGetBigPrizeRecord:
                RedSnatchController.UI.ResBigPrizeRecord(msg);
                break;
            case MsgEnum.RedGetRankInfo:
                RedRankController.UI.ResRankInfo(msg);
                break;
            case MsgEnum.RedGetLeftCan:
                RedSnatchController.UI.ResRedCount(msg);
                break;
            case MsgEnum.RedBuyOpenCount://买到场次后重取剩余次数
                // The buy reply itself is not read; the remaining open count is fetched again
                // instead.
                RedSnatchController.UI.ReqRedCount();
                break;
            case MsgEnum.RedOpenRed:
                RedSnatchController.UI.OpenRed(msg);
                break;
            case MsgEnum.RedEnd:
                RedSnatchController.UI.EndHongBao(msg);
                break;
            case MsgEnum.RedStartOpenRed:
                RedSnatchController.UI.StartOpenRed(msg);
                break;
            case MsgEnum.RedGetRedInfo:
                // Room info for the red envelope game arrives often and is excluded from logging
                // at the top.
                RedSnatchController.UI.GetRedRoomInfo(msg);
                break;

			case MsgEnum.WZPlayerDown:
				WZGameController.UI.ResPlayerJoin(msg);
				break;
			case MsgEnum.WZReady:
				WZGameController.UI.PlayerReady(msg);
				break;
			case MsgEnum.WZStart:
				WZGameController.UI.ResStart(msg);
				break;
			case MsgEnum.WZNeedPlay:
				WZGameController.UI.ResNeedPlay(msg);
				break;
			case MsgEnum.WZPlay:
				WZGameController.UI.ResPlayerPlay(msg);
				break;
			case MsgEnum.WZSingleResult:
				WZGameController.UI.ResSingleResult(msg);
				break;
			case MsgEnum.WZAllResult:
				WZGameController.UI.ResAllResult(msg);
				break;
			case MsgEnum.WZDissOnline:
				WZGameController.UI.ResPlayerDissonline(msg);
				break;
			#region  麻将
			case MsgEnum.SCMJDissOnline://解散在线
				MJGameController.UI.ResDissOnline(msg);
				break;
			case MsgEnum.SCMJAllResult:
				MJAllResultController.ReadPlayerScore(msg);
				break;
			case MsgEnum.SCMJSingleResult://单局小结算
				MJGameController.UI.SingleResult(msg);
				break;
			case MsgEnum.SCMJPlayerIszidong://玩家是否是托管状态
				MJGameController.UI.SetZIDong(msg);
				break;
			case MsgEnum.SCMJFapai:
				MJGameController.UI.ResGetFapai(msg);
				break;
			case MsgEnum.SCMJPlayCards:
				MJGameController.UI.ResPlayCard(msg);
				break;
			case MsgEnum.SCMJNeedDingque:
				MJGameController.UI.ResNeedDingque(msg);
				break;
			case MsgEnum.SCMJDingque:
				MJGameController.UI.ResDingque(msg);
				break;
			case MsgEnum.SCMJGetCard:
				MJGameController.UI.GetCard(msg);
				break;
			case MsgEnum.SCMJNeedChupai:
				MJGameController.UI.NeedChupai(msg);
				break;
			case MsgEnum.SCMJNeedAction:
				MJGameController.UI.ShowAction(msg);
				break;
			case MsgEnum.SCMJAction:
				MJGameController.UI.ActionRsp(msg);
				break;
			case MsgEnum.SCMJReady:
				MJGameController.UI.ResReady(msg);
				break;
			case MsgEnum.SCMJPlayerDown:
				MJGameController.UI.ResPlayerJoin(msg);
				break;
			case MsgEnum.SCMJFowardApplyStart://申请提前开始
				// This is the only case that converts the payload before handing it on, through
				// DraveRia.DataValue.Map.
				MJGameController.UI.SomeOneApplyStart(DraveRia.DataValue.Map(msg));
				break;
			case MsgEnum.SCMJGetTingHuInfo://听牌信息
				MJGameController.UI.GetTingHuInfo(msg);
				break;
			#endregion

            //捕鱼机
            case MsgEnum.FishShoot:
                FishGameController.UI.ResShowBullet(msg);
                break;

            case MsgEnum.FishDie:
                FishGameController.UI.ResFishDie(msg);
                break;

            case MsgEnum.FishChangeBullet:
                FishGameController.UI.ResChangeBullet(msg);
                break;

            case MsgEnum.FishSwanpFish:
                FishGameController.UI.ResSwanpFish(msg);
                break;

            case MsgEnum.FishWave:
                FishGameController.UI.ResTide(msg);
                break;

            case MsgEnum.FishLivingFishs:
                FishGameController.UI.ResLivingFishs(msg);
                break;

            case MsgEnum.FishDissOnline:
                FishGameController.UI.ResDissOnline(msg);
                break;

            case MsgEnum.FishPlayerDown:
                FishGameController.UI.ResPlayerJoin(msg);
                break;

            case MsgEnum.FishBulletBomb:
                FishGameController.UI.ResBulletBomb(msg);
                break;

            case MsgEnum.FishFID:
                // Frame updates arrive often, skip logging, and are applied only while the fish
                // screen exists.
                if (FishGameController.UI != null)
                    FishGameController.UI.SetFrame(msg);
                break;
            
			default:
				// Any act without a case is logged as an error and dropped.
				Debug.LogError("onmessagein 未知act   "+act);
				break;
		}
	}
	//更新个人信息
	void UpdateSelf(JSONObject data)
	{
		// The whole cached user record is reassigned from the payload, so fields missing from the
		// message take whatever the deserializer gives them.
		GameManager.user = data.DeserializeObject<UserInfo>();


		// The hall header is redrawn only while in the hall; inside a game the new data waits in
		// GameManager.user.
		if (RoomInfo.type == 0) HallController.UI.UpdateSelf (true);//大厅更新个人信息
	}
	//签到信息
	void ResSign(JSONObject data)
	{
		// These three helpers forward hall data to HallController, which must be loaded.
		HallController.UI.ResSign (data);
	}
	//获取邮箱数量
	void ResGetNewEmailCount(JSONObject data)
	{
		HallController.UI.ResGetNewEmailCount (data);
	}
	//获取首次领取奖励
	void ResFristAwards(JSONObject data)
	{
		HallController.UI.ResFristAwards (data);
	}
	//加入房间
	void JoinRoom(JSONObject data)
	{
		// Any loading indicator and pending message are cleared before the result is checked.
		CommonController.ShowLog (false);
		CommonController.ShowMessage ("", 0);
		// A code of 0 means the room number was not found: the player is told so, the join panel
		// is re-enabled through OnEnable so it can take a new number, and the method returns
		// before any scene change.
		if (data.GetInt("code") == 0) { CommonController.ShowMessage ("房间号不存在", 2.0f); if (JoinController.UI != null)JoinController.UI.OnEnable(); return; }

		// The payload's game type chooses the scene. Each case switches the scene before calling
		// GetRoomInfo, because the game controller's UI exists only after the switch; for example
		// gameType 3 opens the SHZ scene and then fills it with the room data.
		int gameType = data.GetInt("gameType");
		switch ((GameType)gameType)
		{
		case GameType.NIUNIU:
				WindowsManager.HallToNN();
				NNGameController.UI.GetRoomInfo(data);
				break;

		case (GameType)3:
				WindowsManager.HallToSHZ();
				SHZGameController.UI.GetRoomInfo(data);
				break;

        case GameType.PDK:
            WindowsManager.HallToPDK();
                PDKGameController.UI.GetRoomInfo(data);
			break;

        case GameType.DDZ:
            WindowsManager.HallToDZ();
                DZGameController.UI.GetRoomInfo(data);
			break;

		case GameType.GushGame:
			WindowsManager.HallToStock();
			StockGameController.UI.GetRoomInfo(data);
			break;

        case GameType.SCMJ:
			WindowsManager.HallToSCMJ();
			MJGameController.UI.GetRoomInfo(data);
			break;

        case GameType.Fish:
            WindowsManager.HallToFish();
            FishGameController.UI.GetRoomInfo(data);
            break;

			case GameType.Wang_Zha:
				WindowsManager.HallToWZ();
				WZGameController.UI.GetRoomInfo (data);
				break;
			// These games only get a scene switch; the room data is not passed on here, and
			// CheHang does nothing.
			case GameType.PPC:
				WindowsManager.HallToPpc();
				break;
			
			case GameType.GZCH:
				WindowsManager.HallToGzch();
				break;

			case GameType.Red://红包
			{
				WindowsManager.HallToRed();
			}
			break;

            case GameType.CheHang:
                break;
            // Type 4 follows the same path as the JHJoinRoom act: JH scene, then the player data.
            case (GameType)4://江湖：同 JHJoinRoom
                WindowsManager.HallToJH();
                JHGameController.UI.ResSelfInfo(data);
                break;

            // An unlisted game type logs an error and leaves the client where it was.
            default:
                Debug.LogError("未知游戏 " + gameType);
                break;
		}

    }

	//离开房间
	void LeaveRoom (JSONObject data)
	{
		CommonController.ShowLog (false);
        // Code 0 means the room was not found: the player is told, returned to the hall unless
        // already there (type 0), and nothing else runs.
        int code = data.GetInt("code");
        if (code == 0)
        {
            CommonController.ShowMessage("房间号不存在", 2f);
            if (RoomInfo.type != 0)
            {
                WindowsManager.ToHall();
            }
            return;
        }

        // Only code 1 leads to a game-specific leave; any other code besides 0 is ignored.
        if (code == 1)
        {
            // The game is taken from RoomInfo.type, the room the client is leaving, not from the
            // payload.
            switch ((GameType)RoomInfo.type)
            {
			case GameType.CheHang:
				CHGameController.UI.ResReturn(data);
					break;

				case GameType.PPC:
					PpcGameController.UI.ResReturn(data);
					break;
				
				case GameType.GZCH:
					GzchGameController.UI.ResReturn(data);
					break;
				
				case GameType.NIUNIU:
                NNGameController.UI.ResLeaveRoom(data);
					break;

				// Types 3 and 4, like Red below, go straight to the hall without telling a game
				// controller.
				case (GameType)3:
					WindowsManager.ToHall();
					break;

				case (GameType)4:
					WindowsManager.ToHall();
					break;

                case GameType.PDK:
                    UnityEngine.Debug.Log("离开跑得快房间");
                    PDKGameController.UI.ResLeaveRoom(data);
			        break;

                case GameType.DDZ:
                    UnityEngine.Debug.Log("离开斗地主房间");
                    DZGameController.UI.ResLeaveRoom(data);
                    break;

				case GameType.GushGame:
					UnityEngine.Debug.Log("离开股票房间");
					StockGameController.UI.ResLeaveRoom(data);
					break;

                case GameType.SCMJ:
					UnityEngine.Debug.Log("离开麻将房间");
					MJGameController.UI.ResLeaveRoom(data);
					break;

                case GameType.Fish:
					UnityEngine.Debug.Log("离开捕鱼房间");
                    FishGameController.UI.ResLeaveRoom(data);
                    break;

				case GameType.Wang_Zha:
					WZGameController.UI.ResLeaveRoom(data);
					break;
                // Red envelope rooms return to the hall directly.
                case GameType.Red:
                    WindowsManager.ToHall();
                    break;
				default:
					Debug.LogError("未知游戏 " + RoomInfo.type);
					break;
            }
		}
    }

     //获取任务信息
    void ResTaskInfo(JSONObject data)
    {
        // The task list is stored on TaskController before any display, so it is kept even when
        // the current game shows nothing.
        TaskController.GetTasks(data);
        // In the hall (type 0) the task panel is refreshed if open; PDK, DDZ and the stock game
        // refresh the in-game task widget; NIUNIU and Red show nothing; any other type shows a
        // message with its number.
        switch ((GameType)RoomInfo.type)
        {
            case 0:
                if (TaskController.UI != null)
                    TaskController.UI.ResTaskInfo(data);
                break;

            case GameType.PDK:
                taskawrds.ins.SetTaskInfo();
                break;

            case GameType.DDZ:
                taskawrds.ins.SetTaskInfo();
                break;

            case GameType.GushGame:
                taskawrds.ins.SetTaskInfo();
                break;

            case GameType.NIUNIU:
				break;

		case GameType.Red:
				break;
            default:
                CommonController.ShowMessage("当前游戏为：" + RoomInfo.type, 2f);
                break;
        }
    }
    //玩家是否有奖励
    void ResPrize(JSONObject data)
    {
        // The loading indicator is hidden, the payload is read as PrizeInfo, and the prize view is
        // opened before SetShow so its UI exists.
        CommonController.ShowLog(false);
        PrizeInfo info = data.DeserializeObject<PrizeInfo>();
        GetPrizeController.ShowView(true);
        GetPrizeController.UI.SetShow(info);
        // The shop's gold display is refreshed only when the shop is open, since a prize may
        // change the balance.
        if (ShopController.UI != null) ShopController.UI.UpdateGold();
    }
    //发送表情语音
    private void Speak(JSONObject data)
    {
        // Only PDK, DDZ, the stock game and SCMJ react to speech and emoji; in other games the
        // message is dropped.
        switch ((GameType)RoomInfo.type)
        {         
            case GameType.PDK:
                PDKGameController.UI.Speak(data);
                break;
            case GameType.DDZ:
                DZGameController.UI.Speak(data);
                break;
            case GameType.GushGame:
                StockGameController.UI.Speak(data);
                break;
            case GameType.SCMJ:
                // SCMJ takes separate values instead of the raw payload, so the message is read as
                // SpeakInfo and the sender and target ids are cast to int.
                SpeakInfo info = data.DeserializeObject<SpeakInfo>();
                MJGameController.UI.Speak((int)info.uid, info.content, (int)info.tUID);
                break;
            default:
                break;
        }
    }
}

/*
 * Plays the betting games end to end from the hall: CH, PPC, GZCH, JH and the red-envelope rain,
 * with the server's round messages pushed by hand. Builders turn a round number, gold and outcome
 * into start and end messages; they are written with single quotes, and Push swaps these for
 * double quotes before sending. Each game's room helper joins the room, opens a betting round,
 * waits for the window to be ready, and returns the game for the test's using to dispose of. Tests
 * then click chips and choices, check the requests the server recorded and the text on screen, and
 * trace gold, score, banker money and the result road over one or two rounds.
 */
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

namespace Program.Tests
{
    /// <summary>The betting games CH, JH, PPC, GZCH and the red-envelope rain, from the hall over their rounds.</summary>
    public class BettingJobsTests
    {
        // ---- 车行 ----
        const string CH = "GameManager/Windows/CHGameUI(Clone)/";
        /// <summary>
        /// gold goes as a string in UserCurrentMoney; WinnerLog 1,3,5 fills the road, and ingot 20
        /// with roomType 0 makes a gold room.
        /// </summary>
        static string CHStart(int round, long gold) => "{'act':'CH_ZB_StartBet','msg':{'betListConfiger':[100,500,1000,5000,10000,50000],'UserCurrentMoney':'" + gold
            + "','ingot':20,'nowAllRound':" + round + ",'BankerMoney':'900000','nowBankerUID':20001,'BankerName':'老王','nowBankerRound':2,'roomType':0,'WinnerLog':'1,3,5','LeftTime':25}}";
        /// <summary>
        /// reallyWin is derived as win minus bet, so CHEnd(1, 100, 4000, -2500) sends 3900, with
        /// the banker's change as BankerWinnerMoney.
        /// </summary>
        static string CHEnd(int item, long bet, long win, long banker) => "{'act':'CH_ZB_EndBet','msg':{'WinnerItem':" + item + ",'BankerWinnerMoney':'" + banker
            + "','TotalCathecticMoney':'" + bet + "','TotalWinnerMoney':'" + win + "','reallyWin':'" + (win - bet) + "','nowAllRound':9,'roomType':0,'LeftTime':'15'}}";
        /// <summary>
        /// Lets the JSON literals use single quotes inside C# strings; each one is turned into a
        /// double quote before pushing.
        /// </summary>
        static void Push(Game game, string json) => game.Server.Push(json.Replace('\'', '"'));

        /// <summary>
        /// chat sets containChat before the room opens, so the chat panel is built with the window.
        /// </summary>
        static Game CHRoom(bool chat = false)
        {
            var game = Game.InHall("ch.json");
            GameManager.ins.containChat = chat;
            Device.Click("GameManager/Windows/HallUI(Clone)/games/ch");
            Device.Click("GameManager/Windows/CHScenarioSelectionUI(Clone)/putong");
            // Entering ordinary CH sends JoinRoom with gameType 1.
            Assert.Contains("\"gameType\":1", game.Received(MsgEnum.JoinRoom));
            Push(game, CHStart(7, 5000));
            Assert.True(Game.Shows("下注时间"), Device.Screen());
            Assert.True(Game.Until(() => CHGameController.UI.chchoose.items.Count == 8));   // its Start has run
            return game;
        }

        [Fact]
        public void CHBetInAnIngotRoomTakesIngot()
        {
            using var game = CHRoom();
            // A start with roomType 2 and ingot 3000 makes an ingot room, whose wealth line shows
            // the ingot count.
            Push(game, CHStart(8, 5000).Replace("'ingot':20", "'ingot':3000").Replace("'roomType':0", "'roomType':2"));
            Assert.True(Game.Shows("userCoin \"财富:3000\""), Device.Screen());
            Device.Click(CH + "chouma/c1");
            Device.Click(CH + "chchoose/item1");
            Assert.True(Game.Shows("userCoin \"财富:2900\""), Device.Screen());
            // The 100 bet comes off the ingot, 3000 to 2900, while the user's gold stays at 5000.
            Assert.Equal(5000, GameManager.user.gold);
        }

        [Fact]
        public void CHTwoRoundsBetOthersBetWheelResultReBetAndLeave()
        {
            using var game = CHRoom();
            // Chip c1 is 100, placed on choice 1 and sent as "1":100.
            Device.Click(CH + "chouma/c1");
            Device.Click(CH + "chchoose/item1");
            Assert.True(Game.Shows("userCoin \"财富:4900\""), Device.Screen());   // the server's CH_ZB_Bet of 100 on 1
            Assert.Contains("\"1\":100", game.Received(MsgEnum.CH_ZB_Bet));
            Push(game, "{'act':'CH_ZB_Bet','msg':{'uid':20002,'2':500,'8':1000}}");
            Push(game, "{'act':'CH_ZB_MaxWinnner','msg':[{'uid':10001,'NickName':'小明','TotalWinnerMoney':'4000','time':'2026-12-10 20:30:00'}]}");
            Push(game, CHEnd(1, 100, 4000, -2500));
            // the wheel stops, then the result: won 4000 on a bet of 100; the banker lost 2500
            Assert.True(Game.Shows("result/selfGetText \"3900\"", 30), Device.Screen());
            string screen = Device.Screen();
            Assert.Contains("userCoin \"财富:8900\"", screen);
            Assert.Contains("userChengji \"成绩:3900\"", screen);
            Assert.Contains("bankerGold \"店长财富:897500\"", screen);
            // The road holds each winner less one: 1,3,5 from the start log and the new 1 give
            // 0,2,4,0.
            Assert.Equal(new[] { 0, 2, 4, 0 }, CHGameController.UI.record.records.ToArray());   // the road: 1,3,5 and now 1
            Assert.True(Game.Shows("恭喜  <color=#7878FFFF>小明(10001)</color>", 30));   // the winners' notice
            Assert.True(Game.Until(() => CHGameController.UI.state == 0, 30));   // the rest after the result

            // Round 8 starts with the 8900 the player now holds.
            Push(game, CHStart(8, 8900));
            Assert.True(Game.Shows("allround \"8\""), Device.Screen());
            game.Server.Received.Clear();
            // rexiazhu repeats the last round's stakes, sending 100 on 1 again and leaving 8800.
            Device.Click(CH + "rexiazhu");
            Assert.Contains("\"1\":100", game.Received(MsgEnum.CH_ZB_Bet));   // the last round's bet again
            Assert.True(Game.Shows("财富:8800"));
            Device.Click(CH + "return");
            // Leaving is refused while the round holds a bet.
            Assert.True(Game.Shows("您本轮有下注，请等待出奖后再返回"));
            Push(game, "{'act':'CH_ZB_MaxWinnner','msg':[]}");
            Push(game, CHEnd(3, 100, 0, 100));
            // The score adds up across rounds: 3900 − 100 lost = 3800.
            Assert.True(Game.Shows("userChengji \"成绩:3800\"", 30), Device.Screen());
            // With no bet left for the round, return now leaves for the hall.
            Assert.True(Game.Until(() => CHGameController.UI.chchoose.nowSelfAllXiazhu == 0, 30));   // the round is over
            Device.Click(CH + "return");
            Assert.True(Game.Shows("HallUI(Clone)"), Device.Screen());
        }

        [Fact]
        public void CHBankerListStorageAndWorldChat()
        {
            using var game = CHRoom(chat: true);
            // the banker list's numbers come as strings, as the server writes its longs
            Assert.True(Game.Shows("banker/grid/item/name \"阿花\""), Device.Screen());
            Assert.Contains("banker/grid/item/gold \"600000\"", Device.Screen());
            // Reloading the script with 10001 in the banker list makes the re-asked list include
            // the player.
            var script = JObject.Parse(Game.Scripts("login.json", "ch.json"));   // from now on the server's list holds 10001 too
            ((JArray)script["CH_ZB_GetBankerList"]["msg"]["Bankers"]).Add(JObject.Parse("{'uid':'10001','nickName':'小明','gold':'5000'}"));
            game.Server.Load(script.ToString());
            Device.Click(CH + "banker/applyIs");
            Assert.NotNull(game.Received(MsgEnum.CH_ZB_BeBanker));
            Assert.True(Game.Shows("banker/grid/item/name \"小明\""), Device.Screen());   // the list asked again after applying

            // Storing 1000 takes it from the 5000 shown as wealth, leaving 4000, and shows 1000 as
            // the stored balance.
            Device.Type(CH + "cun/input", "1000");
            Device.Click(CH + "cun/save");
            Assert.True(Game.Shows("存储成功!"));
            Assert.Contains("财富:4000", Device.Screen());
            Assert.Equal("1000", CHGameController.UI.cun.yu_e.text);

            Assert.True(Game.Until(() => Time.time > CHChatUI.ins.trumpetLimit));   // one chat a trumpetLimit (GetSpeakCost's chatLimit) seconds
            Device.Type(CH + "cHChatUI/chatInputField", "大家好");
            Device.Click(CH + "cHChatUI/send");
            Assert.Contains("大家好", game.Received(MsgEnum.World_Chat));
            Assert.True(Game.Shows("content \"小明(10001)：大家好"), Device.Screen());
        }

        [Fact]
        public void CHRefusesABetAboveTheGoldAndOutsideTheBettingTime()
        {
            using var game = CHRoom();
            // Chip c6 is 50000, more than the 5000 held, so the bet is refused.
            Device.Click(CH + "chouma/c6");   // 50000 with 5000 held
            Device.Click(CH + "chchoose/item2");
            Assert.True(Game.Shows("金币不足"));
            Push(game, "{'act':'CH_ZB_MaxWinnner','msg':[]}");
            Push(game, CHEnd(2, 0, 0, 0));
            // After the end message the room is in its draw phase, where any bet is refused.
            Assert.True(Game.Shows("开奖时间"));
            Device.Click(CH + "chouma/c1");
            Device.Click(CH + "chchoose/item2");
            Assert.True(Game.Shows("当前不是下注时间"));
            Assert.Null(game.Received(MsgEnum.CH_ZB_Bet, 1));
        }

        // ---- 碰碰车 ----
        const string PPC = "GameManager/Windows/PpcGameUI(Clone)/";
        /// <summary>
        /// Same shape as CH's start, with a nowBankerAllWin and a WinnerLog of 2,4.
        /// </summary>
        static string PpcStart(int round, long gold) => "{'act':'CH_PPC_StartBet','msg':{'UserCurrentMoney':'" + gold + "','ingot':20,'nowAllRound':" + round
            + ",'BankerMoney':'90000000','nowBankerUID':20001,'BankerName':'老王','nowBankerRound':1,'nowBankerAllWin':'0','roomType':0,'WinnerLog':'2,4','isRobot':0,'LeftTime':25}}";
        static string PpcEnd(int item, long bet, long win, long banker) => "{'act':'CH_PPC_EndBet','msg':{'WinnerItem':" + item + ",'BankerWinnerMoney':'" + banker
            + "','TotalCathecticMoney':'" + bet + "','TotalWinnerMoney':'" + win + "','reallyWin':'" + (win - bet) + "','roomType':0,'LeftTime':15}}";

        /// <summary>
        /// The pushed JoinRoom with gameType 11 opens the PPC window directly, without clicks in
        /// the hall.
        /// </summary>
        static Game PpcRoom()
        {
            var game = Game.InHall("ppc.json");
            Push(game, "{'act':'JoinRoom','msg':{'code':1,'gameType':11,'roomType':0}}");
            Push(game, PpcStart(3, 2000000));
            Assert.True(Game.Shows("PpcGameUI(Clone)/startNotice \"下注时间"), Device.Screen());
            return game;
        }

        [Fact]
        public void PpcTwoRoundsBetResultReBetAndReturn()
        {
            using var game = PpcRoom();
            Device.Click(PPC + "choumas/c2");   // 100000
            Device.Click(PPC + "ppcChoose/item2");
            // The 100000 chip on item 2 counts as the player's bet and leaves 2000000 − 100000 =
            // 1900000.
            Assert.True(Game.Shows("userxiazhu \"下注:100000\""), Device.Screen());
            Assert.Contains("userCoin \"银子:1900000\"", Device.Screen());
            Device.Click(PPC + "choumas/c6");   // 50000000 with 1900000 held
            Device.Click(PPC + "ppcChoose/item3");
            Assert.True(Game.Shows("金币不足"));
            Push(game, "{'act':'CH_PPC_MaxWinnner','msg':[]}");
            // Winning 500000 on the 100000 bet: 1900000 + 500000 = 2400000, a score of 400000, and
            // the banker's line shows −400000.
            Push(game, PpcEnd(2, 100000, 500000, -400000));
            Assert.True(Game.Shows("result/selfGetText \"500000\"", 30), Device.Screen());
            string screen = Device.Screen();
            Assert.Contains("userCoin \"银子:2400000\"", screen);
            Assert.Contains("userChengji \"成绩:400000\"", screen);
            Assert.Contains("bankerXiazhu \"成绩:-400000\"", screen);
            // The road is the start log 2,4 plus winner 2, each less one: 1,3,1.
            Assert.Equal(new[] { 1, 3, 1 }, PpcGameController.UI.record.records.ToArray());
            Assert.True(Game.Shows("休息时间", 30));

            Push(game, PpcStart(4, 2400000));
            Assert.True(Game.Shows("下注时间"));
            game.Server.Received.Clear();
            Device.Click(PPC + "rexiazhu");
            // The rebet repeats 100000 on 2; the lost round then brings the score to 400000 −
            // 100000 = 300000.
            Assert.Contains("\"2\":100000", game.Received(MsgEnum.CH_PPC_Bet));
            Push(game, "{'act':'CH_PPC_MaxWinnner','msg':[]}");
            Push(game, PpcEnd(5, 100000, 0, 100000));
            Assert.True(Game.Shows("userChengji \"成绩:300000\"", 30), Device.Screen());
            Assert.True(Game.Shows("休息时间", 30));
            Device.Click(PPC + "return");
            // Returning sends leaveCH with the room's roomType.
            Assert.Contains("\"roomType\":0", game.Received(MsgEnum.leaveCH));
            Assert.True(Game.Shows("HallUI(Clone)"), Device.Screen());
        }

        [Fact]
        public void PpcBankerListPlayersAndChat()
        {
            using var game = PpcRoom();
            // refresh asks for the banker list with the room's roomType.
            Device.Click(PPC + "bankerList/refresh");
            Assert.Contains("\"roomType\":0", game.Received(MsgEnum.CH_PPC_GetBankerList));
            Assert.True(Game.Shows("bankerList/grid/item(Clone)/user \"阿花\""), Device.Screen());
            Assert.Contains("bankerList/grid/item(Clone)/coin \"60000000\"", Device.Screen());
            Device.Click(PPC + "bankerList/applyIs");
            // The apply reply is shown as the raw JSON that came back.
            Assert.True(Game.Shows("{\"code\":1}"));   // the server's answer, shown as it came
            Assert.NotNull(game.Received(MsgEnum.CH_PPC_BeBanker));

            Push(game, "{'act':'CH_PPC_GetPlayersList','msg':{'players':[{'uid':10001,'nickName':'小明','headUrl':'1'},{'uid':20002,'nickName':'阿花','headUrl':'3'}]}}");
            Assert.True(Game.Shows("playercountText \"2人正在游戏中...\""));
            // A JoinOrLeave of type 1 announces a join and takes the count from nowCount; type 0
            // announces a leave.
            Push(game, "{'act':'CH_PPC_JoinOrLeave','msg':{'nowCount':3,'type':1,'user':{'uid':20003,'nickName':'小李','headUrl':'4'}}}");
            Assert.True(Game.Shows("小李加入了游戏"));
            Assert.Contains("3人正在游戏中...", Device.Screen());
            Push(game, "{'act':'CH_PPC_JoinOrLeave','msg':{'nowCount':2,'type':0,'user':{'uid':20003,'nickName':'小李','headUrl':'4'}}}");
            Assert.True(Game.Shows("小李退出了游戏"));

            Device.Type(PPC + "gamechat/chatinput", "加油");
            Device.Click(PPC + "gamechat/send");
            Assert.Contains("加油", game.Received(MsgEnum.CH_PPC_Speak));
            // Chat is sent as CH_PPC_Speak and shown after the everyone prefix.
            Assert.True(Game.Shows("所有人说：</color>加油"), Device.Screen());
        }

        // ---- 贵州车行 ----
        const string GZ = "GameManager/Windows/GzchGameUI(Clone)/";
        /// <summary>
        /// Same shape again, with a banker holding 90000000000 and a WinnerLog of 3,6.
        /// </summary>
        static string GzStart(int round, long gold) => "{'act':'CH_GZ_StartBet','msg':{'UserCurrentMoney':'" + gold + "','ingot':20,'nowAllRound':" + round
            + ",'BankerMoney':'90000000000','nowBankerUID':20001,'BankerName':'老王','nowBankerRound':1,'roomType':0,'WinnerLog':'3,6','isRobot':0,'LeftTime':25}}";
        static string GzEnd(int item, long bet, long win, long banker) => "{'act':'CH_GZ_EndBet','msg':{'WinnerItem':" + item + ",'BankerWinnerMoney':'" + banker
            + "','TotalCathecticMoney':'" + bet + "','TotalWinnerMoney':'" + win + "','reallyWin':'" + (win - bet) + "','roomType':0,'LeftTime':15}}";

        static Game GzRoom()
        {
            var game = Game.InHall("gzch.json");
            // The pushed JoinRoom with gameType 12 opens the GZCH window.
            Push(game, "{'act':'JoinRoom','msg':{'code':1,'gameType':12,'roomType':0}}");
            Push(game, GzStart(5, 60000000000));
            Assert.True(Game.Shows("GzchGameUI(Clone)/startNotice \"下注时间"), Device.Screen());
            return game;
        }

        [Fact]
        public void GzchTwoRoundsBetWinnersResultReBetAndReturn()
        {
            using var game = GzRoom();
            Device.Click(GZ + "choumas/c2");   // 10000000
            Device.Click(GZ + "gzchChoose/item2");
            // The 10000000 chip on item 2 leaves 60000000000 − 10000000 = 59990000000.
            Assert.True(Game.Shows("userCoin \"金币:59990000000\""), Device.Screen());
            Push(game, "{'act':'CH_GZ_Bet','msg':{'uid':20002,'4':100000000,'8':5000000}}");
            Push(game, "{'act':'CH_GZ_MaxWinnner','msg':[{'uid':10001,'NickName':'小明','TotalWinnerMoney':'50000000'},{'uid':20002,'NickName':'阿花','TotalWinnerMoney':'0'}]}");
            Push(game, GzEnd(2, 10000000, 50000000, -40000000));
            Assert.True(Game.Shows("result/selfGetText \"50000000\"", 30), Device.Screen());
            string screen = Device.Screen();
            // Only winners with a nonzero win are listed, so 阿花's entry with 0 is left out.
            Assert.Contains("result/grid/item(Clone)/nameText \"小明(10001)\"", screen);   // only the winners with a win
            Assert.DoesNotContain("阿花(20002)", screen);
            // Gold returns to 59990000000 + 50000000 = 60040000000; the banker's 90000000000 −
            // 40000000 = 89960000000.
            Assert.Contains("userCoin \"金币:60040000000\"", screen);
            // This score covers only the last round: 40000000 here, then −10000000 after the lost
            // rebet, not a running total.
            Assert.Contains("userChengji \"上把成绩:40000000\"", screen);
            Assert.Contains("allzichan \"89960000000\"", screen);
            // The log 3,6 plus winner 2, each less one, gives 2,5,1.
            Assert.Equal(new[] { 2, 5, 1 }, GzchGameController.UI.record.records.ToArray());
            Assert.True(Game.Shows("空闲时间", 30));

            Push(game, GzStart(6, 60040000000));
            // The round number is shown in its own round caption.
            Assert.True(Game.Shows("第 6 回合"));
            game.Server.Received.Clear();
            Device.Click(GZ + "rexiazhu");
            Assert.Contains("\"2\":10000000", game.Received(MsgEnum.CH_GZ_Bet));
            Push(game, "{'act':'CH_GZ_MaxWinnner','msg':[]}");
            Push(game, GzEnd(7, 10000000, 0, 10000000));
            Assert.True(Game.Shows("userChengji \"上把成绩:-10000000\"", 30), Device.Screen());
            Assert.True(Game.Shows("空闲时间", 30));
            Device.Click(GZ + "return");
            Assert.Contains("\"roomType\":0", game.Received(MsgEnum.leaveCH));
            Assert.True(Game.Shows("HallUI(Clone)"), Device.Screen());
        }

        [Fact]
        public void GzchBankerListPlayersChatAndABetAboveTheGold()
        {
            using var game = GzRoom();
            // The banker button asks for the list before showing it.
            Device.Click(GZ + "bankerButton");
            Assert.NotNull(game.Received(MsgEnum.CH_GZ_GetBankerList));   // was CH_PPC_GetBankerList
            Assert.True(Game.Shows("banker/grid/item(Clone)/user \"阿花\""), Device.Screen());
            Assert.Equal("上庄金币至少<color=#FF6A00FF>5000000w</color>，最多连庄<color=#FF6A00FF>3</color>局",
                GzchGameController.UI.banker.xianzhi.text);   // the limit line, shown to one who holds less
            Device.Click(GZ + "banker/applyIs");
            Assert.NotNull(game.Received(MsgEnum.CH_GZ_BeBanker));
            Assert.True(Game.Shows("{\"code\":1}"));

            Push(game, "{'act':'CH_GZ_GetPlayersList','msg':{'players':[{'uid':10001,'nickName':'小明','headUrl':'1'},{'uid':20002,'nickName':'阿花','headUrl':'3'}]}}");
            Assert.True(Game.Shows("playercountText \"2人正在游戏中...\""));
            Push(game, "{'act':'CH_GZ_PlayerJoinOrLeave','msg':{'nowCount':3,'type':1,'user':{'uid':20003,'nickName':'小李','headUrl':'4'}}}");
            Assert.True(Game.Shows("小李加入了游戏"));
            Assert.Contains("3人正在游戏中...", Device.Screen());

            // Chat is sent as CH_GZ_PlayerSpeak.
            Device.Type(GZ + "gamechat/chatinput", "发财");
            Device.Click(GZ + "gamechat/send");
            Assert.Contains("发财", game.Received(MsgEnum.CH_GZ_PlayerSpeak));
            Assert.True(Game.Shows("所有人说：</color>发财"));

            Push(game, GzStart(6, 1000000));   // a new round with 1000000 held: the smallest chip is 5000000
            Assert.True(Game.Shows("金币:1000000"));
            // Clicking a choice without picking a chip still checks gold against the chip in play.
            Device.Click(GZ + "gzchChoose/item1");
            Assert.True(Game.Shows("金币不足"));
        }

        // ---- 江湖 ----
        const string JH = "GameManager/Windows/JHGameUI(Clone)/";
        /// <summary>
        /// Carries the player count and two prize records, each with a round, a winner index and a
        /// rate.
        /// </summary>
        static string JHStart(int players) => "{'act':'JHStartBet','msg':{'nowPlayerCount':" + players
            + ",'leftTime':25,'prizeRecord':[{'roundIndex':7,'prizeIndex':0,'rate':10},{'roundIndex':8,'prizeIndex':12,'rate':3}]}}";
        /// <summary>
        /// Only prizeIndex and selfWin vary; the totals and bet type are fixed.
        /// </summary>
        static string JHEnd(int prize, long win) => "{'act':'JHEdnBet','msg':{'prizeIndex':" + prize + ",'leftTime':15,'selfWin':" + win
            + ",'allBet':3000,'prizeBet':2000,'selffBetType':1,'prizeRecord':[]}}";

        [Fact]
        public void JHJoinTwoRoundsBetOthersWheelResultHundredRecordReBetAndQuit()
        {
            using var game = Game.InHall("jh.json");
            // onceMaxBet comes as a string here, and is read as the 50000 limit.
            Push(game, "{'act':'JoinRoom','msg':{'code':1,'gameType':4,'onceMaxBet':'50000'}}");   // JoinRoom{4} joins as JHJoinRoom does
            Push(game, JHStart(12));
            Push(game, "{'act':'JHHundredRecord','msg':{'record':[0,0,3,12,5,9]}}");
            Assert.True(Game.Shows("JHGameUI(Clone)/leftBetOrStartText \"下注时间"), Device.Screen());
            // The record grid lists the newest entry first.
            Assert.True(Game.Shows("record/grid/p1/nickname \"小杨过\""));   // the prize record, newest first
            Assert.Equal(50000, JHGameController.UI.jhbet.onceMaxBet);
            Device.Wait(0.1f);   // the new window's Start (its Clear) runs before any input, as in Unity

            // add10000 stakes 10000 against the 5000 held, so sure is refused.
            Device.Click(JH + "jhbet/itemsgrid/i3/add10000");   // 10000 with 5000 held
            Device.Click(JH + "jhbet/sure");
            Assert.True(Game.Shows("金币不足"));
            Device.Click(JH + "jhbet/itemsgrid/i3/clear");
            // After clear, 1000 on 0 and 2000 on 3 total 3000, leaving 2000 of the 5000.
            Device.Click(JH + "jhbet/itemsgrid/i0/add1000");
            Device.Click(JH + "jhbet/itemsgrid/i3/add1000");
            Device.Click(JH + "jhbet/itemsgrid/i3/add1000");
            Device.Click(JH + "jhbet/sure");
            Assert.Contains("\"3\":\"2000\"", game.Received(MsgEnum.JHPlayerBet));   // longs go as strings
            Assert.True(Game.Shows("selfGoldText \"2000\""), Device.Screen());   // the server's JHPlayerBet of 1000 + 2000
            Push(game, "{'act':'JHPlayerBet','msg':{'uid':20002,'isRobot':0,'betinfo':{'3':5000,'7':20000}}}");
            // Another player's 5000 on result 3 adds to the 2000 already there, giving 7000 on
            // that table item.
            Assert.True(Game.Until(() => JHGameController.UI.betTable.transform.GetChild(3).GetComponent<JHTableItem>().allCount.text == "7000"), Device.Screen());   // 2000 + 5000 on 3

            Push(game, JHEnd(3, 50000));   // 小龙女, 25 times 2000
            Assert.True(Game.Shows("压中了<color=#FF0000FF>小龙女</color>角色", 30), Device.Screen());
            // The 50000 win on 2000 left makes 52000.
            Assert.Contains("selfGoldText \"52000\"", Device.Screen());
            // The hundred-round grid's first ten cells hold counts, read after this round's result
            // is added.
            Assert.Equal(new[] { 2, 0, 1, 2, 0, 1, 0, 0, 0, 1 }, System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Select(
                System.Linq.Enumerable.Range(0, 10), i => int.Parse(JHGameController.UI.HundredRecordGrid.GetChild(i).GetComponent<UnityEngine.UI.Text>().text))));

            Push(game, JHStart(13));
            // The new round shows the last round's win.
            Assert.True(Game.Shows("lastAllWinText \"50000\""), Device.Screen());
            game.Server.Received.Clear();
            Device.Click(JH + "rebet");
            Assert.Contains("i3/betGold \"2000\"", Device.Screen());   // the last round's bets filled in again
            Device.Click(JH + "jhbet/sure");
            Assert.Contains("\"3\":\"2000\"", game.Received(MsgEnum.JHPlayerBet));   // longs go as strings
            // The rebet's 3000 comes off 52000, leaving 49000.
            Assert.True(Game.Shows("selfGoldText \"49000\""), Device.Screen());
            Device.Click(JH + "quit");
            // Quitting is refused while the round holds a bet; after the end message it goes to
            // the hall.
            Assert.True(Game.Shows("本局有下注，请等待开奖完成后再离开房间"));
            Push(game, JHEnd(6, 0));
            Assert.True(Game.Shows("别灰心", 30), Device.Screen());
            Device.Click(JH + "rank");
            Assert.NotNull(game.Received(MsgEnum.GetRankInfo));
            Device.Click(JH + "quit");
            Assert.True(Game.Shows("window GameManager/Windows/HallUI(Clone)"), Device.Screen());
        }

        // ---- 红包雨 ----
        const string RED = "GameManager/Windows/RedSnatchUI(Clone)/";

        /// <summary>
        /// script lets a test choose another red-rain script; entering sends JoinRoom with gameType
        /// 99.
        /// </summary>
        static Game RedRoom(string script = "red.json")
        {
            var game = Game.InHall(script);
            Device.Click("GameManager/Windows/HallUI(Clone)/games/red");
            Assert.Contains("\"gameType\":99", game.Received(MsgEnum.JoinRoom));
            Assert.True(Game.Shows("RedSnatchUI(Clone)/bg/leftcan/Text"), Device.Screen());
            return game;
        }

        [Fact]
        public void RedRainRoomStartTapEndRankHelpAndLeave()
        {
            using var game = RedRoom();
            // 2 openings are left to start with.
            Assert.True(Game.Shows("leftcan/Text \"2\""), Device.Screen());   // RedGetLeftCan's allCan
            Device.Click(RED + "bg/leftcan/Text");
            Assert.True(Game.Shows("RedLeftCount/Text \"金币场赢3场获赠：1\""));
            Assert.True(Game.Shows("onmessage/big/grid/item(Clone)/Text \"阿花"));   // the big-prize record
            Push(game, "{'act':'RedGetRedInfo','msg':{'leftGoldCount':900,'leftIngotCount':50,'leftRedCount':3,'bigReds':[{'type':0,'prizeCount':88888,'allCount':2,'leftCount':1}],'prizeRecord':[]}}");
            Assert.True(Game.Shows("award/bigredGrid/bigreditem(Clone)/Text \"88888\""), Device.Screen());

            Device.Click(RED + "createred/start");
            Assert.NotNull(game.Received(MsgEnum.RedStartOpenRed));
            // Starting uses one opening, so 2 becomes 1, and leaving is refused while envelopes
            // are open.
            Assert.True(Game.Shows("leftcan/Text \"1\""));
            Device.Click(RED + "bg/button/return");
            Assert.True(Game.Shows("当前正在开红包，请结束后再离开"));
            Assert.True(Game.Shows("createred/Image/grid/red(Clone)/Text", 10), Device.Screen());   // the envelopes fall
            // Tapping a fallen envelope sends RedOpenRed; the 1000 it yields is shown in the
            // message and in the gold total.
            Device.Click(RED + "createred/Image/grid/red(Clone)");
            Assert.NotNull(game.Received(MsgEnum.RedOpenRed));
            Assert.True(Game.Shows("您 抢到了<color=#FF6400FF>  1000</color> 金币"), Device.Screen());
            Assert.True(Game.Shows("goldOringot/gold/Text \"1000\""));
            Push(game, "{'act':'RedEnd','msg':{'uid':10001,'nickName':'小明','goldCount':1000,'prizes':[{'type':0,'count':1000}]}}");
            // RedEnd opens the prize window with the gold won.
            Assert.True(Game.Shows("GetPrizeUI(Clone)/goldText \"<color=#FFEB04FF>金币×1000</color>\""), Device.Screen());

            Device.Click(RED + "bg/button/rank");
            Assert.True(Game.Shows("RedRankUI(Clone)/center/Image/selfitem/nickname \"小明\""), Device.Screen());
            Device.Click(RED + "bg/button/help");
            Assert.True(Game.Shows("window GameManager/Windows/HelpUI(Clone)"));
            Device.Click(RED + "bg/button/return");
            Assert.True(Game.Shows("window GameManager/Windows/HallUI(Clone)"), Device.Screen());
        }

        [Fact]
        public void RedRainWithNoCountLeftShowsNoStartUntilACountIsBought()
        {
            // Builds a script whose allCan is 0 and logs in by hand, because the room helper would
            // assert a count on entry.
            var script = JObject.Parse(Game.Scripts("login.json", "red.json"));
            script["RedGetLeftCan"]["msg"]["allCan"] = 0;
            using var game = new Game(script.ToString());
            Assert.True(Game.Shows("服务器连接成功"));
            Game.AccountLog("10001", "123");
            Assert.True(Game.Shows("ID：10001"));
            Device.Click("GameManager/Windows/HallUI(Clone)/games/red");
            Assert.True(Game.Shows("nored/nored \"您当前没有红包\""), Device.Screen());
            Assert.False(Device.Find(RED + "createred/start").activeSelf);
            // Reloading with allCan 1 means the count asked for after buying comes back as 1, so
            // start is shown again.
            script["RedGetLeftCan"]["msg"]["allCan"] = 1;
            game.Server.Load(script.ToString());
            Device.Click(RED + "createred/nored/buy");
            Assert.NotNull(game.Received(MsgEnum.RedBuyOpenCount));
            Assert.True(Game.Until(() => Device.Find(RED + "createred/start")?.activeSelf == true), Device.Screen());   // asked the count again
            Assert.Contains("leftcan/Text \"1\"", Device.Screen());
            // With nothing being opened, return goes straight to the hall.
            Device.Click(RED + "bg/button/return");
            Assert.True(Game.Shows("window GameManager/Windows/HallUI(Clone)"), Device.Screen());
        }
    }
}

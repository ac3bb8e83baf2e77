/*
 * Drives the manager's backstage window and the manager-only result controls through the scene,
 * using paths clicked with Device and a scripted server that answers from JSON scripts. Each test
 * opens a Game, disposed by its using, then acts on the screen and checks two things: the text
 * dump the screen shows, and the requests the server recorded, read back by message kind with
 * game.Received. Most write actions first pass a client-side check, then a confirm popup, and only
 * then send a request. Later tests cover agent-level restrictions, JH result control, and CH's
 * pushed controlled result.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Program.Tests
{
    /// <summary>The manager's backstage windows (BackUI), from the hall's backstage button.</summary>
    public class BackstageJobsTests
    {
        /// <summary>
        /// Back is the prefix that panel-relative paths are appended to. Sure is the confirm button
        /// of the shared popup, clicked after each action that asks for confirmation before its
        /// request goes out.
        /// </summary>
        const string Back = "GameManager/Windows/BackUI(Clone)/", Sure = "GameManager/CommonUI(Clone)/popUP/button/sure";

        /// <summary>
        /// Parses a raw request string the server recorded so single fields can be read and
        /// compared.
        /// </summary>
        static JSONObject Json(string message) => new JSONObject(message);

        /// <summary>logs in as a manager (backstage.json: isManager 9) and opens the backstage on this tab</summary>
        static Game Backstage(string tab)
        {
            var game = Game.InHall("backstage.json");
            // Clicking the hall's top background opens the backstage window for a manager.
            Device.Click("GameManager/Windows/HallUI(Clone)/top/top/background");
            // The players tab is on by default, so it serves as the sign that the window is up
            // before another tab is clicked.
            Assert.True(Game.Shows("BackUI(Clone)/scroll/grid/players [on]"), Device.Screen());
            Device.Click(Back + "scroll/grid/" + tab);
            return game;
        }

        [Fact]
        public void CreatesASubAccountAndChangesAPassword()
        {
            using var game = Backstage("create");
            // With only a password typed, the create click stops at the empty-account check and no
            // register request is sent.
            Device.Type(Back + "create/pwd", "111");
            Device.Click(Back + "create/createButton");
            Assert.True(Game.Shows("账号不能为空"), Device.Screen());
            Device.Type(Back + "create/userName", "20001");
            Device.Click(Back + "create/createButton");
            // The register request is sent only once the confirm popup is accepted.
            Device.Click(Sure);
            Assert.Equal("20001", Json(game.Received(MsgEnum.register)).GetString("account"));
            Assert.True(Game.Shows("注册账号成功"), Device.Screen());
            game.Server.Push("{\"act\":\"register\",\"msg\":{\"code\":0}}");   // the account was taken
            Assert.True(Game.Shows("该账号已被使用，请重新注册"), Device.Screen());

            // The password change uses its own account and password fields under changepwd, and it
            // also goes through the confirm popup.
            Device.Type(Back + "create/changepwd/accountInputField", "20001");
            Device.Type(Back + "create/changepwd/pwdInputField", "333");
            Device.Click(Back + "create/changepwd/sureChangePwd");
            Device.Click(Sure);
            Assert.Equal("333", Json(game.Received(MsgEnum.ChangePWD)).GetString("pwd"));
        }

        [Fact]
        public void ListsPlayersSetsALevelAndDeletes()
        {
            using var game = Backstage("players");
            // The rows come from backstage.json's player-list reply; the ip cell holds the address
            // and a location on two lines, joined by a newline.
            Assert.True(Game.Shows("item(Clone)/ip \"10.0.0.5\\n广东 深圳\""), Device.Screen());
            Assert.Contains("item(Clone)/lastLogTime \"尚未登录\"", Device.Screen());
            // Setting a level is select-a-row then a set button; for staff the request carries pos
            // 6, and the row then shows the matching short title.
            Device.Click(Back + "playerList/grid/item(Clone)");
            Device.Click(Back + "playerList/set/staff");
            Device.Click(Sure);
            Assert.Equal(6, Json(game.Received(MsgEnum.SetPos)).GetInt("pos"));
            Assert.True(Game.Shows("item(Clone)/zhanzhang \"务\""), Device.Screen());
            // Deleting follows the same select, button and confirm order.
            Device.Click(Back + "playerList/grid/item(Clone)");
            Device.Click(Back + "playerList/set/delete");
            Device.Click(Sure);
            Assert.True(Game.Shows("删除成功"), Device.Screen());
        }

        [Fact]
        public void PlayerListAsksForTheNextPageWhenDraggedPastItsBottom()
        {
            using var game = Game.InHall("backstage.json");
            Device.Click("GameManager/Windows/HallUI(Clone)/top/top/background"); // opens on the player list
            // The first page from the script reports 2 subordinates.
            Assert.True(Game.Shows("playerList/allInfo \"您一共拥有下级：2 人"), Device.Screen());
            var script = Newtonsoft.Json.Linq.JObject.Parse(Game.Scripts("login.json", "backstage.json"));
            // Emptying the scripted getChild reply stops the server from answering further page
            // requests on its own.
            script["getChild"] = new Newtonsoft.Json.Linq.JArray(); // the pages now come from the test
            game.Server.Load(script.ToString());
            // A reply with allCount 3 and no users raises the total to 3 without adding a row, so
            // one more page is left to fetch.
            game.Server.Push("{\"act\":\"getChild\",\"msg\":{\"allCount\":3,\"allOnLine\":1,\"users\":[]}}");
            Assert.True(Game.Shows("您一共拥有下级：3 人"), Device.Screen());
            // Counts the getChild requests recorded so far; the drag must add exactly one.
            int Asked() => game.Server.Received.Count(m => Json(m).GetInt("act") == (int)MsgEnum.getChild);
            int asked = Asked();
            Device.Drag(Back + "playerList/scroll", 0, 1000); // well past the bottom
            Assert.True(Game.Until(() => Asked() == asked + 1));
            // nowCount is the number of rows already held, 2 here, so the server can continue
            // after them.
            Assert.Equal(2, Json(game.Server.Received.Last(m => Json(m).GetInt("act") == (int)MsgEnum.getChild)).GetInt("nowCount"));
            game.Server.Push("{\"act\":\"getChild\",\"msg\":{\"allCount\":3,\"allOnLine\":1,\"users\":[{\"uid\":20003,\"nickName\":\"阿丙\",\"ip\":\"10.0.0.7\",\"lastLogTime\":\"尚未登录\"}]}}");
            Assert.True(Game.Shows("item(Clone)/uid \"20003\""), Device.Screen());
            // Now 3 rows are held for an allCount of 3, so a further drag only shows the
            // all-loaded message; the last assert checks that no request was sent.
            Device.Drag(Back + "playerList/scroll", 0, 1000); // all of them are here: no more pages
            Assert.True(Game.Shows("已加载全部信息"), Device.Screen());
            Assert.Equal(asked + 1, Asked());
        }

        [Fact]
        public void RechargesAPlayerAndShowsTheRecords()
        {
            using var game = Backstage("cz");
            Device.Type(Back + "cz/uidInput", "20001");
            Device.Click(Back + "cz/czButton");
            // An empty count is refused before any request is made.
            Assert.True(Game.Shows("充值数量不能为空"), Device.Screen());
            Device.Type(Back + "cz/count", "10");
            Device.Click(Back + "cz/czButton");
            Device.Click(Sure);
            // For a typed count of 10, the request carries goldCount 110000000.
            Assert.Equal(110000000, Json(game.Received(MsgEnum.Chongzhi)).GetInt64("goldCount"));
            Assert.True(Game.Shows("充值成功"), Device.Screen());
            Device.Click(Back + "scroll/grid/czRecord");
            // Opening the record tab reads its summary line, a total and a row count, from the
            // script's reply.
            Assert.True(Game.Shows("czRecord/allInfo \"总充值：30卡   总条数 2\""), Device.Screen());
            Assert.True(Game.Shows("item(Clone)/type \"代理币\""), Device.Screen()); // the rows come in their own reply
        }

        [Fact]
        public void GivesGoldAndShowsTheGiveRecords()
        {
            using var game = Backstage("give");
            // The give tab's summary of outgoing and incoming transfers is read as soon as it
            // opens.
            Assert.True(Game.Shows("giveGoldui/sumText \"总转出条数：1 总计：2卡 总被转入条数：1 总计：1卡\""), Device.Screen());
            Device.Type(Back + "giveGoldui/center/from/fromInputField", "20001");
            // Payer and payee share uid 20001, which is refused before confirmation.
            Device.Type(Back + "giveGoldui/center/to/toInputField", "20001");
            Device.Type(Back + "giveGoldui/center/count/countInputField", "500");
            Device.Click(Back + "giveGoldui/center/sureGive");
            Assert.True(Game.Shows("付款人和收款人不能是同一个"), Device.Screen());
            // chosen "转金币": the count goes as gold, not as cards
            Device.Click(Back + "giveGoldui/center/kaorgold");
            // The kaorgold dropdown is opened first, then its gold option is picked.
            Device.Click(Back + "giveGoldui/center/kaorgold/kaorgoldbg/gold");
            // Only the payee changes; the payer stays 20001 from before.
            Device.Type(Back + "giveGoldui/center/to/toInputField", "20002");
            Device.Click(Back + "giveGoldui/center/sureGive");
            Device.Click(Sure);
            // The typed 500 is sent unchanged as count.
            Assert.Equal(500, Json(game.Received(MsgEnum.GiveGold)).GetInt64("count"));
            Assert.True(Game.Shows("转账成功"), Device.Screen());
        }

        [Fact]
        public void ShowsBetAndPlayRecords()
        {
            using var game = Backstage("betRecord");
            Assert.True(Game.Shows("betRecord/allInfo \"总下注：3000 总输赢  1800  总扣税 90  总条数 2\""), Device.Screen());
            Device.Click(Back + "scroll/grid/playRecord");
            Device.Click(Back + "gamesepcies/games/nn");
            Assert.True(Game.Shows("gamesepcies/grid/item(Clone)/time \"12-09 10:05\""), Device.Screen());
            Assert.Contains(game.Server.Received, m => m.Contains("\"gameType\":2"));
        }

        [Fact]
        public void ShowsPrizeDrawAndRankPrizeRecords()
        {
            using var game = Backstage("openPrize");
            Assert.True(Game.Shows("openPrizeui/grid/item(Clone)/prizeIndex \"7\""), Device.Screen());
            Device.Click(Back + "openPrizeui/gamesepcies/sh");
            // The sh games tab shows a placeholder message instead of rows.
            Assert.True(Game.Shows("待开放"), Device.Screen());
            Device.Click(Back + "scroll/grid/GetRankPrizeRecord");
            Assert.True(Game.Shows("rankPrizeUI/grid/item(Clone)/remark \"周榜第二\""), Device.Screen());
        }

        [Fact]
        public void ReadsAndSavesEachGamesSettings()
        {
            using var game = Backstage("set");
            // Each tuple holds a tab button, its panel name, one field with the value read from
            // the script, and the message its save sends.
            var games = new[] { ("public", "publicset", "hallnotice [input] \"欢迎\"", MsgEnum.ChangePublicSet),
                ("ch", "chehang", "xiazhu [input] \"1,10,50,100,500,1000\"", MsgEnum.ChangeCHSet),
                ("nn", "nn", "maxrobotplayer [input] \"199\"", MsgEnum.ChangeNNSet),
                ("shz", "shuihu", "difens [input] \"1,5,10,\"", MsgEnum.ChangeSHZSet),
                ("jh", "jianghu", "winrate [input] \"45\"", MsgEnum.ChangeJHSet),
                ("ppc", "ppc", "shangzhuanggold [input] \"60000\"", MsgEnum.PPC_ChangeSet),
                ("gzch", "gzch", "targetpool [input] \"120000\"", MsgEnum.CH_GZ_ChangeSet),
                ("fish", "fish", "shootScoreList [input] \"10,20,50\"", MsgEnum.Fish_ChangeSet) };
            foreach (var (tab, panel, shown, save) in games)
            {
                Device.Click(Back + "gameset/tabs/" + tab);
                Assert.True(Game.Shows(panel + "/" + shown), Device.Screen());
                // Only the ppc panel is edited before saving, so the save's payload can be checked
                // against an edited value.
                if (tab == "ppc") Device.Type(Back + "gameset/ppc/shangzhuanggold", "65000");
                Device.Click(Back + "gameset/" + panel + "/save");
                // Each panel's save sends its own message kind.
                Assert.NotNull(game.Received(save));
            }
            // the ppc save carries what its panel shows: the read's max hold and pool share, the edited robot banker gold
            var ppc = Json(game.Received(MsgEnum.PPC_ChangeSet));
            // 65000 is the edited robot banker gold; maxHold 4, poolPercent 70, 20000 and 40000
            // come unchanged from the read.
            Assert.Equal((4, 70, 65000L, 20000L, 40000L), (ppc.GetInt("maxHold"), ppc.GetInt("poolPercent"),
                ppc.GetInt64("anticipatedRobotBankerGold"), ppc.GetInt64("leastRobotBankerGold"), ppc.GetInt64("systemGoldPool")));
            Device.Click(Back + "gameset/tabs/ch");
            // The read held six bet amounts; five are refused on save with a count error.
            Device.Type(Back + "gameset/chehang/xiazhu", "1,10,50,100,500");
            Device.Click(Back + "gameset/chehang/save");
            Assert.True(Game.Shows("设置下注金额数量不对"), Device.Screen());
        }
    

        [Fact]
        public void ReadsAndSavesRankPrizes()
        {
            using var game = Backstage("rank");
            // The rank prize rows are read from the script when the tab opens.
            Assert.True(Game.Shows("rankset/grid/item(Clone)/constPrize [input] \"200\""), Device.Screen());
            // add appends a row; the save then sends all 3 rows, and the second one carries the
            // typed level 5.
            Device.Click(Back + "rankset/add");
            Device.Type(Back + "rankset/grid/item(Clone)/prizeLV", "5");
            Device.Click(Back + "rankset/save");
            var infos = Json(game.Received(MsgEnum.ChangeRankPrizeSet)).GetField("infos");
            Assert.Equal(3, infos.Count);
            Assert.Equal(5, infos[1].GetInt64("lv"));
            // Three reduces from three rows: two of them bring it down to one, and the third is
            // refused with the keep-at-least-one message.
            for (int i = 0; i < 3; i++) Device.Click(Back + "rankset/reduce");
            Assert.True(Game.Shows("最低保持一条数据"), Device.Screen());
        }

        [Fact]
        public void AddsToAndRemovesFromTheBlackRankBlackAndWhiteLists()
        {
            using var game = Backstage("hmd");
            // The black list shows a plain item row, not a clone, filled from the script.
            Assert.True(Game.Shows("backlist/grid/item/lastLogTime \"12-09 10:00\""), Device.Screen());
            // A non-numeric uid in the list makes the add fail with a format error.
            Device.Type(Back + "backlist/uidsInput", "20003,2000x");
            Device.Click(Back + "backlist/add");
            Assert.True(Game.Shows("输入格式不对"), Device.Screen());
            // A full-width comma is accepted as a separator, so two uids are sent.
            Device.Type(Back + "backlist/uidsInput", "20003，20004");
            Device.Click(Back + "backlist/add");
            Device.Click(Sure);
            Assert.Equal(2, Json(game.Received(MsgEnum.ChangeBackList)).GetField("uids").Count);
            Assert.True(Game.Shows("操作成功"), Device.Screen());

            Device.Click(Back + "scroll/grid/rankhmd");
            Assert.True(Game.Shows("rankBackUI/grid/item(Clone)/allCZ \"2\""), Device.Screen());
            // Removing a rank black list row sends type 0.
            Device.Click(Back + "rankBackUI/grid/item(Clone)/remove");
            Assert.Equal(0, Json(game.Received(MsgEnum.ChangeRankBackList)).GetInt("type"));

            Device.Click(Back + "scroll/grid/bmd");
            Assert.True(Game.Shows("whiteList/grid/item(Clone)/percent \"40\""), Device.Screen());
            Device.Type(Back + "whiteList/uidsInput", "20006");
            // A uid with no win percent is refused before a request.
            Device.Click(Back + "whiteList/add");
            Assert.True(Game.Shows("请输入内容"), Device.Screen());
            Device.Type(Back + "whiteList/valueInput", "70");
            Device.Click(Back + "whiteList/add");
            // The typed 70 goes out as winPercent.
            Assert.Equal(70, Json(game.Received(MsgEnum.AddWhiteUserInfo)).GetInt("winPercent"));
            Device.Click(Back + "whiteList/grid/item(Clone)/remove");
            Assert.NotNull(game.Received(MsgEnum.RemoveWhieUserInfo));
        }

        [Fact]
        public void ApprovesClubCreationRequests()
        {
            using var game = Backstage("checkClub");
            Assert.True(Game.Shows("checkClub/grid/item(Clone)/clubname \"牛友团\""), Device.Screen());
            Device.Click(Back + "checkClub/grid/item(Clone)/pass");
            // Passing a request sends its applyid, and that request's row is then dropped from the
            // grid.
            Assert.Equal(1, Json(game.Received(MsgEnum.ClubCheckCreate)).GetInt("applyid"));
            Assert.True(Game.Until(() => !Device.Screen().Contains("龙虎会")), Device.Screen());
            // A pushed ClubCheckCreate for applyid 2 removes the other row too, so rows are
            // dropped by the applyid the server names.
            game.Server.Push("{\"act\":\"ClubCheckCreate\",\"msg\":{\"applyid\":2,\"state\":2}}");
            Assert.True(Game.Until(() => !Device.Screen().Contains("牛友团")), Device.Screen());
        }
    

        // ---- the tabs by level: an agent (backstage-agent.json: isManager 1) ----
        [Fact]
        public void AnAgentSeesOnlyRechargeAndItsRecordsAndPaysFromItsCards()
        {
            // The agent script is layered on backstage.json and sets the account's level to agent.
            using var game = Game.InHall("backstage.json", "backstage-agent.json");
            Device.Click("GameManager/Windows/HallUI(Clone)/top/top/background");
            // An agent's window opens straight on the recharge tab, showing 30 cards left.
            Assert.True(Game.Shows("cz/info \"剩余代理卡：30\""), Device.Screen());
            var screen = Device.Screen();
            Assert.Contains("scroll/grid/cz [on]", screen);
            Assert.Contains("scroll/grid/czRecord [off]", screen);
            // Each name is followed by a space so that only that exact node's entry is matched and
            // not a longer name starting with it.
            foreach (var hidden in new[] { "players", "create", "give", "set", "hmd", "bmd", "betRecord" })
                Assert.DoesNotContain("scroll/grid/" + hidden + " ", screen);
            Device.Click(Back + "cz/center/kaorgold");
            // An agent picking gold is refused; only cards can be given.
            Assert.True(Game.Shows("仅支持充卡功能"), Device.Screen());
            Device.Type(Back + "cz/uidInput", "20001");
            Device.Type(Back + "cz/count", "10");
            Device.Click(Back + "cz/czButton");
            Device.Click(Sure);
            // Paying 10 of the 30 cards leaves 20.
            Assert.True(Game.Shows("cz/info \"剩余代理卡：20\""), Device.Screen());
        }
    

        // ---- JH's result control (the scene's isJHKongzhi, start argument "jhkz":"on") ----
        static string JHBet(long uid, long on0, long on2) => "{\"act\":\"JHPlayerBet\",\"msg\":{\"uid\":" + uid + ",\"isRobot\":0,\"betinfo\":{\"0\":" + on0
            + ",\"1\":0,\"2\":" + on2 + ",\"3\":0,\"4\":0,\"5\":0,\"6\":0,\"7\":0,\"8\":0,\"9\":0,\"10\":0,\"11\":0,\"12\":0,\"13\":0,\"14\":0,\"15\":0,\"16\":0,\"17\":0}}}";

        [Fact]
        public void ControlsJHsResultOnThePlayersBets()
        {
            using var game = Game.InHall("backstage.json");
            // Sets the JH control flag directly on the game manager instead of through a start
            // argument.
            GameManager.ins.isJHKongzhi = true;
            const string Kz = "GameManager/Windows/JHGameUI(Clone)/kz/jhkz/";
            // Joining JH with control on shows the control panel; every result starts with 0 bet,
            // as item 17 shows.
            game.Server.Push("{\"act\":\"JHJoinRoom\",\"msg\":{\"onceMaxBet\":1000}}");
            Assert.True(Game.Shows(Kz + "itemsGrid/17/allBet \"0\""), Device.Screen());
            game.Server.Push(JHBet(20001, 50000, 0));
            game.Server.Push(JHBet(20002, 0, 30000));
            // 30000 on result 2 is shown as 3万.
            Assert.True(Game.Shows(Kz + "itemsGrid/2/allBet \"3万\""), Device.Screen());
            Assert.Contains(Kz + "itemsGrid/0/allwinlose \"<color=#FF0000FF>-42万</color>\"", Device.Screen());
            Device.Type(Kz + "input", "20002");
            // Filtering by uid 20002 fills each result's specificbet with that player's bets only,
            // 3万 on result 2.
            Device.Click(Kz + "uids");
            Assert.True(Game.Shows(Kz + "itemsGrid/2/specificbet \"3万\""), Device.Screen());
            Device.Click(Kz + "itemsGrid/2");
            // Clicking a result sends JHKZ with that result's index.
            Assert.Equal(2, Json(game.Received(MsgEnum.JHKZ)).GetInt("index"));
            var chosen = Device.Find(Kz + "itemsGrid/2").transform;
            // The chosen result is checked by its scale growing past 1.01.
            Assert.True(Game.Until(() => chosen.localScale.x > 1.01f), "the chosen result pulses");
        }
    

        [Fact]
        public void AnAgentCannotControlJH()
        {
            using var game = Game.InHall("backstage.json", "backstage-agent.json");
            // The same panel is shown to an agent, but clicking a result sends nothing.
            GameManager.ins.isJHKongzhi = true;
            game.Server.Push("{\"act\":\"JHJoinRoom\",\"msg\":{\"onceMaxBet\":1000}}");
            Assert.True(Game.Shows("JHGameUI(Clone)/kz/jhkz/itemsGrid/2/allBet \"0\""), Device.Screen());
            Device.Click("GameManager/Windows/JHGameUI(Clone)/kz/jhkz/itemsGrid/2");
            Assert.Null(game.Received(MsgEnum.JHKZ, 1));
        }

        // ---- CH's result control, pushed by the server while the manager watches the bets on each choice ----
        [Fact]
        public void ShowsCHsControlledResultOnTheBetsOfEachChoice()
        {
            // The backstage script is layered over ch.json, so the account watching the CH room is
            // a manager.
            using var game = Game.InHall("ch.json", "backstage.json");
            Device.Click("GameManager/Windows/HallUI(Clone)/games/ch");
            Device.Click("GameManager/Windows/CHScenarioSelectionUI(Clone)/putong");
            game.Server.Push("{\"act\":\"CH_ZB_StartBet\",\"msg\":{\"betListConfiger\":[100,500,1000,5000,10000,50000],\"UserCurrentMoney\":\"5000\",\"nowAllRound\":7,"
                + "\"BankerMoney\":\"900000\",\"nowBankerUID\":20001,\"BankerName\":\"老王\",\"nowBankerRound\":2,\"roomType\":0,\"WinnerLog\":\"1,3,5\",\"LeftTime\":25}}");
            // Eight choice items mean the window's Start has built the grid, so pushed bets have
            // somewhere to go.
            Assert.True(Game.Until(() => CHGameController.UI != null && CHGameController.UI.chchoose.items.Count == 8), Device.Screen());
            // Bet keys are 1-based choices: 500 on "2" and 1000 on "8" land in items[1] and
            // items[7], and 5000 on "3" lands in items[2].
            game.Server.Push("{\"act\":\"CH_ZB_Bet\",\"msg\":{\"uid\":20002,\"2\":500,\"8\":1000}}");
            game.Server.Push("{\"act\":\"CH_ZB_Bet\",\"msg\":{\"uid\":20003,\"3\":5000}}");
            var items = CHGameController.UI.chchoose.items;
            Assert.True(Game.Until(() => items[2].all == 5000), "the bets on each choice");
            Assert.Equal(new long[] { 0, 500, 5000, 0, 0, 0, 0, 1000 }, items.ConvertAll(i => i.all).ToArray());
            // prize 3 marks items[2], the third choice, as the controlled result; no other item's
            // jiesuan is active.
            game.Server.Push("{\"act\":\"CH_ZB_ControllerPrize\",\"msg\":{\"prize\":3}}");
            Assert.True(Game.Until(() => items[2].jiesuan.gameObject.activeSelf), "the controlled choice blinks");
            Assert.DoesNotContain(items, i => i != items[2] && i.jiesuan.gameObject.activeSelf);
        }
    }
}

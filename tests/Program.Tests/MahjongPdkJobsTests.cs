/*
 * Drives the client through whole hands of two card games against a scripted server, using xUnit
 * facts. Each test first reaches the hall, either through the phone-number log-in helper (manual
 * play) or Game.InHall (automatic play). It then joins a room and fills the other seats by pushing
 * server messages built from JSON string helpers. The test acts through Device clicks and asserts
 * two things: what the client sent (read back via Received, Count and Last, filtered by MsgEnum
 * act) and what the screen or the UI controllers show. Messages must arrive in table order: deal,
 * then turn prompts, plays and actions, then single and total results.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Program.Tests
{
    /// <summary>四川麻将 and 跑得快: a hand from joining the room to the results, the other seats pushed by the server</summary>
    public class MahjongPdkJobsTests
    {
        /// <summary>
        /// Path prefixes to window roots in the scene hierarchy; every UI path in the tests is
        /// built by appending to one of these.
        /// </summary>
        const string Log = "GameManager/Windows/LogUI(Clone)/", Phone = "GameManager/Windows/PhoneLogUI(Clone)/";
        /// <summary>
        /// MJCard is a hand card under seat 0's handgrid; in these tests one click chooses the card
        /// and a second click on the same path plays it.
        /// </summary>
        const string MJ = "GameManager/Windows/mjgameui(Clone)/", MJCard = MJ + "players/player0/handgrid/pos(Clone)";
        const string PDK = "GameManager/Windows/PDKGameUI(Clone)/", PDKAction = PDK + "Players/player0/action/";

        /// <summary>a player's own (phone) log-in as 10003: auto-play stays off (the account log-in is the testers' automatic mode)</summary>
        static Game InHallByPhone(string script)
        {
            // The game is built from the shared log-in script plus the per-game script, which
            // supplies the server's replies (for example JoinRoom and the Ready replies).
            var game = new Game(Game.Scripts("login.json", script));
            // The connection message must appear before any log-in control is touched;
            // Device.Screen() is passed as the failure message so a failed assert shows what was
            // on screen.
            Assert.True(Game.Shows("服务器连接成功"), Device.Screen());
            // The agree toggle is set before phoneLog is clicked.
            Device.Toggle(Log + "agree");
            Device.Click(Log + "phoneLog");
            Device.Type(Phone + "phoneNumInput", "13800138000");
            Device.Click(Phone + "shortYanzheng");
            Assert.True(Game.Shows("首次登录注册账号"), Device.Screen());
            Device.Type(Phone + "codeInput", "1234");
            Device.Click(Phone + "log");
            // The log-in is done only when the hall shows ID 10003, so every caller of this helper
            // plays as uid 10003.
            Assert.True(Game.Shows("ID：10003"), Device.Screen());
            return game;
        }

        /// <summary>
        /// Doubled braces in the interpolated string produce literal JSON braces. Seat 0 alone is
        /// marked house owner: Player(10004, 1, ...) yields isHouseOwner 0, while the self entry at
        /// seat 0 yields 1.
        /// </summary>
        static string Player(long uid, int seat, string name) =>
            $"{{\"uid\":{uid},\"nickName\":\"{name}\",\"headUrl\":\"1\",\"seatNum\":{seat},\"gold\":1000,\"isHouseOwner\":{(seat == 0 ? 1 : 0)}}}";
        /// <summary>
        /// msg is spliced in raw, so it must already be valid JSON (an object literal), not a
        /// quoted string.
        /// </summary>
        static void Push(Game game, string act, string msg) => game.Server.Push("{\"act\":\"" + act + "\",\"msg\":" + msg + "}");
        /// <summary>
        /// Parses every message the client sent and counts those whose act field equals the enum
        /// value; it is used to prove that a click did or did not send anything.
        /// </summary>
        static int Count(Game game, MsgEnum act) => game.Server.Received.Count(m => new JSONObject(m).GetInt("act") == (int)act);
        /// <summary>
        /// Enumerable.Last with a predicate throws InvalidOperationException when no message
        /// matches, so callers first wait until Count reaches the expected number.
        /// </summary>
        static JSONObject Last(Game game, MsgEnum act) => new JSONObject(game.Server.Received.Last(m => new JSONObject(m).GetInt("act") == (int)act));
        /// <summary>
        /// A missing object fails the type pattern and gives false. activeInHierarchy also counts
        /// inactive ancestors, unlike the activeSelf checks used on the ready markers.
        /// </summary>
        static bool Active(string path) => Device.Find(path) is GameObject go && go.activeInHierarchy;

        /// <summary>the phone player joins by number on the hall's join pad (the area script's JoinRoom reply); the account player's room is pushed</summary>
        static void EnterRoom(Game game, long self, string number, string pushed)
        {
            // Any uid other than 10003 is the automatic account: its room comes from the pushed
            // JoinRoom JSON. For 10003 the pushed argument is ignored, which is why one caller
            // passes null.
            if (self != 10003) { Push(game, "JoinRoom", pushed); return; }
            Device.Click("GameManager/Windows/HallUI(Clone)/games/normal");
            Device.Click("GameManager/Windows/HallUI(Clone)/normal/join");
            // Each digit is a separate pad button: "123456" clicks numgrid/1 through numgrid/6, in
            // that order.
            foreach (char c in number) Device.Click("GameManager/Windows/JoinUI(Clone)/numgrid/" + c);
            // The JoinRoom request the client sent must carry the typed number as roomNum.
            Assert.Equal(number, new JSONObject(game.Received(MsgEnum.JoinRoom)).GetString("roomNum"));
        }

        static void JoinMahjong(Game game, long self)
        {
            // gameType 8 and maxRound 2 set up a two-round mahjong room whose only listed player
            // is self at seat 0.
            EnterRoom(game, self, "123456", "{\"code\":1,\"gameType\":8,\"roomNum\":123456,\"nowState\":0,\"roomType\":1,\"baseCost\":1,\"nowRound\":0,\"maxRound\":2,\"players\":["
                + Player(self, 0, "我") + "]}");
            Assert.True(Game.Shows("房号:123456"), Device.Screen());
            // The other three seats arrive as separate pushes, in seat order 1 to 3.
            Push(game, "SCMJPlayerDown", Player(10004, 1, "小红"));
            Push(game, "SCMJPlayerDown", Player(10005, 2, "小刚"));
            Push(game, "SCMJPlayerDown", Player(10006, 3, "小丽"));
            // The helper returns only after the seat 3 nickname is on screen, so later pushes see
            // a full table.
            Assert.True(Game.Shows("players/player3/head/nickname \"小丽\""), Device.Screen());
        }
        /// <summary>
        /// huuid and dpuid are fixed at 10003 and 10004 for every round, whichever round number is
        /// passed.
        /// </summary>
        static string MJResult(int round, string players) =>
            $"{{\"leftTime\":15,\"nowRound\":{round},\"maxRound\":2,\"roomNum\":123456,\"roomType\":1,\"huuid\":10003,\"dpuid\":10004,\"players\":[{players}]}}";
        /// <summary>
        /// more is appended raw after allScore, so it must begin with a comma, as in ",\"hc\":1".
        /// </summary>
        static string MJPlayer(long uid, string name, int temp, int all, string more = "") =>
            $"{{\"uid\":{uid},\"nickName\":\"{name}\",\"headUrl\":\"1\",\"tempScore\":{temp},\"allScore\":{all}{more}}}";

        [Fact]
        public void MahjongDealsAThreePlayerRoom()
        {
            using var game = InHallByPhone("scmj.json");
            // number is typed on the join pad; pushed is null because the 10003 path never uses
            // it.
            EnterRoom(game, 10003, "123456", null);
            Assert.True(Game.Shows("房号:123456"), Device.Screen());
            Push(game, "SCMJPlayerDown", Player(10004, 1, "小红"));
            Push(game, "SCMJPlayerDown", Player(10005, 2, "小刚"));
            Assert.True(Game.Shows("players/player2/head/nickname \"小刚\""), Device.Screen());
            var self = MJGameController.UI.players[0];
            Device.Click(MJ + "top/startButton/readyButton");
            // Clicking ready sends the request, and the scripted reply must switch on seat 0's
            // ready marker.
            Assert.True(Game.Until(() => self.ready.gameObject.activeSelf));
            // playerCards has only keys 0 to 2 because this room holds three players.
            Push(game, "SCMJFapai", "{\"nowRound\":1,\"playerCards\":{\"0\":[22,1,2,11,12,13,14,15,16,17,18,19,21,21],\"1\":[3,3,3,4,4,4,5,5,5,6,6,6,7],\"2\":[23,23,23,24,24,24,25,25,25,26,26,26,27]}}");
            // Seat 0 is dealt 14 cards, so the hand must reach 14.
            Assert.True(Game.Until(() => self.handCards.Count == 14), Device.Screen());
        }

        [Fact]
        public void MahjongHandFromJoinToSingleAndTotalResult()
        {
            using var game = InHallByPhone("scmj.json");
            JoinMahjong(game, 10003);
            var self = MJGameController.UI.players[0];
            Device.Click(MJ + "top/startButton/readyButton");
            // Only the phone log-in player clicks ready by hand, since auto-play is off for this
            // account.
            Assert.True(Game.Until(() => self.ready.gameObject.activeSelf), "the script's SCMJReady reply shows ready");
            // the deal: 14 cards to the banker (us), 13 to the others; then the missing suit
            Push(game, "SCMJFapai", "{\"nowRound\":1,\"playerCards\":{\"0\":[22,1,2,11,12,13,14,15,16,17,18,19,21,21],\"1\":[3,3,3,4,4,4,5,5,5,6,6,6,7],\"2\":[23,23,23,24,24,24,25,25,25,26,26,26,27],\"3\":[7,7,8,8,8,9,9,9,27,27,28,28,28]}}");
            Assert.True(Game.Until(() => self.handCards.Count == 14));
            // The deal put 22 first, but GetHandCards returns the cards ascending, so 22 ends last
            // and 1 becomes the first card.
            Assert.Equal(new[] { 1, 2, 11, 12, 13, 14, 15, 16, 17, 18, 19, 21, 21, 22 }, self.GetHandCards());
            Push(game, "SCMJNeedDingque", "{\"leftTime\":10,\"allTime\":10}");
            Assert.True(Game.Until(() => Active(MJ + "dingque")));
            Device.Click(MJ + "dingque/Button");
            // The que value comes from the dingque Button alone, with no suit picked, and must be
            // 0.
            Assert.Contains("\"que\":0", game.Received(MsgEnum.SCMJDingque));
            // The panel closes and the local seat info records que 0 only after the choice is
            // sent.
            Assert.True(Game.Until(() => !Active(MJ + "dingque") && self.info.que == 0));
            // our discard: choose the first card, then play it
            Push(game, "SCMJNeedChupai", "{\"uid\":10003,\"leftTime\":15}");
            Assert.True(Game.Until(() => Active(MJ + "players/player0/head/wait")));
            Device.Click(MJCard);
            // The two clicks on the first card play card 1, which is the lowest in the sorted
            // hand.
            Device.Click(MJCard);
            Assert.Contains("\"card\":1,", game.Received(MsgEnum.SCMJPlayCards));
            Push(game, "SCMJPlayCards", "{\"uid\":10003,\"card\":1}");
            // The server's echo of our play removes the card: 14 becomes 13.
            Assert.True(Game.Until(() => self.handCards.Count == 13));
            // the mistake: a discard out of turn
            Device.Click(MJCard);
            Device.Click(MJCard);
            // With no pending discard prompt, the client shows an out-of-turn message instead of
            // sending.
            Assert.True(Game.Shows("不该你出牌"), Device.Screen());
            // The count stays at 1, proving that the rejected play sent nothing.
            Assert.Equal(1, Count(game, MsgEnum.SCMJPlayCards));
            Device.Click(MJ + "bgs/bg"); // the table: the chosen card goes back
            // the next seat draws and discards; we draw, the server sends the ting info, we discard again
            Push(game, "SCMJGetCard", "{\"uid\":10004,\"card\":9,\"leftCardsCount\":54}");
            Push(game, "SCMJPlayCards", "{\"uid\":10004,\"card\":9}");
            // The leftCardsCount of 53 from our draw is what the remaining-cards label must show.
            Push(game, "SCMJGetCard", "{\"uid\":10003,\"card\":23,\"leftCardsCount\":53}");
            Push(game, "SCMJGetTingHuInfo", "{\"uid\":10003,\"hus\":[{\"chu\":2,\"mo\":21},{\"chu\":2,\"mo\":24}]}");
            Push(game, "SCMJNeedChupai", "{\"uid\":10003,\"leftTime\":15}");
            Assert.True(Game.Shows("剩余 <color=#FF6400FF>53</color> 张"), Device.Screen());
            // The second discard prompt must re-enable play before the card is clicked.
            Assert.True(Game.Until(() => MJGameController.UI.canPlay));
            Device.Click(MJCard);
            // The first card is now 2, the chu value in both hus entries, so choosing it shows the
            // ting panel.
            Assert.True(Active(MJ + "SetTingHU/ting"), "choosing 2 shows the cards it waits for");
            // Two ting children are active, one per hus entry: the waits 21 and 24.
            Assert.Equal(2, MJGameController.UI.SetTinghu.transform.Find("ting").Cast<Transform>().Count(t => t.gameObject.activeSelf));
            Device.Click(MJCard);
            // The second click on the chosen card sends the play, bringing the count to 2.
            Assert.True(Game.Until(() => Count(game, MsgEnum.SCMJPlayCards) == 2));
            Assert.Contains("\"card\":2,", Last(game, MsgEnum.SCMJPlayCards).ToString());
            Push(game, "SCMJPlayCards", "{\"uid\":10003,\"card\":2}");
            // 小红 discards 21: we may peng or hu; we hu
            Push(game, "SCMJPlayCards", "{\"uid\":10004,\"card\":21}");
            Push(game, "SCMJNeedAction", "{\"uid\":10003,\"leftTime\":10,\"canActs\":[2,4]}");
            // canActs [2,4] shows both buttons; the hu click below sends type 4, and a peng click
            // sends type 2.
            Assert.True(Game.Until(() => Active(MJ + "Action/hu") && Active(MJ + "Action/peng")));
            Device.Click(MJ + "Action/hu");
            var hu = new JSONObject(game.Received(MsgEnum.SCMJAction));
            // The action names the discard as tcard, so hu on 21 sends type 4 with tcard 21.
            Assert.Equal((4, 21), (hu.GetInt("type"), hu.GetInt("tcard")));
            Push(game, "SCMJAction", "{\"auid\":10003,\"tuid\":10004,\"type\":4,\"tcard\":21,\"aCards\":[21],\"sc\":[]}");
            // The echoed action must close the action buttons before the result is pushed.
            Assert.True(Game.Until(() => !Active(MJ + "Action/hu")));
            Push(game, "SCMJSingleResult", MJResult(1,
                MJPlayer(10003, "我", 6, 6, ",\"nowHandCard\":[11,12,13,14,15,16,17,18,19,21,21,22,23],\"hus\":[{\"huCard\":21,\"dianpaouid\":10004}]") + ","
                + MJPlayer(10004, "小红", -6, -6) + "," + MJPlayer(10005, "小刚", 0, 0) + "," + MJPlayer(10006, "小丽", 0, 0)));
            // The single result marks our row (the first, with no Clone suffix) as winner. The
            // discarder's row among the clones is checked next.
            Assert.True(Game.Shows("mjsingleresultui(Clone)/grid/player/type \"胡牌\""), Device.Screen());
            string screen = Device.Screen();
            Assert.Contains("mjsingleresultui(Clone)/count/count \"第1局\"", screen);
            Assert.Contains("mjsingleresultui(Clone)/grid/player(Clone)/type \"点炮\"", screen);
            // next round: continue (ready), deal, peng 小红's 21, discard, then the total result
            Device.Click("GameManager/Windows/mjsingleresultui(Clone)/button/jixu");
            // Continue on the single result sends a second ready, so the Ready count reaches 2
            // across the two rounds.
            Assert.True(Game.Until(() => Count(game, MsgEnum.SCMJReady) == 2));
            Push(game, "SCMJFapai", "{\"nowRound\":2,\"playerCards\":{\"0\":[11,12,13,14,15,16,17,18,19,21,21,22,23],\"1\":[3,3,3,4,4,4,5,5,6,6,6,7,8,21],\"2\":[23,23,23,24,24,24,25,25,25,26,26,26,27],\"3\":[7,7,8,8,9,9,9,27,27,28,28,28,29]}}");
            // The round label reads nowRound over maxRound, here 2/2.
            Assert.True(Game.Shows("局数: <color=#FF6400FF>2/2</color>"), Device.Screen());
            Push(game, "SCMJPlayCards", "{\"uid\":10004,\"card\":21}");
            Push(game, "SCMJNeedAction", "{\"uid\":10003,\"leftTime\":10,\"canActs\":[2]}");
            Assert.True(Game.Until(() => Active(MJ + "Action/peng")));
            Device.Click(MJ + "Action/peng");
            Assert.True(Game.Until(() => Count(game, MsgEnum.SCMJAction) == 2));
            Assert.Equal(2, Last(game, MsgEnum.SCMJAction).GetInt("type"));
            Push(game, "SCMJAction", "{\"auid\":10003,\"tuid\":10004,\"type\":2,\"tcard\":21,\"aCards\":[21,21,21],\"sc\":[]}");
            // The round-2 hand holds two 21s. The peng removes them, and 13 - 2 = 11; the hand is
            // printed on failure.
            Assert.True(Game.Until(() => self.handCards.Count == 11), string.Join(",", self.GetHandCards()));
            // After a peng the client allows a discard with no SCMJNeedChupai push.
            Assert.True(MJGameController.UI.canPlay, "after a peng we discard");
            Device.Click(MJCard);
            Device.Click(MJCard);
            Assert.True(Game.Until(() => Count(game, MsgEnum.SCMJPlayCards) == 3));
            // With the 21s gone, the first hand card is 11, so the double click plays 11 as the
            // third play.
            Assert.Contains("\"card\":11,", Last(game, MsgEnum.SCMJPlayCards).ToString());
            Push(game, "SCMJSingleResult", MJResult(2, MJPlayer(10003, "我", -2, 4) + "," + MJPlayer(10004, "小红", -2, -8) + ","
                + MJPlayer(10005, "小刚", -2, -2) + "," + MJPlayer(10006, "小丽", 6, 6)));
            Assert.True(Game.Shows("\"第2局\""), Device.Screen());
            Device.Click("GameManager/Windows/mjsingleresultui(Clone)/button/jixu");
            // end_time is carried in the JSON only and is not asserted.
            Push(game, "SCMJAllResult", "{\"nowRound\":2,\"maxRound\":2,\"roomNum\":123456,\"roomType\":1,\"end_time\":\"2026-12-10 21:00\",\"players\":["
                + MJPlayer(10003, "我", 0, 4, ",\"hc\":1") + "," + MJPlayer(10004, "小红", 0, -8, ",\"dpc\":1") + ","
                + MJPlayer(10005, "小刚", 0, -2) + "," + MJPlayer(10006, "小丽", 0, 6) + "]}");
            Assert.True(Game.Shows("mjallresultui(Clone)/roomCount \"共2局\""), Device.Screen());
            screen = Device.Screen();
            Assert.Contains("mjallresultui(Clone)/room \"房间号：123456\"", screen);
            // Seat 1's total of -8 is shown inside a color tag.
            Assert.Contains("\"<color=#FFE300FF>-8</color>\"", screen);
            // The count shown comes from the hc field added to our entry.
            Assert.Contains("\"胡牌次数：1\"", screen);
        }

        [Fact]
        public void MahjongAutoPlayDiscardsByTheHintsAndTrusteeshipIsCancelled()
        {
            using var game = Game.InHall(); // the account log-in: automatic play
            // JoinMahjong with uid 10001 takes the pushed JoinRoom path, so no hall clicks happen.
            JoinMahjong(game, 10001);
            // dealt 14: NMJCore finds ting after discarding 5 or 29 (one wait each); MJNoticeChu discards the first of them
            Push(game, "SCMJFapai", "{\"nowRound\":1,\"playerCards\":{\"0\":[1,2,3,5,11,12,13,14,15,16,21,22,23,29],\"1\":[3,3,3,4,4,4,5,5,5,6,6,6,7],\"2\":[23,23,23,24,24,24,25,25,25,26,26,26,27],\"3\":[7,7,8,8,8,9,9,9,27,27,28,28,28]}}");
            // No discard prompt is pushed, yet auto-play sends card 5 straight after the deal.
            Assert.Contains("\"card\":5,", game.Received(MsgEnum.SCMJPlayCards));
            Push(game, "SCMJPlayCards", "{\"uid\":10001,\"card\":5}");
            // the missing suit: the one of fewest cards (wan: 1, 2, 3)
            Push(game, "SCMJNeedDingque", "{\"leftTime\":10,\"allTime\":10}");
            // Auto-play answers the dingque prompt by itself, with que 0 for the suit with the
            // fewest cards.
            Assert.Contains("\"que\":0", game.Received(MsgEnum.SCMJDingque));
            // another's discard that we can peng: taken at once
            Push(game, "SCMJPlayCards", "{\"uid\":10004,\"card\":12}");
            Push(game, "SCMJNeedAction", "{\"uid\":10001,\"leftTime\":10,\"canActs\":[2]}");
            // Offered only a peng (canActs [2]), auto-play sends type 2 on the discarded 12
            // without any click.
            var peng = new JSONObject(game.Received(MsgEnum.SCMJAction));
            Assert.Equal((2, 12), (peng.GetInt("type"), peng.GetInt("tcard")));
            // the server's trusteeship, and its cancelling
            Push(game, "SCMJPlayerIszidong", "{\"uid\":10001,\"iszidong\":1}");
            // A server push setting iszidong to 1 shows the selftuoguan overlay.
            Assert.True(Game.Until(() => Active(MJ + "selftuoguan")));
            Device.Click(MJ + "selftuoguan");
            // Clicking the overlay asks the server to cancel with iszidong 0.
            Assert.Contains("\"iszidong\":0", game.Received(MsgEnum.SCMJPlayerIszidong));
            Push(game, "SCMJPlayerIszidong", "{\"uid\":10001,\"iszidong\":0}");
            // The overlay hides only on the server's matching iszidong 0 push, not on the click
            // itself.
            Assert.True(Game.Until(() => !Active(MJ + "selftuoguan")));
        }

        [Fact]
        public void MahjongEarlyStartRequestAndADroppedPlayer()
        {
            using var game = InHallByPhone("scmj.json");
            JoinMahjong(game, 10003);
            // uid 10005 sits at seat 2, so its offline flag drives player2's diaoxian marker. The
            // isOnline 1 push below clears it again.
            Push(game, "SCMJDissOnline", "{\"uid\":10005,\"isOnline\":0}");
            Assert.True(Game.Until(() => Active(MJ + "players/player2/head/diaoxian")));
            Push(game, "SCMJDissOnline", "{\"uid\":10005,\"isOnline\":1}");
            Assert.True(Game.Until(() => !Active(MJ + "players/player2/head/diaoxian")));
            // 小红 asks to start early, 小刚 refused, we have not chosen yet
            Push(game, "SCMJFowardApplyStart", "{\"leftTime\":30000,\"firstChoose\":{\"uid\":10004,\"nickname\":\"小红\"},\"chooseInfo\":["
                + "{\"uid\":10004,\"nickname\":\"小红\",\"choose\":1,\"avatar\":\"2\"},{\"uid\":10005,\"nickname\":\"小刚\",\"choose\":0,\"avatar\":\"1\"},"
                + "{\"uid\":10003,\"nickname\":\"我\",\"choose\":-1,\"avatar\":\"3\"}]}");
            Assert.True(Game.Shows("mjStart/shenqingplayer \"小红\""), Device.Screen());
            Assert.True(Game.Shows("小刚拒绝提前开始"), Device.Screen());
            Assert.Contains("mjStart/grid/item/nickname \"我\"", Device.Screen());
            Device.Click(MJ + "mjStart/choose/agree");
            // Agreeing answers on the same act with choose 1.
            Assert.Contains("\"choose\":1", game.Received(MsgEnum.SCMJFowardApplyStart));
        }

        // ours: pairs of 3, 5, 7, J, A, 2 and single 4, 8, 10, K (no straight of five); 小红 holds 4s, 小刚 the high cards
        const string PdkCards = "{\"0\":[0,13,27,2,15,4,5,7,8,21,10,11,24,12,30,38],\"1\":[1,40,14,3,16,6,19,9,22,23,25,26,28,29,31,32],\"2\":[33,34,35,36,37,39,41,42,43,44,45,46,47,48,49,50]}";
        /// <summary>
        /// roomType is passed through to the JoinRoom JSON; 1 and 0 are used below. baseCost 100 is
        /// the fee checked in the last test.
        /// </summary>
        static void JoinPdk(Game game, long self, int roomType)
        {
            EnterRoom(game, self, "234567", "{\"code\":1,\"gameType\":5,\"roomNum\":234567,\"nowState\":0,\"roomType\":" + roomType + ",\"difen\":1,\"baseCost\":100,\"nowRound\":0,\"maxRound\":2,\"players\":["
                + Player(self, 0, "我") + "]}");
            Assert.True(Game.Shows("fangjian/difen \"底分：1\""), Device.Screen());
            Push(game, "PDKPlayerDown", Player(10004, 1, "小红"));
            Push(game, "PDKPlayerDown", Player(10005, 2, "小刚"));
            // The helper returns once seat 2's name shows, with seats 1 and 2 filled by pushes.
            Assert.True(Game.Shows("Players/player2/head/name \"小刚\""), Device.Screen());
        }
        /// <summary>
        /// Scores are fixed: seat 1 gets +10 and the other two get -5, in any round. mine and
        /// myGold set our uid and gold, and our entry keeps three cards.
        /// </summary>
        static string PdkResult(int round, int roomType, string mine, int myGold) =>
            $"{{\"leftTime\":15,\"allTime\":15,\"difen\":1,\"bombCount\":0,\"nowRound\":{round},\"maxRound\":2,\"roomNum\":234567,\"roomType\":{roomType},\"players\":["
            + $"{{\"uid\":{mine},\"nickName\":\"我\",\"headUrl\":\"1\",\"gold\":{myGold},\"tempScore\":-5,\"allScore\":-5,\"nowHandCard\":[8,9,10]}},"
            + "{\"uid\":10004,\"nickName\":\"小红\",\"headUrl\":\"1\",\"gold\":1000,\"tempScore\":10,\"allScore\":10,\"nowHandCard\":[]},"
            + "{\"uid\":10005,\"nickName\":\"小刚\",\"headUrl\":\"1\",\"gold\":1000,\"tempScore\":-5,\"allScore\":-5,\"nowHandCard\":[34,35,36,37,38]}]}";
        /// <summary>
        /// The counter grid runs in reverse of rank, so rank 1 reads child 14 - 1 = 13. The cell's
        /// Text is compared as a string.
        /// </summary>
        static string Counter(int rank) => JiPaiqi.Instance.grid.GetChild(14 - rank).GetComponent<UnityEngine.UI.Text>().text;

        [Fact]
        public void PdkHandFromJoinToSingleAndTotalResult()
        {
            using var game = InHallByPhone("pdk.json");
            JoinPdk(game, 10003, 1);
            Device.Click(PDK + "button/ready");
            // The ready request is checked first; the noready button then comes from the scripted
            // reply.
            Assert.Equal(1, new JSONObject(game.Received(MsgEnum.PDKReady)).GetInt("isReady"));
            Assert.True(Game.Until(() => Active(PDK + "button/noready")), "the script's PDKReady reply");
            var self = PDKGameController.UI.players[0];
            Push(game, "PDKFapai", "{\"nowRound\":1,\"playerCards\":" + PdkCards + "}");
            // the card counter: what the others hold (4s: three; the 3 of hearts... of each rank)
            Push(game, "GetJPQ", "{\"allCards\":[" + string.Join(",", Enumerable.Range(0, 51)) + "],\"leftCards\":[1,40,14,3,16,6,19,9,22,23,25,26,28,29,31,32,33,34,35,36,37,39,41,42,43,44,45,46,47,48,49,50]}");
            // Both the 16-card hand and the counter must be set before the first prompt.
            Assert.True(Game.Until(() => self.handcards.Count == 16 && Counter(1) == "3"));
            Push(game, "PDKNeedChupai", "{\"uid\":10003,\"isNew\":1,\"leftTime\":15,\"allTime\":15}");
            Assert.True(Game.Until(() => Active(PDKAction + "yaodeqi")));
            Device.Click(PDKAction + "yaodeqi/chupai");
            // Play with nothing chosen is refused with the must-lead message and sends nothing.
            Assert.True(Game.Shows("该你第一个出牌"), Device.Screen()); // nothing chosen
            // the hint (PDKFirstChu) chooses the pair of 3s
            Device.Click(PDKAction + "yaodeqi/tishi");
            Device.Click(PDKAction + "yaodeqi/chupai");
            var play = new JSONObject(game.Received(MsgEnum.PDKPlayCards));
            // The cards are sorted before comparing, since their send order is not fixed; the
            // server echo below even lists them reversed.
            Assert.Equal(new[] { 0, 13 }, play.GetField("cards").ToArrayInt().OrderBy(c => c));
            Assert.Equal((int)CardsType.duizi, play.GetInt("type"));
            Push(game, "PDKPlayCards", "{\"uid\":10003,\"type\":2,\"cards\":[13,0]}");
            // The echo removes the pair: 16 - 2 = 14.
            Assert.True(Game.Until(() => self.handcards.Count == 14));
            // 小红 beats it with 4s (the counter drops to one 4), 小刚 passes
            Push(game, "PDKPlayCards", "{\"uid\":10004,\"type\":2,\"cards\":[1,40]}");
            Push(game, "PDKPlayCards", "{\"uid\":10005,\"type\":0,\"cards\":[]}");
            Push(game, "PDKNeedChupai", "{\"uid\":10003,\"isNew\":0,\"leftTime\":15,\"allTime\":15}");
            // The counter for rank 1 falls from 3 to 1 after seat 1 plays cards 1 and 40.
            Assert.True(Game.Until(() => Active(PDKAction + "yaodeqi") && Counter(1) == "1"));
            Device.Click(PDKAction + "yaodeqi/chupai");
            // With isNew 0 and a beatable play on the table, play with nothing chosen is refused.
            Assert.True(Game.Shows("有大过上家的牌，必须出"), Device.Screen());
            // the mistake: our highest single does not beat a pair
            Device.Click(PDK + "Players/player0/handGrid/c(Clone)");
            // Choosing a card registers only once the mouse is released, so the wait is on
            // PDKRecordcards holding one id.
            Assert.True(Game.Until(() => PDKRecordcards.ins.cardids.Count == 1), "the card is up once the mouse is released");
            Device.Click(PDKAction + "yaodeqi/chupai");
            Assert.True(Game.Shows("大不过上家的牌"), Device.Screen());
            // The refused single sent nothing; the count is still the opening pair's 1.
            Assert.Equal(1, Count(game, MsgEnum.PDKPlayCards));
            // the hint (PDKCore) chooses the smallest pair that beats 4s
            Device.Click(PDKAction + "yaodeqi/tishi");
            Device.Click(PDKAction + "yaodeqi/chupai");
            Assert.True(Game.Until(() => Count(game, MsgEnum.PDKPlayCards) == 2));
            // The hint picks cards 2 and 15 to beat the pair, making the second play.
            Assert.Equal(new[] { 2, 15 }, Last(game, MsgEnum.PDKPlayCards).GetField("cards").ToArrayInt().OrderBy(c => c));
            // 小红 goes out: the single result
            Push(game, "PDKSingleResult", PdkResult(1, 1, "10003", 1000));
            Assert.True(Game.Shows("PDKSingleResultUI(Clone)/players/Child0/defen/defen \"10\""), Device.Screen());
            // Only our entry keeps three cards (8, 9, 10), which is what the row's shoupai shows.
            Assert.Contains("PDKSingleResultUI(Clone)/players/Child0(Clone)/winning/shoupai \"3张\"", Device.Screen());
            Device.Click("GameManager/Windows/PDKSingleResultUI(Clone)/button/continue");
            // Continue sends the second ready and closes the single result window.
            Assert.True(Game.Until(() => Count(game, MsgEnum.PDKReady) == 2 && !Active("GameManager/Windows/PDKSingleResultUI(Clone)")));
            // the last round, then the total result
            Push(game, "PDKFapai", "{\"nowRound\":2,\"playerCards\":" + PdkCards + "}");
            Assert.True(Game.Shows("fangjian/jushu \"局数：2/2\""), Device.Screen());
            Push(game, "PDKSingleResult", PdkResult(2, 1, "10003", 1000));
            // On the last round the single result offers allresult instead of continue.
            Assert.True(Game.Until(() => Active("GameManager/Windows/PDKSingleResultUI(Clone)/button/allresult")), Device.Screen());
            Push(game, "PDKAllResult", "{\"difen\":1,\"bombCount\":2,\"nowRound\":2,\"maxRound\":2,\"roomNum\":234567,\"roomType\":1,\"players\":["
                + "{\"uid\":10003,\"nickName\":\"我\",\"headUrl\":\"1\",\"isHouseOwner\":1,\"allScore\":-10},{\"uid\":10004,\"nickName\":\"小红\",\"headUrl\":\"1\",\"allScore\":20},"
                + "{\"uid\":10005,\"nickName\":\"小刚\",\"headUrl\":\"1\",\"allScore\":-10}]}");
            // The wait ensures the total result info has arrived before allresult is clicked.
            Assert.True(Game.Until(() => PDKAllResultController.info?.bombCount == 2));
            Device.Click("GameManager/Windows/PDKSingleResultUI(Clone)/button/allresult");
            Assert.True(Game.Shows("PDKAllResultUI(Clone)/fanghaotext \"234567\""), Device.Screen());
            string screen = Device.Screen();
            Assert.Contains("PDKAllResultUI(Clone)/fangzhutext \"我\"", screen);
            Assert.Contains("PDKAllResultUI(Clone)/zhadantext \"2\"", screen);
            // Each row's defen shows the total with its sign, so 20 appears as "+20".
            Assert.Equal(new[] { "-10", "+20", "-10" }, Device.Find("GameManager/Windows/PDKAllResultUI(Clone)")
                .GetComponentsInChildren<PDKAllResultItem>().Select(item => item.defen.str));   // each one's total score
        }

        [Fact]
        public void PdkAutoPlayTrusteeshipDroppedPlayerAndShortTableFee()
        {
            using var game = Game.InHall(); // the account log-in: automatic play
            JoinPdk(game, 10001, 0);
            Push(game, "PDKFapai", "{\"nowRound\":1,\"playerCards\":" + PdkCards + "}");
            Push(game, "PDKNeedChupai", "{\"uid\":10001,\"isNew\":1,\"leftTime\":15,\"allTime\":15}");
            var play = new JSONObject(game.Received(MsgEnum.PDKPlayCards));
            // Auto-play leads the same pair the hint chose in the manual test, again compared
            // sorted.
            Assert.Equal(new[] { 0, 13 }, play.GetField("cards").ToArrayInt().OrderBy(c => c));
            Push(game, "PDKPlayerIszidong", "{\"uid\":10001,\"iszidong\":1}");
            Assert.True(Game.Until(() => Active(PDK + "selftuoguan")));
            // This overlay is closed by its close child, and the cancel request carries iszidong
            // 0.
            Device.Click(PDK + "selftuoguan/close");
            Assert.Contains("\"iszidong\":0", game.Received(MsgEnum.PDKPlayerIszidong));
            Push(game, "PDKDissOnline", "{\"uid\":10004,\"isOnline\":0,\"nickName\":\"小红\"}");
            // A disconnect push with isOnline 0 shows the offline notice for that player.
            Assert.True(Game.Shows("已离线"), Device.Screen());
            // a gold room's result that leaves less than the table fee (100): the shop is offered
            Push(game, "PDKSingleResult", PdkResult(1, 0, "10001", 50));
            Assert.True(Game.Shows("台费不足，是否前往商城购买"), Device.Screen());
        }
    }
}

/*
 * End-to-end tests for the DZ and NN card games. Each test builds a Game from JSON server scripts
 * and logs in. It then alternates server pushes with Device clicks, and polls with Game.Shows or
 * Game.Until until the screen dump or a live component reaches the expected state. The helpers
 * chain: ByPhone returns a logged-in game, DzLandlord takes it until the bid buttons show, and
 * NnToShow plays an NN hand until the show panel is filled. Each test picks up where its helper
 * stops. Outgoing messages are checked either one at a time with game.Received or all together
 * with Sent. One test drives DZCore directly, without a running game.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Program.Tests
{
    /// <summary>Dou-Dizhu and 抢庄牛牛: a whole hand from joining the room to the total result.</summary>
    public class DzNnJobsTests
    {
        /// <summary>
        /// Me is seat 0's player node under the DZ window, and every DZ test seats the local player
        /// there.
        /// </summary>
        const string Dz = "GameManager/Windows/DZGameUI(Clone)/", Me = Dz + "Players/player0/";
        /// <summary>
        /// Hand gives seat 0 seventeen face-up card ids. Backs gives each other seat seventeen -1
        /// entries, so their cards stay hidden.
        /// </summary>
        const string Hand = "[0,13,1,2,3,4,5,18,6,7,8,22,23,11,24,12,65]", Backs = "[-1,-1,-1,-1,-1,-1,-1,-1,-1,-1,-1,-1,-1,-1,-1,-1,-1]";

        /// <summary>logs in by phone (10003): an account log-in turns the client's own auto-play on (LogUI.ResAccountLog)</summary>
        static Game ByPhone(params string[] scripts)
        {
            // login.json always comes first, so the scripted server answers the login before any
            // game-specific script runs.
            var game = new Game(Game.Scripts(new[] { "login.json" }.Concat(scripts).ToArray()));
            Assert.True(Game.Shows("服务器连接成功"), Device.Screen());
            const string log = "GameManager/Windows/LogUI(Clone)/", phone = "GameManager/Windows/PhoneLogUI(Clone)/";
            Device.Toggle(log + "agree");
            Device.Click(log + "phoneLog");
            Device.Type(phone + "phoneNumInput", "13800138000");
            Device.Click(phone + "shortYanzheng");
            // The code field is only typed into once it exists in the hierarchy, which it does
            // after the request-code button is clicked.
            Assert.True(Game.Until(() => Device.Find(phone + "codeInput") != null));
            Device.Type(phone + "codeInput", "1234");
            Device.Click(phone + "log");
            // Seeing ID 10003 on screen proves that the phone login reached the hall.
            Assert.True(Game.Shows("ID：10003"), Device.Screen());
            return game;
        }

        /// <summary>
        /// Sent parses every message the server has recorded and keeps those whose act matches, in
        /// arrival order. Tests use it to count and index messages, for example to read the second
        /// DZPlayCards of a hand.
        /// </summary>
        static JSONObject[] Sent(Game game, MsgEnum act) =>
            game.Server.Received.Select(m => new JSONObject(m)).Where(m => m.GetInt("act") == (int)act).ToArray();

        /// <summary>joins the DZ room as seat 0, two others sit, all get ready, the deal, I bid 3 and take the landlord's cards</summary>
        static DZPlayer DzLandlord(Game game, long me)
        {
            // ME is replaced with the caller's uid before the quotes are swapped, so the same
            // JoinRoom serves 10003 and 10001. nowRound 0 and a single player make it a fresh room
            // with the local player alone at seat 0.
            game.Server.Push("{'act':'JoinRoom','msg':{'code':1,'gameType':6,'roomNum':123456,'roomType':1,'maxRound':2,'nowRound':0,'nowState':0,'difen':1,'dzdifen':1,'players':[{'uid':ME,'nickName':'我','headUrl':'3','seatNum':0,'isHouseOwner':1,'isOnline':1}]}}".Replace("ME", me.ToString()).Replace('\'', '"'));
            Assert.True(Game.Shows("房号:123456"), Device.Screen());
            // Two DZPlayerDown messages fill seats 1 and 2. The test waits for the second name
            // before clicking ready.
            game.Server.Push("{\"act\":\"DZPlayerDown\",\"msg\":{\"uid\":10004,\"nickName\":\"小红\",\"headUrl\":\"2\",\"seatNum\":1,\"isOnline\":1}}");
            game.Server.Push("{\"act\":\"DZPlayerDown\",\"msg\":{\"uid\":10005,\"nickName\":\"小刚\",\"headUrl\":\"3\",\"seatNum\":2,\"isOnline\":1}}");
            Assert.True(Game.Shows("小刚"), Device.Screen());
            Device.Click(Me + "p0/kaishi/zhijiekaishi");
            // The ready click must send DZReady with isReady 1.
            Assert.Equal(1, new JSONObject(game.Received(MsgEnum.DZReady)).GetInt("isReady"));
            // playerCards is keyed by seat number, matching the seats set up above.
            game.Server.Push("{\"act\":\"DZFapai\",\"msg\":{\"nowRound\":1,\"playerCards\":{\"0\":" + Hand + ",\"1\":" + Backs + ",\"2\":" + Backs + "}}}");
            var my = DZGameController.UI.players[0];
            // the deal ends when its cards have flown and the hands are sorted (the deal grid spreads its backs)
            Assert.True(Game.Until(() => my.handCards.Count == 17 && DZGameController.UI.fapaiController.GetComponent<MY.MyGrideUpdate>().disX == 135f));
            // The helper stops once the 3-point bid button is active and leaves the bid to the
            // caller. The auto-play test relies on that, because there the client bids by itself.
            game.Server.Push("{\"act\":\"DZNeedJiaofen\",\"msg\":{\"uid\":" + me + ",\"leftTime\":15,\"allTime\":15}}");
            Assert.True(Game.Until(() => Device.Find(Me + "p0/jiaofen/3fen")?.activeInHierarchy == true));
            return my;
        }

        [Fact]
        public void DzTotalResultShowsAfterRejoiningAnEndedRound()
        {
            using var game = ByPhone("dz.json");
            // The rejoin lands in round 2 of 2 with nowState 3, with all three seats already
            // filled, and no deal follows.
            game.Server.Push("{'act':'JoinRoom','msg':{'code':1,'gameType':6,'roomNum':123456,'roomType':1,'maxRound':2,'nowRound':2,'nowState':3,'difen':1,'dzdifen':1,'players':[{'uid':10003,'nickName':'我','headUrl':'3','seatNum':0,'isHouseOwner':1,'isOnline':1},{'uid':10004,'nickName':'小红','headUrl':'2','seatNum':1,'isOnline':1},{'uid':10005,'nickName':'小刚','headUrl':'3','seatNum':2,'isOnline':1}]}}".Replace('\'', '"'));
            Assert.True(Game.Shows("房号:123456"), Device.Screen());
            // 小红's head is at an address that can't be reached: its download fails on its own thread
            game.Server.Push("{\"act\":\"DZAllResult\",\"msg\":{\"difen\":3,\"nowRound\":2,\"maxRound\":2,\"roomNum\":123456,\"roomType\":1,\"players\":[{\"uid\":10003,\"nickName\":\"我\",\"headUrl\":\"3\",\"isHouseOwner\":1,\"allScore\":-12},{\"uid\":10004,\"nickName\":\"小红\",\"headUrl\":\"http://127.0.0.1:1/2.png\",\"allScore\":6},{\"uid\":10005,\"nickName\":\"小刚\",\"headUrl\":\"3\",\"allScore\":6}]}}");
            // The total window must open straight from DZAllResult even without a single result
            // before it.
            Assert.True(Game.Shows("DZAllResultUI(Clone)/banker/banker \"我\""), Device.Screen());
            // The condition never holds, so Paced runs out its 1000 and returns false. This keeps
            // the game running long enough for the failed head download to finish.
            Assert.False(Game.Paced(() => false, 1000));
            // The seat-1 row must still be on screen after that failure.
            Assert.Contains("uid \"ID:10004\"", Device.Screen());
        }

        [Fact]
        public void DzHandFromReadyToTotalResult()
        {
            using var game = ByPhone("dz.json");
            var my = DzLandlord(game, 10003);
            Device.Click(Me + "p0/jiaofen/3fen");
            // Clicking 3fen must send DZJiaofen with fen 3.
            Assert.Equal(3, new JSONObject(game.Received(MsgEnum.DZJiaofen)).GetInt("fen"));
            // DZJiaofenResult gives the bidder the three bottom cards, so the hand goes from 17 to
            // 20.
            game.Server.Push("{\"act\":\"DZJiaofenResult\",\"msg\":{\"uid\":10003,\"cards\":[39,40,66],\"laizi\":-1,\"rates\":[2,1,1]}}");
            Assert.True(Game.Until(() => my.handCards.Count == 20));
            // The base shown for the landlord follows the bid of 3.
            Assert.True(Game.Shows("dzdifen \"3\""));
            // the hint (DZFirstChu) picks the straight 3..A, DZCore names it (lianpai, 5)
            game.Server.Push("{\"act\":\"DZNeedChupai\",\"msg\":{\"uid\":10003,\"isNew\":1,\"leftTime\":15,\"allTime\":15}}");
            Assert.True(Game.Until(() => Device.Find(Me + "p0/chupai/notice")?.activeInHierarchy == true));
            Device.Click(Me + "p0/chupai/notice");
            Device.Click(Me + "p0/chupai/chupai");
            var play = new JSONObject(game.Received(MsgEnum.DZPlayCards));
            // The twelve cards sent include 39 and 40 from the bottom cards plus ten from the
            // dealt hand, under type 5.
            Assert.Equal((5, "[39,40,2,3,4,18,6,7,8,22,23,11]"), (play.GetInt("type"), play.GetField("cards").ToString()));
            game.Server.Push("{\"act\":\"DZPlayCards\",\"msg\":{\"uid\":10003,\"type\":5,\"cards\":[39,40,2,3,4,18,6,7,8,22,23,11],\"rcards\":[39,40,2,3,4,18,6,7,8,22,23,11],\"rates\":[2,1,1]}}");
            // Only the server's echo removes the cards: 20 - 12 = 8 left.
            Assert.True(Game.Until(() => my.handCards.Count == 8));
            // another's pair of 2s: I pass
            game.Server.Push("{\"act\":\"DZPlayCards\",\"msg\":{\"uid\":10004,\"type\":2,\"cards\":[25,38],\"rcards\":[25,38],\"rates\":[2,1,1]}}");
            // Type 0 with empty cards is a pass, the same type the local pass must send below.
            game.Server.Push("{\"act\":\"DZPlayCards\",\"msg\":{\"uid\":10005,\"type\":0,\"cards\":[],\"rcards\":[],\"rates\":[2,1,1]}}");
            // isNew 0 means the player has to follow the previous play, which is why the pass
            // button shows.
            game.Server.Push("{\"act\":\"DZNeedChupai\",\"msg\":{\"uid\":10003,\"isNew\":0,\"leftTime\":15,\"allTime\":15}}");
            Assert.True(Game.Until(() => Device.Find(Me + "p0/chupai/buyao")?.activeInHierarchy == true));
            Device.Click(Me + "p0/chupai/buyao");
            // The second DZPlayCards is the pass. The first was the straight.
            Assert.True(Game.Until(() => Sent(game, MsgEnum.DZPlayCards).Length == 2));
            Assert.Equal(0, Sent(game, MsgEnum.DZPlayCards)[1].GetInt("type"));
            // the last hand's single result, then the total one from its button
            game.Server.Push("{\"act\":\"DZSingleResult\",\"msg\":{\"difen\":3,\"nowRound\":2,\"maxRound\":2,\"roomNum\":123456,\"roomType\":1,\"leftTime\":15,\"allTime\":15,\"players\":[{\"uid\":10003,\"nickName\":\"我\",\"headUrl\":\"3\",\"isDizhu\":1,\"nowRate\":2,\"tempScore\":-12,\"allScore\":-12},{\"uid\":10004,\"nickName\":\"小红\",\"headUrl\":\"2\",\"nowRate\":2,\"tempScore\":6,\"allScore\":6},{\"uid\":10005,\"nickName\":\"小刚\",\"headUrl\":\"3\",\"nowRate\":2,\"tempScore\":6,\"allScore\":6}]}}");
            // DZAllResult arrives right behind the single result. The total window is opened later
            // from the single result's button.
            game.Server.Push("{\"act\":\"DZAllResult\",\"msg\":{\"difen\":3,\"nowRound\":2,\"maxRound\":2,\"roomNum\":123456,\"roomType\":1,\"players\":[{\"uid\":10003,\"nickName\":\"我\",\"headUrl\":\"3\",\"isHouseOwner\":1,\"allScore\":-12},{\"uid\":10004,\"nickName\":\"小红\",\"headUrl\":\"2\",\"allScore\":6},{\"uid\":10005,\"nickName\":\"小刚\",\"headUrl\":\"3\",\"allScore\":6}]}}");
            Assert.True(Game.Shows("defen/defen \"-12\""), Device.Screen());
            Device.Click("GameManager/Windows/DZSingleResultUI(Clone)/button/allresult");
            Assert.True(Game.Shows("DZAllResultUI(Clone)/banker/banker \"我\""), Device.Screen());
            Assert.Contains("uid \"ID:10005\"", Device.Screen());
            // Positive totals get a plus sign, so the rows read -12, +6, +6.
            Assert.Equal(new[] { "-12", "+6", "+6" }, Device.Find("GameManager/Windows/DZAllResultUI(Clone)")
                .GetComponentsInChildren<DZAllResultItem>().Select(item => item.defen.str));   // each one's total score
        }

        [Fact]
        public void DzCardsThatAreNoTypeKeepThePlayButtonDark()
        {
            using var game = ByPhone("dz.json");
            var my = DzLandlord(game, 10003);
            Device.Click(Me + "p0/jiaofen/3fen");
            game.Server.Push("{\"act\":\"DZJiaofenResult\",\"msg\":{\"uid\":10003,\"cards\":[39,40,66],\"laizi\":-1,\"rates\":[2,1,1]}}");
            Assert.True(Game.Until(() => my.handCards.Count == 20));
            game.Server.Push("{\"act\":\"DZNeedChupai\",\"msg\":{\"uid\":10003,\"isNew\":1,\"leftTime\":15,\"allTime\":15}}");
            Assert.True(Game.Until(() => Device.Find(Me + "p0/chupai/notice")?.activeInHierarchy == true));
            Device.Click(Me + "p0/chupai/notice");          // the straight 3..A
            Device.Click(Me + "handGrid/card(Clone)");     // and the big joker, the first card: no card type
            // Selecting the joker on top of the 12 hinted cards makes 13 selected cards.
            Assert.True(Game.Until(() => RecordCards.ins.record.Count == 13));
            Device.Click(Me + "p0/chupai/chupai");
            // The condition is never true, so this waits half a second. Any send caused by the
            // click would arrive in that time.
            Game.Until(() => false, 0.5f);
            Assert.Empty(Sent(game, MsgEnum.DZPlayCards));
            Device.Click(Me + "handGrid/card(Clone)");     // the joker back down: a straight again
            // The second click deselects the joker and brings the selection back to 12.
            Assert.True(Game.Until(() => RecordCards.ins.record.Count == 12));
            Device.Click(Me + "p0/chupai/chupai");
            Assert.Equal(5, new JSONObject(game.Received(MsgEnum.DZPlayCards)).GetInt("type"));
        }

        [Fact]
        public void DzAutoPlayOfAnAccountLogInPlaysTheHintAndTheServersTrusteeshipIsCancelled()
        {
            // 10001 is not answered by dz.json's scripts, so this room runs from the pushes alone.
            using var game = Game.InHall();   // an account log-in (10001): GameManager.zidong; dz.json answers 10003, so no script
            var my = DzLandlord(game, 10001);
            // the client bids by itself, then plays its hint when asked
            Assert.True(Game.Until(() => game.Received(MsgEnum.DZJiaofen, 0.1f) != null, 10));
            game.Server.Push("{\"act\":\"DZJiaofenResult\",\"msg\":{\"uid\":10001,\"cards\":[39,40,66],\"laizi\":-1,\"rates\":[2,1,1]}}");
            Assert.True(Game.Until(() => my.handCards.Count == 20));
            game.Server.Push("{\"act\":\"DZNeedChupai\",\"msg\":{\"uid\":10001,\"isNew\":1,\"leftTime\":15,\"allTime\":15}}");
            // Asked to lead, auto-play sends its hint, which is the straight of type 5 seen in the
            // manual test.
            Assert.Equal(5, new JSONObject(game.Received(MsgEnum.DZPlayCards)).GetInt("type"));
            // the server's trusteeship shows its button; clicking it asks to end it
            game.Server.Push("{\"act\":\"DZPlayerIszidong\",\"msg\":{\"uid\":10001,\"iszidong\":1}}");
            Assert.True(Game.Until(() => Device.Find(Dz + "selftuoguan")?.activeInHierarchy == true));
            Device.Click(Dz + "selftuoguan");
            // Clicking the button asks the server to end the trusteeship with iszidong 0.
            Assert.Equal(0, new JSONObject(game.Received(MsgEnum.DZPlayerIszidong)).GetInt("iszidong"));
        }

        [Fact]
        public void DzHintInAHandWithoutWildsTakesNoCardAsWild()
        {
            // DZCore is created as a component on a fresh GameObject, so no game window is
            // involved.
            var core = new GameObject("dzGame").AddComponent<DZCore>();
            var hand = new List<int> { 3, 16, 9, 22, 30 };   // two pairs (ranks 3 and 9) and a single
            // The third argument 2 is the type the server sends with a pair in the hand test. This
            // first call primes the core with a wild rank of 3.
            core.Get(new List<int>(hand), new List<int> { 4, 17 }, 2, 3, 0);   // a hand whose wild is rank 3
            // Passing -1 as the wild rank on the same core is the case under test.
            var hints = core.Get(new List<int>(hand), new List<int> { 4, 17 }, 2, -1, 0);   // the next hand has none
            // The second call must return exactly one hint, the pair 9 and 22.
            Assert.Equal(new[] { "9,22" }, hints.Select(h => string.Join(",", h.cards)));
        }

        const string Nn = "GameManager/Windows/NNGameUI(Clone)/";
        /// <summary>
        /// Q lets the NN messages be written with single quotes.
        /// </summary>
        static string Q(string json) => json.Replace('\'', '"');

        /// <summary>watches the NN room, sits, starts, grabs the banker x2 (10004 gets it), bids 2 and gets the fifth card:
        /// the show panel holds the three cards NNCore found</summary>
        static void NnToShow(Game game)
        {
            // The local uid 10003 is not among the players, so the client joins as a watcher.
            game.Server.Push(Q("{'act':'JoinRoom','msg':{'code':1,'gameType':2,'roomNum':654321,'maxRound':2,'nowRound':0,'bankerMethod':1,'playMethod':1,'state':0,'roomType':1,'players':[{'uid':10004,'nickName':'小红','headUrl':'2','seatNum':1,'qiangzhuang':-1,'jiaofen':-1,'handCards':[]},{'uid':10005,'nickName':'小刚','headUrl':'3','seatNum':2,'qiangzhuang':-1,'jiaofen':-1,'handCards':[]}]}}"));
            Assert.True(Game.Shows("小刚"), Device.Screen());
            // Sitting down must show the local player's own name.
            Device.Click(Nn + "pangguan/down");
            Assert.True(Game.Shows("nickname \"手机用户\""), Device.Screen());
            game.Server.Push(Q("{'act':'CanStart','msg':{'can':1,'uid':10003}}"));
            Assert.True(Game.Until(() => Device.Find(Nn + "canStart/start")?.activeInHierarchy == true));
            Device.Click(Nn + "canStart/start");
            Assert.NotNull(game.Received(MsgEnum.NNStart));
            // Each player gets five cards. The local player sees four, and the fifth stays hidden
            // (-1) until NNGetCardS.
            game.Server.Push(Q("{'act':'NNStart','msg':{'nowRound':1,'all':[{'uid':10003,'cards':[3,7,10,25,-1]},{'uid':10004,'cards':[-1,-1,-1,-1,-1]},{'uid':10005,'cards':[-1,-1,-1,-1,-1]}]}}"));
            Assert.True(Game.Shows("局数：1"));
            var me = NNGameController.UI.nowFirstPlayer;
            Assert.True(Game.Until(() => me.handCards[0].cardId == 3));
            game.Server.Push(Q("{'act':'NNNeedQiangzhuang','msg':{'leftTime':10,'allTime':10}}"));
            Assert.True(Game.Until(() => Device.Find(Nn + "needQiangzhuang/q2")?.activeInHierarchy == true));
            // Grabbing at x2 sends qiang 2. Another player grabs at 3, and NNQiangzhuangResult
            // then names 10004 as banker.
            Device.Click(Nn + "needQiangzhuang/q2");
            Assert.Equal(2, new JSONObject(game.Received(MsgEnum.NNQiangzhuang)).GetInt("qiang"));
            game.Server.Push(Q("{'act':'NNQiangzhuang','msg':{'uid':10004,'qiang':3}}"));
            game.Server.Push(Q("{'act':'NNQiangzhuangResult','msg':{'zhuangUID':10004,'qiangs':[10003,10004]}}"));
            game.Server.Push(Q("{'act':'NNDelayNeedJiaofen','msg':{'leftTime':10,'allTime':10}}"));
            Assert.True(Game.Until(() => Device.Find(Nn + "needJiaofen/f2")?.activeInHierarchy == true));
            // f2 must send NNJiaoFen with fen 2.
            Device.Click(Nn + "needJiaofen/f2");
            Assert.Equal(2, new JSONObject(game.Received(MsgEnum.NNJiaoFen)).GetInt("fen"));
            // The fifth card, 8, arrives with NNGetCardS and completes the hand the show panel
            // works on.
            game.Server.Push(Q("{'act':'NNGetCardS','msg':{'all':[{'uid':10003,'cards':[3,7,10,25,8]},{'uid':10004,'cards':[-1,-1,-1,-1,-1]},{'uid':10005,'cards':[-1,-1,-1,-1,-1]}]}}"));
            // 3+7+10 = 20: the cow is the other two, 10+8 -> 牛8
            Assert.True(Game.Shows("showNN/t3 \"20\""), Device.Screen());
            // ClickNiu on the hand as it stands must agree with the panel's 8.
            Assert.Equal(8, NNCore.ins.ClickNiu(me.GetHandCards()));
        }

        [Fact]
        public void NnHandFromSittingToTotalResult()
        {
            using var game = ByPhone("nn.json");
            NnToShow(game);
            // liang shows the hand and must send NNLiangpai.
            Device.Click(Nn + "needliangpai/liang");
            Assert.NotNull(game.Received(MsgEnum.NNLiangpai));
            // canContinue 1 keeps the next-hand button. The local winScore of 4 is what the window
            // shows.
            game.Server.Push(Q("{'act':'NNSingleResult','msg':{'leftTime':10,'canContinue':1,'items':[{'uid':10003,'isBanker':0,'winScore':4},{'uid':10004,'isBanker':1,'winScore':-2},{'uid':10005,'isBanker':0,'winScore':-2}]}}"));
            Assert.True(Game.Shows("NNSingleResultUI(Clone)"), Device.Screen());
            Assert.True(Game.Shows("h/score \"4\""), Device.Screen());
            // next must send NNReady with ready 1 and close the result window.
            Device.Click("GameManager/Windows/NNSingleResultUI(Clone)/next");
            Assert.Equal(1, new JSONObject(game.Received(MsgEnum.NNReady)).GetInt("ready"));
            Assert.True(Game.Until(() => !Device.Screen().Contains("NNSingleResultUI(Clone)")));
            // the last hand: its result offers the total one
            game.Server.Push(Q("{'act':'NNSingleResult','msg':{'leftTime':10,'canContinue':0,'items':[{'uid':10003,'isBanker':0,'winScore':8},{'uid':10004,'isBanker':1,'winScore':-8}]}}"));
            game.Server.Push(Q("{'act':'NNAllResultUI','msg':{'roomNum':654321,'nowRound':2,'maxRound':2,'players':[{'uid':10003,'nickname':'手机用户','allScore':12},{'uid':10004,'nickname':'小红','allScore':-12}]}}"));
            // The click waits for both the button and the static NNAllResultController.data
            // carrying this room's number.
            Assert.True(Game.Until(() => Device.Find("GameManager/Windows/NNSingleResultUI(Clone)/showAll")?.activeInHierarchy == true
                && NNAllResultController.data?.GetInt("roomNum") == 654321), Device.Screen()); // the total's data has come too
            Device.Click("GameManager/Windows/NNSingleResultUI(Clone)/showAll");
            // jushu reads round 2 of 2, from the total's nowRound and maxRound.
            Assert.True(Game.Shows("NNAllResultUI(Clone)/jushu \"局数：2/2\""), Device.Screen());
            Assert.Contains("score \"-12\"", Device.Screen());
        }

        [Fact]
        public void NnAFourthCardForTheCowIsRefused()
        {
            using var game = ByPhone("nn.json");
            NnToShow(game);
            // Three cards already make the 20. A fourth one is refused with a message, and the
            // panel keeps its 20.
            Device.Click(Nn + "playerGrid/playerItem(Clone)/handGrid/card3");
            Assert.True(Game.Shows("请选择三张可以凑成牛牛的牌"), Device.Screen());
            Assert.Contains("showNN/t3 \"20\"", Device.Screen());
            // the next hand has no cow: the panel starts empty, so one card lifted shows alone
            Device.Click(Nn + "needliangpai/liang");
            Assert.NotNull(game.Received(MsgEnum.NNLiangpai));
            // The condition is never true, so this just waits half a second before the next deal.
            Game.Until(() => false, 0.5f);   // the reply shows the hand
            // Round 2 deals a new hand. The test waits for its first card id, 1, before sending
            // the fifth card.
            game.Server.Push(Q("{'act':'NNStart','msg':{'nowRound':2,'all':[{'uid':10003,'cards':[1,14,27,40,-1]},{'uid':10004,'cards':[-1,-1,-1,-1,-1]},{'uid':10005,'cards':[-1,-1,-1,-1,-1]}]}}"));
            Assert.True(Game.Until(() => NNGameController.UI.nowFirstPlayer.handCards[0].cardId == 1));
            game.Server.Push(Q("{'act':'NNGetCardS','msg':{'all':[{'uid':10003,'cards':[1,14,27,40,2]},{'uid':10004,'cards':[-1,-1,-1,-1,-1]},{'uid':10005,'cards':[-1,-1,-1,-1,-1]}]}}"));
            Assert.True(Game.Until(() => Device.Find(Nn + "showNN")?.activeInHierarchy == true));
            Device.Click(Nn + "playerGrid/playerItem(Clone)/handGrid/card0");
            // Lifting card0 alone must show its value in the first slot, t0.
            Assert.True(Game.Shows("showNN/t0 \"1\""), Device.Screen());
        }
    }
}

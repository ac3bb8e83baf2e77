/*
 * End-to-end tests for the WZ board game, the Fish room, the Stock game and SHZ, using the same
 * Game harness as the card-game tests. Each section has a helper that enters its room from the
 * hall, plus JSON builders for the server replies that tests push back. Outgoing messages are read
 * one at a time with game.Received, or counted with Count, which only looks at what the server has
 * recorded. Some state lives in static fields, such as SHZGameUI's bet index and auto count. A
 * test either resets that state first or relies on the harness starting fresh. The Stock drill
 * also points a window prefab at the HTTP folder served on this run's port.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Program.Tests
{
    /// <summary>WZ, Fish, the Stock game and SHZ, from the hall or a JoinRoom reply to the result.</summary>
    public class GamesJobsTests
    {
        static JSONObject Json(string message) => new JSONObject(message);
        /// <summary>
        /// Count parses every message the server has recorded and counts those with the given act,
        /// including ones already read through Received.
        /// </summary>
        static int Count(Game game, MsgEnum act) => game.Server.Received.Count(m => Json(m).GetInt("act") == (int)act);
        /// <summary>
        /// Push lets the messages below be written with single quotes.
        /// </summary>
        static void Push(Game game, string json) => game.Server.Push(json.Replace('\'', '"'));

        // ---- SHZ ----
        const string Shz = "GameManager/Windows/SHZGameUI(Clone)/";
        /// <summary>
        /// The roll reply carries a fixed 15-cell map, 9 bet lines and nowIngot 20. lines and
        /// xmlprize are spliced in as raw JSON, so an empty lines string means no winning line.
        /// </summary>
        static string ShzRoll(double gold, double bet, double normal, double xml, string lines, string xmlprize) =>
            "{'act':'SHZRoll','msg':{'nowGold':" + gold + ",'nowIngot':20,'betLineCount':9,'betScore':" + bet + ",'normalScore':" + normal +
            ",'allRate':1,'xmlScore':" + xml + ",'prizeType':0,'map':[3,5,7,1,2,9,9,9,4,8,6,2,3,5,1],'lines':[" + lines + "],'xmlprize':" + xmlprize + "}}";
        /// <summary>
        /// The first test expects children 5, 6 and 7 of the 15-cell actionMap to play for Line1's
        /// positions x 1, y 0 to 2. NoXml means no bonus round is left and no prize is due.
        /// </summary>
        const string Line1 = "{'index':0,'line':1,'pos':[{'x':1,'y':0},{'x':1,'y':1},{'x':1,'y':2}]}", NoXml = "{'leftCount':0,'prizes':[]}";

        static Game ShzRoom()
        {
            // Both fields are static and keep their values between tests in one process. Without
            // the reset, a test could start on another test's bet step or with auto rolls still
            // pending.
            SHZGameUI.difenIndex = SHZGameUI.leftZDCount = 0; // the bet and auto count a new process starts with
            var game = Game.InHall("shz.json");
            Device.Click("GameManager/Windows/HallUI(Clone)/games/shz");
            Device.Click("GameManager/Windows/SHZScenarioSelectionUI(Clone)/scene1");
            Assert.True(Game.Shows(Shz + "noticeInfo \"请按【开始】键\""), Device.Screen());
            return game;
        }

        [Fact]
        public void ShzRollsShowsTheLinesResultAndDoublesUp()
        {
            using var game = ShzRoom();
            // Entering the room must send JoinRoom with gameType 3 and roomType 0.
            Assert.Equal((3, 0), (Json(game.Received(MsgEnum.JoinRoom)).GetInt("gameType"), Json(game.Received(MsgEnum.JoinRoom)).GetInt("roomType")));
            Device.Click(Shz + "difenAdd");
            // One step up gives 18 over 9 lines, that is 2 a line.
            Assert.Contains(Shz + "nowAllBetText \"18\"", Device.Screen());
            Push(game, "{'act':'SHZChangeBetList','msg':[1,3,5,10,20]}");
            // The new bet list keeps the step, so a line costs 3 and 9 lines cost 27.
            Assert.True(Game.Shows(Shz + "nowAllBetText \"27\""), Device.Screen());
            Device.Click(Shz + "startButton");
            var roll = Json(game.Received(MsgEnum.SHZRoll));
            Assert.Equal((3.0, 9), (roll.GetDouble("difen"), roll.GetInt("lineCount")));
            // The 27 leaves the gold on the click, before any reply arrives.
            Assert.Contains(Shz + "userGold \"4973\"", Device.Screen());
            // The reply wins 30 over Line1. After the stop, the gold shows 4973 + 30 = 5003.
            Push(game, ShzRoll(4973, 3, 30, 0, Line1, NoXml));
            Assert.True(Game.Until(() => Device.Find(Shz + "stopButton")?.activeInHierarchy == true), Device.Screen());
            Device.Click(Shz + "stopButton");
            Assert.True(Game.Shows("SHZResultUI(Clone)/scoreText \"30\""), Device.Screen());
            var cells = Device.Find(Shz + "actionMap").transform; // the line's three cells of the middle row play
            Assert.Equal(new[] { 5, 6, 7 }, Enumerable.Range(0, 15).Where(i => cells.GetChild(i).gameObject.activeSelf));
            string screen = Device.Screen();
            Assert.Contains(Shz + "userGold \"5003\"", screen);
            Assert.Contains("grid/Child0(Clone)/win \"3\"", screen); // the record: won 30 on a bet of 27
            Device.Click("GameManager/Windows/SHZResultUI(Clone)/betSize");
            Assert.True(Game.Shows("SHZBetSizeUI(Clone)/nowScoreText \"30\""), Device.Screen());
            Device.Click("GameManager/Windows/SHZBetSizeUI(Clone)/big");
            // big must send SHZBetSize with type 2 and the current 30 as its score. The shown win
            // then doubles to 60.
            Assert.Equal((2, 30.0), (Json(game.Received(MsgEnum.SHZBetSize)).GetInt("type"), Json(game.Received(MsgEnum.SHZBetSize)).GetDouble("score")));
            Assert.True(Game.Shows("恭喜您获得双倍奖励金币：60"), Device.Screen());
            Assert.Contains("SHZBetSizeUI(Clone)/nowScoreText \"60\"", Device.Screen());
        }

        [Fact]
        public void ShzCollectsAWinOnceAndInTheRoomsCurrencyOnly()
        {
            using var game = ShzRoom();
            Device.Click(Shz + "startButton");
            game.Received(MsgEnum.SHZRoll);
            // The roll costs 9 lines at 1. The reply's 30 takes the gold to 5021 once the reels
            // stop.
            Push(game, ShzRoll(4991, 1, 30, 0, Line1, NoXml));
            Assert.True(Game.Until(() => Device.Find(Shz + "stopButton")?.activeInHierarchy == true), Device.Screen());
            Device.Click(Shz + "stopButton");
            Assert.True(Game.Shows(Shz + "userGold \"5021\""), Device.Screen());
            Device.Click("GameManager/Windows/SHZResultUI(Clone)/get");
            Assert.True(Game.Until(() => !Device.Screen().Contains("SHZResultUI(Clone)/scoreText")), Device.Screen());
            // Collecting the win must not add the 30 a second time.
            Assert.Contains(Shz + "userGold \"5021\"", Device.Screen());
            // The ingot count stays at the roll's nowIngot of 20, so the win went to gold only.
            Assert.Equal(20, GameManager.user.ingot);
        }

        [Fact]
        public void ShzLittleMaryAddsItsPrizesToTheResult()
        {
            using var game = ShzRoom();
            Device.Click(Shz + "startButton");
            game.Received(MsgEnum.SHZRoll);
            // The line pays 9 and the bonus round pays 36, for a result of 45. The waits allow 30
            // for the bonus animation.
            Push(game, ShzRoll(4991, 1, 9, 36, Line1, "{'leftCount':1,'prizes':[{'index':3,'rate':4,'prize':36},{'index':0,'rate':0,'prize':0}]}"));
            Assert.True(Game.Shows("SHZXMLGameUI(Clone)/leftCounText \"1\"", 30), Device.Screen());
            Assert.True(Game.Shows("SHZXMLGameUI(Clone)/wintext \"36\"", 30), Device.Screen());
            Assert.True(Game.Shows("SHZResultUI(Clone)/scoreText \"45\"", 30), Device.Screen());
        }

        [Fact]
        public void ShzRefusesARollAboveTheGoldAndAutoRollsUntilCancelled()
        {
            using var game = ShzRoom();
            for (int i = 0; i < 4; i++) Device.Click(Shz + "difenAdd"); // 1000 a line
            Device.Click(Shz + "startButton");
            // At 1000 a line, 9 lines need 9000, more than the gold, so no SHZRoll may be sent.
            Assert.True(Game.Shows("金币不足  9000"), Device.Screen());
            Assert.Equal(0, Count(game, MsgEnum.SHZRoll));
            Device.Click(Shz + "difenAdd");
            Assert.True(Game.Shows("已经最大"), Device.Screen());
            Device.Click(Shz + "difenSub");
            // Picking 10 auto rolls sends the first roll at once and leaves 9 on the counter.
            Device.Click(Shz + "zidong");
            Device.Click(Shz + "zidong/counts/10");
            Assert.True(Game.Until(() => Count(game, MsgEnum.SHZRoll) == 1));
            Assert.Contains(Shz + "leftZDCountText \"9\"", Device.Screen());
            Push(game, ShzRoll(4910, 10, 0, 0, "", NoXml));
            // The reply alone must trigger the next auto roll, without a click.
            Assert.True(Game.Until(() => Count(game, MsgEnum.SHZRoll) == 2), Device.Screen()); // the next roll by itself
            // Choosing 0 cancels auto-play. The reply still pending must then not start a third
            // roll within 2.
            Device.Click(Shz + "zidong/counts/0");
            Push(game, ShzRoll(4820, 10, 0, 0, "", NoXml));
            Assert.True(Game.Shows(Shz + "userGold \"4820\""), Device.Screen());
            Assert.False(Game.Until(() => Count(game, MsgEnum.SHZRoll) == 3, 2));
            Device.Click(Shz + "top/GameObject/close");
            // Closing sends LeaveRoom with gameType 3, and the hall takes its gold from the last
            // roll, 4820.
            Assert.Equal(3, Json(game.Received(MsgEnum.LeaveRoom)).GetInt("gameType"));
            Assert.True(Game.Shows("HallUI(Clone)/top/User/gold/Text \"4820\""), Device.Screen());
        }

        // ---- WZ ----
        const string Wz = "GameManager/Windows/WZGameUI(Clone)/";
        static Game WzRoom(string script = "wz.json")
        {
            var game = Game.InHall(script);
            Device.Click("GameManager/Windows/HallUI(Clone)/games/normal");
            Device.Click("GameManager/Windows/HallUI(Clone)/normal/join");
            // The room number is typed digit by digit on the join pad. The helper returns once the
            // room's base of 10 shows.
            foreach (char c in "500001") Device.Click("GameManager/Windows/JoinUI(Clone)/numgrid/" + c);
            Assert.True(Game.Shows(Wz + "difentext \"底分：10\""), Device.Screen());
            return game;
        }
        /// <summary>
        /// Each cell holds one child per colour, hei and bai, and a stone counts as placed when
        /// that child is active.
        /// </summary>
        static bool Stone(string cell, string colour) => Device.Find(Wz + "map/" + cell + "/" + colour).activeSelf;

        [Fact]
        public void WzPlaysTwoRoundsToTheTotalResult()
        {
            using var game = WzRoom();
            Assert.Contains(Wz + "jushutext \"局数：1/2\"", Device.Screen());
            Push(game, "{'act':'WZPlayerDown','msg':{'uid':10002,'nickName':'小红','headUrl':'2','seatNum':1,'isOnline':1}}");
            Push(game, "{'act':'WZReady','msg':{'roomNum':500001,'uid':10002,'isReady':1}}");
            Assert.True(Game.Until(() => Device.Find(Wz + "p1/ready").activeSelf), Device.Screen());
            // uidheipaiType maps each uid to its colour. In round one the local 10001 gets 1, the
            // value its own move sends as num.
            Push(game, "{'act':'WZStart','msg':{'uidheipaiType':{'10001':1,'10002':2}}}");
            Push(game, "{'act':'WZNeedPlay','msg':{'uid':10002,'leftTime':15,'allTime':15}}");
            // The other player's stone at 7,7 comes with num 2 and must show as bai only.
            Push(game, "{'act':'WZPlay','msg':{'roomNum':500001,'uid':10002,'posInfo':{'x':7,'y':7,'num':2}}}");
            Push(game, "{'act':'WZNeedPlay','msg':{'uid':10001,'leftTime':15,'allTime':15}}");
            Assert.True(Game.Shows("该你啦!"), Device.Screen());
            Assert.True(Stone("c7_7", "bai") && !Stone("c7_7", "hei"));
            Device.Click(Wz + "map/c7_7");
            // Clicking an occupied cell is refused with a message.
            Assert.True(Game.Shows("请在空白部分落子"), Device.Screen());
            Device.Click(Wz + "map/c7_8");
            var pos = Json(game.Received(MsgEnum.WZPlay)).GetField("posInfo");
            Assert.Equal((7, 8, 1), (pos.GetInt("x"), pos.GetInt("y"), pos.GetInt("num"))); // black
            Push(game, "{'act':'WZPlay','msg':{'roomNum':500001,'uid':10001,'posInfo':{'x':7,'y':8,'num':1}}}");
            // The echoed move places a black stone and moves the last-move marker to that cell.
            Assert.True(Game.Until(() => Stone("c7_8", "hei") && Device.Find(Wz + "map/c7_8/lastPos").activeSelf));
            Push(game, "{'act':'WZDissOnline','msg':{'uid':10002,'isOnline':0,'nickName':'小红','gameType':50}}");
            Assert.True(Game.Until(() => Device.Find(Wz + "p1/dissOnline").activeSelf));
            Push(game, "{'act':'WZSingleResult','msg':{'nowRound':1,'maxRound':2,'players':[{'uid':10001,'tempScore':10,'allScore':10},{'uid':10002,'tempScore':-10,'allScore':-10}]}}");
            Assert.True(Game.Shows("恭喜您赢得了本局胜利"), Device.Screen());
            Push(game, "{'act':'WZStart','msg':{'uidheipaiType':{'10001':2,'10002':1}}}"); // round two: a new board
            // A second WZStart must clear both stones from the board.
            Assert.True(Game.Until(() => !Stone("c7_8", "hei") && !Stone("c7_7", "bai")));
            Push(game, "{'act':'WZSingleResult','msg':{'nowRound':2,'maxRound':2,'players':[{'uid':10001,'tempScore':-10,'allScore':0},{'uid':10002,'tempScore':10,'allScore':0}]}}");
            Assert.True(Game.Shows("您输啦!"), Device.Screen());
            Push(game, "{'act':'WZAllResult','msg':{'nowRound':2,'maxRound':2,'players':[{'uid':10001,'allScore':30},{'uid':10002,'allScore':-30}]}}");
            // The total window shows the allScore carried by WZAllResult, 30, not a sum of the two
            // rounds.
            Assert.True(Game.Shows("总结算：30"), Device.Screen());
            Assert.Contains("HallUI(Clone)/top/User/id", Device.Screen());
        }

        [Fact]
        public void WzRefusesAMoveOutOfTurnAndSeatsPlayersOfARoomMidGame()
        {
            using var game = Game.InHall("wz.json"); // a room already playing, pushed by the server (rejoining)
            // This room arrives as a pushed JoinRoom with nowState 3 and round 1 already under
            // way, without any click in the hall.
            Push(game, "{'act':'JoinRoom','msg':{'code':1,'gameType':50,'roomNum':500001,'roomType':1,'maxRound':2,'nowRound':1,'nowState':3,'difen':10," +
                "'players':[{'uid':10002,'nickName':'小红','headUrl':'2','seatNum':0,'isOnline':1},{'uid':10001,'nickName':'小明','headUrl':'1','seatNum':1,'isOnline':1}]}}");
            Assert.True(Game.Shows(Wz + "difentext \"底分：10\""), Device.Screen());
            // The local 10001 sits at seat 1, yet p1 shows 10002 with the head texture named after
            // its headUrl. Seats are placed relative to the local player.
            Assert.Equal((10002L, "head2"), (Device.Find(Wz + "p1").GetComponent<WZPlayer>().info.uid, Device.Find(Wz + "p1/head").GetComponent<UnityEngine.UI.RawImage>().texture.name));
            Device.Click(Wz + "map/c7_7");
            Assert.True(Game.Shows("不该你"), Device.Screen());
            // No WZNeedPlay was pushed, so the click is refused and no WZPlay may be sent within
            // 0.5.
            Assert.Null(game.Received(MsgEnum.WZPlay, 0.5f));
        }

        // ---- Fish ----
        const string Fish = "GameManager/Windows/FishGameUI(Clone)/";
        /// <summary>
        /// Active is false both for a missing node and for an inactive one.
        /// </summary>
        static bool Active(string path) => Device.Find(path)?.activeInHierarchy == true;
        /// <summary>joins fish room 900001 from the hall by its number and waits for the own seat's gold</summary>
        static void JoinFishRoom()
        {
            Device.Click("GameManager/Windows/HallUI(Clone)/games/normal");
            Device.Click("GameManager/Windows/HallUI(Clone)/normal/join");
            foreach (char c in "900001") Device.Click("GameManager/Windows/JoinUI(Clone)/numgrid/" + c);
            Assert.True(Game.Shows(Fish + "players/seat0/Image/gold/Text \"5000\""), Device.Screen());
        }

        [Fact]
        public void FishShootsForASevenDigitUser()
        {
            // Replacing 10001 throughout the scripts gives the account a seven-digit uid.
            using var game = new Game(Game.Scripts("login.json", "fish.json").Replace("10001", "1234567"));
            Assert.True(Game.Shows("服务器连接成功"), Device.Screen());
            Game.AccountLog("1234567", "123");
            Assert.True(Game.Shows("ID：1234567"), Device.Screen());
            JoinFishRoom();
            Device.Hold(Fish + "bg", 1f);
            Assert.NotNull(game.Received(MsgEnum.FishShoot));   // the uid and the time in ms together pass a long's digits
        }

        [Fact]
        public void FishShowsFishShotsCatchesAndWavesAndLeaves()
        {
            using var game = Game.InHall("fish.json");
            JoinFishRoom();
            Device.Hold(Fish + "bg", 1f); // 按住开炮
            var shot = Json(game.Received(MsgEnum.FishShoot));
            // The shot carries the room, bullet level 0 and the room's FID of 100.
            Assert.Equal((900001, 0, 100), (shot.GetInt("roomNum"), shot.GetInt("nowBulletLV"), shot.GetInt("FID")));
            Push(game, "{'act':'FishLivingFishs','msg':{'livingFishs':[{'CID':1,'type':0,'speed':50,'FID':90,'v3':{'x':-600,'y':0,'z':0},'angle':{'x':1,'y':0,'z':0}}," +
                "{'CID':2,'type':3,'speed':30,'FID':95,'v3':{'x':600,'y':100,'z':0},'angle':{'x':-1,'y':0,'z':0}}]}}");
            var fishes = Device.Find(Fish + "SwanpPoint/fishgrid").transform;
            Assert.True(Game.Until(() => fishes.childCount == 2 && fishes.GetChild(0).gameObject.activeSelf && fishes.GetChild(1).gameObject.activeSelf));
            // The test follows the fish with CID 1, sent with an x-direction of 1 and speed 50,
            // which are what the next wait checks.
            var small = fishes.Cast<Transform>().First(f => f.GetComponent<Enemy>().fishInfo.CID == 1);
            float x = small.localPosition.x;
            Assert.True(Game.Until(() => small.localPosition.x > x + 5), "the fish swims right"); // 10 frames late on arrival, then 50 a second
            Push(game, "{'act':'FishPlayerDown','msg':{'uid':10002,'nickName':'小红','headUrl':'2','seatNum':1,'gold':800,'nowBulletLV':2}}");
            Assert.True(Game.Shows(Fish + "players/seat1/Image/gold/Text \"800\""), Device.Screen());
            Push(game, "{'act':'FishShoot','msg':{'uid':10002,'nowBulletLV':2,'roomNum':900001,'SID':77,'sp':600,'angle':{'x':0,'y':1,'z':0}}}");
            // The other player starts with 800. A level-2 shot costs 20, leaving 780.
            Assert.True(Game.Shows(Fish + "players/seat1/Image/gold/Text \"780\""), Device.Screen()); // a level-2 shot costs 20
            Assert.True(Game.Until(() => Device.Find(Fish + "SwanpPoint/bulletgrid").transform.Cast<Transform>().Any(b => b.gameObject.activeSelf)));
            Push(game, "{'act':'FishBulletBomb','msg':{'uid':10002,'roomNum':900001,'SID':77,'fishs':[2],'scores':[100]}}");
            Assert.True(Game.Shows("FishCoins(Clone)/goldText \"×100\""), Device.Screen());
            // The catch scores 100, so 780 + 100 = 880.
            Assert.True(Game.Shows(Fish + "players/seat1/Image/gold/Text \"880\""), Device.Screen());
            Push(game, "{'act':'FishDie','msg':{'cids':[1]}}");
            // FishDie lists CIDs, and the fish with CID 1 is deactivated rather than destroyed.
            Assert.True(Game.Until(() => !small.gameObject.activeSelf));
            Push(game, "{'act':'FishFID','msg':{'FID':130}}");
            Assert.True(Game.Shows(Fish + "bg/time \"浪潮来临时间：25s\""), Device.Screen());
            Push(game, "{'act':'FishWave','msg':{'FID':140,'bg':2,'speed':600}}");
            Assert.True(Game.Until(() => Active(Fish + "bg/wave")));
            Push(game, "{'act':'FishDissOnline','msg':{'uid':10002,'isOnline':0}}");
            Assert.True(Game.Until(() => Active(Fish + "players/seat1/Image/diaoxian")));
            Device.Click(Fish + "players/seat0/addGunLv/addGunLv");
            // Raising the gun from level 0 must send FishChangeBullet with nowBulletLV 1 and
            // switch the shown barrel from Child0 to Child1.
            Assert.Equal(1, Json(game.Received(MsgEnum.FishChangeBullet)).GetInt("nowBulletLV"));
            Assert.True(Game.Until(() => Active(Fish + "players/seat0/gun/gun/Child1") && !Active(Fish + "players/seat0/gun/gun/Child0")));
            Device.Click(Fish + "players/seat0/skillIce");
            Device.Click(Fish + "players/seat0/skillIce");
            // The second click comes straight after the first, while the skill is still cooling
            // down.
            Assert.True(Game.Shows("冷却中"), Device.Screen()); // the skill again before it cooled down
            Device.Click(Fish + "back");
            // Leaving sends LeaveRoom with gameType 9.
            Assert.Equal(9, Json(game.Received(MsgEnum.LeaveRoom)).GetInt("gameType"));
            Assert.True(Game.Shows("您已离开房间"), Device.Screen());
        }

        [Fact]
        public void FishDoesNotShootWithLessGoldThanTheShotCosts()
        {
            using var game = Game.InHall("fish.json");
            Push(game, "{'act':'JoinRoom','msg':{'code':1,'gameType':9,'roomNum':900002,'roomType':0,'FID':100,'bulletSpeed':20,'shootScoreList':[1,10]," +
                "'players':[{'uid':10001,'nickName':'小明','headUrl':'1','seatNum':0,'gold':0,'nowBulletLV':0,'isOnline':1}]}}");
            Assert.True(Game.Shows(Fish + "players/seat0/Image/gold/Text \"0\""), Device.Screen());
            Device.Hold(Fish + "bg", 1f); // as long as the shot above
            Assert.Null(game.Received(MsgEnum.FishShoot, 0.5f));
        }

        // ---- the Stock game: levels, records, rank, the hall's chat ----
        const string Hall = "GameManager/Windows/HallUI(Clone)/", Customs = "GameManager/Windows/StockCustomsUI(Clone)/scroll/grid/page1/";

        [Fact]
        public void StockLevelsPrizeRecordsAndRank()
        {
            using var game = Game.InHall("stock.json");
            Device.Click(Hall + "scene/guanqia/Image");
            Assert.NotNull(game.Received(MsgEnum.StockGetGKInfo));
            // The GK info reply drives the prize icons. The wait ends once the level-10 prize
            // shows as available.
            Assert.True(Game.Until(() => Active(Customs + "awards/award10/Image1")), Device.Screen()); // passed level 16: the level-10 prize can be had
            // award5 shows its taken state, and level 1 carries the gang marker.
            Assert.True(Active(Customs + "awards/award5/Image2") && Active(Customs + "gk1/level1/gang"));
            Device.Click(Customs + "gk1/level2");
            Assert.True(Game.Shows("第2关：收益达到2%\\n通关奖励：金币:200 元宝:0"), Device.Screen());
            Device.Click("GameManager/CommonUI(Clone)/popUP/button/sure");
            var join = Json(game.Received(MsgEnum.StockJoinGoldRoom));
            // Confirming level 2 must send StockJoinGoldRoom with gk 2 and difen 0.
            Assert.Equal((2, 0), (join.GetInt("gk"), join.GetInt("difen")));
            Device.Click(Customs + "awards/award5");
            // A prize already taken is refused locally, without a request.
            Assert.True(Game.Shows("当前奖励已领取"), Device.Screen()); // taken before: no request
            Device.Click(Customs + "awards/award10");
            Assert.Equal(10, Json(game.Received(MsgEnum.StockGetSpecialPrize)).GetInt("gk"));
            Assert.True(Game.Shows("GetPrizeUI(Clone)/goldText"), Device.Screen());
            Assert.True(Game.Until(() => Active(Customs + "awards/award10/Image2")));
            // Exactly one StockGetSpecialPrize may be recorded, so the taken level-10 prize was
            // not asked for twice.
            Assert.Single(game.Server.Received, m => Json(m).GetInt("act") == (int)MsgEnum.StockGetSpecialPrize);

            Device.Click(Hall + "top/botton/zhanji");
            // The record request carries the local uid.
            Assert.Equal(10001, Json(game.Received(MsgEnum.StockGetUIDRecord)).GetInt("uid"));
            // Gains are coloured red and losses green, as the max and min lines show.
            Assert.True(Game.Shows("zhanjiui(Clone)/stock/list/Text/maxyl \"最大盈利：<color=#FF0000FF>12%</color>\""), Device.Screen());
            string screen = Device.Screen();
            Assert.Contains("minyl \"最小盈利：<color=#1EFF00FF>-4%</color>\"", screen);
            Assert.Contains("pjyl \"平均盈利：<color=#FF0000FF>5%</color>\"", screen);

            Device.Click(Hall + "scene/stockrank/Image");
            Assert.True(Game.Shows("StockRankUI(Clone)/center/Image/selfitem/Text3 \"5%\""), Device.Screen()); // 20000 won in 4 games
            Assert.Contains("StockRankUI(Clone)/center/Image/scroll/grid/item/Text3 \"30%\"", Device.Screen());
        }

        [Fact]
        public void StockHallChatSendsAndShowsTheSpokenLines()
        {
            using var game = Game.InHall("stock.json");
            // Sending needs both clicks, send and then the world button. With an empty field this
            // must warn and send nothing.
            Device.Click(Hall + "top/chat/small/Image");
            Device.Click(Hall + "top/chat/big/button/send");
            Device.Click(Hall + "top/chat/big/button/world");
            Assert.True(Game.Shows("发送内容不能为空"), Device.Screen());
            Assert.Equal(0, Count(game, MsgEnum.StockSpeak));
            Device.Type(Hall + "top/chat/big/InputField", "今天买什么");
            Device.Click(Hall + "top/chat/big/button/send");
            Device.Click(Hall + "top/chat/big/button/world");
            var sent = Json(game.Received(MsgEnum.StockSpeak));
            // The message goes out with gameType 7 and isTrumpet 0.
            Assert.Equal(("今天买什么", 7, 0), (sent.GetString("content"), sent.GetInt("gameType"), sent.GetInt("isTrumpet")));
            Push(game, "{'act':'StockSpeak','msg':{'uid':10001,'nickName':'小明','content':'今天买什么','type':0,'isTrumpet':0}}");
            Push(game, "{'act':'StockSpeak','msg':{'uid':10002,'nickName':'小红','content':'涨停了','type':0,'isTrumpet':1}}");
            // isTrumpet 1 adds the trumpet prefix before the speaker's name.
            Assert.True(Game.Shows("<color=#FF6400FF>(小喇叭)</color><color=#FFEB04FF>小红：</color>涨停了"), Device.Screen());
            Assert.Contains("<color=#FFEB04FF>小明：</color>今天买什么", Device.Screen());
        }

        // ---- the Stock game: the drill room, its K-line from the stand-in's HTTP folder, buy, sell, result ----
        const string Stock = "GameManager/Windows/StockGameUI(Clone)/";
        /// <summary>
        /// The reply fills in the position as chicang = count × price, for example 9000 × 11.2 =
        /// 100800.
        /// </summary>
        static string StockAction(int round, int type, long count, double price, double shizhi) =>
            "{'act':'StockAction','msg':{'uid':10001,'roomNum':700001,'nowRound':" + round + ",'type':" + type + ",'nowCount':" + count +
            ",'xianjia':" + price + ",'chengben':11.1,'yingliCount':900,'yingli':0.009,'shizhi':" + shizhi + ",'chicang':" + count * price + "}}";

        [Fact]
        public void StockDrillShowsTheKLineBuysSellsAndEndsWithTheResult()
        {
            using var game = new Game(Game.Scripts("login.json", "stock.json"), System.IO.Path.Combine(Game.StandIn, "www"));
            // the K-line folder the window's inspector names: the stand-in's HTTP folder on this run's port
            Resources.Load<GameObject>("Windows/Stock/StockGameUI").GetComponent<StockGameUI>().klineAddress = "http://127.0.0.1:" + game.Server.HttpPort + "/stockList/";
            Assert.True(Game.Shows("服务器连接成功"));
            Game.AccountLog("10001", "123");
            Assert.True(Game.Shows("ID：10001"));
            Device.Click(Hall + "scene/danren/Image");
            // Entering the drill must send StockGetGoldRooms with difen 0.
            Assert.Equal(0, Json(game.Received(MsgEnum.StockGetGoldRooms)).GetInt("difen"));
            Assert.True(Game.Shows(Stock + "jybutton/leftbout \"回合数：10\""), Device.Screen()); // ready sent, started: days 1-30 of 40 shown
            string screen = Device.Screen();
            Assert.Contains(Stock + "list/jiage/t1 \"9.8\"", screen); // the lowest low of the 30 days
            Assert.Contains(Stock + "list/jiage/t5 \"12.69\"", screen); // the highest high
            Assert.Contains(Stock + "list/macdxian/t7/Text \"0.35\"", screen); // from StockCore's DIF/DEA/MACD
            var days = Device.Find(Stock + "list/listscroll/grid").transform;
            // Shown counts the day entries active in the chart's grid, one per revealed day.
            int Shown() => days.Cast<Transform>().Count(t => t.gameObject.activeSelf);
            Assert.Equal(30, Shown());
            Device.Hold(Stock + "list/listscroll", 1f); // a long press on the chart shows that day's data
            var day = Device.Find(Stock + "list/daysdata").GetComponent<StockDaysData>();
            Assert.Equal("6****0|2026-9-1|10|10.2|9.8|10||", string.Join("|", day.daimaText.text, day.timeText.text, day.kaipanText.text, day.maxText.text, day.minText.text, day.shoupanText.text, day.changText.text, day.changeprcentText.text)); // the first day: no day before it to change from
            Assert.False(day.gameObject.activeSelf); // released: the panel goes again

            Device.Click(Stock + "jybutton/mr");
            var buy = Json(game.Received(MsgEnum.StockAction));
            // The buy must send type 1 with nowRound 30, the last revealed day.
            Assert.Equal((1, 30), (buy.GetInt("type"), buy.GetInt("nowRound")));
            Push(game, StockAction(31, 1, 9000, 11.2, 100900));
            Assert.True(Game.Shows(Stock + "player/player/Image/2/2 \"9000\""), Device.Screen());
            // Round 31 reveals one more day, 31, and leaves 9 rounds.
            Assert.Equal(31, Shown());
            Assert.Contains(Stock + "jybutton/leftbout \"回合数：9\"", Device.Screen());
            Device.Click(Stock + "jybutton/mc");
            // The sell is only known to have gone out once two StockAction messages are recorded.
            Assert.True(Game.Until(() => Count(game, MsgEnum.StockAction) == 2));
            Push(game, StockAction(39, 2, 0, 12.0, 101700));
            Assert.True(Game.Shows("本轮即将结束，是否添加 150 回合？"), Device.Screen()); // one round left
            // After the round-39 reply, 39 days are shown and one round is left, which brings up
            // the offer of more rounds.
            Assert.Equal(39, Shown());
            Device.Click("GameManager/CommonUI(Clone)/popUP/button/sure");
            Assert.True(Game.Shows("元宝不足，是否充值？"), Device.Screen()); // 20 ingots, 500 needed: no StockAddRound
            // The offer is refused for lack of ingots, so StockAddRound is never sent.
            Assert.Equal(0, Count(game, MsgEnum.StockAddRound));

            Push(game, "{'act':'StockDissOnline','msg':{'uid':10001,'isOnline':0}}");
            Assert.True(Game.Until(() => Active(Stock + "player/player/head/diaoxian")));
            Push(game, "{'act':'StockSingleResult','msg':{'name':'浦发银行','number':'600000','startTime':'2026-09-01','endTime':'2026-11-01','tqzf':0.12," +
                "'players':[{'uid':10001,'nickName':'小明','headUrl':'1','allyingliCount':5000,'allyingli':0.05}]}}");
            // tqzf 0.12 is shown as 12%, in the gain colour.
            Assert.True(Game.Shows("StockSingleResultUI(Clone)/xl/Text/zf \"同期涨幅：<color=#FF0000FF>12%</color>\""), Device.Screen());
            Assert.Contains("StockSingleResultUI(Clone)/xl/player/item/zyl \"总盈利率：<color=#FF0000FF>5%</color>\"", Device.Screen());
            Device.Click(Stock + "jybutton/mr");
            // Once the result is in, trading buttons are refused with a message.
            Assert.True(Game.Shows("结算状态无法操作！"), Device.Screen());
        }
    }
}

using System;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Program.Tests
{
    /// <summary>Jobs D5-D8: WZ, Fish, the Stock game and SHZ, from the hall or a JoinRoom reply to the result.</summary>
    public class GamesJobsTests
    {
        static JSONObject Json(string message) => new JSONObject(message);
        static int Count(Game game, MsgEnum act) => game.Server.Received.Count(m => Json(m).GetInt("act") == (int)act);
        static void Push(Game game, string json) => game.Server.Push(json.Replace('\'', '"'));

        // ---- D8 SHZ ----
        const string Shz = "GameManager/Windows/SHZGameUI(Clone)/";
        static string ShzRoll(double gold, double bet, double normal, double xml, string lines, string xmlprize) =>
            "{'act':'SHZRoll','msg':{'nowGold':" + gold + ",'nowIngot':20,'betLineCount':9,'betScore':" + bet + ",'normalScore':" + normal +
            ",'allRate':1,'xmlScore':" + xml + ",'prizeType':0,'map':[3,5,7,1,2,9,9,9,4,8,6,2,3,5,1],'lines':[" + lines + "],'xmlprize':" + xmlprize + "}}";
        const string Line1 = "{'index':0,'line':1,'pos':[{'x':1,'y':0},{'x':1,'y':1},{'x':1,'y':2}]}", NoXml = "{'leftCount':0,'prizes':[]}";

        static Game ShzRoom()
        {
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
            Assert.Equal((3, 0), (Json(game.Received(MsgEnum.JoinRoom)).GetInt("gameType"), Json(game.Received(MsgEnum.JoinRoom)).GetInt("roomType")));
            Device.Click(Shz + "difenAdd");
            Assert.Contains(Shz + "nowAllBetText \"18\"", Device.Screen());
            Push(game, "{'act':'SHZChangeBetList','msg':[1,3,5,10,20]}");
            Assert.True(Game.Shows(Shz + "nowAllBetText \"27\""), Device.Screen());
            Device.Click(Shz + "startButton");
            var roll = Json(game.Received(MsgEnum.SHZRoll));
            Assert.Equal((3.0, 9), (roll.GetDouble("difen"), roll.GetInt("lineCount")));
            Assert.Contains(Shz + "userGold \"4973\"", Device.Screen());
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
            Assert.Equal((2, 30.0), (Json(game.Received(MsgEnum.SHZBetSize)).GetInt("type"), Json(game.Received(MsgEnum.SHZBetSize)).GetDouble("score")));
            Assert.True(Game.Shows("恭喜您获得双倍奖励金币：60"), Device.Screen());
            Assert.Contains("SHZBetSizeUI(Clone)/nowScoreText \"60\"", Device.Screen());
        }

        [Fact]
        public void ShzLittleMaryAddsItsPrizesToTheResult()
        {
            using var game = ShzRoom();
            Device.Click(Shz + "startButton");
            game.Received(MsgEnum.SHZRoll);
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
            Assert.True(Game.Shows("金币不足  9000"), Device.Screen());
            Assert.Equal(0, Count(game, MsgEnum.SHZRoll));
            Device.Click(Shz + "difenAdd");
            Assert.True(Game.Shows("已经最大"), Device.Screen());
            Device.Click(Shz + "difenSub");
            Device.Click(Shz + "zidong");
            Device.Click(Shz + "zidong/counts/10");
            Assert.True(Game.Until(() => Count(game, MsgEnum.SHZRoll) == 1));
            Assert.Contains(Shz + "leftZDCountText \"9\"", Device.Screen());
            Push(game, ShzRoll(4910, 10, 0, 0, "", NoXml));
            Assert.True(Game.Until(() => Count(game, MsgEnum.SHZRoll) == 2), Device.Screen()); // the next roll by itself
            Device.Click(Shz + "zidong/counts/0");
            Push(game, ShzRoll(4820, 10, 0, 0, "", NoXml));
            Assert.True(Game.Shows(Shz + "userGold \"4820\""), Device.Screen());
            Assert.False(Game.Until(() => Count(game, MsgEnum.SHZRoll) == 3, 2));
            Device.Click(Shz + "top/GameObject/close");
            Assert.Equal(3, Json(game.Received(MsgEnum.LeaveRoom)).GetInt("gameType"));
            Assert.True(Game.Shows("HallUI(Clone)/top/User/gold/Text \"4820\""), Device.Screen());
        }
    }
}

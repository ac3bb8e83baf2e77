using System;
using UnityEngine;
using Xunit;

namespace Program.Tests
{
    /// <summary>Jobs B12-B22 from the hall: rebate centre, wheel, tasks, free-gold hub, ranks, share, customer service,
    /// settings, activities and help, broadcasts, bank (replies from hall2.json).</summary>
    public class HallMoreJobsTests
    {
        const string W = "GameManager/Windows/", Hall = W + "HallUI(Clone)/";

        static Game InHall() => Game.InHall("hall2.json");
        static void Click(string path)
        {
            Assert.True(Game.Until(() => Device.Find(path)?.activeInHierarchy == true), path + "\n" + Device.Screen());
            Device.Click(path);
        }
        static void Shows(string text) => Assert.True(Game.Shows(text), Device.Screen());

        // ---- B12 ----
        [Fact]
        public void RebateCentreFromTheHallListsChildrenAndRebates()
        {
            using var game = InHall();
            Click(Hall + "top/botton/fuli");
            Shows("CZChildItem(Clone)/name \"下级乙\"");
            Assert.Contains("CZChildItem(Clone)/cz \"120元\"", Device.Screen());
            Click(W + "CZFLUI(Clone)/grid/fanli");
            Shows("FLChildItem(Clone)/fl \"9.5元\"");
            Assert.Contains("FLChildItem(Clone)/precent \"10%\"", Device.Screen());
            Assert.NotNull(game.Received(MsgEnum.FLTixianRecord));
        }

        // ---- B13 ----
        [Fact]
        public void WheelStopsOnTheRepliedPrizeAndRefusesWithTooLittleGold()
        {
            using var game = InHall();
            Click(Hall + "games/freegold");
            Click(W + "FreeGoldUI(Clone)/dial");
            Shows("gridPrize/prize \"100金币\"");
            foreach (var (index, text) in new[] { (6, "恭喜您抽中7等奖，获得金币：100"), (3, "恭喜您抽中4等奖，获得红包：5") })
            {
                Click(W + "DialUI(Clone)/roll");
                Device.Click(W + "DialUI(Clone)/roll"); // still turning
                game.Server.Push("{\"act\": \"RunDial\", \"msg\": {\"index\": " + index + ", \"prizeType\": " + (index == 6 ? 1 : 0) + ", \"count\": " + (index == 6 ? 100 : 5) + "}}");
                Shows(text);
                Assert.InRange((DialController.UI.rollTarget.eulerAngles.z - 45 * index + 540) % 360 - 180, -15, 15); // GetC(index - 1)
            }
            Assert.Contains("正在获取奖励,请等待", Device.Screen());
            Assert.Contains("gold/Text \"1105\"", Device.Screen()); // 5000 - 2000 + 100 - 2000 + 5
            Device.Click(W + "DialUI(Clone)/roll");
            Shows("金币不足");
        }

        // ---- B14 ----
        [Fact]
        public void TasksBoxesRedRainAndRedChipBox()
        {
            using var game = InHall();
            Click(Hall + "games/freegold");
            Click(W + "FreeGoldUI(Clone)/task");
            Shows("grid/item/taskName \"参加一次红包雨\"");
            Assert.Contains("taskProgress \"任务进度：3/3\"", Device.Screen()); // 赢3局抽红包: 6 won, 1 taken
            Click(W + "TaskUI(Clone)/boxGrid/box1");
            Shows("已经领取过该奖励啦");
            Click(W + "TaskUI(Clone)/boxGrid/box3");
            Shows("任务未达标");
            Click(W + "TaskUI(Clone)/boxGrid/box2");
            Shows("金币×800");
            Assert.Contains("\"taskid\":92", game.Received(MsgEnum.FinishTask));
            Click(W + "TaskUI(Clone)/grid/item/canGet"); // the red-rain task's button
            Assert.Contains("\"gameType\":99", game.Received(MsgEnum.JoinRoom));
            Click(W + "TaskUI(Clone)/grid/item(Clone)/canGet"); // 赢3局抽红包 opens the red-chip box
            Assert.True(Game.Until(() => RedChipController.UI != null && RedChipController.UI.grid.gameObject.activeSelf
                && RedChipController.UI.grid.GetChild(0).GetComponent<UnityEngine.UI.Button>().enabled)); // once the box has dealt the red chips
            Click(W + "RedChipUI(Clone)/grid/red");
            Assert.True(Game.Until(() => game.Server.Received.ToArray() is var r && Array.Exists(r, m => m.Contains("\"taskid\":10"))));
        }

        // ---- B15 ----
        [Fact]
        public void FreeGoldHubSignOpensSignWindowOnTheReply()
        {
            using var game = InHall();
            Click(Hall + "games/freegold");
            Click(W + "FreeGoldUI(Clone)/ad");
            Shows("即将开放");
            Click(W + "FreeGoldUI(Clone)/sign");
            Shows("window " + W + "SignUI(Clone)");
            Assert.False(HallController.UI.IsOnClickSign);
            Click(W + "FreeGoldUI(Clone)/redchip");
            Shows("window " + W + "DZScenarioSelectionUI(Clone)");
            Assert.True(Game.Until(() => !Device.Screen().Contains("FreeGoldUI(Clone)")));
        }

        // ---- B16 ----
        [Fact]
        public void WealthRankFromTheHall()
        {
            using var game = InHall();
            Click(Hall + "top/top/rank");
            Shows("item(Clone)/nickanme \"富豪乙\"");
            Assert.Contains("selfitem/rankText \"未上榜\"", Device.Screen());
            Assert.Contains("\"type\":0", game.Received(MsgEnum.GetGoldRankInfo));
        }
    }
}

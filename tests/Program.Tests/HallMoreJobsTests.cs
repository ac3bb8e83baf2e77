/*
 * Drives the running game through hall screens by clicking object paths, pushing server messages
 * and reading the rendered screen text and the messages the client sent. Each test starts a game
 * already in the hall with scripted replies, then walks one feature: rebates, the prize wheel,
 * tasks and red-chip boxes, the free-gold hub, ranks, share, customer service, settings,
 * activities and help, broadcasts, and the bank. Click waits for a target to become active before
 * pressing it, and Shows waits for a text. Together they keep each step in order with the client's
 * asynchronous replies.
 */
using System;
using UnityEngine;
using Xunit;

namespace Program.Tests
{
    /// <summary>More from the hall: rebate centre, wheel, tasks, free-gold hub, ranks, share, customer service,
    /// settings, activities and help, broadcasts, bank (replies from hall2.json).</summary>
    public class HallMoreJobsTests
    {
        /// <summary>
        /// Window paths are built from these prefixes, so a renamed window root or hall clone
        /// changes every path below.
        /// </summary>
        const string W = "GameManager/Windows/", Hall = W + "HallUI(Clone)/";

        /// <summary>
        /// Every test but the rank and settings ones starts here, with the replies scripted in
        /// hall2.json answering the client's requests.
        /// </summary>
        static Game InHall() => Game.InHall("hall2.json");
        /// <summary>
        /// Waits until the object exists and is active in the hierarchy before clicking. On a
        /// timeout the failure shows the path and a dump of the screen. Device.Click is used
        /// directly where a button is pressed while it may not be active or ready, as with a second
        /// press on a turning wheel.
        /// </summary>
        static void Click(string path)
        {
            Assert.True(Game.Until(() => Device.Find(path)?.activeInHierarchy == true), path + "\n" + Device.Screen());
            Device.Click(path);
        }
        /// <summary>
        /// Waits for the text to appear anywhere in the screen dump, so it works for labels, window
        /// names and slider values alike.
        /// </summary>
        static void Shows(string text) => Assert.True(Game.Shows(text), Device.Screen());

        [Fact]
        public void RebateCentreFromTheHallListsChildrenAndRebates()
        {
            using var game = InHall();
            // Opening the rebate centre lists the children first. Their names and amounts come
            // from the scripted replies.
            Click(Hall + "top/botton/fuli");
            Shows("CZChildItem(Clone)/name \"下级乙\"");
            Assert.Contains("CZChildItem(Clone)/cz \"120元\"", Device.Screen());
            // Switching to the rebate tab fills the second list. The test also expects a
            // FLTixianRecord request to have been sent.
            Click(W + "CZFLUI(Clone)/grid/fanli");
            Shows("FLChildItem(Clone)/fl \"9.5元\"");
            Assert.Contains("FLChildItem(Clone)/precent \"10%\"", Device.Screen());
            Assert.NotNull(game.Received(MsgEnum.FLTixianRecord));
        }

        [Fact]
        public void WheelStopsOnTheRepliedPrizeAndRefusesWithTooLittleGold()
        {
            using var game = InHall();
            Click(Hall + "games/freegold");
            Click(W + "FreeGoldUI(Clone)/dial");
            Shows("gridPrize/prize \"100金币\"");
            // Two spins in a row. Index 6 is a gold prize of 100 and index 3 is a red-envelope
            // prize of 5, matching the pushed prizeType and count.
            foreach (var (index, text) in new[] { (6, "恭喜您抽中7等奖，获得金币：100"), (3, "恭喜您抽中4等奖，获得红包：5") })
            {
                Click(W + "DialUI(Clone)/roll");
                // A second press while the wheel still turns must not start another spin. The wait
                // message checked after the loop comes from these presses.
                Device.Click(W + "DialUI(Clone)/roll"); // still turning
                // The spin result is pushed by hand only after the two presses, so the wheel is
                // still turning when the second press lands.
                game.Server.Push("{\"act\": \"RunDial\", \"msg\": {\"index\": " + index + ", \"prizeType\": " + (index == 6 ? 1 : 0) + ", \"count\": " + (index == 6 ? 100 : 5) + "}}");
                Shows(text);
                // The target angle must lie within 15 degrees of 45 times index. For index 6, z =
                // 270 gives (270 - 270 + 540) % 360 - 180 = 0. The +540 keeps the value positive
                // before the modulo and centres it on zero.
                Assert.InRange((DialController.UI.rollTarget.eulerAngles.z - 45 * index + 540) % 360 - 180, -15, 15); // GetC(index - 1)
            }
            Assert.Contains("正在获取奖励,请等待", Device.Screen());
            Assert.Contains("gold/Text \"1105\"", Device.Screen()); // 5000 - 2000 + 100 - 2000 + 5
            Device.Click(W + "DialUI(Clone)/roll");
            // With 1105 gold left, below what a spin costs in the sum above, the next press is
            // refused and no spin starts.
            Shows("金币不足");
        }

        [Fact]
        public void TasksBoxesRedRainAndRedChipBox()
        {
            using var game = InHall();
            Click(Hall + "games/freegold");
            Click(W + "FreeGoldUI(Clone)/task");
            Shows("grid/item/taskName \"参加一次红包雨\"");
            // With 6 won and one box taken, 6 - 3 = 3 wins count toward the next box, giving 3/3.
            Assert.Contains("taskProgress \"任务进度：3/3\"", Device.Screen()); // 赢3局抽红包: 6 won, 1 taken
            // The three task boxes give three different answers: already taken, not yet reached,
            // and a reward. The reward sends FinishTask for task 92.
            Click(W + "TaskUI(Clone)/boxGrid/box1");
            Shows("已经领取过该奖励啦");
            Click(W + "TaskUI(Clone)/boxGrid/box3");
            Shows("任务未达标");
            Click(W + "TaskUI(Clone)/boxGrid/box2");
            Shows("金币×800");
            Assert.Contains("\"taskid\":92", game.Received(MsgEnum.FinishTask));
            Click(W + "TaskUI(Clone)/grid/item/canGet"); // the red-rain task's button
            // The red-rain task's button joins room type 99 instead of finishing a task.
            Assert.Contains("\"gameType\":99", game.Received(MsgEnum.JoinRoom));
            Click(W + "TaskUI(Clone)/grid/item(Clone)/canGet"); // 赢3局抽红包 opens the red-chip box
            // The chips are dealt with an animation. Clicking before the first chip's button is
            // enabled would do nothing, so the wait checks both that the grid is shown and that
            // the button is enabled.
            Assert.True(Game.Until(() => RedChipController.UI != null && RedChipController.UI.grid.gameObject.activeSelf
                && RedChipController.UI.grid.GetChild(0).GetComponent<UnityEngine.UI.Button>().enabled)); // once the box has dealt the red chips
            Click(W + "RedChipUI(Clone)/grid/red");
            // Picking a red chip finishes task 10. The test checks the raw received messages
            // because the request may arrive some time after the click.
            Assert.True(Game.Until(() => game.Server.Received.ToArray() is var r && Array.Exists(r, m => m.Contains("\"taskid\":10"))));
        }

        [Fact]
        public void GameTaskAwardOpensTheRedChipBoxOnlyWithRedChipsLeft()
        {
            using var game = InHall();
            // Pushing JoinRoom for game type 5 puts the client straight into a gold table. The
            // table's red-chip widget then reads task 10 from the tasks already loaded.
            game.Server.Push("{\"act\": \"JoinRoom\", \"msg\": {\"code\": 1, \"gameType\": 5, \"roomType\": 0, \"difen\": 1, \"players\": "
                + "[{\"uid\": 10001, \"nickName\": \"小明\", \"headUrl\": \"1\", \"seatNum\": 0, \"gold\": 5000}]}}"); // a PDK gold room
            // 6 wins earn 6 / 3 = 2 boxes. One is taken, so one red is left, and 6 % 3 = 0 wins
            // count toward the next box.
            Shows("red/jushu \"赢0/3局抽奖一次\""); // task 10: 6 won, 1 of 2 boxes taken
            Assert.Contains("red/red/leftred \"1\"", Device.Screen());
            // The task list is captured before the click so that a later reply can be detected as
            // a new list object, not by its contents.
            var tasks = TaskController.tasks;
            Click(W + "PDKGameUI(Clone)/red/red");
            Assert.True(Game.Until(() => RedChipController.UI != null && RedChipController.UI.grid.gameObject.activeSelf
                && RedChipController.UI.grid.GetChild(0).GetComponent<UnityEngine.UI.Button>().enabled));
            Click(W + "RedChipUI(Clone)/grid/red");
            Shows("金币×800");
            Assert.Contains("\"taskid\":10", game.Received(MsgEnum.FinishTask));
            // After the reward the box asks for the tasks again. The new list must arrive before
            // the test pushes its own replacement, or that push could be overwritten.
            Assert.True(Game.Until(() => TaskController.tasks != tasks)); // the box asked for the tasks again and had its reply
            // With 7 wins and 2 taken, 7 / 3 = 2 boxes are earned and both are used, so the
            // counter drops to 0 and the next click is refused.
            game.Server.Push("{\"act\": \"GetTaskInfo\", \"msg\": {\"tasks\": [{\"taskid\": 9, \"target\": 1, \"nowProgress\": 1, \"haveGet\": 1}, "
                + "{\"taskid\": 10, \"target\": 3, \"nowProgress\": 7, \"haveGet\": 2}]}}");
            Shows("red/red/leftred \"0\"");
            Click(W + "PDKGameUI(Clone)/red/red");
            Shows("你当前没有红包");
        }

        [Fact]
        public void FreeGoldHubSignOpensSignWindowOnTheReply()
        {
            using var game = InHall();
            Click(Hall + "games/freegold");
            // The ad entry only shows a coming-soon notice and opens nothing.
            Click(W + "FreeGoldUI(Clone)/ad");
            Shows("即将开放");
            Click(W + "FreeGoldUI(Clone)/sign");
            Shows("window " + W + "SignUI(Clone)");
            // The sign flag is cleared once the reply has opened the window, so a later sign click
            // is not treated as still pending.
            Assert.False(HallController.UI.IsOnClickSign);
            Click(W + "FreeGoldUI(Clone)/share");
            Shows("shareui(Clone)/tuijian/uid/Text \"推荐码：10001\"");
            Click(W + "FreeGoldUI(Clone)/redchip");
            Shows("window " + W + "DZScenarioSelectionUI(Clone)");
            // Choosing the red-chip entry opens the scenario window for its game and closes the
            // free-gold hub behind it.
            Assert.True(Game.Until(() => !Device.Screen().Contains("FreeGoldUI(Clone)")));
        }

        [Fact]
        public void WealthRankFromTheHallAndGameRankFromTheSlot()
        {
            // Both script files are loaded so that the slot game and the hall each have their
            // replies.
            using var game = Game.InHall("shz.json", "hall2.json");
            Click(Hall + "top/top/rank");
            Shows("item(Clone)/nickanme \"富豪乙\"");
            Assert.Contains("selfitem/rankText \"未上榜\"", Device.Screen());
            // The wealth rank from the hall asks with type 0.
            Assert.Contains("\"type\":0", game.Received(MsgEnum.GetGoldRankInfo));
            Click(W + "RankTreasureUI(Clone)/center/bg/back");
            Click(Hall + "games/shz");
            Click(W + "SHZScenarioSelectionUI(Clone)/scene1");
            Click(W + "SHZGameUI(Clone)/rank");
            // The slot's own rank asks for the win list first. Its reply is pushed by hand below
            // so the items can be chosen.
            Assert.Contains("\"sumType\":\"win\"", game.Received(MsgEnum.GetRankInfo));
            game.Server.Push(RankReply("win", "{'rank': 1, 'nickName': '赢家甲', 'headUrl': '4', 'prize': 88}, {'rank': 12, 'nickName': '赢家丙', 'headUrl': '6', 'prize': 21}"));
            // The item with rank 12 is checked, and not only the first item, to show that every
            // pushed item is listed.
            Shows("grid/item(Clone)/rankText \"12\"");
            Assert.Contains("grid/item(Clone)/nickanme \"赢家甲\"", Device.Screen());
            Device.Toggle(W + "rankui(Clone)/center/prizeGrid/lose");
            // Toggling to losers sends a new request with sumType lose. The test waits for it
            // before replying.
            Assert.True(Game.Until(() => Array.Exists(game.Server.Received.ToArray(), m => m.Contains("\"sumType\":\"lose\""))));
            game.Server.Push(RankReply("lose", "{'rank': 1, 'nickName': '输家乙', 'headUrl': '5', 'prize': -5000}"));
            Shows("self/rankText \"-\""); // the losers' list shows only my own line
            Assert.DoesNotContain("grid/item(Clone)", Device.Screen());
        }
        /// <summary>
        /// Single quotes keep the C# literals readable. They are all turned into double quotes to
        /// make valid JSON. selfInfo is the same in both replies, rank 3 with -100.
        /// </summary>
        static string RankReply(string sumType, string items) => ("{'act': 'GetRankInfo', 'msg': {'sumType': '" + sumType + "', 'rankPrizeInfo': '', 'items': [" + items
            + "], 'selfInfo': {'rank': 3, 'nickName': '小明', 'headUrl': '1', 'prize': -100}}}").Replace('\'', '"');

        [Fact]
        public void ShareShootsTheScreenSaysPhoneOnlyAndAsksForTheBinding()
        {
            using var game = InHall();
            // The share window shows the player's id as the referral code.
            Click(Hall + "top/botton/share");
            Shows("推荐码：10001");
            Click(W + "shareui(Clone)/grid/WeChatMoments");
            // The moments share saves a screenshot to test.jpg under the persistent data folder.
            // The test waits for the file rather than for a message.
            Assert.True(Game.Until(() => System.IO.File.Exists(Application.persistentDataPath + "/test.jpg")));
            Click(W + "shareui(Clone)/grid/weichatShare");
            Shows("分享功能仅在手机上可用");
            Click(W + "shareui(Clone)/tuijian/Image/bangding");
            // With no referrer bound, the binding button asks for one instead of sending anything.
            Shows("您还没有绑定推荐人");
        }

        [Fact]
        public void CustomerServiceOpensItsAddressAndCopiesTheContact()
        {
            using var game = InHall();
            Click(Hall + "top/top/kefu/kefu");
            Shows("客服微信：kefu8888");
            // Console output is captured because opening the web page is observed only as an
            // OpenURL line written to the console.
            var out_ = new System.IO.StringWriter();
            var old = Console.Out;
            Console.SetOut(out_);
            // Output is restored in finally, so a failing click cannot leave later tests writing
            // into this buffer.
            try { Click(W + "KefuUI(Clone)/web"); } finally { Console.SetOut(old); }
            Assert.Contains("OpenURL http://game.example:85/kefu/index.aspx", out_.ToString());
            Click(W + "KefuUI(Clone)/jy/Text/Text/b");
            Shows("复制成功");
            // The copy button puts the whole contact line, label included, on the system
            // clipboard.
            Assert.Equal("客服微信：kefu8888", GUIUtility.systemCopyBuffer);
        }

        /// <summary>
        /// Root of the system settings panel. The slider names, including the space and (1), are
        /// matched exactly.
        /// </summary>
        const string Sys = W + "SetUI(Clone)/grid/system/system/";
        [Fact]
        public void SettingsKeepSoundMusicBackgroundAndResolutionAcrossTwoStarts()
        {
            string data;
            using (var game = InHall())
            {
                // The data folder is kept so that the second start can read the settings the first
                // one saved.
                data = Application.persistentDataPath;
                Click(Hall + "top/top/set/set");
                // Sound at 0 and music at 0.3 must switch the sound icon off while the music icon
                // stays on.
                Device.Type(Sys + "yinpin/yinxiao/yinxiaoSlider (1)", "0");
                Device.Type(Sys + "yinpin/yinyue/yinyueSlider", "0.3");
                Assert.True(SetController.UI.system.soundguan.activeSelf && SetController.UI.system.musickai.activeSelf);
                Device.Type(Sys + "yinpin/liang/liangSlider", "0.5");
                // Brightness is refused with a notice unless the player is on Android.
                Shows("目前设置亮度功能仅安卓手机可用");
                Assert.False(Device.Find(Sys + "640/Image").activeInHierarchy); // not a Windows player
                Device.Toggle(W + "SetUI(Clone)/grid/style");
                Device.Toggle(W + "SetUI(Clone)/grid/style/style/viewport/grid/2/2");
                OnWindows(() =>
                {
                    Device.Toggle(W + "SetUI(Clone)/grid/system");
                    // The 640 resolution button exists only on a Windows player, so the click runs
                    // inside OnWindows.
                    Click(Sys + "640/Image");
                });
                Assert.Equal(640, Screen.width);
            }
            // The resolution is reset before the second start, so the 360 height checked next can
            // only come from the game's own startup.
            Screen.SetResolution(1280, 720, false);
            // The second start logs in from scratch rather than starting in the hall, so saved
            // settings are loaded on a real startup path.
            using (var game = new Game(Game.Scripts("login.json", "hall2.json")))
            {
                Application.persistentDataPath = data;
                OnWindows(() => Assert.True(Game.Shows("服务器连接成功")));
                Assert.Equal(360, Screen.height); // GameManager.SetResuloTion on a Windows player
                // Resolution is reset again right after the check, so later steps and tests run at
                // 1280x720.
                Screen.SetResolution(1280, 720, false);
                Game.AccountLog("10001", "123");
                Shows("ID：10001");
                Click(Hall + "top/top/set/set");
                Shows("yinxiaoSlider (1) [0]");
                Assert.Contains("yinyueSlider [0.3]", Device.Screen());
                // All three saved values are compared at once: sound 0, music 0.3 and background
                // choice 2.
                Assert.Equal((0f, 0.3f, 2), (SoundManager.Sound, SoundManager.Music, PlayerPrefs.GetInt("gameBG")));
                Device.Toggle(W + "SetUI(Clone)/grid/style");
                Shows("viewport/grid/2/2 [on]");
                game.Server.Push("{\"act\": \"JoinRoom\", \"msg\": {\"code\": 1, \"gameType\": 5, \"roomType\": 0, \"players\": []}}"); // a PDK table
                // The table's background sprite is set after the window opens, so the test waits
                // for it before reading its name.
                Assert.True(Game.Until(() => PDKGameController.UI != null && PDKGameController.UI.Bgs.sprite != null));
                Assert.Equal("dating2", PDKGameController.UI.Bgs.sprite.name); // GameUIBase.SetBG reads gameBG
            }
        }
        [Fact]
        public void ActivityFinishesOnceAndHelpShowsThePageOfTheGame()
        {
            using var game = InHall();
            Click(Hall + "top/botton/active");
            Shows("content \"今日累计游戏10局，领取5000金币\"");
            Click(W + "ActivityUI(Clone)/finish");
            Shows("活动奖励已领取");
            Assert.Contains("\"activityid\":1", game.Received(MsgEnum.FinishActivity));
            // After the reward is taken, the finish button is hidden so it cannot be claimed
            // twice.
            Assert.False(ActivityController.UI.finish.gameObject.activeSelf);
            Click(W + "ActivityUI(Clone)/back");
            Click(Hall + "top/botton/help");
            Shows("pages/0/Text \"大厅");
            // The hall help shows only page 0. Inside room type 99 only page 99 shows, so help
            // follows where it was opened.
            Assert.DoesNotContain("pages/99", Device.Screen());
            Click(W + "HelpUI(Clone)/back");
            game.Server.Push("{\"act\": \"JoinRoom\", \"msg\": {\"code\": 1, \"gameType\": 99}}"); // into the red-envelope rain
            Click(W + "RedSnatchUI(Clone)/bg/button/help");
            Shows("pages/99/Text \"红包雨");
            Assert.DoesNotContain("pages/0/", Device.Screen());
        }

        [Fact]
        public void PushedBroadcastsNoticeMessagePopupAndRewardShowInCommonUI()
        {
            using var game = InHall();
            game.Server.Push("{\"act\": \"Broad\", \"msg\": {\"nickName\": \"富豪甲\", \"content\": \"恭喜富豪甲抢到8888金币\"}}");
            game.Server.Push("{\"act\": \"Broad\", \"msg\": {\"nickName\": \"富豪乙\", \"content\": \"今晚八点牛牛大赛\"}}");
            game.Server.Push("{\"act\": \"GlobalNotice\", \"msg\": {\"content\": \"今晚23:00停服维护\"}}");
            game.Server.Push("{\"act\": \"tell\", \"msg\": {\"content\": \"您的好友上线了\"}}");
            Shows("broad/Image/Image/Text \"恭喜富豪甲抢到8888金币\"");
            Shows("notice/Image/Text \"今晚23:00停服维护\"");
            Shows("speak/speak \"您的好友上线了\"");
            // Broadcasts are queued. The second text appears only after the first has scrolled
            // off, while the notice and the tell line show at once.
            Shows("broad/Image/Image/Text \"今晚八点牛牛大赛\""); // the second, once the first has scrolled away
            game.Server.Push("{\"act\": \"popNotice\", \"msg\": {\"content\": \"您的账号在别处登录\"}}");
            game.Server.Push("{\"act\": \"GetPrize\", \"msg\": {\"type\": 2, \"count\": 30}}");
            Shows("popNotice/button/Text \"您的账号在别处登录\"");
            Shows("元宝×30");
            // The 30 ingot reward is added to the shown balance, which must read 50 afterwards.
            Assert.Contains("ingot/Text \"50\"", Device.Screen());
            Click("GameManager/CommonUI(Clone)/popNotice/button/quit");
            // Quitting the popup notice removes its text from the common UI.
            Assert.DoesNotContain("您的账号在别处登录", Device.Screen());
        }

        const string Bank = W + "BankUI(Clone)/bgs/";
        [Fact]
        public void BankFromTheCarGameDepositsWithdrawsAndRefusesEmptyOrNegativeAmounts()
        {
            using var game = InHall();
            Click(Hall + "games/ch");
            Click(W + "CHScenarioSelectionUI(Clone)/putong");
            // The start-bet push sets the player's gold to 5000. The bank's gold numbers below are
            // counted from that.
            game.Server.Push("{\"act\": \"CH_ZB_StartBet\", \"msg\": {\"betListConfiger\": [100, 500, 1000, 5000, 10000, 50000], \"UserCurrentMoney\": \"5000\", "
                + "\"nowAllRound\": 7, \"BankerMoney\": \"900000\", \"nowBankerUID\": 20001, \"BankerName\": \"老王\", \"roomType\": 0, \"WinnerLog\": \"1,3,5\", \"LeftTime\": 25}}");
            Click(W + "CHGameUI(Clone)/bankbutton/bankui/record");
            Shows("grid/time \"2026-12-10 09:30:00\"");
            Assert.Contains("grid/type \"取出\"", Device.Screen());
            Click(Bank + "inorout");
            Shows("请输入金额");
            Device.Type(Bank + "countInputField", "-5");
            Device.Click(Bank + "inorout");
            Shows("请输入正数金额");
            // Neither a blank nor a negative amount sends ChangeStorage. The 0.5 second wait
            // confirms that no request was sent.
            Assert.Null(game.Received(MsgEnum.ChangeStorage, 0.5f));
            // Depositing 3000 moves storage from 0 to 3000 and gold from 5000 to 2000. Withdrawing
            // 1200 then gives 1800 in storage and 3200 gold.
            foreach (var (toggle, count, storage, gold) in new[] { ("in", 3000, 3000, 2000), ("out", -1200, 1800, 3200) })
            {
                Device.Toggle(Bank + toggle);
                // The field takes a positive amount. The toggle alone sets the direction, sent as
                // a negative count for a withdrawal.
                Device.Type(Bank + "countInputField", Math.Abs(count).ToString());
                Device.Click(Bank + "inorout");
                Assert.True(Game.Until(() => Array.Exists(game.Server.Received.ToArray(), m => m.Contains("\"count\":" + count))));
                // The reply echoes the signed count. Both the storage and the gold labels change
                // only on this reply.
                game.Server.Push("{\"act\": \"ChangeStorage\", \"msg\": {\"count\": " + count + "}}");
                Shows("res \"存款箱：" + storage + "\"");
                Assert.Contains("userCoin \"财富:" + gold + "\"", Device.Screen());
            }
        }

        /// <summary>the platform that the engine stand-in reports is a Windows player while this runs</summary>
        static void OnWindows(Action run)
        {
            // The variable is cleared in finally, so a failing step cannot leave later tests
            // running as a Windows player.
            Environment.SetEnvironmentVariable("UNITY_PLATFORM", "WindowsPlayer");
            try { run(); } finally { Environment.SetEnvironmentVariable("UNITY_PLATFORM", null); }
        }
    }
}

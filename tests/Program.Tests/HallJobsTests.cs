using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Program.Tests
{
    /// <summary>Jobs B1-B11 from the hall: own info, mail, sign-in, gifts, shop, withdraw, inviter.</summary>
    public class HallJobsTests
    {
        const string Hall = "GameManager/Windows/HallUI(Clone)/", Shop = "GameManager/Windows/ShopUI(Clone)/",
            Prize = "GameManager/Windows/GetPrizeUI(Clone)/", Mail = "GameManager/Windows/EmailUI(Clone)/scroll/grid/item(Clone)/";

        static JSONObject Json(string message) => new JSONObject(message);

        /// <summary>what the game printed on standard output (Application.OpenURL) while doing this</summary>
        static string Printed(Action act)
        {
            var old = Console.Out;
            var out_ = new StringWriter();
            Console.SetOut(out_);
            try { act(); } finally { Console.SetOut(old); }
            return out_.ToString();
        }

        // ---- B1 ----
        [Fact]
        public void OwnInfoFromTheServerShowsInTheHallWhichAsksWhetherStillInARoom()
        {
            using var game = Game.InHall("hall.json");
            game.Server.Push("{'act': 'updateSelfInfo', 'msg': {'uid': 10001, 'nickName': '小明', 'headUrl': '3', 'gold': 7000, 'ingot': 30, 'redChip': 5}}".Replace('\'', '"'));
            Assert.True(Game.Shows(Hall + "top/User/gold/Text \"7000\""), Device.Screen());
            Assert.Contains(Hall + "top/User/red/Text \"5\"", Device.Screen());
            Assert.NotNull(game.Received(MsgEnum.JudgeInRoom));
        }

        // ---- B3 ----
        [Fact]
        public void ReadingMailsClaimsTheAttachmentAndCountsDownTheNewMails()
        {
            using var game = Game.InHall("hall.json");
            Assert.True(Game.Shows(Hall + "top/top/email/Text \"2\""));
            Device.Click(Hall + "top/top/email/email");
            Assert.True(Game.Shows(Mail + "readButton/Text \"查看\""), Device.Screen());
            Assert.Contains(Mail + "readButton/Text \"领取\"", Device.Screen()); // the mail with an attachment
            Device.Click(Mail + "readButton");
            Assert.Equal(1, Json(game.Received(MsgEnum.SetEmailRead)).GetInt("emailid"));
            game.Server.Push("{\"act\": \"SetEmailRead\", \"msg\": {\"emailid\": 1}}");
            game.Server.Push("{\"act\": \"GetPrize\", \"msg\": {\"type\": 0, \"count\": 100}}");
            Assert.True(Game.Shows("金币×100"), Device.Screen());
            Assert.Contains(Hall + "top/top/email/Text \"1\"", Device.Screen());
            Assert.Contains(Hall + "top/User/gold/Text \"5100\"", Device.Screen());
            Assert.DoesNotContain("领取", Device.Screen()); // the read mail's button is gone
            Device.Click(Prize + "button");
            Device.Click(Mail + "readButton"); // the second mail's
            Assert.True(Game.Until(() => game.Server.Received.Count(m => m.Contains("\"emailid\":2")) == 1));
            game.Server.Push("{\"act\": \"SetEmailRead\", \"msg\": {\"emailid\": 2}}");
            Assert.True(Game.Until(() => !Device.Screen().Contains(Hall + "top/top/email/Text")), Device.Screen());
        }

        // ---- B4 ----
        [Fact]
        public void SignInShowsTheSevenDaysAndItsRewardOnlyWhenTodayIsOpen()
        {
            using var game = Game.InHall("hall.json");
            Device.Click(Hall + "top/botton/sign");
            Assert.True(Game.Shows("第7天"), Device.Screen());
            Assert.Contains("SignUI(Clone)/grid/day/info \"1000金币\"", Device.Screen());
            Assert.Contains("SignUI(Clone)/sign/Text \"签到\"", Device.Screen());
            Device.Click("GameManager/Windows/SignUI(Clone)/sign");
            Assert.NotNull(game.Received(MsgEnum.Sign));
            Assert.True(Game.Shows("金币×300"), Device.Screen());
            Assert.Contains(Hall + "top/User/gold/Text \"5300\"", Device.Screen());
            // signed today: the server says so, and the window shows the note instead of the button
            game.Server.Push("{\"act\": \"GetSignInfo\", \"msg\": {\"canSign\": 0, \"continuousSignCount\": 3}}");
            Assert.True(Game.Shows("SignUI(Clone)/Text \"明天签到\""), Device.Screen());
            Assert.DoesNotContain("SignUI(Clone)/sign/Text", Device.Screen());
        }

        // ---- B6 ----
        [Fact]
        public void NewPlayerPackOpensOnceADayAndItsBuyOpensThePayment()
        {
            using var game = Game.InHall("hall.json");
            const string Pack = "GameManager/Windows/FirstAwardUI(Clone)/";
            Assert.True(Game.Until(() => Device.Find(Pack + "czbt")?.activeInHierarchy == true), Device.Screen());
            string printed = Printed(() => Device.Click(Pack + "czbt"));
            Assert.Contains("OpenURL http://pay.example/pay1/demo.aspx?uid=10001&money=100&type=2", printed);
            Device.Click(Pack + "Image/back");
            Assert.True(Game.Until(() => !Device.Find(Pack + "czbt").activeInHierarchy));
            // later replies of the same day open no window; without a new-player pack the hall's button goes
            game.Server.Push("{\"act\": \"GetCanBuyFirstAndEveryDay\", \"msg\": {\"packages\": [{\"type\": 1, \"payRMB\": 6}]}}");
            game.Server.Push("{\"act\": \"GetCanBuyFirstAndEveryDay\", \"msg\": {\"packages\": []}}");
            Assert.True(Game.Until(() => !Device.Find(Hall + "top/first/grid/newpeople").activeSelf));
            Assert.False(Device.Find(Pack + "czbt").activeInHierarchy);
        }

        // ---- B7 ----
        [Fact]
        public void ShopOpensFromTheHallWithOwnGold()
        {
            using var game = Game.InHall("hall.json");
            Device.Click(Hall + "top/botton/shop");
            Assert.True(Game.Shows("ShopUI(Clone)/caichan/gold/Text \"5000\""), Device.Screen());
        }
    }
}

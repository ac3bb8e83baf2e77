/*
 * Tests drive the game from its hall by clicking scene paths with Device, checking which MsgEnum
 * request the game sent, and pushing the server's JSON reply through game.Server. They then assert
 * on the text lines Device.Screen() lists. Each test builds its own game through InHall and
 * disposes it with using, so no test's balances reach another. The assertions imply opening
 * balances of 5000 gold, 20 ingots and 8 red chips, and every expected total is one reward or cost
 * away from these.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Program.Tests
{
    /// <summary>From the hall: own info, mail, sign-in, gifts, shop, withdraw, inviter.</summary>
    public class HallJobsTests
    {
        /// <summary>
        /// Path prefixes of the hall, shop, prize and first mail-item windows, plus the common
        /// popup's confirm button; tests add child names to them.
        /// </summary>
        const string Hall = "GameManager/Windows/HallUI(Clone)/", Shop = "GameManager/Windows/ShopUI(Clone)/",
            Prize = "GameManager/Windows/GetPrizeUI(Clone)/", Mail = "GameManager/Windows/EmailUI(Clone)/scroll/grid/item(Clone)/",
            Sure = "GameManager/CommonUI(Clone)/popUP/button/sure";

        /// <summary>
        /// Parses a raw message so a test can read its fields with GetInt and GetString.
        /// </summary>
        static JSONObject Json(string message) => new JSONObject(message);

        /// <summary>in the hall once its opening replies are in (the new-mail count is among the last; it shows a message)</summary>
        static Game InHall()
        {
            // The new-mail count of 2 is among the last opening replies, so seeing it means the
            // hall has finished loading; the screen dump is the failure message.
            var game = Game.InHall("hall.json");
            Assert.True(Game.Shows(Hall + "top/top/email/Text \"2\""), Device.Screen());
            return game;
        }

        /// <summary>what the game printed on standard output (Application.OpenURL) while doing this</summary>
        static string Printed(Action act, string until = null)
        {
            // Standard output is swapped for a writer and restored in finally, so a failing action
            // cannot leave later tests writing into it.
            var old = Console.Out;
            var out_ = new StringWriter();
            Console.SetOut(out_);
            // When until is given, the capture stays open until that text appears, because the
            // game may print after the click has returned.
            try { act(); if (until != null) Game.Until(() => out_.ToString().Contains(until)); } finally { Console.SetOut(old); }
            return out_.ToString();
        }

        [Fact]
        public void OwnInfoFromTheServerShowsInTheHallWhichAsksWhetherStillInARoom()
        {
            using var game = InHall();
            // The ranking lists 4 players but shows only the top 3, so the fourth-place label must
            // be absent.
            Assert.True(Game.Shows(Hall + "scene/stockrank/rank/player2/name \"手机用户\""), Device.Screen()); // the top 3 of 4
            Assert.DoesNotContain("第四名", Device.Screen());
            Assert.Contains(Hall + "scene/gold/count/Text \"在线：34\"", Device.Screen());
            // Single quotes keep the literal readable; Replace turns them into the double quotes
            // JSON needs.
            game.Server.Push("{'act': 'updateSelfInfo', 'msg': {'uid': 10001, 'nickName': '小明', 'headUrl': '3', 'gold': 7000, 'ingot': 30, 'redChip': 5}}".Replace('\'', '"'));
            Assert.True(Game.Shows(Hall + "top/User/gold/Text \"7000\""), Device.Screen());
            Assert.Contains(Hall + "top/User/red/Text \"5\"", Device.Screen());
            // Entering the hall also asks the server whether the player is still in a room.
            Assert.NotNull(game.Received(MsgEnum.JudgeInRoom));
        }

        [Fact]
        public void ReadingMailsClaimsTheAttachmentAndCountsDownTheNewMails()
        {
            using var game = InHall();
            Device.Click(Hall + "top/top/email/email");
            // The first item reads as view and a later one as claim, so the claim button marks the
            // mail that carries an attachment.
            Assert.True(Game.Shows(Mail + "readButton/Text \"查看\""), Device.Screen());
            Assert.Contains(Mail + "readButton/Text \"领取\"", Device.Screen()); // the mail with an attachment
            Device.Click(Mail + "readButton");
            // Clicking read sends the mail's id; the reply and the prize that follow are pushed by
            // hand.
            Assert.Equal(1, Json(game.Received(MsgEnum.SetEmailRead)).GetInt("emailid"));
            game.Server.Push("{\"act\": \"SetEmailRead\", \"msg\": {\"emailid\": 1}}");
            game.Server.Push("{\"act\": \"GetPrize\", \"msg\": {\"type\": 0, \"count\": 100}}");
            // A GetPrize of type 0 shows as gold, and 5000 + 100 gives the 5100 checked below.
            Assert.True(Game.Shows("金币×100"), Device.Screen());
            // The unread count drops from 2 to 1 once the server confirms the read.
            Assert.Contains(Hall + "top/top/email/Text \"1\"", Device.Screen());
            Assert.Contains(Hall + "top/User/gold/Text \"5100\"", Device.Screen());
            Assert.DoesNotContain("领取", Device.Screen()); // the read mail's button is gone
            Device.Click(Prize + "button");
            Device.Click(Mail + "readButton"); // the second mail's
            // Counting messages that name mail 2 stops mail 1's earlier SetEmailRead from
            // satisfying the wait.
            Assert.True(Game.Until(() => game.Server.Received.Count(m => m.Contains("\"emailid\":2")) == 1));
            game.Server.Push("{\"act\": \"SetEmailRead\", \"msg\": {\"emailid\": 2}}");
            // At zero unread mails the hall hides the count label instead of showing 0.
            Assert.True(Game.Until(() => !Device.Screen().Contains(Hall + "top/top/email/Text")), Device.Screen());
        }

        [Fact]
        public void SignInShowsTheSevenDaysAndItsRewardOnlyWhenTodayIsOpen()
        {
            using var game = InHall();
            Device.Click(Hall + "top/botton/sign");
            // The window lists seven days, and the seventh-day label shows once it has loaded.
            Assert.True(Game.Shows("第7天"), Device.Screen());
            Assert.Contains("SignUI(Clone)/grid/day/info \"1000金币\"", Device.Screen());
            Assert.Contains("SignUI(Clone)/sign/Text \"签到\"", Device.Screen());
            Device.Click("GameManager/Windows/SignUI(Clone)/sign");
            Assert.NotNull(game.Received(MsgEnum.Sign));
            // The sign reward of 300 brings gold from 5000 to 5300.
            Assert.True(Game.Shows("金币×300"), Device.Screen());
            Assert.Contains(Hall + "top/User/gold/Text \"5300\"", Device.Screen());
            // signed today: the server says so, and the window shows the note instead of the button
            game.Server.Push("{\"act\": \"GetSignInfo\", \"msg\": {\"canSign\": 0, \"continuousSignCount\": 3}}");
            // canSign 0 swaps the sign button for the sign-tomorrow note.
            Assert.True(Game.Shows("SignUI(Clone)/Text \"明天签到\""), Device.Screen());
            Assert.DoesNotContain("SignUI(Clone)/sign/Text", Device.Screen());
        }

        [Fact]
        public void NewPlayerPackOpensOnceADayAndItsBuyOpensThePayment()
        {
            using var game = InHall();
            const string Pack = "GameManager/Windows/FirstAwardUI(Clone)/";
            // The pack window opens by itself on entering the hall, so the test only waits for its
            // buy button.
            Assert.True(Game.Until(() => Device.Find(Pack + "czbt")?.activeInHierarchy == true), Device.Screen());
            // The buy button calls Application.OpenURL, which this build prints, so the payment
            // address is read from captured output.
            string printed = Printed(() => Device.Click(Pack + "czbt"));
            Assert.Contains("OpenURL http://pay.example/pay1/demo.aspx?uid=10001&money=100&type=2", printed);
            Device.Click(Pack + "Image/back");
            // Closing the pack hides its buy button.
            Assert.True(Game.Until(() => !Device.Find(Pack + "czbt").activeInHierarchy));
            // later replies of the same day open no window; without a new-player pack the hall's button goes
            game.Server.Push("{\"act\": \"GetCanBuyFirstAndEveryDay\", \"msg\": {\"packages\": [{\"type\": 1, \"payRMB\": 6}]}}");
            game.Server.Push("{\"act\": \"GetCanBuyFirstAndEveryDay\", \"msg\": {\"packages\": []}}");
            Assert.True(Game.Until(() => !Device.Find(Hall + "top/first/grid/newpeople").activeSelf));
            // The window stays closed after both replies.
            Assert.False(Device.Find(Pack + "czbt").activeInHierarchy);
        }

        [Fact]
        public void OwnInfoWindowChangesNicknameAndHeadOnlyWithThePassword()
        {
            using var game = InHall();
            const string Me = "GameManager/Windows/PlayerUI(Clone)/";
            Device.Click(Hall + "top/User/head");
            // The own-info window shows fields from the server's self info, such as the address
            // and gold.
            Assert.True(Game.Shows(Me + "center/grid/ip/ipText \"127.0.0.1\""), Device.Screen());
            Assert.Contains(Me + "center/grid/gold/goldText \"5200\"", Device.Screen());
            // head1 is selected because self info names head 1; clicking head2 selects head "2",
            // which is sent below.
            Assert.Contains(Me + "Image1/grid/head1 [on]", Device.Screen()); // the head that getSelfInfo names
            Device.Click(Me + "Image1/grid/head2");
            Device.Type(Me + "center/grid/nickname/nameInputField", "大明");
            Device.Click(Me + "center/save");
            Assert.True(Game.Shows("请输入密码"));
            // The 0.2 second wait is short because nothing should be sent when the password is
            // empty.
            Assert.Null(game.Received(MsgEnum.updateNickName, 0.2f));
            Device.Type(Me + "center/grid/pwd/pwdInputField", "123");
            Device.Click(Me + "center/save");
            var sent = Json(game.Received(MsgEnum.updateNickName));
            // Head, nickname and password travel in one message.
            Assert.Equal(("2", "大明", "123"), (sent.GetString("headUrl"), sent.GetString("nickName"), sent.GetString("pwd")));
            game.Server.Push("{'act': 'updateSelfInfo', 'msg': {'uid': 10001, 'nickName': '大明', 'headUrl': '2', 'gold': 5200}}".Replace('\'', '"'));
            // The hall shows the new name only after the server's updateSelfInfo, not on save.
            Assert.True(Game.Shows(Hall + "top/User/name \"大明\""), Device.Screen());
        }

        [Fact]
        public void FirstLogInGiftIsClaimedOnce()
        {
            using var game = InHall();
            // The gift window opens only on the server's push, which carries the text it shows.
            game.Server.Push("{\"act\": \"GetFirstLogPrizeInfo\", \"msg\": {\"content\": \"首次登录送1000金币\", \"prize\": 1000}}");
            Assert.True(Game.Shows("GetFirstLogPrizeUI(Clone)/Text \"首次登录送1000金币\""), Device.Screen());
            Device.Click("GameManager/Windows/GetFirstLogPrizeUI(Clone)/getbutton");
            Assert.NotNull(game.Received(MsgEnum.GetFirstLogPrize));
            Assert.True(Game.Shows("金币×1000"), Device.Screen());
            // The gift of 1000 brings gold from 5000 to 6000.
            Assert.Contains(Hall + "top/User/gold/Text \"6000\"", Device.Screen());
            // The claim button is disabled after one use, so the gift cannot be claimed twice.
            Assert.False(Device.Find("GameManager/Windows/GetFirstLogPrizeUI(Clone)/getbutton").GetComponent<UnityEngine.UI.Button>().interactable);
        }

        [Fact]
        public void ShopBuysAPropWithIngotsUntilTheyRunShort()
        {
            using var game = InHall();
            Device.Click(Hall + "top/botton/shop");
            // The shop's wealth panel starts at 5000 gold.
            Assert.True(Game.Shows("ShopUI(Clone)/caichan/gold/Text \"5000\""), Device.Screen());
            Device.Click(Shop + "scroll/jipaiqi");
            Assert.True(Game.Shows("是否确认购买记牌器(7天)"));
            Device.Click(Sure);
            var sent = Json(game.Received(MsgEnum.ShopBy));
            // thingType 1 is the card counter, and count is its days.
            Assert.Equal((1, 7), (sent.GetInt("thingType"), sent.GetInt("count")));
            game.Server.Push("{\"act\": \"ShopBy\", \"msg\": {\"thingType\": 1, \"count\": 7, \"uid\": 10001, \"cost\": 10, \"nextTime\": \"2026/12/17 20:00:00\"}}");
            // The cost of 10 takes ingots from 20 to 10.
            Assert.True(Game.Shows(Hall + "top/User/ingot/Text \"10\""), Device.Screen());
            Device.Click(Shop + "scroll/hongbaoyu");
            Device.Click(Sure);
            // Only the second purchase sends thingType 3, so this count waits for that request
            // alone.
            Assert.True(Game.Until(() => game.Server.Received.Count(m => m.Contains("\"thingType\":3")) == 1));
            game.Server.Push("{\"act\": \"ShopBy\", \"msg\": {\"thingType\": 3, \"count\": 1, \"uid\": 10001, \"cost\": 5, \"leftOpenRedCount\": 1}}");
            Assert.True(Game.Shows("购买红包雨入场卷成功"), Device.Screen());
            // The cost of 5 takes ingots from 10 to 5.
            Assert.Contains(Hall + "top/User/ingot/Text \"5\"", Device.Screen());
            Device.Click(Shop + "scroll/jipaiqi"); // 5 ingots left, the counter costs 10
            // With 5 ingots and a price of 10 the shop refuses on the client side.
            Assert.True(Game.Shows("您当前元宝不足10，请充值后购买！"));
            // The refusal sends nothing, so exactly two ShopBy requests reach the server.
            Assert.Equal(2, game.Server.Received.Count(m => Json(m).GetInt("act") == (int)MsgEnum.ShopBy));
        }

        [Fact]
        public void ShopExchangesRedChipsForIngotsUntilTheyRunShort()
        {
            using var game = InHall();
            Device.Click(Hall + "top/botton/shop");
            Device.Click(Shop + "scroll/duihuan");
            Assert.True(Game.Shows("是否确认兑换"), Device.Screen());
            Device.Click(Sure);
            var sent = Json(game.Received(MsgEnum.ShopBy));
            // thingType 2 exchanges red chips for 200 ingots.
            Assert.Equal((2, 200), (sent.GetInt("thingType"), sent.GetInt("count")));
            game.Server.Push("{\"act\": \"ShopBy\", \"msg\": {\"thingType\": 2, \"count\": 200, \"uid\": 10001, \"cost\": 2}}");
            Assert.True(Game.Shows("元宝×200"), Device.Screen());
            // The cost of 2 takes red chips from 8 to 6, and 20 + 200 gives 220 ingots.
            Assert.Contains(Hall + "top/User/red/Text \"6\"", Device.Screen());
            Assert.Contains(Hall + "top/User/ingot/Text \"220\"", Device.Screen());
            // Setting red chips to 1 leaves fewer than the 2 an exchange needs.
            game.Server.Push("{\"act\": \"updateSelfInfo\", \"msg\": {\"uid\": 10001, \"nickName\": \"小明\", \"headUrl\": \"1\", \"redChip\": 1}}");
            Assert.True(Game.Shows(Hall + "top/User/red/Text \"1\""));
            Device.Click(Shop + "scroll/duihuan");
            // The exchange is refused locally with the shortfall named.
            Assert.True(Game.Shows("您当前红包碎片不足2，请核对后再兑换！"));
        }

        [Fact]
        public void ShopOrderOpensThePaymentOnAPhoneAndTheServersRechargeShowsItsReward()
        {
            using var game = InHall();
            Device.Click(Hall + "top/botton/shop");
            Device.Click(Shop + "scroll/gold6");
            // On the default LinuxPlayer platform the order is refused, and no ShopOrder is sent.
            Assert.True(Game.Shows("暂不支持当前平台 LinuxPlayer"));
            Assert.Null(game.Received(MsgEnum.ShopOrder, 0.2f));
            // The variable makes the game act as Android; it is cleared in finally so later tests
            // run on the default platform.
            Environment.SetEnvironmentVariable("UNITY_PLATFORM", "Android");
            string printed;
            // Capture continues until the order address is printed, since it comes after the
            // server's order reply.
            try { printed = Printed(() => Device.Click(Shop + "scroll/gold30"), "OpenURL http://pay.example/order?id=1"); }
            finally { Environment.SetEnvironmentVariable("UNITY_PLATFORM", null); }
            var sent = Json(game.Received(MsgEnum.ShopOrder));
            // The gold30 button sends thingType 30 together with payType 14.
            Assert.Equal((30, 14), (sent.GetInt("thingType"), sent.GetInt("payType")));
            Assert.Contains("OpenURL http://pay.example/order?id=1", printed);
            // A CZRMB push credits the recharge whether or not the payment page was used.
            game.Server.Push("{\"act\": \"CZRMB\", \"msg\": {\"type\": 0, \"count\": 3000, \"uid\": 10001, \"payRMB\": 3000}}");
            Assert.True(Game.Shows("金币×3000"), Device.Screen());
            // 5000 + 3000 gives the 8000 shown in the shop panel.
            Assert.Contains(Shop + "caichan/gold/Text \"8000\"", Device.Screen());
        }

        [Fact]
        public void ShopPurchaseRecordsListTheServersRecharges()
        {
            using var game = InHall();
            Device.Click(Hall + "top/botton/shop");
            Device.Click(Shop + "buyrecord");
            // Opening the records asks for them from count 0.
            Assert.Equal(0, Json(game.Received(MsgEnum.ShopGetCZInfo)).GetInt("nowCount"));
            game.Server.Push("{'act': 'ShopGetCZInfo', 'msg': [{'time': '2026/12/01 10:00', 'count': 60, 'type': 1, 'payRMB': 600}, {'time': '2026/12/05 18:30', 'count': 300, 'type': 1, 'payRMB': 3000}]}".Replace('\'', '"'));
            const string Item = "ShopBuyRecordUI(Clone)/scroll/grid/item(Clone)/";
            // Times with slashes are shown with dashes.
            Assert.True(Game.Shows(Item + "Text \"2026-12-05 18:30\""), Device.Screen());
            Assert.Contains(Item + "Text \"2026-12-01 10:00\"", Device.Screen());
            // payRMB 3000 shows as 30, so the amount is shown divided by 100.
            Assert.Contains(Item + "Text2 \"30 元\"", Device.Screen());
        }

        [Fact]
        public void ShippingInfoIsSentAndShownAsTheServerKeptIt()
        {
            using var game = InHall();
            const string Ship = "GameManager/Windows/ShopPlayerUI(Clone)/message/";
            Device.Click(Hall + "top/botton/shop");
            Device.Click(Shop + "message");
            Assert.True(Game.Shows("ShopPlayerUI(Clone)/player/id/id \"10001\""), Device.Screen());
            // The server keeps "-" for a missing phone number, and the field shows it as empty.
            Assert.Contains(Ship + "tel/InputField [input] \"\"", Device.Screen()); // the server's "-": none yet
            Device.Type(Ship + "adress/InputField", "北京市海淀区1号");
            Device.Type(Ship + "tel/InputField", "13800138000");
            Device.Type(Ship + "id/InputField", "王小明");
            Device.Click(Ship + "Image");
            var sent = Json(game.Received(MsgEnum.ShopUpAddressAndName));
            // Address, phone and name go out under the server's field names.
            Assert.Equal(("北京市海淀区1号", "13800138000", "王小明"), (sent.GetString("Address"), sent.GetString("phoneNumber"), sent.GetString("xingming")));
            game.Server.Push("{'act': 'ShopUpAddressAndName', 'msg': {'xingming': '王小明', 'phoneNumber': '13800138000', 'Address': '北京市海淀区1号'}}".Replace('\'', '"'));
            Assert.True(Game.Shows("提交信息成功"), Device.Screen());
            // Fields are refilled from the server's reply, not from what was typed.
            Assert.Contains(Ship + "id/InputField [input] \"王小明\"", Device.Screen());
        }

        [Fact]
        public void WithdrawingRedChipsTakesThemUntilTooFewAreLeft()
        {
            using var game = InHall();
            Device.Click(Hall + "top/botton/shop");
            for (int i = 1; i <= 2; i++)
            {
                Device.Click(Shop + "scroll/tixian");
                Device.Click(Shop + "sureButton");
                // Each pass waits until the number of withdraw requests sent equals i, so it
                // checks its own request.
                Assert.True(Game.Until(() => game.Server.Received.Count(m => Json(m).GetInt("act") == (int)MsgEnum.FLTixianApply) == i));
                Assert.True(Game.Shows("提现申请成功"), Device.Screen());
                // Closing the notice lets the next pass click the shop again.
                Device.Click("GameManager/CommonUI(Clone)/popNotice/button/quit");
            }
            // Each withdrawal asks for 3, and 8 − 2 × 3 leaves the 2 red chips checked next.
            Assert.Equal(3, Json(game.Received(MsgEnum.FLTixianApply)).GetInt("rmb"));
            Assert.True(Game.Shows(Hall + "top/User/red/Text \"2\""), Device.Screen());
            Device.Click(Shop + "scroll/tixian");
            // With 2 red chips and 3 needed, the third withdrawal is refused locally.
            Assert.True(Game.Shows("您当前红包碎片不足3，请核对后再兑换！"));
        }

        [Fact]
        public void BindingAnInviterNeedsFiveDigitsAndGivesTheBindRewards()
        {
            using var game = InHall();
            const string Bind = "GameManager/Windows/BindUI(Clone)/";
            Device.Click(Hall + "top/botton/share");
            Device.Click("GameManager/Windows/shareui(Clone)/tuijian/Image/bangding");
            // The bind window shows the not-yet-bound note and the rewards on offer, including 500
            // gold.
            Assert.True(Game.Shows("您还没有绑定推荐人"), Device.Screen());
            Assert.Contains("500 金币", Device.Screen());
            Device.Type(Bind + "InputField", "1234");
            Device.Click(Bind + "bind");
            // A four-digit code is refused locally, so no Bind message is sent.
            Assert.True(Game.Shows("请输入5位邀请码"));
            Assert.Null(game.Received(MsgEnum.Bind, 0.2f));
            Device.Type(Bind + "InputField", "10002");
            Device.Click(Bind + "bind");
            // The code is sent as the string bindUID.
            Assert.Equal("10002", Json(game.Received(MsgEnum.Bind)).GetString("bindUID"));
            Assert.True(Game.Shows("金币×500"), Device.Screen());
            Assert.Contains("您当前绑定的推荐人", Device.Screen());
            // Closing the first prize window brings up the second reward.
            Device.Click(Prize + "button"); // the second reward follows
            Assert.True(Game.Shows("红包×100"), Device.Screen());
            // A red-chip reward of 100 brings the count from 8 to 108.
            Assert.Contains(Hall + "top/User/red/Text \"108\"", Device.Screen());
        }
    }
}

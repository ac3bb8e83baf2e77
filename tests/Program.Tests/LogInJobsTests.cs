/*
 * Drives the log-in screens of the game through a simulated device and a scripted server, then
 * checks both what appears on screen and what messages the client sent. Each test builds a fresh
 * Game with New, whose server answers requests with the Script replies. Most tests go through
 * Start, which can also plant a start argument and then waits for the connection notice. Tests
 * then click, type and toggle UI paths built from the Log and Phone prefixes. They read outgoing
 * messages through Received or Server.Received, parsing them with Json, and inject unrequested
 * server messages with Server.Push.
 */
using System;
using UnityEngine;
using Xunit;

namespace Program.Tests
{
    /// <summary>Log in (account, start argument, guest, phone), remembered accounts, agreement, log out.</summary>
    public class LogInJobsTests
    {
        /// <summary>
        /// Path prefixes of the account log-in window and the phone log-in window. Tests append
        /// child paths directly to them, so the trailing slash must stay.
        /// </summary>
        const string Log = "GameManager/Windows/LogUI(Clone)/", Phone = "GameManager/Windows/PhoneLogUI(Clone)/";
        /// <summary>
        /// Scripted replies keyed by the request name. Single quotes keep the JSON readable inside
        /// a verbatim string, and New turns them into double quotes. The act inside each reply is
        /// what the client receives, which is why GetPhoneCode is answered with a register act and
        /// PhoneLog with a WXlog act.
        /// </summary>
        const string Script = @"{
  'AccountLog': {'act': 'AccountLog', 'msg': {'uid': 10001, 'wxid': '10001', 'nickName': '小明', 'headUrl': '1', 'gold': 5000}},
  'WXlog': {'act': 'WXlog', 'msg': {'uid': 10002, 'wxid': '3', 'nickName': '游客3', 'headUrl': '2', 'gold': 800}},
  'GetPhoneCode': {'act': 'register', 'msg': {'code': 1, 'phoneNumber': '13800138000', 'account': '10003', 'password': '654321'}},
  'PhoneLog': {'act': 'WXlog', 'msg': {'uid': 10003, 'wxid': '10003', 'nickName': '手机用户', 'headUrl': '3', 'gold': 100}},
  'GetNewEmailCount': {'act': 'GetNewEmailCount', 'msg': {'count': 0}},
  'ClubGetClubListByUID': {'act': 'ClubGetClubListByUID', 'msg': []} }";

        /// <summary>
        /// The quote replacement runs on every construction, so no reply text may contain a single
        /// quote meant literally.
        /// </summary>
        static Game New() => new Game(Script.Replace('\'', '"'));

        static Game Start(string startInfo = null)
        {
            var game = New();
            // The start argument is planted right after construction and before the connection
            // notice is awaited, so the log-in window finds it when it fills its fields.
            if (startInfo != null) game.Root.GetComponent<GameManager>().startInfo = new JSONObject(startInfo);
            Assert.True(Game.Shows("服务器连接成功"));
            return game;
        }

        static JSONObject Json(string message) => new JSONObject(message);

        [Fact]
        public void TypedAccountLogsInToHallWithRepliedUser()
        {
            using var game = Start();
            Game.AccountLog("10001", "123");
            Assert.True(Game.Shows("ID：10001"), Device.Screen());
            string screen = Device.Screen();
            Assert.Contains("HallUI(Clone)/top/User/name \"小明\"", screen);
            Assert.Contains("HallUI(Clone)/top/User/gold/Text \"5000\"", screen);
            var sent = Json(game.Received(MsgEnum.AccountLog));
            // The typed account log-in sends lastLogType 2. The guest log-in below sends 1.
            Assert.Equal(("10001", "123", 2), (sent.GetString("account"), sent.GetString("pwd"), sent.GetInt("lastLogType")));
            Assert.NotNull(game.Received(MsgEnum.ClubGetClubListByUID)); // what the hall asks for on opening
            Assert.NotNull(game.Received(MsgEnum.GetSignInfo));
        }

        [Fact]
        public void StartArgumentOnlyFillsTheFieldsWhenNotAutomatic()
        {
            // zidong is left at its default here, so the start argument only prefills the fields.
            // AutomaticStartLogsInFromStartArgument sets zidong and gets a log-in without any
            // click.
            using var game = Start("{\"ip\":\"127.0.0.1\",\"account\":\"10001\",\"pwd\":\"123\"}");
            string screen = Device.Screen();
            Assert.Contains("accountInputField [input] \"10001\"", screen);
            Assert.Contains("pwdInputField [input] \"123\"", screen);
            // No account log-in may have gone out before the button is clicked.
            Assert.Null(game.Received(MsgEnum.AccountLog, 1));
            Device.Click(Log + "accountPwdLog/Button");
            Assert.True(Game.Shows("ID：10001"));
        }

        [Fact]
        public void GuestLogsInWithNicknameFromTheNameList()
        {
            using var game = Start();
            LogController.UI.youkelog.SetActive(true); // LogUI.Awake hides the guest panel on every platform
            // The typed text 3 is the guest wxid. The script's WXlog reply echoes wxid 3 and
            // returns uid 10002.
            Device.Type(Log + "youkelog/InputField", "3");
            Device.Click(Log + "youkelog/youkelog");
            Assert.True(Game.Shows("ID：10002"), Device.Screen());
            Assert.Contains("name \"游客3\"", Device.Screen());
            var sent = Json(game.Received(MsgEnum.WXlog));
            // The nickname sent is taken from the client's name list, not from the typed text. The
            // hall shows the nickname from the reply instead.
            Assert.Equal(("3", "清风徐来", 1), (sent.GetString("wxid"), sent.GetString("nickname"), sent.GetInt("lastLogType")));
        }

        [Fact]
        public void PhoneCodeRegistersThenPhoneLogInReachesHall()
        {
            using var game = Start();
            // The agreement toggle must be on first; otherwise phoneLog only shows a notice and
            // the phone window stays closed.
            Device.Toggle(Log + "agree");
            Device.Click(Log + "phoneLog");
            Device.Type(Phone + "phoneNumInput", "13800138000");
            Device.Click(Phone + "shortYanzheng");
            // The notice shows the account from the script's register reply to GetPhoneCode.
            Assert.True(Game.Shows("首次登录注册账号：<color=#7878FFFF>10003</color>"), Device.Screen());
            // The short-message button sends type 2.
            Assert.Equal(2, Json(game.Received(MsgEnum.GetPhoneCode)).GetInt("type"));
            Device.Type(Phone + "codeInput", "1234");
            Device.Click(Phone + "log");
            Assert.True(Game.Shows("ID：10003"));
            Assert.Equal("1234", Json(game.Received(MsgEnum.PhoneLog)).GetString("code"));
        }

        [Fact]
        public void PhoneNumberAndCodeOfWrongLengthAreNotSent()
        {
            using var game = Start();
            Device.Toggle(Log + "agree");
            Device.Click(Log + "phoneLog");
            // Ten digits, one short of the required eleven. The three-digit code below is also
            // refused, and neither click may send anything.
            Device.Type(Phone + "phoneNumInput", "1380013800");
            Device.Click(Phone + "soundYanzheng");
            Assert.True(Game.Shows("请输入十一位有效电话号码"));
            Device.Type(Phone + "codeInput", "123");
            Device.Click(Phone + "log");
            Assert.True(Game.Shows("请输入正确的验证码格式"));
            // Heartbeats are the only messages allowed to have gone out, so any request from
            // either click fails the test.
            Assert.DoesNotContain(game.Server.Received, m => Json(m).GetInt("act") != (int)MsgEnum.heart);
        }

        [Fact]
        public void RememberedAccountIsOfferedOnTheNextStart()
        {
            string data;
            // The first game is disposed before the second is made, so the second start sees only
            // what the first saved.
            using (var first = Start())
            {
                Game.AccountLog("10001", "123");
                Assert.True(Game.Shows("ID：10001"));
                // The remembered account is stored under persistentDataPath. Keeping the path and
                // restoring it on the new game carries the account across starts.
                data = Application.persistentDataPath;
            }
            using var game = New();
            // Set after New but before the connection notice is awaited, so the log-in window
            // reads the first game's saved data.
            Application.persistentDataPath = data;
            Assert.True(Game.Shows("服务器连接成功"));
            Assert.Contains("accountInputField [input] \"10001\"", Device.Screen());
            // The field is emptied first, so the later check proves that choosing the listed item
            // refilled both account and password.
            Device.Type(Log + "accountPwdLog/accountInputField", "");
            Device.Click(Log + "accountPwdLog/accountInputField/moreAccount");
            Assert.Contains("accountScroll/grid/item(Clone)/nickName \"小明\"", Device.Screen());
            Device.Click(Log + "accountPwdLog/accountScroll/grid/item(Clone)");
            Assert.Contains("pwdInputField [input] \"123\"", Device.Screen());
            Assert.Contains("accountInputField [input] \"10001\"", Device.Screen());
        }

        [Fact]
        public void AgreeingInTheAgreementWindowLetsPhoneLogInOpen()
        {
            using var game = Start();
            Device.Click(Log + "phoneLog");
            Assert.True(Game.Shows("请先同意用户协议"));
            Assert.DoesNotContain("PhoneLogUI", Device.Screen());
            Device.Click(Log + "agree/Image");
            // Agreeing inside the agreement window, without touching the toggle itself, must
            // switch the toggle on and store Agree as 1 in PlayerPrefs.
            Device.Click("GameManager/Windows/agreeui(Clone)/Button");
            // The test waits until the agreement window is gone before checking the toggle.
            Assert.True(Game.Until(() => !Device.Screen().Contains("agreeui")));
            Assert.Contains(Log + "agree [on]", Device.Screen());
            Assert.Equal(1, PlayerPrefs.GetInt("Agree"));
            Device.Click(Log + "phoneLog");
            Assert.Contains("window " + Phone.TrimEnd('/'), Device.Screen());
        }

        [Fact]
        public void LogOutReturnsToLogInAndReconnects()
        {
            using var game = Start();
            Game.AccountLog("10001", "123");
            Assert.True(Game.Shows("ID：10001"));
            // Log-out is reached through the hall's settings button and the system page of the
            // settings window.
            Device.Click("GameManager/Windows/HallUI(Clone)/top/top/set/set");
            Device.Click("GameManager/Windows/SetUI(Clone)/grid/system/system/zhuxiao");
            Assert.True(Game.Shows("服务器连接成功"));
            Assert.DoesNotContain("HallUI", Device.Screen());
            // After log-out and reconnection the account field holds the last account again.
            Assert.Contains("accountInputField [input] \"10001\"", Device.Screen());
        }

        [Fact]
        public void PushedOutShowsNoticeAndDoesNotLogInAgain()
        {
            using var game = Start();
            Game.AccountLog("10001", "123");
            Assert.True(Game.Shows("ID：10001"));
            // byLostOut is pushed without a msg field.
            game.Server.Push("{\"act\":\"byLostOut\"}");
            Assert.True(Game.Shows("你的账号在其它地方登陆！"));
            Assert.DoesNotContain("HallUI", Device.Screen());
            Assert.True(Game.Shows("服务器连接成功"));
            // The player loop runs a while longer, so any automatic second log-in would have been
            // sent. Exactly one AccountLog must remain.
            PlayerLoop.RunFor(1);
            Assert.Single(game.Server.Received, m => Json(m).GetInt("act") == (int)MsgEnum.AccountLog);
        }

        // ---- checks the log-in rests on ----
        [Fact]
        public void EmptyAccountIsNotSent()
        {
            using var game = Start();
            // An empty account with a non-empty password must stop at the notice.
            Game.AccountLog("", "123");
            Assert.True(Game.Shows("请输入账号"));
            Assert.Null(game.Received(MsgEnum.AccountLog, 1));
        }

        [Fact]
        public void AutomaticStartLogsInFromStartArgument()
        {
            using var game = New();
            var manager = game.Root.GetComponent<GameManager>();
            manager.startInfo = new JSONObject("{\"ip\":\"127.0.0.1\",\"account\":\"10001\",\"pwd\":\"123\"}");
            // zidong is switched on after construction. The start argument alone then carries the
            // log-in through to the hall without any click.
            manager.zidong = true;
            Assert.True(Game.Shows("ID：10001"));
        }
    }
}

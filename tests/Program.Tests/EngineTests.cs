/*
 * Checks that typing an account and clicking log-in shows the typed text and the password prompt,
 * and stores the account in PlayerPrefs.
 */
using UnityEngine;
using Xunit;

namespace Program.Tests
{
    public class EngineTests
    {
        [Fact]
        public void LogInWindowTakesTypedAccountAndClick()
        {
            using var game = new Game();
            Assert.True(Game.Shows("服务器连接成功"));
            Game.AccountLog("10001", "");
            PlayerLoop.RunFrames(2);
            string screen = Device.Screen();
            Assert.True(screen.Contains("accountInputField [input] \"10001\""), screen);
            Assert.Contains("请输入密码", screen);
            Assert.Equal(10001, PlayerPrefs.GetInt("account"));
        }
    }
}

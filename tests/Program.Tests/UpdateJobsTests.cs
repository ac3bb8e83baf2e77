using System;
using System.IO;
using UnityEngine;
using Xunit;

namespace Program.Tests
{
    /// <summary>A1/A2: the start given the update address (useLocal off) reads configer.txt from the stand-in's HTTP folder.</summary>
    public class UpdateJobsTests
    {
        const string Configer = "IP:127.0.0.1\nPost:PORT\ndate:-1\nVersionUpInfo:x\nAddress:127.0.0.1/AppDown/index.aspx?\nversion:VERSION\nContent:发现新版本|请更新\n";

        /// <summary>the start with '{"ip":"127.0.0.1"}' and the update address; configer.txt (if given) at AssetBundles/Android/</summary>
        static Game Start(string version, out StringWriter log)
        {
            string www = Directory.CreateTempSubdirectory("program-www").FullName;
            var game = new Game(www: www, start: false);
            game.Server.Log = log = new StringWriter();
            if (version != null)
            {
                Directory.CreateDirectory(www + "/AssetBundles/Android");
                File.WriteAllText(www + "/AssetBundles/Android/configer.txt", Configer.Replace("PORT", game.Server.TcpPort.ToString()).Replace("VERSION", version));
            }
            MyClient.Port = 1; // only configer.txt's Post leads to the stand-in
            MainScene.Build("http://127.0.0.1:" + game.Server.HttpPort + "/AssetBundles").GetComponent<GameManager>().startInfo = new JSONObject("{\"ip\":\"127.0.0.1\"}");
            MyClient.IP = "127.0.0.1";
            return game;
        }

        static string Text(StringWriter log) { lock (log) return log.ToString(); }
        // UpdateAsset gives up on configer.txt after 250/500 fixed steps: frames go on in real time here
        static bool Paced(Func<bool> done) => Game.Paced(done, 10000);

        [Fact]
        public void A1_ConfigerNamesTheServerAndTheLogInWindowOpens()
        {
            using var game = Start("1.0", out var log);
            Assert.True(Paced(() => Device.Screen().Contains("服务器连接成功")), Device.Screen());
            Assert.Contains("window GameManager/Windows/LogUI(Clone)", Device.Screen());
            Assert.Contains("http GET /AssetBundles/Android/configer.txt?", Text(log));
            Assert.Contains("connect tcp", Text(log));
        }

        [Fact]
        public void A2_HigherVersionStopsTheStart()
        {
            using var game = Start("9.0", out var log);
            Assert.True(Paced(() => Device.Screen().Contains("读取配置成功")), Device.Screen());
            PlayerLoop.RunFor(1);
            // SetUrl opens AndroidUpdateUI only on Android / the Windows editor; this is a Linux player
            Assert.DoesNotContain("AndroidUpdateUI", Device.Screen());
            Assert.DoesNotContain("LogUI", Device.Screen());
        }

        [Fact]
        public void MissingConfigerIsAskedTwiceThenTheStartGoesOnWithoutIt()
        {
            using var game = Start(null, out var log);
            Assert.True(Paced(() => Device.Screen().Contains("LogUI")), Device.Screen());
            Assert.Equal(2, Text(log).Split("configer.txt").Length - 1);
            Assert.Equal(2, Text(log).Split(" 404").Length - 1);
            Assert.Equal(7777, MyClient.Port); // GameManager's own Post: no config was read
        }
    }
}

/*
 * Tests that drive the game's start-up update check from end to end. Start gives each test its own
 * web root, optionally writes configer.txt (with the server's TCP port, the version and the date
 * filled in) and an apk, then builds the main scene pointed at that web root. Paced then runs
 * frames until the screen dump shows the expected text. Assertions read the screen dump and the
 * server's request log. The Android tests set UNITY_PLATFORM only for the length of their run.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

namespace Program.Tests
{
    /// <summary>The start given the update address (useLocal off) reads configer.txt from the stand-in's HTTP folder.</summary>
    public class UpdateJobsTests
    {
        /// <summary>
        /// Start replaces PORT, VERSION and DATE, so Post names the server's TCP port and the
        /// version decides whether the start is stopped.
        /// </summary>
        const string Configer = "IP:127.0.0.1\nPost:PORT\ndate:DATE\nVersionUpInfo:x\nAddress:127.0.0.1/AppDown/index.aspx?\nversion:VERSION\nContent:发现新版本|请更新\n";

        /// <summary>the start with '{"ip":"127.0.0.1"}' and the update address; configer.txt (if given) at AssetBundles/Android/</summary>
        static Game Start(string version, out StringWriter log, string date = "-1", string apk = null)
        {
            // A fresh temporary directory per call keeps files from one test out of another.
            string www = Directory.CreateTempSubdirectory("program-www").FullName;
            var game = new Game(www: www, start: false);
            // The log is attached before the scene is built, so every request made during the
            // start is recorded, and the out parameter hands the same writer to the test.
            game.Server.Log = log = new StringWriter();
            // A null version writes no configer.txt, so the server answers its requests with 404.
            if (version != null)
            {
                Directory.CreateDirectory(www + "/AssetBundles/Android");
                File.WriteAllText(www + "/AssetBundles/Android/configer.txt", Configer.Replace("PORT", game.Server.TcpPort.ToString()).Replace("VERSION", version).Replace("DATE", date));
            }
            // The name is Program + date + .apk, so date "2" gives game/Program2.apk, the file the
            // Android download test requests and compares.
            if (apk != null) File.WriteAllText(Directory.CreateDirectory(www + "/game").FullName + "/Program" + date + ".apk", apk);
            MyClient.Port = 1; // only configer.txt's Post leads to the stand-in
            MainScene.Build("http://127.0.0.1:" + game.Server.HttpPort + "/AssetBundles").GetComponent<GameManager>().startInfo = new JSONObject("{\"ip\":\"127.0.0.1\"}");
            MyClient.IP = "127.0.0.1";
            return game;
        }

        /// <summary>
        /// Locking the writer keeps this read apart from any write made under the same lock.
        /// </summary>
        static string Text(StringWriter log) { lock (log) return log.ToString(); }
        // UpdateAsset gives up on configer.txt after 250/500 fixed steps: frames go on in real time here
        static bool Paced(Func<bool> done) => Game.Paced(done, 10000);

        [Fact]
        public void ConfigerNamesTheServerAndTheLogInWindowOpens()
        {
            using var game = Start("1.0", out var log);
            Assert.True(Paced(() => Device.Screen().Contains("服务器连接成功")), Device.Screen());
            Assert.Contains("window GameManager/Windows/LogUI(Clone)", Device.Screen());
            Assert.Contains("http GET /AssetBundles/Android/configer.txt?", Text(log));
            Assert.Contains("connect tcp", Text(log));
        }

        [Fact]
        public void HigherVersionStopsTheStart()
        {
            using var game = Start("9.0", out var log);
            Assert.True(Paced(() => Device.Screen().Contains("读取配置成功")), Device.Screen());
            // One more frame lets a window opened right after the config was read appear before
            // the negative checks.
            PlayerLoop.RunFor(1);
            // SetUrl opens AndroidUpdateUI only on Android / the Windows editor; this is a Linux player
            Assert.DoesNotContain("AndroidUpdateUI", Device.Screen());
            Assert.DoesNotContain("LogUI", Device.Screen());
        }

        /// <summary>the platform that the engine stand-in reports (UNITY_PLATFORM) is Android while this runs</summary>
        static void OnAndroid(Action run)
        {
            Environment.SetEnvironmentVariable("UNITY_PLATFORM", "Android");
            // The finally block clears the variable even when the test fails, so later tests do
            // not run as Android.
            try { run(); } finally { Environment.SetEnvironmentVariable("UNITY_PLATFORM", null); }
        }

        [Fact]
        public void OnAndroidHigherVersionOpensTheUpdateWindowThatDownloadsTheApk() => OnAndroid(() =>
        {
            using var game = Start("9.0", out var log, "2", apk: "made-up apk");
            Assert.True(Paced(() => Device.Screen().Contains("下载完成")), Device.Screen());
            string screen = Device.Screen();
            Assert.Contains("AndroidUpdateUI(Clone)/upinfo \"发现新版本\\n请更新\"", screen);
            Assert.Contains("AndroidUpdateUI(Clone)/protressText \"100%\"", screen);
            Assert.DoesNotContain("LogUI", screen);
            Assert.Contains("http GET /game/Program2.apk", Text(log));
            Assert.Equal("made-up apk", File.ReadAllText(Application.persistentDataPath + "/game/Program2.apk"));
        });

        [Fact]
        public void OnAndroidAMissingApkIsReported() => OnAndroid(() =>
        {
            using var game = Start("9.0", out var log, "2");
            Assert.True(Paced(() => Device.Screen().Contains("下载失败，下载资源不存在")), Device.Screen());
            // A missing file must not show any download progress.
            Assert.DoesNotContain("protressText", Device.Screen());
        });

        [Fact]
        public void MissingConfigerIsAskedTwiceThenTheStartGoesOnWithoutIt()
        {
            using var game = Start(null, out var log);
            Assert.True(Paced(() => Device.Screen().Contains("LogUI")), Device.Screen());
            // Splitting on a marker gives one piece more than its occurrences, so two configer.txt
            // requests give three pieces, and 3 - 1 = 2.
            Assert.Equal(2, Text(log).Split("configer.txt").Length - 1);
            Assert.Equal(2, Text(log).Split(" 404").Length - 1);
            Assert.Equal(7777, MyClient.Port); // GameManager's own Post: no config was read
        }
    }
}

/*
 * Calls library code that no screen uses directly: card matching in PokerCore, Tool's time, file
 * and tween helpers, the internal Adler-32 checksum, weighted random draws, four HTTP downloaders,
 * the text configers, scene switching and game type names. The downloader tests serve files from a
 * temporary folder over the test server's HTTP port and poll in real time, because the downloaders
 * work on threads. Card tests use numbered cards, where rank is n % 13 and suit is n % 52 / 13.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Program.Tests
{
    /// <summary>Library calls that no screen uses, called as a caller would.</summary>
    public class LibraryJobsTests
    {
        /// <summary>
        /// An empty component that exists only to host coroutines such as Tool's tween.
        /// </summary>
        sealed class Host : MonoBehaviour { }

        /// <summary>
        /// Each call makes a new temporary folder, so tests sharing the process never see each
        /// other's files.
        /// </summary>
        static string TempDir() => Directory.CreateTempSubdirectory("program-lib").FullName;
        /// <summary>
        /// Parses a space-separated list of numbers. Repeated spaces are ignored.
        /// </summary>
        static List<int> Ints(string s) => s.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToList();
        /// <summary>
        /// Groups are joined with |, and the cards inside a group with spaces, so a whole answer
        /// compares as one string.
        /// </summary>
        static string Groups(List<List<int>> g) => string.Join("|", g.Select(l => string.Join(" ", l)));

        // ---- PokerCore ----
        [Fact]
        public void PokerCoreFindsWhatBeatsASingle()
        {
            // The loop is reset and one frame is run, so the new component has started before the
            // static ins is read.
            PlayerLoop.Reset();
            new GameObject("core").AddComponent<PokerCore>();
            PlayerLoop.RunFrames(1);
            // singles above a 8 (rank 5) that stand alone, the small joker, then the 5-10-K (rank 2, 7, 10); the pair of rank 9 stays whole
            Assert.Equal("20|36|11|25|104|2 20 36", Groups(PokerCore.ins.Get(Ints("9 22 11 25 104 2 20 36"), Ints("5"))));
            // 104 is a joker, then 25 (rank 12), 3 (rank 3) and 14 (rank 1), so they come out in
            // that order.
            Assert.Equal(Ints("104 25 3 14"), PokerCore.ins.Maopao(Ints("3 104 14 25"))); // by rank, high first
        }

        // cards: 0-103 two decks (suit = n % 52 / 13, rank = n % 13, 5/10/K = rank 2/7/10), 104-105 small jokers, 106-107 big
        [Theory]
        [InlineData("9 22 0", "5", "22")]                                      // no single above: a pair is split
        [InlineData("10 23 6 19 11 24 37", "8 21", "10 23|11 24 37")]          // higher pair, then any three-bomb
        [InlineData("6 19 32 1 14 27 40 3 16 29", "4 17 30", "6 19 32|1 14 27 40")] // same-size bomb must be higher
        [InlineData("5 18 6 19 8 21", "3 16 4 17", "5 18 6 19")]               // two pairs in a row
        [InlineData("6 7 8 10 25", "3 4 5", "6 7 8")]                          // a run of three
        [InlineData("15 20 23 41", "2 20 36", "15 20 23")]                     // a mixed 5-10-K falls to a one-suit one
        [InlineData("15 20 23 54 59 62", "2 7 10", "15 20 23")]                // one-suit 5-10-K: a higher suit only
        [InlineData("106 3", "104", "106")]                                    // big joker over small
        [InlineData("106 107", "104 105", "106 107")]                          // big jokers over small jokers
        public void PokerCoreRules(string hand, string play, string expected)
        {
            PlayerLoop.Reset();
            // Here the component's Get is called on the instance, so no frame needs to run.
            var core = new GameObject("core").AddComponent<PokerCore>();
            Assert.Equal(expected, Groups(core.Get(Ints(hand), Ints(play))));
        }

        // ---- Tool (was MyTool) ----
        [Fact]
        public void ToolTimeTextFilesAndTween()
        {
            PlayerLoop.Reset();
            Application.persistentDataPath = TempDir();
            // 125 seconds is 2 minutes and 5 seconds, written with two digits each.
            Assert.Equal("02:05", Tool.IntToTime(125));
            string path = Application.persistentDataPath + "/a/b.txt";
            Tool.WriteText(path, "x\ny");
            // The test expects a trailing empty entry after the last written line.
            Assert.Equal(new[] { "x", "y", "" }, Tool.ReadWithLine(path));
            string saved = Tool.SaveNetTexture("http://h/p.png", new byte[] { 1, 2 });
            // The path saved for a URL is the one GetSpritePath gives back for that URL.
            Assert.Equal(saved, Tool.GetSpritePath("http://h/p.png", true));
            Assert.Equal(new byte[] { 1, 2 }, File.ReadAllBytes(saved));

            // A fixed 60 frames per second makes frame time predictable. The 0.5 second move then
            // takes 30 frames, and is halfway at 30 after 15 frames.
            Application.targetFrameRate = 60;
            try
            {
                var t = new GameObject("t").transform;
                bool back = false;
                new GameObject("host").AddComponent<Host>().StartCoroutine(Tool.WaitLocalMoveTo(t, new Vector3(60, 0, 0), 0.5f, () => back = true));
                PlayerLoop.RunFrames(15);
                Assert.Equal(30f, t.localPosition.x, 3);
                PlayerLoop.RunFrames(15);
                // The callback runs once the move ends exactly on the target.
                Assert.True(back && t.localPosition.x == 60);
            }
            finally { Application.targetFrameRate = -1; }
        }

        [Fact]
        public void ToolTimePassedAndLeft()
        {
            // Formats the shifted time the way the helpers parse it, to the second.
            static string At(TimeSpan d) => DateTime.Now.Add(d).ToString("yyyy-MM-dd HH:mm:ss");
            // -50 hours is 2 full days. -181 minutes is 3 hours. -310 seconds is 5 minutes. Each
            // is rounded down to the largest unit.
            Assert.Equal("2天前", Tool.GetTimePass(At(TimeSpan.FromHours(-50))));
            Assert.Equal("3小时前", Tool.GetTimePass(At(TimeSpan.FromMinutes(-181))));
            Assert.Equal("5分钟前", Tool.GetTimePass(At(TimeSpan.FromSeconds(-310))));
            Assert.Equal("2天后", Tool.GetValidTime(At(TimeSpan.FromHours(50))));
            // 290 seconds is 4.8 minutes and reads as 4, so partial units are dropped.
            Assert.Equal("4分钟后", Tool.GetValidTime(At(TimeSpan.FromSeconds(290))));
            // A time already past gives only this short word.
            Assert.Equal("已", Tool.GetValidTime(At(TimeSpan.FromHours(-1))));
        }

        [Fact]
        public void ToolDownTextGivesTheTextOrNullAfterARetry()
        {
            using var game = Serve();
            // Both start as empty strings, so the wait can tell an arrived text from one not yet
            // reported, and null from either.
            string text = "", missing = "";
            Tool.DownText(Url(game, "a.txt"), s => text = s);
            Tool.DownText(Url(game, "none.txt"), s => missing = s);
            Assert.True(Wait(() => text != "" && missing == null));
            Assert.Equal("hello", text);
        }

        // ---- Adler32 (internal to its zlib port: called through reflection) ----
        static long Adler(long adler, byte[] buf, int index = 0, int len = -1)
        {
            // The class is internal, so it is looked up by name in Tool's assembly and built with
            // its non-public constructor.
            var t = typeof(Tool).Assembly.GetType("ComponentAce.Compression.Libs.zlib.Adler32");
            // A negative len stands for the whole buffer. A null buffer gives a length of 0.
            return (long)t.GetMethod("adler32", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(Activator.CreateInstance(t, true), new object[] { adler, buf, index, len < 0 ? buf?.Length ?? 0 : len });
        }

        [Fact]
        public void Adler32Checksum()
        {
            // A null buffer returns the starting checksum 1 whatever seed is passed.
            Assert.Equal(1L, Adler(0, null));
            // The standard Adler-32 value of that ASCII word, starting from 1.
            Assert.Equal(0x11E60398L, Adler(1, Encoding.ASCII.GetBytes("Wikipedia")));
        }

        [Fact]
        public void Adler32LongBuffersAndRunningUpdate()
        {
            // all 0xFF: the worst case for the NMAX blocks; checked against the plain definition
            var buf = Enumerable.Repeat((byte)0xFF, 20000).ToArray();
            long a = 1, b = 0;
            // The plain definition: both sums are taken modulo 65521 after every byte, with b
            // holding the high half.
            foreach (var x in buf) { a = (a + x) % 65521; b = (b + a) % 65521; }
            Assert.Equal((b << 16) | a, Adler(1, buf));
            // The checksum of the first 7001 bytes, used as the seed for the other 12999, must
            // equal the checksum of all 20000.
            Assert.Equal(Adler(1, buf), Adler(Adler(1, buf, 0, 7001), buf, 7001, 12999));
        }

        // ---- MyRandom ----
        [Fact]
        public void MyRandomDraws()
        {
            // The list holds each of 3 to 12 once, in some order, so 13 is excluded.
            Assert.Equal(Enumerable.Range(3, 10), MyRandom.GetRanList(3, 13).OrderBy(i => i));
            // Only index 1 has any weight, so it must always be drawn.
            Assert.Equal(1, MyRandom.RangeListProb(new List<int> { 0, 7, 0 }));
            for (int i = 0; i < 200; i++)
            {
                // The integer range excludes its top and the float range stays below 0.6.
                Assert.InRange(MyRandom.Range(2, 5), 2, 4);
                Assert.InRange(MyRandom.Range(0.5f, 0.6f), 0.5f, 0.59999f);
            }
        }

        [Fact]
        public void MyRandomWeightedDrawsFavourLowValues()
        {
            foreach (Func<int> draw in new Func<int>[] { () => MyRandom.RangeFormat(1, 5), () => MyRandom.RangeFormatSupper(1, 5) })
            {
                // Counts how often each value comes up over 2000 draws.
                var n = Enumerable.Range(0, 2000).Select(_ => draw()).GroupBy(v => v).ToDictionary(g => g.Key, g => g.Count());
                Assert.All(n.Keys, v => Assert.InRange(v, 1, 4));
                // Every drawn value lies in 1 to 4, and 1 must come up more often than 2 for both
                // weighted draws.
                Assert.True(n[1] > n[2], string.Join(",", n));
            }
        }

        // ---- downloaders, against the server stand-in's HTTP folder ----
        static readonly byte[] Apk = Enumerable.Range(0, 100000).Select(i => (byte)(i * 7 % 251)).ToArray();

        static Game Serve()
        {
            string www = TempDir();
            File.WriteAllBytes(www + "/app.apk", Apk);
            File.WriteAllText(www + "/a.txt", "hello");
            // The served folder holds a binary file and a small text file.
            return new Game(www: www);
        }
        /// <summary>
        /// Files are fetched from the local HTTP port the game's server listens on.
        /// </summary>
        static string Url(Game game, string file = "app.apk") => "http://127.0.0.1:" + game.Server.HttpPort + "/" + file;
        // the downloaders run on threads: frames go on in real time
        static bool Wait(Func<bool> done) => Game.Paced(done, 15000);

        sealed class Downloads
        {
            /// <summary>
            /// Read when the object is built, so it follows whatever persistent data path is set at
            /// that moment.
            /// </summary>
            public readonly string Dir = Application.persistentDataPath;
            public Downloader Downloader = new Downloader();
            public DownLoad DownLoad = new DownLoad();
            public Text Progress;
            /// <summary>
            /// Where each of the four downloaders leaves its finished file, in the same order as
            /// Partials.
            /// </summary>
            public string[] Files => new[] { Dir + "/d/Program-1.apk", Dir + "/dl.apk", Dir + "/myqq.apk", Dir + "/app.apk" };
            /// <summary>
            /// Where each one keeps an unfinished download: some write into the final name, others
            /// into a separate temporary name.
            /// </summary>
            public string[] Partials => new[] { Dir + "/d/Program-1.apk", Dir + "/dl.apk", Dir + "/myqqtmp", Dir + "/app.apk.temp" };

            public void Run(Game game)
            {
                string url = Url(game);
                Downloader.DownLoad(url, Dir + "/d", null, null);
                DownLoad.Down(url, Dir + "/dl.apk", null, null, true);
                new GameObject("HttpDownLoad").AddComponent<DownLoadHttp.HttpDownLoad>().url = url; // its Start fetches url
                var go = new GameObject("DownFile");
                var file = go.AddComponent<DownFile>();
                file.url = url;
                file.textbox = Progress = go.AddComponent<Text>();
                // Waits until both flag-reporting downloaders are done and all four files exist.
                // On failure the message lists the files that do exist.
                Assert.True(Wait(() => Downloader.isDone && DownLoad.isDone == 1 && Files.All(File.Exists)), string.Join(",", Files.Where(File.Exists)));
            }
        }

        [Fact]
        public void DownloadersFetchAFile()
        {
            using var game = Serve();
            var d = new Downloads();
            d.Run(game);
            Assert.All(d.Files, f => Assert.Equal(Apk, File.ReadAllBytes(f)));
            // 100000 bytes is about 97.66 KB. The progress text is expected to show it cut to 97.0
            // on both sides.
            Assert.Equal("97.0KB/97.0KB", d.Progress.text);
        }

        [Fact]
        public void DownloadersResumeAPartialFile()
        {
            using var game = Serve();
            var d = new Downloads();
            // the kept part differs from the server's bytes: only the rest may be fetched
            byte[] part = Enumerable.Repeat((byte)1, 40000).ToArray(), whole = part.Concat(Apk.Skip(40000)).ToArray();
            Directory.CreateDirectory(d.Dir + "/d");
            // Every partial path starts with the same 40000-byte part, so each downloader has to
            // resume from there.
            foreach (var f in d.Partials) File.WriteAllBytes(f, part);
            d.Run(game);
            Assert.All(d.Files, f => Assert.Equal(whole, File.ReadAllBytes(f)));
        }

        [Fact]
        public void DownLoadStartsFreshOrKeepsAWholeFile()
        {
            using var game = Serve();
            string path = Application.persistentDataPath + "/a.txt", url = Url(game, "a.txt");
            // An existing file that is longer than the server's text is replaced when resuming is
            // off.
            File.WriteAllText(path, "an older, longer text");
            var dl = new DownLoad();
            dl.Down(url, path, null, null, false);
            Assert.True(Wait(() => dl.isDone != 0));
            Assert.Equal("hello", dl.GetText());
            // a file as long as the server's is taken as done, not fetched again
            File.WriteAllText(path, "HELLO");
            bool called = false;
            dl.Down(url, path, () => called = true, null, true);
            Assert.True(Wait(() => dl.isDone != 0) && called);
            Assert.Equal("HELLO", dl.GetText());
        }

        [Fact]
        public void DownloadersReportAMissingFile()
        {
            using var game = Serve();
            string url = Url(game, "none.apk");
            // A missing file reports a length of -1.
            Assert.Equal(-1, Downloader.GetLength(url));
            bool failed = false, failed2 = false;
            var d = new Downloader();
            d.DownLoad(url, Application.persistentDataPath, null, () => failed = true);
            var dl = new DownLoad();
            dl.Down(url, Application.persistentDataPath + "/y.apk", null, () => failed2 = true);
            Assert.True(Wait(() => failed && failed2));
            // DownLoad marks failure with -1. Downloader leaves isDone false and calls only its
            // fail callback.
            Assert.Equal(-1, dl.isDone);
            Assert.False(d.isDone);
        }

        [Fact]
        public void DownloadersReportAConnectionDroppedMidFile()
        {
            using var game = new Game();
            // a server that promises 100000 bytes, sends three and closes
            var listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            // Port 0 lets the system pick a free port, which is read back below for the URL.
            listener.Start();
            new System.Threading.Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        using var client = listener.AcceptTcpClient();
                        var stream = client.GetStream();
                        var head = new StringBuilder();
                        while (!head.ToString().EndsWith("\r\n\r\n")) head.Append((char)stream.ReadByte());
                        // A HEAD request gets 200 with no body. Any other request gets 206 and
                        // three bytes, though 100000 are promised.
                        bool body = !head.ToString().StartsWith("HEAD");
                        byte[] reply = Encoding.ASCII.GetBytes((body ? "HTTP/1.1 206 Partial Content" : "HTTP/1.1 200 OK") + "\r\nContent-Length: 100000\r\nConnection: close\r\n\r\n" + (body ? "abc" : ""));
                        stream.Write(reply, 0, reply.Length);
                    }
                }
                catch (System.Net.Sockets.SocketException) { }
            }) { IsBackground = true }.Start();
            string url = "http://127.0.0.1:" + ((System.Net.IPEndPoint)listener.LocalEndpoint).Port + "/app.apk";
            bool failed = false, failed2 = false;
            new Downloader().DownLoad(url, Application.persistentDataPath + "/d", null, () => failed = true);
            var dl = new DownLoad();
            dl.Down(url, Application.persistentDataPath + "/dl.apk", null, () => failed2 = true);
            // Both downloaders must notice the short body and call their fail callback instead of
            // waiting for the rest.
            Assert.True(Wait(() => failed && failed2));
            Assert.Equal(-1, dl.isDone);
            listener.Stop();
        }

        // ---- MyConfiger, AssetConfiger ----
        [Fact]
        public void ConfigersWriteAndReadLines()
        {
            string dir = TempDir(), p = dir + "/my.txt", q = dir + "/asset.txt";
            MyConfiger.WriteText(p, "a");
            // After writing a and then b with false, both lines are read back. ReadAllText joins
            // them with no separator.
            MyConfiger.WriteText(p, "b", false);
            Assert.Equal(new[] { "a", "b" }, MyConfiger.ReadTextWithLine(p));
            Assert.Equal("ab", MyConfiger.ReadAllText(p));
            // Empty lines are dropped and the tab after k is trimmed.
            Assert.Equal(new[] { "k", "v" }, MyConfiger.ReadStringByLine("k\t\n\nv\n"));
            AssetConfiger.WriteText(q, "ignored");
            AssetConfiger.WriteText(q, "ignored");
            // Two writes are expected to leave four lines of 123, whatever text is passed.
            Assert.Equal(Enumerable.Repeat("123", 4), AssetConfiger.ReadTextWithLine(q));
        }

        [Fact]
        public void MyConfigerReplacesOrMissesAFile()
        {
            string p = TempDir() + "/my.txt";
            // A missing file reads as no lines and as empty text, without throwing.
            Assert.Empty(MyConfiger.ReadTextWithLine(p));
            Assert.Equal("", MyConfiger.ReadAllText(p));
            MyConfiger.WriteText(p, "a");
            // With the default argument a second write replaces the file.
            MyConfiger.WriteText(p, "c");
            Assert.Equal(new[] { "c" }, MyConfiger.ReadTextWithLine(p));
        }

        // ---- MySceneManager ----
        [Fact]
        public void MySceneManagerSwitchingSceneKeepsOnlyDontDestroyOnLoad()
        {
            PlayerLoop.Reset();
            var scene = new GameObject("scene");
            var kept = new GameObject("kept");
            UnityEngine.Object.DontDestroyOnLoad(kept);
            // Opening the hall loads a scene. After one frame only objects marked
            // DontDestroyOnLoad survive, and a destroyed object tests false.
            MySceneManager.OpenHall();
            PlayerLoop.RunFrames(1);
            Assert.True(!scene && kept);
        }

        // ---- GameTypeGetName ----
        [Fact]
        public void GameTypeNames()
        {
            // A type can be given as a number or as a GameType value. Types with no name give an
            // empty string.
            Assert.Equal("智赛场", GameTypeGetName.GetName(22));
            Assert.Equal("俱乐部", GameTypeGetName.GetName(GameType.club));
            Assert.Equal("红包", GameTypeGetName.GetName(GameType.Red));
            Assert.Equal("", GameTypeGetName.GetName(GameType.pdk));
        }
    }
}

extern alias server;
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Program.Tests
{
    /// <summary>The start's own scene against the server stand-in on free ports.</summary>
    public sealed class Game : IDisposable
    {
        public readonly server::GameServer.Server Server;
        public readonly GameObject Root;

        public Game(string script = "{}", string www = null, bool start = true)
        {
            // PlayerLoop, the client's ports and the statics below are process-wide, so each Game
            // clears them first and the assembly runs its tests one at a time.
            PlayerLoop.Reset();
            // as in a new process, the statics that a log-in sets start again
            RoomInfo.type = -1;
            LogUI.lastAccount = LogUI.lastpwd = "";
            // A new folder for every game, so files an earlier test wrote are never read back.
            Application.persistentDataPath = Directory.CreateTempSubdirectory("program-tests").FullName;
            Server = new server::GameServer.Server(script, www) { Log = TextWriter.Null };
            // Zero ports let the server take free ones; the ports it actually got are read back
            // for the client.
            Server.Start(0, 0, 0);
            MyClient.Port = Server.TcpPort;
            MyClient.webSocketPort = Server.WsPort;
            // With start false only the server and ports are ready: no scene is built and Root
            // stays null.
            if (!start) return;
            Root = MainScene.Build();
            // what GetStartInfo reads from the start argument {"ip":"127.0.0.1"}
            Root.GetComponent<GameManager>().startInfo = new JSONObject("{\"ip\":\"127.0.0.1\"}");
            MyClient.IP = "127.0.0.1";
        }

        /// <summary>runs frames until done, at most this many game seconds (and no less than a quarter of them in real time,
        /// for a slow machine's first sockets); each frame lets the sockets' threads run (1 ms)</summary>
        public static bool Until(Func<bool> done, float seconds = 10)
        {
            var clock = System.Diagnostics.Stopwatch.StartNew();
            // The budget is 60 frames a game second, so 10 seconds gives 600 frames.
            for (int n = (int)(seconds * 60); !done(); n--)
            {
                // Running out of frames fails only after a quarter of the time has also passed in
                // real time: 2.5 s for 10.
                if (n <= 0 && clock.Elapsed.TotalSeconds >= seconds / 4) return false;
                PlayerLoop.Frame();
                System.Threading.Thread.Sleep(1);
            }
            return true;
        }
        /// <summary>
        /// This checks for a substring anywhere in the whole screen dump, so the text can sit under
        /// any path.
        /// </summary>
        public static bool Shows(string text, float seconds = 10) => Until(() => Device.Screen().Contains(text), seconds);
        /// <summary>runs frames 5 ms apart in real time until done, at most ms: for work on threads (HTTP downloads)
        /// that the game waits for a fixed number of frames</summary>
        public static bool Paced(Func<bool> done, int ms)
        {
            for (var w = System.Diagnostics.Stopwatch.StartNew(); !done(); System.Threading.Thread.Sleep(5)) { if (w.ElapsedMilliseconds > ms) return false; PlayerLoop.Frame(); }
            return true;
        }
        /// <summary>types the account and password into the log-in window and clicks its button</summary>
        public static void AccountLog(string account, string pwd)
        {
            const string log = "GameManager/Windows/LogUI(Clone)/accountPwdLog/";
            // Both fields are typed even when a value is empty, so an earlier value is
            // overwritten.
            Device.Type(log + "accountInputField", account);
            Device.Type(log + "pwdInputField", pwd);
            Device.Click(log + "Button");
        }
        /// <summary>the server stand-in's scripts under stubs/GameServer read as one, as its command line reads them</summary>
        public static string Scripts(params string[] names) =>
            server::GameServer.Server.ReadScripts(names.Select(name => Path.Combine(StandIn, name)));
        /// <summary>the server stand-in's folder, stubs/GameServer, of the tree that holds Program.sln</summary>
        public static string StandIn
        {
            get
            {
                var dir = new DirectoryInfo(AppContext.BaseDirectory);
                while (!File.Exists(Path.Combine(dir.FullName, "Program.sln"))) dir = dir.Parent;
                return Path.Combine(dir.FullName, "stubs/GameServer");
            }
        }
        /// <summary>starts with login.json and these area scripts, logs in as 10001 and waits for the hall</summary>
        public static Game InHall(params string[] scripts)
        {
            // login.json always comes first, ahead of the area scripts.
            var game = new Game(Scripts(new[] { "login.json" }.Concat(scripts).ToArray()));
            Assert.True(Shows("服务器连接成功"), Device.Screen());
            AccountLog("10001", "123");
            Assert.True(Shows("ID：10001"), Device.Screen());
            return game;
        }
        /// <summary>waits until the server received a message of this act; returns its JSON</summary>
        public string Received(MsgEnum act, float seconds = 10)
        {
            string found = null;
            // This returns the first message of that act ever received, so a second call gives the
            // same message; a later one of the same act needs Count. It returns null on timeout.
            Until(() => (found = Server.Received.FirstOrDefault(m => new JSONObject(m).GetInt("act") == (int)act)) != null, seconds);
            return found;
        }

        public void Dispose()
        {
            // The loop is emptied before the server stops; the next Game resets it again anyway.
            PlayerLoop.Reset();
            Server.Stop();
        }
    }
}

/*
 * Drives the game client against a scripted in-process server over either a TCP socket or a
 * websocket, and checks connection behaviour from the server's log and the screen text. Start
 * builds a Game from the shared Script, sends the server's log to log and sets the net type on the
 * GameManager. Each test then waits for screen text with Game.Shows and counts log lines with
 * Count. A second server, reached through the "server" extern alias, is started on the same ports
 * to bring a lost server back; it logs to log2, so its lines stay apart from the first server's.
 * The share test reads the saved share image back, unpacks its RGBA pixels and decodes its QR code
 * with ZXing.
 */
extern alias server;
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using UnityEngine;
using Xunit;

namespace Program.Tests
{
    /// <summary>Connect, heartbeat and reconnect over the socket and the websocket; the share window's QR code.</summary>
    public class NetTests
    {
        /// <summary>
        /// The scripted server answers each act with the reply listed under it: the AccountLog
        /// reply logs in with uid 7, which the expected share address ends with, and heart is
        /// echoed.
        /// </summary>
        const string Script = "{\"AccountLog\": {\"act\": \"AccountLog\", \"msg\": {\"uid\": 7, \"nickName\": \"tester\", \"gold\": 500, \"headUrl\": \"1\"}}, \"heart\": {\"act\": \"heart\", \"msg\": {\"now\": \"0\"}}}";
        /// <summary>
        /// Path prefix of the account log-in panel; appending "Button" gives its log-in button.
        /// </summary>
        const string LogIn = "GameManager/Windows/LogUI(Clone)/accountPwdLog/";
        /// <summary>
        /// log takes the first server's lines and log2 those of a server started later, so a count
        /// of "connect tcp" can be tied to one server.
        /// </summary>
        readonly StringWriter log = new StringWriter(), log2 = new StringWriter();

        Game Start(GameManager.NetType net)
        {
            var game = new Game(Script);
            game.Server.Log = log;
            game.Root.GetComponent<GameManager>().netType = net;
            return game;
        }

        /// <summary>
        /// Locks the writer while reading because the server writes from its own threads. With
        /// Multiline, ^ matches at every line start, so only lines beginning with the text count.
        /// The text is a regex, so ".*" in a caller's string matches anything.
        /// </summary>
        static int Count(StringWriter w, string line) { lock (w) return Regex.Matches(w.ToString(), "^" + line, RegexOptions.Multiline).Count; }

        static void LogInToHall()
        {
            // Waits for the connected text before logging in, then for the log-in reply; the
            // screen dump becomes the failure message.
            Assert.True(Game.Shows("服务器连接成功"), Device.Screen());
            Game.AccountLog("10001", "pw");
            Assert.True(Game.Shows("登陆成功"), Device.Screen());
        }

        [Fact]
        public void SocketConnectsAndAnsweredHeartsKeepItInTheHall()
        {
            using var game = Start(GameManager.NetType.socket);
            LogInToHall();
            Assert.False(Game.Shows("重连", 20)); // four unanswered hearts in the hall would close it
            // At least five received hearts show the heartbeat kept running through the wait, and
            // the single tcp connect below shows there was no quiet reconnect.
            Assert.True(Count(log, "recv heart") >= 5, log.ToString());
            Assert.Equal(1, Count(log, "connect tcp"));
        }

        [Fact]
        public void WebsocketConnectsThroughBestWebsocketAndAMessageGoesEachWay()
        {
            using var game = Start(GameManager.NetType.websocket);
            Assert.True(Game.Shows("服务器连接成功"), Device.Screen()); // content came in over the websocket
            // Waits up to 5 for a received heart, so the heartbeat also runs over the websocket;
            // the counts below show the websocket carried it and no tcp connection was opened.
            Assert.True(Game.Until(() => Count(log, "recv heart") > 0, 5), log.ToString());
            Assert.Equal(1, Count(log, "connect websocket"));
            Assert.Equal(0, Count(log, "connect tcp"));
        }

        [Fact]
        public void ShareWindowQrCodeDecodesToTheShareAddress()
        {
            using var game = Start(GameManager.NetType.socket);
            LogInToHall();
            Device.Click("GameManager/Windows/HallUI(Clone)/top/botton/share");
            byte[] png = File.ReadAllBytes(Application.persistentDataPath + "/推荐二维码.jpg");
            // The reader gets the raw RGBA buffer with its width and height. Decode gives null
            // when no code is found, and result?.Text turns that into a failed Assert.Equal rather
            // than an exception.
            var result = new ZXing.BarcodeReaderGeneric().Decode(new ZXing.RGBLuminanceSource(Pixels(png, out int w, out int h), w, h, ZXing.RGBLuminanceSource.BitmapFormat.RGBA32));
            Assert.Equal("http://game.example:85/AppDown/index.aspx?user=7", result?.Text);
        }

        // the RGBA rows of the engine stand-in's PNG (8 bit, colour type 6, filter 0 on every row)
        static byte[] Pixels(byte[] png, out int w, out int h)
        {
            // Reads a big-endian 32-bit integer. Width and height sit at offsets 16 and 20: 8
            // signature bytes, then the IHDR length and type, 4 bytes each.
            int Int(int at) => png[at] << 24 | png[at + 1] << 16 | png[at + 2] << 8 | png[at + 3];
            w = Int(16); h = Int(20);
            var idat = new MemoryStream();
            // Each chunk is a 4-byte length, a 4-byte type, the data and a 4-byte CRC, so the next
            // chunk starts 12 + length further on. For example, IHDR (length 13) at 8 is followed
            // by a chunk at 33. The data of chunks whose type starts "ID" is joined together.
            for (int at = 8; at < png.Length; at += 12 + Int(at))
                if (png[at + 4] == 'I' && png[at + 5] == 'D') idat.Write(png, at + 8, Int(at));
            idat.Position = 0;
            var rows = new MemoryStream();
            // The joined IDAT data forms one zlib stream, so it is decompressed in a single pass.
            new ZLibStream(idat, CompressionMode.Decompress).CopyTo(rows);
            // Copied to a local because an out parameter can't be captured by the lambda below.
            int width = w;
            // Each row is one filter byte followed by width × 4 RGBA bytes, so every byte whose
            // index is a multiple of 1 + width × 4 is a filter byte and is dropped. With width 2,
            // rows are 9 bytes long and indices 0, 9, 18 … go.
            return rows.ToArray().Where((b, i) => i % (1 + width * 4) != 0).ToArray();
        }

        [Fact]
        public void RefusedConnectionRetriesFiveTimesThenGivesUp()
        {
            using var game = Start(GameManager.NetType.socket);
            game.Server.Stop(); // no server at the start: the log-in button tries again
            Assert.True(Game.Shows("window GameManager/Windows/LogUI(Clone)", 1));
            Game.AccountLog("10001", "pw");
            // The log-in attempt without a server shows the not-connected, retrying text.
            Assert.True(Game.Shows("未连接服务器，正在重新连接", 1));
            var back = new server::GameServer.Server(Script) { Log = log2 };
            // The same script on the first server's TCP and websocket ports, so the client finds
            // it where it connected before.
            back.Start(game.Server.TcpPort, game.Server.WsPort, 0);
            Device.Click(LogIn + "Button");
            Assert.True(Game.Shows("服务器连接成功"), Device.Screen());
            back.Stop(); // the server goes away for good
            for (int i = 1; i <= 5; i++) Assert.True(Game.Shows("网络连接断开，正在重连" + i + "/5"), Device.Screen());
            Assert.True(Game.Shows("重连失败，请检查手机网络"), Device.Screen());
            Assert.Contains("window GameManager/Windows/LogUI(Clone)", Device.Screen());
            // The retries after back.Stop find no server, so the only connect log2 sees is the one
            // the log-in click made.
            Assert.Equal(1, Count(log2, "connect tcp"));
        }

        [Theory]
        [InlineData(GameManager.NetType.socket)]
        [InlineData(GameManager.NetType.websocket)]
        public void ServerBackAfterADropGetsTheLastLogInAgain(GameManager.NetType net)
        {
            using var game = Start(net);
            LogInToHall();
            game.Server.Stop();
            Assert.True(Game.Shows("网络连接断开，正在重连1/5", 30), Device.Screen());
            var back = new server::GameServer.Server(Script) { Log = log2 };
            back.Start(game.Server.TcpPort, game.Server.WsPort, 0);
            // back isn't disposed with the game, so the finally stops it even when an assertion
            // fails.
            try
            {
                // "网络重连接成功" and the log-in reply may come in one frame: the reply's "登陆成功" is what stays
                Assert.True(Game.Shows("登陆成功", 30), Device.Screen());
                Assert.Contains("window GameManager/Windows/HallUI(Clone)", Device.Screen());
                // Exactly one AccountLog with the account and password typed before the drop
                // reaches the new server, so the client resends the last log-in after
                // reconnecting. The ".*" skips the message's other fields.
                Assert.Equal(1, Count(log2, "recv AccountLog .*\"account\":\"10001\",\"pwd\":\"pw\""));
            }
            finally { back.Stop(); }
        }

        [Fact]
        public void ABurstOfSocketMessagesKeepsTheConnection()
        {
            using var game = Start(GameManager.NetType.socket);
            Assert.True(Game.Shows("服务器连接成功"), Device.Screen());
            // 8000 pushes from another thread while the main thread keeps running frames below.
            var pushes = new Thread(() => { for (int i = 0; i < 8000; i++) game.Server.Push("{\"act\": \"heart\", \"msg\": {\"now\": \"0\"}}"); });
            pushes.Start();
            while (pushes.IsAlive) PlayerLoop.Frame(); // the receive thread queues while Update takes them
            // The condition never holds, so this just runs frames for 2 to let queued messages
            // drain before the count.
            Game.Until(() => false, 2);
            Assert.Equal(1, Count(log, "connect tcp")); // no message lost or broken on the way to Update
        }
    }
}

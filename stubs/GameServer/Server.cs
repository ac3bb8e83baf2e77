// Stand-in game server (not the real one, and it computes no game rules): it lets the client's code run.
// On 127.0.0.1 it takes TCP clients with the game's own framing (Message), websocket clients at /WebClient,
// greets each with {"act": content, "msg": {}}, logs every message it receives, answers from a reply script
// (for a received act, the messages to send back), pushes messages on request, and serves a folder over HTTP
// (with Range, for the game's resuming downloaders).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Net.WebSockets;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public class Server
    {
        /// <summary>Every message received from a client, as its JSON text, in order.</summary>
        public readonly ConcurrentQueue<string> Received = new ConcurrentQueue<string>();
        public TextWriter Log = Console.Out;
        public int TcpPort { get; private set; }
        public int WsPort { get; private set; }
        public int HttpPort { get; private set; }

        readonly string www;
        Dictionary<int, JObject[]> replies = new Dictionary<int, JObject[]>();
        readonly List<Conn> clients = new List<Conn>();
        readonly List<TcpListener> listeners = new List<TcpListener>();

        class Conn { public Action<string> Send; public Action Close; }

        /// <param name="script">the reply script's JSON text: {"ActName or number": [{"act": name or number, "msg": {...}}, ...]}</param>
        /// <param name="www">the folder served over HTTP</param>
        public Server(string script = null, string www = null)
        {
            if (script != null) Load(script);
            this.www = www;
        }

        /// <summary>Reads several script files as one script: a later file's reply to an act replaces an earlier one's.</summary>
        public static string ReadScripts(IEnumerable<string> files)
        {
            var all = new JObject();
            foreach (var file in files)
                foreach (var p in JObject.Parse(File.ReadAllText(file)).Properties()) all[p.Name] = p.Value;
            return all.ToString();
        }

        /// <summary>Replaces the reply script.</summary>
        public void Load(string script)
        {
            var r = new Dictionary<int, JObject[]>();
            foreach (var p in JObject.Parse(script).Properties())
                r[Act(p.Name)] = (p.Value is JArray a ? a.Cast<JObject>() : new[] { (JObject)p.Value }).Select(Normal).ToArray();
            replies = r;
        }

        /// <summary>Listens on 127.0.0.1; a port of 0 takes a free one (see TcpPort, WsPort, HttpPort).</summary>
        public void Start(int tcpPort = 6688, int wsPort = 6684, int httpPort = 6690)
        {
            TcpPort = Listen(tcpPort, tc => _ = ServeTcp(tc));
            WsPort = Listen(wsPort, tc => _ = ServeWs(tc));
            HttpPort = Listen(httpPort, ServeHttp);
        }

        public void Stop()
        {
            lock (listeners) listeners.ForEach(l => l.Stop());
            lock (clients) clients.ToList().ForEach(c => c.Close());
        }

        /// <summary>Sends a message {"act": name or number, "msg": {...}} to every connected client.</summary>
        public void Push(string json)
        {
            var m = Normal(JObject.Parse(json));
            lock (clients) clients.ToList().ForEach(c => Send(c, m));
        }

        static int Act(JToken act) => (int)Enum.Parse<MsgEnum>((string)act);
        static string Name(JToken act) => ((MsgEnum)(int)act).ToString();

        static JObject Normal(JObject m)
        {
            var c = (JObject)m.DeepClone();
            c["act"] = Act(c["act"]);
            if (c["msg"] == null) c["msg"] = new JObject();
            return c;
        }

        void Print(string line) { lock (Log) Log.WriteLine(line); }

        void Send(Conn c, JObject m)
        {
            string text = m.ToString(Newtonsoft.Json.Formatting.None);
            Print("send " + Name(m["act"]) + " " + text);
            try { lock (c) c.Send(text); } catch (Exception e) { Print("send failed: " + e.Message); }
        }

        void Opened(Conn c, string kind)
        {
            Print("connect " + kind);
            lock (clients) clients.Add(c);
            Send(c, new JObject { ["act"] = (int)MsgEnum.content, ["msg"] = new JObject() });
        }

        void Closed(Conn c, string kind)
        {
            lock (clients) clients.Remove(c);
            c.Close();
            Print("close " + kind);
        }

        void OnMessage(Conn c, string text)
        {
            Received.Enqueue(text);
            try
            {
                var act = JObject.Parse(text)["act"];
                Print("recv " + Name(act) + " " + text);
                if (replies.TryGetValue((int)act, out var answer))
                    foreach (var m in answer) Send(c, m);
            }
            catch (Exception e) { Print("recv (unreadable: " + e.Message + ") " + text); }
        }

        int Listen(int port, Action<TcpClient> serve)
        {
            var l = new TcpListener(IPAddress.Loopback, port);
            l.Start();
            lock (listeners) listeners.Add(l);
            Task.Run(async () =>
            {
                while (true)
                {
                    TcpClient tc;
                    try { tc = await l.AcceptTcpClientAsync(); } catch (Exception) { return; }
                    _ = Task.Run(() => serve(tc));
                }
            });
            return ((IPEndPoint)l.LocalEndpoint).Port;
        }

        async Task ServeTcp(TcpClient tc)
        {
            var socket = tc.Client;
            var msg = new Message();
            var c = new Conn { Send = t => socket.Send(Message.PackData(t)), Close = tc.Close };
            Opened(c, "tcp");
            try
            {
                int n;
                while ((n = await socket.ReceiveAsync(new ArraySegment<byte>(msg.data, msg.startIndex, msg.RemainSize), SocketFlags.None)) > 0)
                    msg.ReadMessage(n, t => OnMessage(c, t));
            }
            catch (Exception) { }
            Closed(c, "tcp");
        }

        async Task ServeWs(TcpClient tc)
        {
            var stream = tc.GetStream();
            var (_, path, head) = ReadHead(stream);
            // Only the path and Sec-WebSocket-Key are checked. RFC 6455 also has the server check
            // the Upgrade, Connection and Sec-WebSocket-Version headers.
            if (path != "/WebClient" || !head.TryGetValue("sec-websocket-key", out var key))
            {
                Write(stream, "HTTP/1.1 404 Not Found\r\nContent-Length: 0\r\nConnection: close\r\n\r\n");
                tc.Close();
                return;
            }
            string accept = Convert.ToBase64String(SHA1.HashData(Encoding.ASCII.GetBytes(key + "258EAFA5-E914-47DA-95CA-C5AB0DC85B11")));
            Write(stream, "HTTP/1.1 101 Switching Protocols\r\nUpgrade: websocket\r\nConnection: Upgrade\r\nSec-WebSocket-Accept: " + accept + "\r\n\r\n");
            var ws = WebSocket.CreateFromStream(stream, new WebSocketCreationOptions { IsServer = true });
            var c = new Conn
            {
                Send = t => ws.SendAsync(Encoding.UTF8.GetBytes(t), WebSocketMessageType.Text, true, CancellationToken.None).GetAwaiter().GetResult(),
                Close = tc.Close
            };
            Opened(c, "websocket");
            try
            {
                var buffer = new byte[8192];
                var message = new MemoryStream();
                while (true)
                {
                    var r = await ws.ReceiveAsync(buffer, CancellationToken.None);
                    if (r.MessageType == WebSocketMessageType.Close)
                    {
                        await ws.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, "", CancellationToken.None);
                        break;
                    }
                    message.Write(buffer, 0, r.Count);
                    if (!r.EndOfMessage) continue;
                    OnMessage(c, Encoding.UTF8.GetString(message.ToArray()));
                    message.SetLength(0);
                }
            }
            catch (Exception) { }
            Closed(c, "websocket");
        }

        /// <summary>GET/HEAD of a file under the served folder; "Range: bytes=FROM-[TO]" gives 206.</summary>
        void ServeHttp(TcpClient tc)
        {
            using (tc)
            try
            {
                var stream = tc.GetStream();
                var (method, path, head) = ReadHead(stream);
                string file = www == null ? null : Path.Combine(www, Uri.UnescapeDataString(path.Split('?')[0]).TrimStart('/'));
                if (file == null || !File.Exists(file))
                {
                    Print("http " + method + " " + path + " 404");
                    Write(stream, "HTTP/1.1 404 Not Found\r\nContent-Length: 0\r\nConnection: close\r\n\r\n");
                    return;
                }
                long length = new FileInfo(file).Length, from = 0, to = length - 1;
                string status = "200 OK", extra = "";
                // Only a single "bytes=FROM-[TO]" range is read. A suffix range such as
                // bytes=-500, or a list of ranges, is allowed by HTTP but fails this pattern, and
                // the whole file is then sent with 200.
                var range = head.TryGetValue("range", out var r) ? Regex.Match(r.Replace(" ", ""), @"^bytes=(\d+)-(\d*)$") : Match.Empty;
                if (range.Success)
                {
                    from = long.Parse(range.Groups[1].Value);
                    if (range.Groups[2].Value != "") to = Math.Min(to, long.Parse(range.Groups[2].Value));
                    if (from > to)
                    {
                        Print("http " + method + " " + path + " 416");
                        Write(stream, "HTTP/1.1 416 Range Not Satisfiable\r\nContent-Range: bytes */" + length + "\r\nContent-Length: 0\r\nConnection: close\r\n\r\n");
                        return;
                    }
                    status = "206 Partial Content";
                    extra = "Content-Range: bytes " + from + "-" + to + "/" + length + "\r\n";
                }
                Print("http " + method + " " + path + " " + status.Split(' ')[0]);
                Write(stream, "HTTP/1.1 " + status + "\r\nContent-Length: " + (to - from + 1) + "\r\nAccept-Ranges: bytes\r\n" + extra + "Connection: close\r\n\r\n");
                if (method == "HEAD") return;
                using var f = File.OpenRead(file);
                f.Position = from;
                var buffer = new byte[16384];
                for (long left = to - from + 1; left > 0;)
                {
                    int n = f.Read(buffer, 0, (int)Math.Min(buffer.Length, left));
                    stream.Write(buffer, 0, n);
                    left -= n;
                }
            }
            catch (Exception e) { Print("http failed: " + e.Message); }
        }

        /// <summary>Reads an HTTP request head: method, path and headers (names in lower case).</summary>
        static (string, string, Dictionary<string, string>) ReadHead(Stream s)
        {
            var bytes = new List<byte>();
            while (bytes.Count < 4 || bytes[^1] != '\n' || bytes[^3] != '\n')
            {
                int b = s.ReadByte();
                if (b < 0) throw new IOException("connection closed in the request head");
                bytes.Add((byte)b);
            }
            var lines = Encoding.ASCII.GetString(bytes.ToArray()).Split("\r\n");
            var first = lines[0].Split(' ');
            var head = new Dictionary<string, string>();
            foreach (var line in lines.Skip(1))
            {
                int i = line.IndexOf(':');
                if (i > 0) head[line.Substring(0, i).Trim().ToLowerInvariant()] = line.Substring(i + 1).Trim();
            }
            return (first[0], first.Length > 1 ? first[1] : "/", head);
        }

        static void Write(Stream s, string text) => s.Write(Encoding.ASCII.GetBytes(text));
    }
}

// The stand-in game server's command line:
//   dotnet run --project stubs/GameServer -- [--tcp PORT] [--ws PORT] [--http PORT] [--www FOLDER] [SCRIPT.json]
// Each line typed on standard input is a message {"act": name or number, "msg": {...}} pushed to every client.
using System;
using System.IO;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            int tcp = 6688, ws = 6684, http = 6690;
            string www = null, script = null;
            for (int i = 0; i < args.Length; i++)
                switch (args[i])
                {
                    case "--tcp": tcp = int.Parse(args[++i]); break;
                    case "--ws": ws = int.Parse(args[++i]); break;
                    case "--http": http = int.Parse(args[++i]); break;
                    case "--www": www = args[++i]; break;
                    default: script = args[i]; break;
                }
            var server = new Server(script == null ? null : File.ReadAllText(script), www);
            server.Start(tcp, ws, http);
            Console.WriteLine($"listening on 127.0.0.1: tcp {server.TcpPort}, websocket {server.WsPort}/WebClient, http {server.HttpPort}" +
                (www == null ? "" : " serving " + Path.GetFullPath(www)) + (script == null ? "" : ", replies from " + script));
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                if (line.Trim() == "") continue;
                try { server.Push(line); } catch (Exception e) { Console.WriteLine("not sent: " + e.Message); }
            }
            Thread.Sleep(Timeout.Infinite); // no more input: keep serving
        }
    }
}

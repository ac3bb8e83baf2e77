// The stand-in game server's command line:
//   dotnet run --project stubs/GameServer -- [--tcp PORT] [--ws PORT] [--http PORT] [--www FOLDER] [SCRIPT.json ...]
// Several scripts are read as one (Server.ReadScripts).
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
            string www = null;
            var scripts = new System.Collections.Generic.List<string>();
            for (int i = 0; i < args.Length; i++)
                switch (args[i])
                {
                    case "--tcp": tcp = int.Parse(args[++i]); break;
                    case "--ws": ws = int.Parse(args[++i]); break;
                    case "--http": http = int.Parse(args[++i]); break;
                    case "--www": www = args[++i]; break;
                    default: scripts.Add(args[i]); break;
                }
            var server = new Server(scripts.Count == 0 ? null : Server.ReadScripts(scripts), www);
            server.Start(tcp, ws, http);
            Console.WriteLine($"listening on 127.0.0.1: tcp {server.TcpPort}, websocket {server.WsPort}/WebClient, http {server.HttpPort}" +
                (www == null ? "" : " serving " + Path.GetFullPath(www)) + (scripts.Count == 0 ? "" : ", replies from " + string.Join(" ", scripts)));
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

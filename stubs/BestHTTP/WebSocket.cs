// Stand-in for BestHTTP's WebSocket (BestHTTP/2 shape), which no registry serves: only what the game
// calls, on System.Net.WebSockets.ClientWebSocket. Like BestHTTP, it raises its callbacks on the game's
// main thread (through the engine's PlayerLoop.Post), never on the network thread.
using System;
using System.IO;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;

namespace BestHTTP.WebSocket
{
    public delegate void OnWebSocketOpenDelegate(WebSocket webSocket);
    public delegate void OnWebSocketMessageDelegate(WebSocket webSocket, string message);
    public delegate void OnWebSocketErrorDelegate(WebSocket webSocket, string reason);
    public delegate void OnWebSocketClosedDelegate(WebSocket webSocket, ushort code, string message);

    public class WebSocket
    {
        public OnWebSocketOpenDelegate OnOpen;
        public OnWebSocketMessageDelegate OnMessage;
        public OnWebSocketErrorDelegate OnError;
        public OnWebSocketClosedDelegate OnClosed;

        readonly Uri uri;
        readonly ClientWebSocket ws = new ClientWebSocket();
        Task outgoing = Task.CompletedTask; // sends and the close, one after another
        int finished;

        public WebSocket(Uri uri) { this.uri = uri; }

        public bool IsOpen => ws.State == WebSocketState.Open;

        public void Open() { _ = Run(); }

        public void Send(string message)
        {
            var bytes = Encoding.UTF8.GetBytes(message);
            Queue(() => ws.SendAsync(bytes, WebSocketMessageType.Text, true, CancellationToken.None));
        }

        /// <summary>Starts the closing handshake; OnClosed follows when the server answers.</summary>
        public void Close()
        {
            if (ws.State == WebSocketState.Open) Queue(() => ws.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, "", CancellationToken.None));
            else ws.Abort();
        }

        void Queue(Func<Task> step)
        {
            lock (ws) outgoing = outgoing.ContinueWith(_ => step()).Unwrap()
                .ContinueWith(t => { if (t.IsFaulted) Fail(t.Exception.GetBaseException()); });
        }

        async Task Run()
        {
            try
            {
                await ws.ConnectAsync(uri, CancellationToken.None);
                PlayerLoop.Post(() => OnOpen?.Invoke(this));
                var buffer = new byte[8192];
                var message = new MemoryStream();
                while (true)
                {
                    var r = await ws.ReceiveAsync(buffer, CancellationToken.None);
                    if (r.MessageType == WebSocketMessageType.Close)
                    {
                        if (ws.State == WebSocketState.CloseReceived)
                            await ws.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, "", CancellationToken.None);
                        ushort code = (ushort)(ws.CloseStatus ?? WebSocketCloseStatus.Empty);
                        string text = ws.CloseStatusDescription ?? "";
                        Finish(() => OnClosed?.Invoke(this, code, text));
                        return;
                    }
                    message.Write(buffer, 0, r.Count);
                    if (!r.EndOfMessage) continue;
                    // Only text messages reach a callback. A binary message is read to its end and
                    // then dropped, whereas BestHTTP hands binary frames to its OnBinary event,
                    // which this stub does not have.
                    if (r.MessageType == WebSocketMessageType.Text)
                    {
                        string text = Encoding.UTF8.GetString(message.ToArray());
                        PlayerLoop.Post(() => OnMessage?.Invoke(this, text));
                    }
                    message.SetLength(0);
                }
            }
            catch (Exception e) { Fail(e); }
        }

        void Fail(Exception e) => Finish(() => OnError?.Invoke(this, e.Message));

        // Only one of OnError / OnClosed ends a connection.
        void Finish(Action callback)
        {
            if (Interlocked.Exchange(ref finished, 1) == 0) PlayerLoop.Post(callback);
        }
    }
}

// Stand-in for Unity's WWW, UnityWebRequest and download handlers (see README): real HTTP through
// System.Net.Http on a background task; data, completion and handler callbacks reach the game on the
// frame thread (PlayerLoop.Post). file:// URLs are read at once.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine.Networking;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction
    {
        readonly UnityWebRequest request;
        AssetBundle bundle;
        public WWW(string url) : this(url, null) { }
        // 有 postData 时以 POST 发送（与 Unity 相同，类型为表单）
        public WWW(string url, byte[] postData)
        {
            this.url = url;
            request = new UnityWebRequest(url, postData == null ? "GET" : "POST") { downloadHandler = new DownloadHandlerBuffer(), body = postData };
            request.SendWebRequest();
        }
        public string url { get; }
        public bool isDone => request.isDone;
        public override bool keepWaiting => !request.isDone;
        public string error => request.error;
        public byte[] bytes => request.downloadHandler.data;
        public string text => request.downloadHandler.text;
        // 每次取都是新的纹理（与 Unity 相同）
        public Texture2D texture { get { var t = new Texture2D(2, 2) { name = url }; t.LoadImage(bytes); return t; } }
        public AssetBundle assetBundle => bundle ??= AssetBundle.LoadFromMemory(bytes);
        /// <summary>
        /// Gives a clip with no audio data, named after the URL; Unity builds the clip from the
        /// downloaded bytes.
        /// </summary>
        public AudioClip GetAudioClip() => new AudioClip { name = url };
    }
}

namespace UnityEngine.Networking
{
    public class UnityWebRequest
    {
        static readonly HttpClient client = new HttpClient { Timeout = Timeout.InfiniteTimeSpan };
        readonly List<KeyValuePair<string, string>> headers = new List<KeyValuePair<string, string>>();
        volatile bool aborted;
        long received, total = -1;
        internal byte[] body; // WWW 的 postData

        public UnityWebRequest() { }
        public UnityWebRequest(string url) { this.url = url; }
        public UnityWebRequest(string url, string method) { this.url = url; this.method = method; }

        public string url { get; set; }
        public string method { get; set; } = "GET";
        public int timeout { get; set; } // 秒，0 为不限
        /// <summary>
        /// Never read here, so it has no effect; in Unity it chooses chunked transfer encoding for
        /// the upload.
        /// </summary>
        public bool chunkedTransfer { get; set; }
        /// <summary>
        /// No Dispose exists on this class, so this flag has no effect here.
        /// </summary>
        public bool disposeDownloadHandlerOnDispose { get; set; } = true;
        public DownloadHandler downloadHandler { get; set; }
        public bool isDone { get; private set; }
        public string error { get; private set; }
        public long responseCode { get; private set; }
        public float downloadProgress => isDone ? 1 : total > 0 ? (float)received / total : 0;

        public void SetRequestHeader(string name, string value) => headers.Add(new KeyValuePair<string, string>(name, value));

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            var op = new UnityWebRequestAsyncOperation(this);
            if (url != null && url.StartsWith("file://"))
            {
                byte[] data = null;
                try { data = File.ReadAllBytes(url.Substring(7)); } catch (Exception) { }
                if (data != null) { downloadHandler?.Length(data.Length); Deliver(data, data.Length); }
                Finish(data != null ? 200 : 0, data != null ? null : "Cannot connect to destination host");
            }
            else Task.Run(Fetch);
            return op;
        }

        async Task Fetch()
        {
            long code = 0; string err = null;
            try
            {
                using var msg = new HttpRequestMessage(new HttpMethod(method), url);
                if (body != null) msg.Content = new ByteArrayContent(body) { Headers = { { "Content-Type", "application/x-www-form-urlencoded" } } };
                foreach (var h in headers) msg.Headers.TryAddWithoutValidation(h.Key, h.Value);
                using var cts = new CancellationTokenSource();
                if (timeout > 0) cts.CancelAfter(timeout * 1000);
                using var resp = await client.SendAsync(msg, HttpCompletionOption.ResponseHeadersRead, cts.Token);
                code = (long)resp.StatusCode;
                if (code >= 400) err = "HTTP/1.1 " + code + " " + resp.ReasonPhrase;
                var handler = downloadHandler;
                if (resp.Content.Headers.ContentLength is long length)
                {
                    total = length;
                    PlayerLoop.Post(() => handler?.Length((int)length));
                }
                using var stream = await resp.Content.ReadAsStreamAsync(cts.Token);
                while (!aborted)
                {
                    var buffer = new byte[handler?.chunk ?? 65536];
                    int n = await stream.ReadAsync(buffer, cts.Token);
                    if (n == 0) break;
                    Interlocked.Add(ref received, n);
                    PlayerLoop.Post(() => Deliver(buffer, n));
                }
            }
            catch (OperationCanceledException) { err = "Request timeout"; code = 0; }
            catch (HttpRequestException) { err = "Cannot connect to destination host"; code = 0; }
            catch (Exception e) { err = e.Message; code = 0; }
            PlayerLoop.Post(() => Finish(code, err));
        }

        void Deliver(byte[] data, int n)
        {
            if (!aborted && downloadHandler != null && !downloadHandler.Receive(data, n)) aborted = true;
        }
        void Finish(long code, string err)
        {
            responseCode = code;
            error = aborted ? "Request aborted" : err;
            if (code > 0 && !aborted) downloadHandler?.Complete();
            isDone = true;
        }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        internal UnityWebRequestAsyncOperation(UnityWebRequest request) { webRequest = request; }
        public UnityWebRequest webRequest { get; }
        public override bool isDone => webRequest.isDone;
        public override float progress => webRequest.downloadProgress;
    }

    public class DownloadHandler
    {
        internal int chunk = 65536;
        public bool isDone { get; private set; }
        public byte[] data => GetData();
        public string text => GetText();

        protected virtual byte[] GetData() => null;
        protected virtual string GetText() { byte[] d = GetData(); return d == null ? null : Encoding.UTF8.GetString(d).TrimStart('\uFEFF'); }
        protected virtual bool ReceiveData(byte[] data, int dataLength) => true;
        protected virtual void ReceiveContentLength(int contentLength) { }
        protected virtual void CompleteContent() { }

        // 子类的回调出错时同 Unity 一样只记日志
        internal bool Receive(byte[] data, int n) => Guard(() => ReceiveData(data, n), false);
        internal void Length(int n) => Guard(() => { ReceiveContentLength(n); return true; }, true);
        internal void Complete() { isDone = true; Guard(() => { CompleteContent(); return true; }, true); }
        static bool Guard(Func<bool> f, bool onError)
        {
            try { return f(); } catch (Exception e) { Debug.LogException(e); return onError; }
        }
    }

    public class DownloadHandlerBuffer : DownloadHandler
    {
        readonly MemoryStream buffer = new MemoryStream();
        protected override byte[] GetData() => buffer.ToArray();
        protected override bool ReceiveData(byte[] data, int dataLength) { buffer.Write(data, 0, dataLength); return true; }
    }

    public class DownloadHandlerScript : DownloadHandler
    {
        public DownloadHandlerScript() { }
        /// <summary>
        /// Only the buffer's length is kept, as the chunk size; each chunk then arrives in a new
        /// array, while Unity passes data in the preallocated buffer itself.
        /// </summary>
        public DownloadHandlerScript(byte[] preallocatedBuffer) { chunk = preallocatedBuffer.Length; }
    }
}

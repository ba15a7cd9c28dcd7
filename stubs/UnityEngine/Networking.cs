// Stand-in for the Unity engine: UnityWebRequest, WWW and the download/upload handlers hand on to
// HttpClient for real. Every http(s) request goes to the server named by the setting GAME_SERVER
// (default http://127.0.0.1:8790), keeping the path and query; file:// and plain paths read local files.
// A request runs to its end when it is sent, so runs are repeatable.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;

namespace UnityEngine.Networking
{
    public class DownloadHandler : IDisposable
    {
        internal byte[] received = Array.Empty<byte>();
        public byte[] data => received;
        /// <summary>
        /// Always decodes as UTF-8, while Unity takes the charset from the response's Content-Type
        /// header and falls back to UTF-8 only when there is none.
        /// </summary>
        public string text => Encoding.UTF8.GetString(received);
        public bool isDone { get; internal set; }
        internal virtual void Receive(byte[] bytes) { received = bytes ?? Array.Empty<byte>(); isDone = true; }
        public void Dispose() { }
    }

    public class DownloadHandlerBuffer : DownloadHandler
    {
        public static string GetContent(UnityWebRequest www) => www.downloadHandler?.text;
    }

    public class DownloadHandlerTexture : DownloadHandler
    {
        private Texture2D tex;
        public DownloadHandlerTexture() { }
        /// <summary>
        /// The readable argument is ignored. In Unity, false makes the downloaded texture
        /// non-readable.
        /// </summary>
        public DownloadHandlerTexture(bool readable) { }
        public Texture2D texture => tex;
        internal override void Receive(byte[] bytes)
        {
            base.Receive(bytes);
            tex = new Texture2D(2, 2);
            tex.LoadImage(bytes);
        }
        public static Texture2D GetContent(UnityWebRequest www) => (www.downloadHandler as DownloadHandlerTexture)?.texture;
    }

    public class DownloadHandlerAudioClip : DownloadHandler
    {
        private AudioClip clip;
        /// <summary>
        /// Both arguments are ignored here. Unity uses them to decode the clip.
        /// </summary>
        public DownloadHandlerAudioClip(string url, AudioType audioType) { }
        public AudioClip audioClip => clip;
        internal override void Receive(byte[] bytes)
        {
            base.Receive(bytes);
            clip = new AudioClip { data = bytes };
        }
        public static AudioClip GetContent(UnityWebRequest www) => (www.downloadHandler as DownloadHandlerAudioClip)?.audioClip;
    }

    public class DownloadHandlerFile : DownloadHandler
    {
        private readonly string path;
        public DownloadHandlerFile(string path) { this.path = path; }
        /// <summary>
        /// Stored but never read. Abort does nothing in this stub, so no file is ever removed.
        /// </summary>
        public bool removeFileOnAbort { get; set; }
        /// <summary>
        /// Writes the whole body at the end and also keeps it in memory, so data and text return
        /// it. In Unity this handler streams to disk, and raw data access throws
        /// NotSupportedException.
        /// </summary>
        internal override void Receive(byte[] bytes)
        {
            base.Receive(bytes);
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
            File.WriteAllBytes(path, received);
        }
    }

    public class UploadHandler : IDisposable
    {
        internal byte[] payload;
        public byte[] data => payload;
        public string contentType { get; set; }
        public void Dispose() { }
    }

    public class UploadHandlerRaw : UploadHandler
    {
        public UploadHandlerRaw(byte[] data) { payload = data; }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        public UnityWebRequest webRequest { get; internal set; }
    }

    public class UnityWebRequest : IDisposable
    {
        public const string kHttpVerbGET = "GET", kHttpVerbPOST = "POST", kHttpVerbPUT = "PUT", kHttpVerbDELETE = "DELETE", kHttpVerbHEAD = "HEAD";
        private static readonly HttpClient client = new HttpClient();
        private readonly Dictionary<string, string> requestHeaders = new Dictionary<string, string>();
        private Dictionary<string, string> responseHeaders;

        public UnityWebRequest() { }
        public UnityWebRequest(string url) { this.url = url; }
        public UnityWebRequest(string url, string method) { this.url = url; this.method = method; }
        public UnityWebRequest(string url, string method, DownloadHandler downloadHandler, UploadHandler uploadHandler)
        {
            this.url = url; this.method = method; this.downloadHandler = downloadHandler; this.uploadHandler = uploadHandler;
        }

        public string url { get; set; }
        public Uri uri { get => new Uri(url); set => url = value.ToString(); }
        public string method { get; set; } = kHttpVerbGET;
        public int timeout { get; set; }
        public DownloadHandler downloadHandler { get; set; }
        public UploadHandler uploadHandler { get; set; }
        public bool disposeDownloadHandlerOnDispose { get; set; } = true;
        public bool disposeUploadHandlerOnDispose { get; set; } = true;
        public bool chunkedTransfer { get; set; }
        public bool useHttpContinue { get; set; }
        public int redirectLimit { get; set; } = 32;
        public long responseCode { get; private set; }
        public string error { get; private set; }
        public bool isDone { get; private set; }
        public bool isNetworkError { get; private set; }
        public bool isHttpError => responseCode >= 400;
        public Result result => !isDone ? Result.InProgress : isNetworkError ? Result.ConnectionError : isHttpError ? Result.ProtocolError : Result.Success;
        public ulong downloadedBytes { get; private set; }
        public ulong uploadedBytes { get; private set; }
        /// <summary>
        /// Only ever 0 or 1, unlike Unity, which reports the fraction received so far.
        /// </summary>
        public float downloadProgress => isDone ? 1f : 0f;
        public float uploadProgress => isDone ? 1f : 0f;

        public enum Result { InProgress, Success, ConnectionError, ProtocolError, DataProcessingError }

        public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri, kHttpVerbGET, new DownloadHandlerBuffer(), null);
        public static UnityWebRequest Delete(string uri) => new UnityWebRequest(uri, kHttpVerbDELETE);
        public static UnityWebRequest Head(string uri) => new UnityWebRequest(uri, kHttpVerbHEAD);
        public static UnityWebRequest Put(string uri, string body) => Put(uri, Encoding.UTF8.GetBytes(body));
        public static UnityWebRequest Put(string uri, byte[] body) =>
            new UnityWebRequest(uri, kHttpVerbPUT, new DownloadHandlerBuffer(), new UploadHandlerRaw(body));
        /// <summary>
        /// Unity's Post(uri, postData) URL-encodes postData. This stub sends its UTF-8 bytes as
        /// given.
        /// </summary>
        public static UnityWebRequest Post(string uri, string postData)
        {
            var r = new UnityWebRequest(uri, kHttpVerbPOST, new DownloadHandlerBuffer(), new UploadHandlerRaw(Encoding.UTF8.GetBytes(postData ?? "")));
            r.uploadHandler.contentType = "application/x-www-form-urlencoded";
            return r;
        }
        public static UnityWebRequest Post(string uri, WWWForm form)
        {
            var r = new UnityWebRequest(uri, kHttpVerbPOST, new DownloadHandlerBuffer(), new UploadHandlerRaw(form.data));
            r.uploadHandler.contentType = "application/x-www-form-urlencoded";
            return r;
        }

        /// <summary>
        /// Spaces become %20 through Uri.EscapeDataString, whereas Unity's EscapeURL writes them as
        /// '+'.
        /// </summary>
        public static string EscapeURL(string s) => Uri.EscapeDataString(s ?? "");
        /// <summary>
        /// The encoding is ignored here. Unity escapes with it.
        /// </summary>
        public static string EscapeURL(string s, Encoding e) => EscapeURL(s);
        public static string UnEscapeURL(string s) => Uri.UnescapeDataString((s ?? "").Replace('+', ' '));

        /// <summary>
        /// Accepts any name, whereas Unity throws ArgumentException for an empty name or a header
        /// it reserves for itself.
        /// </summary>
        public void SetRequestHeader(string name, string value) => requestHeaders[name] = value;
        public string GetRequestHeader(string name) => requestHeaders.TryGetValue(name, out string v) ? v : null;
        public Dictionary<string, string> GetResponseHeaders() => responseHeaders;
        public string GetResponseHeader(string name) =>
            responseHeaders?.FirstOrDefault(h => string.Equals(h.Key, name, StringComparison.OrdinalIgnoreCase)).Value;

        /// <summary>
        /// A second send runs the request again here, while Unity throws InvalidOperationException.
        /// </summary>
        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            var op = new UnityWebRequestAsyncOperation { webRequest = this };
            Run();
            op.Complete();
            return op;
        }
        public UnityWebRequestAsyncOperation Send() => SendWebRequest();
        /// <summary>
        /// Does nothing here, unlike Unity, which stops a request in progress.
        /// </summary>
        public void Abort() { }

        // The address a request really goes to: http(s) to the GAME_SERVER setting, path and query kept.
        internal static string Target(string url)
        {
            var u = new Uri(url, UriKind.RelativeOrAbsolute);
            if (!u.IsAbsoluteUri || (u.Scheme != "http" && u.Scheme != "https")) return url;
            string server = Environment.GetEnvironmentVariable("GAME_SERVER");
            if (string.IsNullOrEmpty(server)) server = "http://127.0.0.1:8790";
            return server.TrimEnd('/') + u.PathAndQuery;
        }

        private void Run()
        {
            byte[] body = Array.Empty<byte>();
            try
            {
                var u = new Uri(url, UriKind.RelativeOrAbsolute);
                if (u.IsAbsoluteUri && (u.Scheme == "http" || u.Scheme == "https"))
                {
                    var msg = new HttpRequestMessage(new HttpMethod(method.ToUpperInvariant()), Target(url));
                    if (uploadHandler?.payload != null)
                    {
                        msg.Content = new ByteArrayContent(uploadHandler.payload);
                        string type = GetRequestHeader("Content-Type") ?? uploadHandler.contentType;
                        if (type != null) msg.Content.Headers.TryAddWithoutValidation("Content-Type", type);
                        uploadedBytes = (ulong)uploadHandler.payload.Length;
                    }
                    foreach (var h in requestHeaders)
                        if (!string.Equals(h.Key, "Content-Type", StringComparison.OrdinalIgnoreCase))
                            msg.Headers.TryAddWithoutValidation(h.Key, h.Value);
                    // A timeout of zero or less becomes 60 seconds here, while in Unity zero means
                    // no timeout.
                    using var cts = new System.Threading.CancellationTokenSource(TimeSpan.FromSeconds(timeout > 0 ? timeout : 60));
                    HttpResponseMessage resp = client.SendAsync(msg, cts.Token).GetAwaiter().GetResult();
                    body = resp.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
                    responseCode = (long)resp.StatusCode;
                    responseHeaders = resp.Headers.Concat(resp.Content.Headers)
                        .ToDictionary(h => h.Key, h => string.Join(", ", h.Value));
                    if (isHttpError) error = $"HTTP/1.1 {responseCode} {resp.ReasonPhrase}";
                }
                else
                {
                    string path = u.IsAbsoluteUri ? u.LocalPath : url;
                    if (!File.Exists(path)) { isNetworkError = true; error = "Cannot connect to destination host"; }
                    else { body = File.ReadAllBytes(path); responseCode = 200; responseHeaders = new Dictionary<string, string>(); }
                }
            }
            catch (Exception e) when (e is HttpRequestException || e is OperationCanceledException || e is UriFormatException || e is IOException)
            {
                isNetworkError = true;
                error = e is OperationCanceledException ? "Request timeout" : "Cannot connect to destination host";
            }
            downloadedBytes = (ulong)body.Length;
            if (!isNetworkError) downloadHandler?.Receive(body);
            isDone = true;
        }

        /// <summary>
        /// Disposes neither handler, whatever the dispose flags say, unlike Unity.
        /// </summary>
        public void Dispose() { }
    }

    public static class UnityWebRequestTexture
    {
        public static UnityWebRequest GetTexture(string uri) => new UnityWebRequest(uri, UnityWebRequest.kHttpVerbGET, new DownloadHandlerTexture(), null);
        public static UnityWebRequest GetTexture(string uri, bool nonReadable) => GetTexture(uri);
    }

    public static class UnityWebRequestMultimedia
    {
        public static UnityWebRequest GetAudioClip(string uri, AudioType audioType) =>
            new UnityWebRequest(uri, UnityWebRequest.kHttpVerbGET, new DownloadHandlerAudioClip(uri, audioType), null);
    }
}

namespace UnityEngine
{
    using UnityEngine.Networking;

    public class WWWForm
    {
        private readonly List<string> fields = new List<string>();
        public void AddField(string fieldName, string value) => fields.Add(Uri.EscapeDataString(fieldName) + "=" + Uri.EscapeDataString(value ?? ""));
        public void AddField(string fieldName, int i) => AddField(fieldName, i.ToString());
        public byte[] data => Encoding.UTF8.GetBytes(string.Join("&", fields));
        public Dictionary<string, string> headers => new Dictionary<string, string> { ["Content-Type"] = "application/x-www-form-urlencoded" };
    }

    public class WWW : CustomYieldInstruction, IDisposable
    {
        private readonly UnityWebRequest request;

        public WWW(string url) : this(url, (byte[])null, null) { }
        public WWW(string url, WWWForm form) : this(url, form.data, form.headers) { }
        public WWW(string url, byte[] postData) : this(url, postData, null) { }
        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            this.url = url;
            request = new UnityWebRequest(url, postData == null ? "GET" : "POST", new DownloadHandlerBuffer(), postData == null ? null : new UploadHandlerRaw(postData));
            if (headers != null) foreach (var h in headers) request.SetRequestHeader(h.Key, h.Value);
            request.SendWebRequest();
        }

        public string url { get; }
        public override bool keepWaiting => !isDone;
        public bool isDone => request.isDone;
        public float progress => request.downloadProgress;
        public string error => request.error;
        public byte[] bytes => request.downloadHandler.data;
        public string text => request.downloadHandler.text;
        public int bytesDownloaded => (int)request.downloadedBytes;
        public Dictionary<string, string> responseHeaders => request.GetResponseHeaders() ?? new Dictionary<string, string>();
        public Texture2D texture
        {
            get
            {
                var t = new Texture2D(2, 2);
                t.LoadImage(bytes);
                return t;
            }
        }
        public AudioClip GetAudioClip() => new AudioClip { data = bytes };
        public AudioClip GetAudioClip(bool threeD) => GetAudioClip();
        public AudioClip GetAudioClip(bool threeD, bool stream) => GetAudioClip();
        public static string EscapeURL(string s) => UnityWebRequest.EscapeURL(s);
        public static string UnEscapeURL(string s) => UnityWebRequest.UnEscapeURL(s);
        public void Dispose() => request.Dispose();
    }
}

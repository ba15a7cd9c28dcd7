// Replacement for BestHTTP: HTTPRequest/HTTPResponse over the engine stand-in's UnityWebRequest (so over
// HttpClient). Every http(s) request goes to the server named by GAME_SERVER (default http://127.0.0.1:8790),
// path and query kept. A request runs to its end when sent; its callback runs on the main thread after the player
// loop's Update calls (EngineLoop.Post), so after that frame's Start calls, as BestHTTP's own; runs are repeatable.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using UnityEngine;
using UnityEngine.Networking;

namespace BestHTTP
{
    public enum HTTPMethods { Get, Head, Post, Put, Delete, Patch, Merge, Options }

    public enum HTTPRequestStates { Initial, Queued, Processing, Finished, Error, Aborted, ConnectionTimedOut, TimedOut }

    public delegate void OnRequestFinishedDelegate(HTTPRequest originalRequest, HTTPResponse response);

    public class HTTPRequest
    {
        private readonly List<KeyValuePair<string, string>> headers = new List<KeyValuePair<string, string>>();
        private bool delivered;

        public HTTPRequest(Uri uri) : this(uri, HTTPMethods.Get, null) { }
        public HTTPRequest(Uri uri, OnRequestFinishedDelegate callback) : this(uri, HTTPMethods.Get, callback) { }
        public HTTPRequest(Uri uri, HTTPMethods methodType) : this(uri, methodType, null) { }
        public HTTPRequest(Uri uri, HTTPMethods methodType, OnRequestFinishedDelegate callback)
        {
            Uri = uri; MethodType = methodType; Callback = callback;
        }

        public Uri Uri { get; set; }
        public HTTPMethods MethodType { get; set; }
        public OnRequestFinishedDelegate Callback { get; set; }
        public byte[] RawData { get; set; }
        public bool UseStreaming { get; set; }
        public int StreamFragmentSize { get; set; } = 4 * 1024;
        /// <summary>
        /// DisableCache and UseAlternateSSL are only stored, and nothing in this stub reads them;
        /// BestHTTP uses them to bypass its response cache and to switch to its alternate TLS
        /// handler.
        /// </summary>
        public bool DisableCache { get; set; }
        public bool UseAlternateSSL { get; set; }
        public TimeSpan Timeout { get; set; } = TimeSpan.FromSeconds(60);
        public HTTPRequestStates State { get; private set; } = HTTPRequestStates.Initial;
        public HTTPResponse Response { get; private set; }
        public Exception Exception { get; private set; }
        public object Tag { get; set; }

        public void AddHeader(string name, string value) => headers.Add(new KeyValuePair<string, string>(name, value));
        public void SetHeader(string name, string value)
        {
            headers.RemoveAll(h => string.Equals(h.Key, name, StringComparison.OrdinalIgnoreCase));
            AddHeader(name, value);
        }
        public List<string> GetHeaderValues(string name) =>
            headers.Where(h => string.Equals(h.Key, name, StringComparison.OrdinalIgnoreCase)).Select(h => h.Value).ToList();

        public HTTPRequest Send()
        {
            State = HTTPRequestStates.Processing;
            string verb = MethodType.ToString().ToUpperInvariant();
            var www = new UnityWebRequest(Uri.OriginalString, verb, new DownloadHandlerBuffer(), RawData == null ? null : new UploadHandlerRaw(RawData))
            {
                timeout = Math.Max(1, (int)Math.Ceiling(Timeout.TotalSeconds))
            };
            foreach (var g in headers.GroupBy(h => h.Key, StringComparer.OrdinalIgnoreCase))
                www.SetRequestHeader(g.Key, string.Join(", ", g.Select(h => h.Value)));
            www.SendWebRequest();
            if (www.isNetworkError)
            {
                State = www.error == "Request timeout" ? HTTPRequestStates.TimedOut : HTTPRequestStates.Error;
                Exception = new Exception(www.error);
            }
            else
            {
                Response = new HTTPResponse(this, (int)www.responseCode, www.downloadHandler.data, www.GetResponseHeaders());
                State = HTTPRequestStates.Finished;
            }
            EngineLoop.Post(Deliver);
            return this;
        }

        // An aborted request's callback gets no response.
        public void Abort()
        {
            if (delivered || State == HTTPRequestStates.Initial) return;
            State = HTTPRequestStates.Aborted;
            Response = null;
        }

        private void Deliver()
        {
            delivered = true;
            Callback?.Invoke(this, Response);
        }
    }

    public class HTTPResponse
    {
        private readonly List<byte[]> fragments = new List<byte[]>();

        internal HTTPResponse(HTTPRequest request, int statusCode, byte[] body, Dictionary<string, string> responseHeaders)
        {
            StatusCode = statusCode;
            Message = new HttpResponseMessage((HttpStatusCode)statusCode).ReasonPhrase ?? "";
            Headers = (responseHeaders ?? new Dictionary<string, string>())
                .ToDictionary(h => h.Key.ToLowerInvariant(), h => new List<string> { h.Value });
            body ??= Array.Empty<byte>();
            IsStreamed = request.UseStreaming;
            // The whole body is cut into fragments at once and marked finished, so the callback
            // runs a single time. BestHTTP instead calls it repeatedly as fragments arrive, until
            // IsStreamingFinished is set.
            if (IsStreamed)
            {
                int size = Math.Max(1, request.StreamFragmentSize);
                for (int at = 0; at < body.Length; at += size) fragments.Add(body.Skip(at).Take(size).ToArray());
                IsStreamingFinished = true;
            }
            else Data = body;
        }

        public int StatusCode { get; }
        public string Message { get; }
        public bool IsSuccess => (StatusCode >= 200 && StatusCode < 300) || StatusCode == 304;
        /// <summary>
        /// This is a fixed false in the stub, whereas BestHTTP returns true when the response was
        /// served from its local cache.
        /// </summary>
        public bool IsFromCache => false;
        public bool IsStreamed { get; }
        public bool IsStreamingFinished { get; }
        public byte[] Data { get; }
        public string DataAsText => Data == null ? null : Encoding.UTF8.GetString(Data);
        public Dictionary<string, List<string>> Headers { get; }

        public Texture2D DataAsTexture2D
        {
            get
            {
                if (Data == null) return null;
                var t = new Texture2D(2, 2);
                t.LoadImage(Data);
                return t;
            }
        }

        public Texture2D DataAsTexture2DFromWebp => Data == null ? null : WebP.Texture2DExt.CreateTexture2DFromWebP(Data, false, false, out WebP.Status _);

        public List<string> GetHeaderValues(string name) => Headers.TryGetValue(name.ToLowerInvariant(), out var v) ? v : null;
        public string GetFirstHeaderValue(string name) => GetHeaderValues(name)?.FirstOrDefault();

        // Hands out the fragments received since the last call (all of them, in one go).
        public List<byte[]> GetStreamedFragments()
        {
            var taken = new List<byte[]>(fragments);
            fragments.Clear();
            return taken;
        }
    }
}

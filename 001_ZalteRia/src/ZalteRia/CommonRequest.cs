/*
 * Builds and runs one HTTP request through UnityWebRequest, optionally answering from a cache, and
 * reports the result through success and failure callbacks. The constructor fixes the merged
 * header set and the request's config. Send(success, failed) stores the callbacks, then uses
 * network state and cache to either answer from the cache at once or start the Send() coroutine.
 * Send() either deserializes a cached string or calls SendToWebServer, which fills Response,
 * ResponseJson, StatusCode, Error and ResponseError and invokes the stored callbacks; a successful
 * text body is then written to the cache under the same key. The one-type-argument subclass fixes
 * the body type to string.
 */
using MGPDataType = CyriNia.IXTALORDataType;
using WelvoZa.NetWork;
using CyriNia;
using IxvoRa.Class;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.Networking;

namespace ZalteRia
{
    public class CommonRequest<TRequest, TResponse> : IRequest<TResponse>
    {
        /// <summary>
        /// Used only by SendToWebServerWithRetry: at most three attempts, with a 0.8 second wait
        /// after each failed one.
        /// </summary>
        private const float RETRY_INTERVAL = 0.8f;
        private const int RETRY_LIMIT_COUNT = 3;

        /// <summary>
        /// Headers are built in two layers: common headers first, when the config asks for them,
        /// then config.header entries, which replace a common header with the same key instead of
        /// throwing on Add. A null config gives the default config and no headers at all.
        /// </summary>
        public CommonRequest(RestClient client, RestMethod method, string url, TRequest body, RequestConfig config)
        {
            Client = client;
            Method = method;
            Url = url;
            Body = body;
            ContentType = ContentType.Json;
            Headers = new Dictionary<string, string>();
            if (config != null)
            {
                // Cache type, header and timeout are read from the result of config.Copy() from
                // here on, not from the caller's config object.
                _config = config.Copy();
                if (config.isNeedCommonHeader)
                {
                    foreach (var defaultHeader in Singleton<ClassFactory>.Instance.httpHeader.GetCommonHeader())
                    {
                        Headers.Add(defaultHeader.Key, defaultHeader.Value);
                    }
                }
                if (_config.header != null)
                {
                    foreach (var header in _config.header)
                    {
                        if (Headers.ContainsKey(header.Key))
                        {
                            Headers[header.Key] = header.Value;
                        }
                        else
                        {
                            Headers.Add(header.Key, header.Value);
                        }
                    }
                }
            }
            else
            {
                _config = RequestConfig.DefaultConfig(false);
            }
        }

        public ContentType ContentType { get; set; }
        public RestClient Client { get; private set; }
        public RestMethod Method { get; private set; }
        public string Url { get; private set; }
        public Action TimeOutAction { get; set; }
        public TRequest Body { get; private set; }
        public IDictionary<string, string> Headers { get; set; }
        public TResponse Response { get; private set; }
        public RestException Error { get; private set; }
        public ResponseError ResponseError { get; set; }
        public Dictionary<string, string> ResponseHeader { get; set; }
        public string ResponseJson { get; set; }
        /// <summary>
        /// A non-zero code parsed from the error body wins over the HTTP status; for example HTTP
        /// 404 with a ResponseError.Code of 1002 reports 1002, while a ResponseError with Code 0
        /// falls back to 404.
        /// </summary>
        public int StatusCode
        {
            get
            {
                if (ResponseError != null && ResponseError.Code != 0)
                {
                    return ResponseError.Code;
                }
                return _statusCode;
            }
            private set => this._statusCode = value;
        }

        /// <summary>
        /// Null when there is no error, otherwise the body text carried by the RestException.
        /// </summary>
        public string ErrorMsg => Error != null ? Error.Body : null;

        public bool IsDone { get; private set; }

        /// <summary>
        /// Offline with a cache hit, the cached string is deserialized and success is invoked
        /// synchronously, with no coroutine. Offline with a cache but no entry, the coroutine still
        /// runs and tries the network. Offline with no cache, failure gets a RestException with
        /// StatusCode -1 and NetworkError. Online, the cache check happens inside the coroutine
        /// instead.
        /// </summary>
        public void Send(Action<TResponse> success, Action<RestException> failed)
        {
            _success = success;
            _failed = failed;
            ICache cache = GetCache();
            bool netConnected = SingletonSuperMono<NetWorkManager>.Instance.IsNetConnect;
            if (netConnected)
            {
                this.coroutine = StaticCoroutine.StartCoroutine(Send());
            }
            else
            {
                if (cache != null)
                {
                    string cacheKey = GetCacheKey();
                    var containCache = cache.ContainsObjectForKey(cacheKey);
                    if (containCache)
                    {
                        string content = (cache.GetObject(cacheKey, MGPDataType.MGS_DATAORIGIN) as string);
                        Response = GetSerializer().Deserialize<TResponse>(content);
                        _success?.Invoke(Response);
                        return;
                    }
                    else
                    {
                        this.coroutine = StaticCoroutine.StartCoroutine(Send());
                    }
                }
                else
                {
                    Error = new RestException("No Net", (Exception)null)
                    {
                        StatusCode = -1,
                        ErrorType = RestErrorType.NetworkError
                    };
                    _failed?.Invoke(Error);
                }
            }
        }

        /// <summary>
        /// CacheType.None means no cache; MemoryCache selects the memory cache, and any other value
        /// maps to the request cache.
        /// </summary>
        private ICache GetCache()
        {
            if (_config.cacheType == CacheType.None) return null;
            ICache cache = null;
            if (_config.cacheType == CacheType.MemoryCache)
            {
                cache = Singleton<ClassFactory>.Instance.cacheManager.memoryCache;
            }
            else
            {
                cache = Singleton<ClassFactory>.Instance.cacheManager.requestCache;
            }
            return cache;
        }

        /// <summary>
        /// The key is the URL with the body's hash code appended when the body is not the default
        /// value. For example, url "/items" with a body hashing to 42 gives "/items42", and a null
        /// body gives "/items".
        /// </summary>
        private string GetCacheKey()
        {
            var url = Url;
            if (!EqualityComparer<TRequest>.Default.Equals(Body, default))
            {
                url = url + Body.GetHashCode();
            }
            return url;
        }

        /// <summary>
        /// The callbacks it invokes are the ones stored by Send(success, failed). When RestClient
        /// runs this coroutine directly, they are null and the outcome is read from Response and
        /// Error afterwards. A cache hit here sets neither IsDone nor StatusCode.
        /// </summary>
        public IEnumerator Send()
        {
            var key = GetCacheKey();
            var cache = GetCache();
            if (cache != null)
            {
                if (cache.ContainsObjectForKey(key))
                {
                    var datas = (cache.GetObject(key, MGPDataType.MGS_DATAORIGIN) as string);
                    Response = GetSerializer().Deserialize<TResponse>(datas);
                    _success?.Invoke(Response);
                }
                else
                {
                    yield return SendToWebServer();
                    // Only a successful text response is stored. byte[] responses leave
                    // ResponseJson null and are therefore never cached.
                    if (ResponseJson != null && Error == null)
                    {
                        cache.SetObject(key, ResponseJson, MGPDataType.MGS_DATAORIGIN);
                    }
                }
            }
            else
            {
                yield return SendToWebServer();
            }
        }

        private IEnumerator SendToWebServer()
        {
            // The using block disposes the web request when the coroutine ends, so all response
            // data is copied into properties before that point.
            using (UnityWebRequest webRequest = new UnityWebRequest(Url, Method.ToString()))
            {
                Logger.LogInfo("[Send]:Start to send request to remote server. Method = {0}, URL = {1}, header = {2}", Method, Url, JsonConvert.SerializeObject(Headers));
                if (Body != null)
                {
                    string requestBody;
                    // A string body is sent as-is. Any other body goes through the serializer
                    // chosen by ContentType, and the result is UTF-8 encoded into a raw upload
                    // handler.
                    if (typeof(TRequest) == typeof(string))
                        requestBody = Body.ToString();
                    else
                    {
                        requestBody = GetSerializer().Serialize(Body);
                    }

                    Logger.LogInfo("[Send]:Start to send request to remote server with body. Method = {0}, URL = {1}, request = {2}", Method, Url, requestBody);
                    byte[] bodyBytes = Encoding.UTF8.GetBytes(requestBody);
                    webRequest.uploadHandler = new UploadHandlerRaw(bodyBytes);
                }

                webRequest.downloadHandler = new DownloadHandlerBuffer();
                webRequest.timeout = _config.timeout;
                if (Headers != null)
                {
                    string stringHeader = "";
                    foreach (var header in Headers)
                    {
                        stringHeader = stringHeader + header.Key + ":" + header.Value + ";";
                        // Entries with an empty key or value still appear in the logged header
                        // string but are not set on the request.
                        if (!string.IsNullOrEmpty(header.Key) && !string.IsNullOrEmpty(header.Value))
                        {
                            webRequest.SetRequestHeader(header.Key, header.Value);
                        }
                    }
                    Logger.LogInfo("request header: " + stringHeader);
                }
                // Content-Type is set after the custom headers, so it overrides any Content-Type
                // that came from the config or the common headers.
                switch (ContentType)
                {
                    case ContentType.Form:
                        webRequest.SetRequestHeader("Content-Type", "application/x-www-form-urlencoded");
                        break;
                    case ContentType.XML:
                        webRequest.SetRequestHeader("Content-Type", "application/xml");
                        break;
                    case ContentType.Json:
                    default:
                        webRequest.SetRequestHeader("Content-Type", "application/json;charset=UTF-8");
                        break;
                }

                // The credential provider runs last, so its headers can replace any set above.
                if (Client.CredentialProvider != null)
                {
                    Client.CredentialProvider.Apply(Client, webRequest);
                }

                yield return webRequest.SendWebRequest();
                ResponseHeader = webRequest.GetResponseHeaders();
                if (webRequest.isNetworkError == false && webRequest.isHttpError == false)
                {
                    int statusCode = (int)webRequest.responseCode;
                    StatusCode = statusCode;

                    // Unity already flags codes of 400 and up as HTTP errors, so this branch
                    // catches the remaining non-2xx codes, such as 1xx or an unfollowed 3xx.
                    if (statusCode >= 300 || statusCode < 200)
                    {
                        Logger.LogError("[Send]: Unexpected ResetRequest status code, StatusCode = {0}, Method = {1}, URL = {2}, Response = {3}", statusCode, this.Method, this.Url, webRequest.downloadHandler.text);
                        Error = new RestException(statusCode, webRequest.downloadHandler.text, webRequest.GetResponseHeaders())
                        {
                            ErrorType = RestErrorType.HttpError
                        };
                        _failed?.Invoke(Error);
                    }
                    else
                    {
                        try
                        {
                            Logger.LogInfo("[Send]: Start to deserialize response. Method = {0}, URL = {1}, Response = {2}", Method, Url, webRequest.downloadHandler.text);
                            // byte[] responses take the raw download buffer and bypass the
                            // serializer, leaving ResponseJson unset.
                            if (typeof(TResponse) == typeof(byte[]))
                            {
                                Response = (TResponse)(object)webRequest.downloadHandler.data;
                            }
                            else
                            {
                                ResponseJson = webRequest.downloadHandler.text;
                                Response = GetSerializer().Deserialize<TResponse>(webRequest.downloadHandler.text);
                            }

                            _success?.Invoke(Response);
                        }
                        catch (Exception ex)
                        {
                            Logger.LogError("[Send]: Deserialize resonse body error, StatusCode = {0}, Method = {1}, URL = {2}, Response = {3}", statusCode, this.Method, this.Url, webRequest.error);
                            Logger.LogError("[Send]: Error occurred, the response = {0}", webRequest.downloadHandler.text);
                            Error = new RestException("Deserialize error.", ex)
                            {
                                StatusCode = statusCode,
                                Body = webRequest.downloadHandler.text,
                                Headers = webRequest.GetResponseHeaders(),
                                ErrorType = RestErrorType.Other
                            };
                            _failed?.Invoke(Error);
                        }
                    }
                    // Both the unexpected-status path and the parse-failure path try to read a
                    // ResponseError from the error body, which StatusCode then consults. A body
                    // that cannot be parsed is only logged.
                    if (Error != null)
                    {
                        try
                        {
                            ResponseError = this.Error.GetError<ResponseError>();
                        }
                        catch (Exception ex)
                        {
                            Logger.LogError("Deserialize request error body error", ex);
                        }
                    }
                }
                else
                {
                    // Network errors and every 4xx/5xx response land here. The exception carries
                    // only a message, and neither StatusCode nor ResponseError is set.
                    Logger.LogError("[Send]: Send unity web request error, Method = {0}, URL = {1}, Error = {2}, IsDone = {3}", Method, Url, webRequest.error, webRequest.isDone);
                    Error = new RestException(string.Format("UnityWebRequest Error: {0}, Body: {1}", webRequest.error, webRequest.downloadHandler.text));
                    _failed?.Invoke(Error);
                }

                // Reached on every web-request path, after the success or failure callback has
                // already run.
                IsDone = true;
            }
        }

        /// <summary>
        /// Error is cleared before each attempt so the check below sees only that attempt. Each
        /// failed attempt also fires the stored failure callback inside SendToWebServer, so one
        /// call can report failure up to three times.
        /// </summary>
        private IEnumerator SendToWebServerWithRetry()
        {
            var retryIndex = 0;
            WaitForSeconds wait = new WaitForSeconds(RETRY_INTERVAL);
            while (retryIndex < RETRY_LIMIT_COUNT)
            {
                this.Error = null;
                yield return SendToWebServer();
                if (this.Error == null)
                {
                    break;
                }
                else
                {
                    Logger.LogError("[SendToWebServerWithRetry]Url:{0},Error:{1},RetryCount:{2}", Url, Error, retryIndex);
                }
                yield return wait;

                retryIndex++;
            }
        }

        /// <summary>
        /// Only XML selects the XML serializer; Form and Json both use the JSON serializer.
        /// </summary>
        private IxvoRa.Json.IObjectSerializer GetSerializer()
        {
            switch (ContentType)
            {
                case ContentType.XML:
                    return Singleton<IxvoRa.Json.XmlObjectSerializer>.Instance;
                case ContentType.Json:
                default:
                    return Singleton<IxvoRa.Json.JsonObjectSerializer>.Instance;
            }
        }

        /// <summary>
        /// Assigned only when Send(success, failed) starts the coroutine itself.
        /// </summary>
        public Coroutine coroutine;
        private RequestConfig _config;
        private Action<TResponse> _success;
        private Action<RestException> _failed;
        private int _statusCode;
    }

    /// <summary>
    /// Fixes the request body to a string, which SendToWebServer sends without serializing.
    /// </summary>
    public class CommonRequest<TResponse> : CommonRequest<string, TResponse>
    {
        public CommonRequest(RestClient client, RestMethod method, string url, string body, RequestConfig config) : base(client, method, url, body, config)
        {
        }
    }
}

/*
 * Entry point for REST calls. It builds CommonRequest objects bound to this client and runs them
 * on StaticCoroutine, delivering the outcome either through callbacks or through a RestPromise
 * returned at once. The callback forms wait on the request's Send() coroutine, then choose onError
 * or onSuccess from the request's Error. The promise forms pass the promise's internal handlers as
 * those callbacks. CredentialProvider is what CommonRequest reads from the client when it adds
 * credentials to each web request.
 */
using IxvoRa.Class;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

namespace ZalteRia
{
    public class RestClient
    {
        public RestClient()
        {

            // CommonRequest never reads this dictionary; it sets Content-Type on each web request
            // from its own ContentType.
            this.Headers = new Dictionary<string, string>();
            this.Headers.Add("Content-Type", "application/json;charset=UTF-8");
        }

        public Dictionary<string, string> Headers { get; private set; }

        /// <summary>
        /// When non-null, CommonRequest calls Apply on every outgoing web request after setting its
        /// own headers.
        /// </summary>
        public IRestCredentialProvider CredentialProvider { get; private set; }

        public void Get<T>(string url, Action<T> onSuccess, Action<RestException> onError)
        {
            var request = BuildRequest<T>(RestMethod.Get, url, null);
            StaticCoroutine.StartCoroutine(Send(request, onSuccess, onError));
        }

        public void Post<TRequest, TResponse>(string url, TRequest body, Action<TResponse> onSuccess,
            Action<RestException> onError)
        {
            var request = BuildRequest<TRequest, TResponse>(RestMethod.Post, url, body);
            Logger.LogInfo($"[Post]:Start POST request, Url = {request.Url}");
            StaticCoroutine.StartCoroutine(Send(request, onSuccess, onError));
        }

        public void Put<TRequest, TResponse>(string url, TRequest body, Action<TResponse> onSuccess,
            Action<RestException> onError)
        {
            var request = BuildRequest<TRequest, TResponse>(RestMethod.Put, url, body);
            Logger.LogInfo($"[Put]Start PUT request, Url = {request.Url}");
            StaticCoroutine.StartCoroutine(Send(request, onSuccess, onError));
        }

        /// <summary>
        /// The promise keeps no result, so handlers must be attached with Then or Error before the
        /// request completes; later handlers are never called.
        /// </summary>
        public RestPromise<T> Get<T>(string url)
        {
            var promise = new RestPromise<T>();
            Get<T>(url, promise.OnSuccess, promise.OnError);
            return promise;
        }

        public RestPromise<TResponse> Post<TRequest, TResponse>(string url, TRequest body)
        {
            var promise = new RestPromise<TResponse>();
            Post<TRequest, TResponse>(url, body, promise.OnSuccess, promise.OnError);
            return promise;
        }

        public RestPromise<TResponse> Put<TRequest, TResponse>(string url, TRequest body)
        {
            var promise = new RestPromise<TResponse>();
            Put<TRequest, TResponse>(url, body, promise.OnSuccess, promise.OnError);
            return promise;
        }

        public CommonRequest<TRequest, TResponse> BuildRequest<TRequest, TResponse>(RestMethod method,
            string url, TRequest body = default, RequestConfig config = null)
        {
            var request = new CommonRequest<TRequest, TResponse>(this, method, url, body, config);
            return request;
        }

        public CommonRequest<T> BuildRequest<T>(RestMethod method, string url, RequestConfig config = null)
        {
            var request = new CommonRequest<T>(this, method, url, null, config);
            return request;
        }

        public CommonRequest<T> BuildRequest<T>(RestMethod method, string url, string body = null, RequestConfig config = null)
        {
            var request = new CommonRequest<T>(this, method, url, body, config);
            return request;
        }

        /// <summary>
        /// Runs the request's coroutine directly, so the request's own stored callbacks are null.
        /// The outcome is taken from Error and Response once that coroutine finishes.
        /// </summary>
        private IEnumerator Send<TRequest, TResponse>(CommonRequest<TRequest, TResponse> request,
            Action<TResponse> onSuccess, Action<RestException> onError)
        {
            yield return request.Send();
            if (request.Error != null)
            {
                if (onError != null)
                {
                    onError(request.Error);
                }
            }
            else
            {
                if (onSuccess != null)
                {
                    onSuccess(request.Response);
                }
            }

        }
    }

    /// <summary>
    /// Each Then or Error call adds a handler to a multicast delegate, and all of them run in order
    /// when the request ends. With none attached, the result is only logged and dropped.
    /// </summary>
    public class RestPromise<T>
    {
        private delegate void OnRestError(RestException exception);

        private delegate void OnRestSuccess(T response);

        internal void OnError(RestException exception)
        {
            Logger.LogInfo($"[OnError]:Promise onError enter.");
            if (onError != null)
            {
                onError(exception);
            }
            Logger.LogInfo($"[OnError]:Promise onError exit.");
        }

        internal void OnSuccess(T response)
        {
            Logger.LogInfo($"[OnSuccess]:Promise onSuccess enter.");
            if (onSuccess != null)
            {
                onSuccess(response);
            }
            Logger.LogInfo($"[OnSuccess]:Promise onSuccess exit.");
        }

        /// <summary>
        /// Returns this so calls chain, for example
        /// client.Get&lt;T&gt;(url).Then(onData).Error(onFail).
        /// </summary>
        public RestPromise<T> Then(Action<T> action)
        {
            OnRestSuccess onRestSuccess = response =>
            {
                action(response);
            };
            onSuccess += onRestSuccess;
            return this;
        }

        public RestPromise<T> Error(Action<RestException> action)
        {
            OnRestError onRestError = ex =>
            {
                action(ex);
            };
            onError += onRestError;
            return this;
        }

        private OnRestError onError = null;
        private OnRestSuccess onSuccess = null;
    }
}

/*
 * Exercises the REST client held by the ClassFactory singleton and the app's HTTPController
 * against answers the test world serves for paths under example.invalid. Checks GET and POST
 * parsing, a 404 reaching the error callback, a body that is not JSON giving a null result with no
 * error, memory caching of a GET, and failing app requests reaching only their error callbacks.
 * The constructor touches World.DataDir and the client, then runs frames until the network manager
 * reports a connection, so every test starts online.
 */
using System;
using System.Collections.Generic;
using IxvoRa.Class;
using Newtonsoft.Json;
using WelvoZa.NetWork;
using ZalteRia;
using Xunit;

namespace Tests
{
    public class RequestSdkTests
    {
        /// <summary>
        /// Maps the JSON fields name and year for the parsing checks.
        /// </summary>
        public class Movie
        {
            [JsonProperty("name")] public string Name { get; set; }
            [JsonProperty("year")] public int Year { get; set; }
        }

        private static RestClient Client => Singleton<ClassFactory>.Instance.restClient;

        public RequestSdkTests()
        {
            // The discard keeps only the effect of reading the property.
            _ = World.DataDir;
            // The network state is learned from reachability polls as frames run.
            _ = Client;
            World.RunUntil(() => SingletonSuperMono<NetWorkManager>.Instance.IsNetConnect);
        }

        [Fact]
        public void GetAndPostReachTheServerAndParseTheResponse()
        {
            World.Serve("api/movie", "{\"name\":\"Sea\",\"year\":2017}");
            Movie got = null, posted = null;
            Client.Get<Movie>("https://example.invalid/api/movie?id=7").Then(m => got = m);
            // The POST gets the same served answer, so Year 2017 comes from the server, not from
            // the sent object.
            Client.Post<Movie, Movie>("https://example.invalid/api/movie", new Movie { Name = "x" }).Then(m => posted = m);
            World.RunUntil(() => got != null && posted != null);
            Assert.Equal("Sea", got.Name);
            Assert.Equal(2017, posted.Year);
        }

        [Fact]
        public void MissingPathEndsInTheSdkErrorAndABodyThatIsNotJsonInNoResponse()
        {
            World.Serve("api/broken", "<html>not json</html>");
            RestException missing = null;
            bool answered = false;
            // Starts non-null so the null check shows the callback really set it to null.
            Movie broken = new Movie();
            Client.Get<Movie>("https://example.invalid/api/none").Error(e => missing = e);
            // Built and sent by hand so request.Error can be read after the answer.
            var request = Client.BuildRequest<Movie>(RestMethod.Get, "https://example.invalid/api/broken", (RequestConfig)null);
            request.Send(m => { answered = true; broken = m; }, null);
            // Waits for both the 404 error and the answer to the body that is not JSON.
            World.RunUntil(() => missing != null && answered);
            Assert.Contains("404", missing.Message);
            Assert.Null(broken);
            Assert.Null(request.Error);
        }

        [Fact]
        public void CachedRequestIsAnsweredFromTheCache()
        {
            World.Serve("api/cached", "{\"name\":\"first\"}");
            var config = new RequestConfig { cacheType = CacheType.MemoryCache };
            Movie first = null, second = null;
            // Both requests share the memory-cache config; the served answer changes between them,
            // so "first" in the second result shows it came from the cache.
            Client.BuildRequest<Movie>(RestMethod.Get, "https://example.invalid/api/cached", config).Send(m => first = m, null);
            World.RunUntil(() => first != null);
            World.Serve("api/cached", "{\"name\":\"changed\"}");
            Client.BuildRequest<Movie>(RestMethod.Get, "https://example.invalid/api/cached", config).Send(m => second = m, null);
            World.RunUntil(() => second != null);
            Assert.Equal("first", second.Name);
        }

        [Fact]
        public void FailedRequestsOfTheAppReachTheirErrorCallbacksOnly()
        {
            World.StartApp(); // the message centre that brings the answers back to the main thread
            string posted = null, deleted = null, postFailed = null, deleteFailed = null;
            // Both paths are unserved, so each request fails with a 404.
            HTTPController.Instance.PostRequest("https://example.invalid/api/none", null, "{}", r => posted = r, e => postFailed = e);
            HTTPController.Instance.DeleteRequest("https://example.invalid/api/none", null, "", r => deleted = r, e => deleteFailed = e);
            World.RunUntilAnswered(() => postFailed != null && deleteFailed != null);
            // Neither success callback may run.
            Assert.Equal((null, null), (posted, deleted));
            Assert.Contains("404", postFailed);

            // GETs that the server does not answer: the membership of a signed-in user and a content's info.
            UnityEngine.PlayerPrefs.SetString("SECONDARY_TOKEN_KEY", "{\"userId\":\"u-get\",\"userToken\":\"t\"}");
            string member = null, memberFailed = null, infoFailed = null;
            try
            {
                HTTPController.Instance.GetMemberInfo(r => member = r, e => memberFailed = e);
                HTTPController.Instance.GetContentInfo("no-such-content", e => infoFailed = e);
                World.RunUntilAnswered(() => memberFailed != null && infoFailed != null);
                // The member request's failure text is "Not Found" rather than a message holding
                // 404.
                Assert.Equal((null, "Not Found"), (member, memberFailed));
            }
            finally
            {
                // Removes the token so later tests do not start signed in.
                UnityEngine.PlayerPrefs.DeleteKey("SECONDARY_TOKEN_KEY");
            }
        }
    }
}

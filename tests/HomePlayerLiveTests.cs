/*
 * Runs the home, player and live features of the app from end to end. Each test class starts the
 * app in its constructor and gives canned server answers by path with World.Serve, wrapped by
 * App.Ok. It then drives a business, window or player and pumps the app with World.RunUntil until
 * a callback or state shows the result, and only then asserts on it. Singletons, businesses and
 * the one MediaPlayerManager made by Player() are shared across tests, so every listener added to
 * them is removed again in a finally block, and loop, stop and category state are put back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IxvoRa.Class;
using UnityEngine;
using WelvoZa;
using WelvoZa.NetWork;
using ZalteRia;
using Xunit;

namespace Tests
{
    /// <summary>The app's request setup and its businesses, as the start makes them.</summary>
    static class App
    {
        // A server answer: code 200 and this body (' stands for ").
        public static string Ok(string body) => ("{'code':200,'body':" + body + "}").Replace('\'', '"');
    }

    /// <summary>
    /// Covers page layout filtering, merging group data into a layout, paging of channel
    /// navigation, counting guess-you-like pages and fetching cloud movie category pages.
    /// </summary>
    public class HomeTests
    {
        /// <summary>
        /// xUnit makes a new instance of the class for each test, so the app is started before
        /// every test of this class.
        /// </summary>
        public HomeTests() => World.StartApp();

        [Fact]
        public void PagePresenterShowsTheComponentsOfTheFetchedPage()
        {
            // Both components are LABEL-09 labels. The second one's vrVersion min is above the
            // running app, so only the first may become a child of the window.
            World.Serve("display/v3/static/t1-home", App.Ok("{'id':'t1-home','groups':[{'id':'g','components':[" +
                "{'id':'a','compType':'LABEL','compStyle':'LABEL-09','extraData':{'labels':[{'title':'热门推荐'}]}}," +
                "{'id':'b','compType':'LABEL','compStyle':'LABEL-09','vrVersion':{'min':900000000,'max':-1}}]}]}"));
            // The presenter sits on a bare UI object, since it needs a RectTransform. The object
            // is destroyed at the end so later tests don't find a stray window in the scene.
            var window = new GameObject("t1-page", typeof(RectTransform)).AddComponent<PagePresenterWindow>();
            window.RefreshPage("t1-home");
            // The page arrives asynchronously. Without pumping until a child exists, the count
            // would still be zero.
            World.RunUntil(() => window.transform.childCount > 0);
            // The component for a newer app version is not shown.
            Assert.Equal(1, window.transform.childCount);
            // The title shown comes from extraData.labels[0].title of the one component that was
            // kept.
            Assert.Equal("热门推荐", window.GetComponentInChildren<Label09>().title.text);
            UnityEngine.Object.Destroy(window.gameObject);
        }

        [Fact]
        public void HomePageGetsItsFirstGroupDataMergedIntoTheLayout()
        {
            // The layout's first component is for a newer app version and is dropped; the group's data
            // still lands on the component of the same id.
            World.Serve("display/v3/static/t1-hp", App.Ok("{'id':'t1-hp','groups':[{'id':'g','components':[" +
                "{'id':'n','vrVersion':{'min':900000000,'max':-1}},{'id':'a','data':[{'name':'layout'}]},{'id':'b'}]}]}"));
            // The group's own data is served at the page path plus the group id. The entry for 'n'
            // finds no component, because 'n' was filtered out of the layout. The entry for 'a'
            // replaces the layout's own 'layout' data.
            World.Serve("display/v3/static/t1-hp/g", App.Ok("{'id':'g','components':[{'id':'n','data':[{'name':'N'}]}," +
                "{'id':'a','data':[{'name':'A1'}]},{'id':'b','data':[{'name':'B1'},{'name':'B2'}]}]}"));
            PageModel page = null;
            // The business is a shared singleton. The result comes only through the callback, so
            // the test waits for page to be set.
            Singleton<HomeWindowBusinessManger>.Instance.GetHomePageData("t1-hp", p => page = p);
            World.RunUntil(() => page != null);
            // With 'n' dropped, the component indices shift by one: index 0 is 'a' and index 1 is
            // 'b'.
            Assert.Equal("A1", page.groups[0].components[0].data[0].name);
            Assert.Equal(new[] { "B1", "B2" }, page.groups[0].components[1].data.ConvertAll(d => d.name));
        }

        [Fact]
        public void ChannelNavigationMakesPagesOfThreeAndAFailedGroupReportsNothing()
        {
            // The business is a singleton shared with other tests, which is why its
            // GroupdatasCallBack listener is removed in the finally block.
            var channel = Singleton<ChanelWindowBusinessManager>.Instance;
            string label = "{'id':'lb','compStyle':'LABEL-05','extraData':{'labels':[{'title':'体育'}]}}";
            // This is the component the assertions below expect to be left out of the paging.
            string vip = "{'id':'vip','compStyle':'X','androidVersion':{'isAllVersion':-1}}";
            // Every item has an empty params object. The index asserted below is filled in by the
            // business, not taken from the answer.
            string item = "{'name':'v','action':{'params':{}}}";
            World.Serve("display/v3/static/channel-navigation", App.Ok("{'id':'channel-navigation','groups':[{'id':'t1g','components':[" + label + "," + vip + "]}]}"));
            // The label component gets four items and the vip component one. Only the label's four
            // items are expected to count toward the pages.
            World.Serve("display/v3/static/channel-navigation/t1g", App.Ok("{'components':[{'id':'lb','data':[" +
                string.Join(",", item, item, item, item) + "]},{'id':'vip','data':[" + item + "]}]}"));
            Dictionary<int, Dictionary<string, List<ComponentDataModel>>> pages = null;
            bool answered = false;
            Action<Dictionary<int, Dictionary<string, List<ComponentDataModel>>>> listener = d => { pages = d; answered = true; };
            channel.GroupdatasCallBack += listener;
            try
            {
                channel.GetNavigation();
                World.RunUntil(() => answered);
                // Four items of the group (the XR privilege component's left out): pages 1 and 2.
                Assert.Equal(2, channel.totalpageNum);
                // Pages are keyed by page number starting at 1, then by the label's title. Items 0
                // to 2 fill page 1, which leaves item 3 for page 2.
                Assert.Equal(3, pages[1]["体育"].Count);
                Assert.Single(pages[2]["体育"]);
                // The lone item on page 2 carries index 3. That is its zero-based position across
                // all pages, not its position within the page.
                Assert.Equal(3, pages[2]["体育"][0].action.@params.index);

                // The second round points the layout at a group id that has no served answer, so
                // the request for that group fails.
                World.Serve("display/v3/static/channel-navigation", App.Ok("{'id':'channel-navigation','groups':[{'id':'t1-missing','components':[" + label + "]}]}"));
                // Resetting the flag makes RunUntil wait for the new callback instead of returning
                // at once on the old one.
                answered = false;
                channel.GetNavigation();
                World.RunUntil(() => answered);
                // A failed group reports null pages and resets the count to 0. Nothing from the
                // first round survives.
                Assert.Null(pages);
                Assert.Equal(0, channel.totalpageNum);
            }
            finally { channel.GroupdatasCallBack -= listener; }
        }

        [Fact]
        public void GuessYouLikeCountsItsPartialLastPage()
        {
            string item = "{'pID':'t1-g','name':'g','assetID':'a','h5pics':{'highResolutionH':'','lowResolutionH':'','highResolutionV':'','lowResolutionV':''}}";
            // new string[10].Select gives ten copies of the same item, so the answer holds ten
            // entries.
            World.Serve("recommend/search/v1/guess-you-like", App.Ok("{'data':[" + string.Join(",", new string[10].Select(_ => item)) + "]}"));
            var movies = World.Business<MovieDataBusiness>(BusinessName.MovieDataBusiness);
            // Starting at -1 lets an answer of 0 pages still end the wait below.
            int pages = -1;
            Action<int> listener = n => pages = n;
            movies.OnGetPageCount += listener;
            try
            {
                movies.GetGuessYouLikeData();
                World.RunUntil(() => pages >= 0);
                Assert.Equal(2, pages); // ten items at eight a page: the last two on a page of their own
            }
            finally { movies.OnGetPageCount -= listener; }
        }

        [Fact]
        public void CloudMoviePageOfAServerCategoryComesFromTheServer()
        {
            // The movie channel's filter data, then a page of a category that is not the cached first level.
            World.Serve("display/v3/static/" + HTTPController.MovieID, App.Ok("{'groups':[{'components':[{'extraData':{'mediaArea':[],'mediaType':[],'mediaYear':[],'payType':[],'rankingType':[]}}]}," +
                "{'components':[{'searchCondition':{'packId':'p','contDisplayType':'c'}}]}]}"));
            // The category answer says there are two pages and gives one item for the requested
            // page.
            World.Serve("search/vr/category", App.Ok("{'totalPage':2,'data':[{'pID':'t6-1','name':'云片','h5pics':{'highResolutionH':'','lowResolutionH':'','highResolutionV':'','lowResolutionV':''}}]}"));
            bool ready = false;
            // The movie channel's filter data and search condition come from this call, and the
            // test waits for it to finish before asking for a page.
            HTTPController.Instance.InitializeChannelCategory(ChannelType.Movie, _ => ready = true);
            World.RunUntil(() => ready);
            var cloud = World.Business<CloudMovieDataBusiness>(BusinessName.CloudMovieDataBusiness);
            ChannelPageData page = null;
            // Choosing SecondLevel is what sends the page request to the server. The business is
            // shared, so the first level is restored in the finally block.
            cloud.currentCategoryType = CategoryType.SecondLevel;
            try
            {
                // The page asked for is 2, and the returned page is expected to report that same
                // index.
                cloud.GetCategoryDataForPage(new ChannelSearchCondition { pageStart = 2 }, p => page = p);
                World.RunUntil(() => page != null);
                Assert.Equal(2, page.index);
                Assert.Equal("云片", page.contentDatas[0].name);
            }
            finally { cloud.currentCategoryType = CategoryType.FirstLevel; }
        }
    }

    /// <summary>
    /// Covers fetching detail and play URLs, playback to the end, seeking, switching resolution,
    /// looping, the theatre's 8K panorama, preview volume, and the number of handlers left on the
    /// phone's player.
    /// </summary>
    public class PlayerTests
    {
        public PlayerTests() => World.StartApp();

        /// <summary>The scene's player manager, with the source the player window gives it.</summary>
        static MediaPlayerManager Player()
        {
            // A manager is created only if none exists, and Init runs only while IsInit is false.
            // Repeated calls across tests therefore reuse one player and its single Movie source.
            if (MediaPlayerManager.Instance == null) new GameObject("MediaPlayerManager").AddComponent<MediaPlayerManager>();
            var player = MediaPlayerManager.Instance;
            if (!player.IsInit)
                player.Init(new Dictionary<PlaySourceEnum, AbstractPlayerSource> { { PlaySourceEnum.Movie, new MoviePlayerSource() } });
            return player;
        }

        /// <summary>
        /// GetPlayState returns an int, so the enum value is cast before comparing.
        /// </summary>
        static bool Playing(MediaPlayerManager p) => p.GetPlayState() == (int)MediaPlayerPlayState.Playing;

        [Fact]
        public void SeriesDetailOfTheSavedVideoSetsItToTheFirstEpisode()
        {
            // The # is replaced by the episode number. For example, ep.Replace("#","2") gives the
            // id t1-e2 and the name 第2集.
            string ep = "{'pID':'t1-e#','name':'第#集','duration':'60','detail':'d','pics':{'lowResolutionH':'h','highResolutionH':'H','lowResolutionV':'v','highResolutionV':'V'}}";
            // The closing ]}} ends the datas array, the data object and the body. The two answers
            // below open the body and the data object.
            string episodes = "'playing':{'pID':'t1-e1'},'datas':[" + ep.Replace("#", "1") + "," + ep.Replace("#", "2") + "]}}";
            // This answer carries stat with two episodes. The next one leaves stat out entirely.
            World.Serve("program/v1/cont/content-info/t1-s", App.Ok("{'data':{'assetID':'t1-a','name':'海底','detail':'d','stat':{'episode':2,'series_num':2}," + episodes));
            World.Serve("program/v1/cont/content-info/t1-n", App.Ok("{'data':{'assetID':'t1-a','name':'冰川','detail':'d'," + episodes));
            var theatre = World.Business<TheatreBusiness>(BusinessName.TheatreBusiness);
            // Saves a current video with the given cont id, asks the theatre business for content
            // info, and returns the first answer. GetContentInfoData takes no id, so the id comes
            // from the saved video. The listener is removed after each call so a later call
            // doesn't also fill an earlier info.
            ContentInfoData Detail(string contId)
            {
                VideoSourceAdapter.Create().SetContId(contId).SetAssetId("t1-a").SetSourceEnum(PlaySourceEnum.Movie).Save();
                ContentInfoData info = null;
                Action<ContentInfoData> listener = c => info = c;
                theatre.OnGetContentInfoData += listener;
                theatre.GetContentInfoData();
                World.RunUntil(() => info != null);
                theatre.OnGetContentInfoData -= listener;
                return info;
            }
            Assert.Equal("冰川", Detail("t1-n").name); // an answer without the optional `stat` gives its detail too
            ContentInfoData got = Detail("t1-s");
            Assert.Equal("海底", got.name);
            Assert.Equal(new[] { "t1-e1", "t1-e2" }, got.seriesDatas.ConvertAll(s => s.contId));
            // After the series detail, the current video is switched to the episode named in
            // 'playing'. The source also changes from Movie, as it was saved, to OnlineTV.
            VideoSource video = VideoSourceAdapter.GetCurrentVideo();
            Assert.Equal("t1-e1", video.contId);
            Assert.Equal("第1集", video.name);
            Assert.Equal(PlaySourceEnum.OnlineTV, video.sourceEnum);
        }

        [Fact]
        public void PlayUrlFromTheServerIsPlayedToItsEnd()
        {
            World.Serve("playurl-vr/v1/play/playurl", App.Ok("{'content':{'contId':'t1-p','contName':'海','duration':'10'}," +
                "'urlInfo':{'url':'http://cdn.example/t1.m3u8','rateType':4}}"));
            VideoSource video = VideoSourceAdapter.Create().SetContId("t1-p").SetSourceEnum(PlaySourceEnum.Movie);
            video.Save();
            VideoPlayUrlModel model = null;
            var type = VideoPlayUrlResponseType.None;
            // The callback returns the model and the response type. The third argument is null.
            RequestCenter.GetPlayUrlData("t1-p", (m, t, message) => { model = m; type = t; }, null);
            World.RunUntil(() => model != null);
            Assert.Equal(VideoPlayUrlResponseType.onDemand, type);
            // The URL comes back with &firstSessionId= and the saved video's PlaySession appended.
            // That is why the video is saved before the request.
            Assert.Equal("http://cdn.example/t1.m3u8&firstSessionId=" + video.PlaySession, model.UrlInfo.Url);

            var player = Player();
            string finished = null;
            Action<int, string> onFinish = (i, s) => finished = s;
            player.OnPlaybackDidFinish += onFinish;
            try
            {
                // The URL is set on the video object that was saved earlier, and the player then
                // reads that video in AnalizeVideo.
                video.SetUrl(model.UrlInfo.Url);
                player.SetShouldAutoplay(true);
                player.AnalizeVideo();
                World.RunUntil(() => Playing(player), 10);
                // The player's current URL is the one with the session id, not the bare CDN URL.
                Assert.Equal(model.UrlInfo.Url, player.mediaPlayer.mCurrentPlayUrl);
                World.RunUntil(() => finished != null, 330);
                // The finish callback reports "end" for a video that played out, and IsPlayEnd
                // agrees with it.
                Assert.Equal("end", finished);
                Assert.True(player.IsPlayEnd());
            }
            finally { player.OnPlaybackDidFinish -= onFinish; }
        }

        [Fact]
        public void SeekTimeResolutionSwitchAndLoopKeepThePlayerGoing()
        {
            var player = Player();
            bool finished = false, switched = false;
            Action<int, string> onFinish = (i, s) => finished = true;
            Action<int, int> onQuality = (i, j) => switched = true;
            player.OnPlaybackDidFinish += onFinish;
            player.OnChangeQualityFinish += onQuality;
            try
            {
                // The seek time of 6000 is in the same unit as GetCurrentTime, as the range check
                // below shows.
                VideoSourceAdapter.Create().SetSourceEnum(PlaySourceEnum.Movie).SetUrl("http://cdn.example/t1-low.m3u8").SetSeekTime(6000).Save();
                player.AnalizeVideo();
                World.RunUntil(() => Playing(player), 10);
                Assert.InRange(player.mediaPlayer.GetCurrentTime(), 6000, 6100);

                // The position is captured just before the switch, so the check after it shows
                // playback went on from where it was.
                float at = player.mediaPlayer.GetCurrentTime();
                player.ChangeResolution("http://cdn.example/t1-high.m3u8");
                World.RunUntil(() => switched, 10);
                // After the quality change, the position may move on by at most 200 from where it
                // was.
                Assert.InRange(player.mediaPlayer.GetCurrentTime(), at, at + 200);
                Assert.Equal("http://cdn.example/t1-high.m3u8", player.mediaPlayer.mCurrentPlayUrl);

                // Looping: the end starts the video again instead of finishing it.
                player.SetLoop(true);
                // A restart shows as playing with the time back under 1000. Meanwhile the finish
                // listener must not fire.
                World.RunUntil(() => Playing(player) && player.mediaPlayer.GetCurrentTime() < 1000, 200);
                Assert.False(finished);
                Assert.False(player.IsPlayEnd());
            }
            finally
            {
                // Loop is turned off and the player is stopped because the same manager serves the
                // next tests.
                player.SetLoop(false);
                player.Stop();
                player.OnPlaybackDidFinish -= onFinish;
                player.OnChangeQualityFinish -= onQuality;
            }
        }

        [Fact]
        public void EightKPanoramaAfterA3DVideoInTheTheatrePlaysIn2DOnThePanoramaMesh()
        {
            // Saves an 8K panorama video for the 8K source. The URL doubles as its name, and the
            // seek time is -1.
            void Play(string url, PlayTypeEnum type) => VideoSourceAdapter.Create().SetName(url).SetMode(PlayModeEnum._8K_Panorama)
                .SetPlayType(type).SetSourceEnum(PlaySourceEnum._8K).SetSeekTime(-1).SetUrl(url).Save();
            Play("http://cdn.example/t1-8k-3d.mp4", PlayTypeEnum.ThreeD_LeftRight);
            // The checks run inside HistoryDownloadTests.InTheatre. The second video is played in
            // the same theatre without leaving it.
            HistoryDownloadTests.InTheatre(() =>
            {
                World.RunUntil(() => SingletonMono<JalreLiaPlayer>.Instance.mCurrentPlayUrl == "http://cdn.example/t1-8k-3d.mp4", 300);
                TheatreWindow theatre = SingletonMono<TheatreWindow>.Instance;
                // Left-right 3D shows half the texture width on the left mesh, which is a scale of
                // (0.5, 1).
                Assert.Equal(new Vector2(0.5f, 1), theatre._8kLeft.GetComponent<MeshRenderer>().material.GetTextureScale("_MainTex"));

                Play("http://cdn.example/t1-8k-2d.mp4", PlayTypeEnum.TwoD); // the next video, in the same theatre
                // The theatre re-reads the newly saved current video rather than being reopened.
                theatre.AnalizeVideo();
                World.RunUntil(() => SingletonMono<JalreLiaPlayer>.Instance.mCurrentPlayUrl == "http://cdn.example/t1-8k-2d.mp4");
                Assert.Equal(PlayTypeEnum.TwoD, World.Business<TheatreBusiness>(BusinessName.TheatreBusiness).CurrentPlayType);
                // For 2D, the texture scale must go back to (1, 1). Without that, the earlier
                // half-width scale from the 3D video would remain.
                Assert.Equal(Vector2.one, theatre._8kLeft.GetComponent<MeshRenderer>().material.GetTextureScale("_MainTex"));
                Assert.True(theatre.mediaPlayerMeshList[3].activeSelf); // the 8K mesh, alone
                Assert.False(theatre.mediaPlayerMeshList[0].activeSelf);
            });
        }

        [Fact]
        public void UnmutedTilePreviewAfterAMutedOneOnTheSharedPlayerHasSound()
        {
            var player = Player();
            // The volume checks read this control, which both tile previews play through.
            var ctrl = UnityEngine.Object.FindObjectOfType<MediaPlayerCtrl>();
            World.Serve("playurl-vr/v1/play/playurl", App.Ok("{'content':{'contId':'t1-c','contName':'海','duration':'10'}," +
                "'urlInfo':{'url':'http://cdn.example/t1-c.m3u8','rateType':4},'urlInfos':[{'url':'http://cdn.example/t1-c.m3u8','rateType':4}]}"));
            VideoSourceAdapter.Create().SetSourceEnum(PlaySourceEnum.Movie).Save(); // a video seen before (the preview's m3u8 info reads it)
            // Instantiates the tile prefab inactive, gives it content, then starts it with its own
            // SetActive. The wait ends once the video screen is shown.
            HomeCompVideoController Preview(HomeCompVideoItem cell)
            {
                var tile = UnityEngine.Object.Instantiate(Resources.Load<HomeCompVideoController>("HomeCompVideoController"));
                tile.gameObject.SetActive(false);
                tile.SetContentData(cell, new ContentData { name = "海", pID = "t1-c", programTypeV2 = "MOVIE" });
                tile.SetActive(true);
                World.RunUntil(() => tile.videoScreen.gameObject.activeSelf, 200); // prepared, the video shown
                return tile;
            }
            var cellObject = new GameObject("t1-cell");
            // Unity runs no Awake on components added while their object is inactive. The
            // HomeCompVideoItem only serves as the first tile's cell.
            cellObject.SetActive(false);
            HomeCompVideoController muted = Preview(cellObject.AddComponent<HomeCompVideoItem>()), loud = null; // a tile without its component's "mute":"1" plays muted
            try
            {
                // The first preview, given a cell, plays muted, so the shared control's volume is
                // 0.
                Assert.Equal(0f, ctrl.GetVolume());
                // The muted tile is hidden before the second preview starts on the same player.
                muted.SetActive(false);
                loud = Preview(null); // no tile to ask: with sound
                // The volume must come back to 1 on the same control. Otherwise it would stay
                // muted from the first preview.
                Assert.Equal(1f, ctrl.GetVolume());
            }
            finally
            {
                UnityEngine.Object.Destroy(muted.gameObject);
                if (loud != null) UnityEngine.Object.Destroy(loud.gameObject);
                UnityEngine.Object.Destroy(cellObject);
                // Destroy takes effect only at the end of a frame, so one frame is run to remove
                // the objects before the next test.
                EngineLoop.Frame();
            }
        }

        [Fact]
        public void TheatresLeftKeepNoPlayerOnThePhonesPlayer()
        {
            // Called only to make sure the manager and the phone's MediaPlayerCtrl exist.
            Player();
            var ctrl = UnityEngine.Object.FindObjectOfType<MediaPlayerCtrl>(); // the phone's, which the theatre's player finds too
            // Each pass opens a theatre on a different local file and waits until its player plays
            // it. If leaving a theatre kept its OnEnd handler, three passes would leave four
            // handlers, which is more than the bound below allows.
            for (int i = 0; i < 3; i++)
            {
                string url = "file:///t1-local" + i + ".mp4";
                VideoSourceAdapter.Create().SetSourceEnum(PlaySourceEnum.Local).SetSeekTime(-1).SetUrl(url).Save();
                HistoryDownloadTests.InTheatre(() => World.RunUntil(() => SingletonMono<JalreLiaPlayer>.Instance.mCurrentPlayUrl == url, 200));
            }
            GC.Collect();
            GC.WaitForPendingFinalizers();
            Assert.InRange(ctrl.OnEnd.GetInvocationList().Length, 1, 2); // the phone's own and at most the last theatre's
        }
    }

    /// <summary>
    /// Covers parsing of the live recommend list, how the programme period is chosen from its start
    /// and end, and failure callbacks.
    /// </summary>
    public class LiveTests
    {
        public LiveTests() => World.StartApp();

        /// <summary>
        /// The business is looked up again on each use of Living.
        /// </summary>
        static LivingBusiness Living => World.Business<LivingBusiness>(BusinessName.LivingBusiness);

        [Fact]
        public void LiveRecommendOfAProgrammeOnAirIsParsed()
        {
            // The programme started an hour ago and ends in an hour, so it is on air. The request
            // path ends with period 2.
            World.Serve("vms-worldcup/v3/basic-data/all-view-list/t1-m/2", App.Ok("{'explanationList':[{'name':'专家讲解','pID':'p1'," +
                "'narratorInfo':[{}],'action':{'type':'JUMP_INNER_NEW_PAGE'}}],'replayList':[{'name':'精彩回看'},{'name':'集锦'}],'commentaryList':[]}"));
            LivingRecommendModel got = null;
            Living.GetLivingRecommendData(m => got = m, "t1-m", DateTime.Now.AddHours(-1), DateTime.Now.AddHours(1));
            World.RunUntil(() => got != null);
            Assert.Equal("专家讲解", got.explanationList[0].name);
            Assert.Equal("JUMP_INNER_NEW_PAGE", got.explanationList[0].action.type);
            Assert.Single(got.explanationList[0].narratorInfo);
            Assert.Equal(2, got.replayList.Count);
            Assert.Empty(got.commentaryList);
        }

        [Fact]
        public void PeriodOfTheProgrammeChoosesTheRequestAndMissingDataEndsInTheFailureCallback()
        {
            // A programme that ended an hour ago asks for period 3.
            World.Serve("vms-worldcup/v3/basic-data/all-view-list/t1-o/3", App.Ok("{'replayList':[{'name':'全场回放'}]}"));
            // notStarted starts out non-null, so the null check at the end proves the callback
            // really set it to null.
            LivingRecommendModel over = null, notStarted = new LivingRecommendModel();
            bool answered = false, failed = false;
            Living.GetLivingRecommendData(m => over = m, "t1-o", DateTime.Now.AddHours(-2), DateTime.Now.AddHours(-1));
            World.RunUntil(() => over != null);
            Assert.Equal("全场回放", over.replayList[0].name);

            // Not started yet asks for period 1, which the server does not have (404).
            Living.GetLivingRecommendData(m => { notStarted = m; answered = true; }, "t1-o", DateTime.Now.AddHours(1), DateTime.Now.AddHours(2));
            // No answer is served for t1-none, so this request ends in its failure callback rather
            // than its success one.
            Living.GetMgdbIdInfoData("t1-none", (PendantProgramModel p) => { }, () => failed = true);
            // Both requests run together, and the wait ends only when both callbacks have come in.
            World.RunUntil(() => answered && failed);
            Assert.Null(notStarted);
        }

        /// <summary>The info panel of a programme to come, as the cardboard player makes it, given its data a second
        /// time: a tap on its next-page button turns one page.</summary>
        [Fact]
        public void InfoPanelOfAProgrammeToComeGivenItsDataAgainTurnsOnePageATap()
        {
            // Made from the prefab only when no manager exists yet.
            if (MediaPlayerManager.Instance == null) UnityEngine.Object.Instantiate(Resources.Load<MediaPlayerManager>("MediaPlayerManager"));
            VideoWindowManager prefab = Resources.Load<VideoWindowManager>("VideoWindowManager");
            // This changes the loaded prefab itself, so the copy made next starts with its
            // cardboard UI inactive.
            prefab.CardBoardUIManager.gameObject.SetActive(false);
            VideoWindowManager player = UnityEngine.Object.Instantiate(prefab);
            // The panel's prefab content: a page of 600, a description that wraps past the first page.
            LivingUnStartInfoUIController content = Resources.Load<LivingUnStartInfoUIManager>("Prefab/LivingUnStartPage").livingUnStartInfoUIController;
            // The page and the scroll area are both 600 by 600, and the page count comes from this
            // height.
            content.pageSize.sizeDelta = content.dynamicSizeScrollRect.GetComponent<RectTransform>().sizeDelta = new Vector2(600, 600);
            content.livingUnStartTop.TopSizeTransforms = new[] { content.livingUnStartTop.titleText.infoText.rectTransform };
            content.livingUnStartBotom.BotomSizeTransforms = new[] { content.livingUnStartBotom.detailText.rectTransform, content.livingUnStartBotom.detailext2.rectTransform };
            content.livingUnStartBotom.titleRec.sizeDelta = new Vector2(550, 40);
            // With truncation, the first detail text keeps only what fits on its page and leaves
            // the rest to later pages.
            content.livingUnStartBotom.detailText.verticalOverflow = VerticalWrapMode.Truncate;
            // A Scrollbar is added so the page number bar has one to use.
            content.pageNumberBar.scrollbar = content.pageNumberBar.gameObject.AddComponent<UnityEngine.UI.Scrollbar>();
            LivingUnStartInfoUIManager panel = UnityEngine.Object.Instantiate(Resources.Load<LivingUnStartInfoUIManager>("Prefab/LivingUnStartPage"));
            // Two hundred lines joined by newlines make a description much taller than one page.
            var data = new PendantProgramModel { title = "跨年晚会", description = string.Join("\n", Enumerable.Repeat("节目介绍", 200)) };
            try
            {
                panel.Data = data;
                // The data is set a second time on purpose. The pages must come out the same as
                // after one assignment, not doubled.
                panel.Data = data;
                PageNumber pages = panel.livingUnStartInfoUIController.pageNumber;
                // The panel shows the description over six pages.
                Assert.Equal("1 / 6", pages.PageTip.text);
                // One tap on next-page moves exactly one page forward.
                pages.PageDownButton.Press();
                Assert.Equal("2 / 6", pages.PageTip.text);
            }
            finally
            {
                // An empty video is saved as the current one so later tests don't start from this
                // test's state.
                VideoSourceAdapter.Create().Save();
                // DestroyImmediate removes the objects at once, without waiting for a frame.
                UnityEngine.Object.DestroyImmediate(panel.gameObject);
                UnityEngine.Object.DestroyImmediate(player.gameObject);
            }
        }
    }
}

using System;
using System.IO;
using Server;
using Xunit;

namespace Tests
{
    /// <summary>The headset home screen's start (`-- launcher`) as the README runs it, with the server stand-in's data.</summary>
    public class LauncherTests
    {
        [Fact]
        public void HomeScreenShowsTheHotPointPageWithTheServersData()
        {
            using StubServer server = StartTests.Serve(out int port);
            string output = StartTests.RunHost(Directory.CreateTempSubdirectory("game-launcher-").FullName, port,
                "frames 120;key LeftArrow;frames 30;show;click UICanvas/topBarBehaviour/SearchButton;frames 60;" +
                "click UICanvas/SearchWindow(Clone)/HotSearchParent/HotSearchItem(Clone)#2/HotSearchBtn;frames 60;show;click UICanvas/SearchWindow(Clone)/ResourceExitSearch;" +
                "click UICanvas/SearchWindow(Clone)/ExitSearch;frames 30;click UICanvas/downMenuContainer/downMenuGroup/CLOUD_MOVICE;frames 60;show;" +
                "click UICanvas/CloudMovieWindow(Clone)/marqueeGroup/CloudOnSchoolMarqueeCell(Clone)/itemContainer/MoreMovieMarqueeItem(Clone);frames 150;show", " launcher");

            Assert.Contains("videoName: \"星际旅行VR\"", output); // a hot word of the search window shows its search's result tiles
            Assert.Contains("title: \"热门推荐\"", output);
            Assert.Contains("title: \"全景旅行\"", output); // the left arrow turns HOT_POINT's carousel to its next page
            Assert.Contains("videoName: \"雪山日出\"", output);
            Assert.Contains("videoName: \"太空漫步\"", output);
            Assert.Contains("resolutionText: \"1080P\"", output); // the tile plays in THEATRE with the server's play URL
        }

        [Fact]
        public void BackAfterTheExitTipsTimeStillClosesAWindowOpenedMeanwhile()
        {
            World.StartApp(); // the input environment LormeroInputManager polls
            var input = new UnityEngine.GameObject("LormeroInputManager").AddComponent<LormeroInputManager>();
            LormeroInputManager manager = LormeroInputManager.Instance; // as the scene's object is found
            try
            {
                bool exited = false, windowClosed = false;
                manager.ExitAction = () => exited = true;
                manager.ExitTipAction = manager.CheckExitTipTimer; // as AppVersionEnvironment.ExitTip, without the toast
                manager.ClearBackKey();
                manager.HandleBackKey(); // back on the home page: the exit tip
                manager.RegistBackKey(BackKeyCode.Back, () => windowClosed = true); // a window opened within the tip's time
                World.RunUntil(() => manager.backKeyItemStack.Count == 3); // the tip's time is over: the exit pair is back
                manager.HandleBackKey();
                Assert.True(windowClosed); // back closes the window, not the exit tip
                Assert.False(exited);
            }
            finally
            {
                manager.StopCheckTimer();
                manager.backKeyItemStack.Clear();
                UnityEngine.Object.Destroy(input.gameObject);
                UnityEngine.EngineLoop.Frame();
            }
        }

        [Fact]
        public void TheatreDownloadOfATileFetchesTheFileAndUserVideoListsIt()
        {
            using StubServer server = StartTests.Serve(out int port);
            string data = Directory.CreateTempSubdirectory("game-download-").FullName;
            File.WriteAllText(Path.Combine(data, "playerprefs.json"), "{\"SECONDARY_TOKEN_KEY\":\"{\\\"userId\\\":\\\"u10086\\\",\\\"userToken\\\":\\\"t\\\"}\"}"); // stored sign-in
            const string page = "click TheatreWindow/videoDetailPage/";
            string output = StartTests.RunHost(data, port, "frames 120;click UICanvas/HotPointWindow(Clone)/marqueeGroup/HotPointMarqueeCell(Clone)/HotPointMarqueeItem(Clone);" +
                "frames 150;" + page + "downloadButton;frames 30;" + page + "videoEpisodeRangeGroup/itemContainer/item(Clone);" + page + "videoDownloadRateGroup/itemContainer/item(Clone)#2;" +
                page + "videoEpisodeGroup/itemContainer/item(Clone)/downingToggle;frames 150;click TheatreWindow/videoControllerBar/backButton;frames 120;" +
                "click UICanvas/topBarBehaviour/DownloadInfoButton;frames 60;show;click UICanvas/UserVideoWindow(Clone)/recordGroup/RecordGroupItem(Clone)#2;frames 90;show", " launcher");

            Assert.StartsWith("HILL-MP4", File.ReadAllText(Path.Combine(data, "雪山日出.mp4"))); // the server's videos/hill.mp4
            Assert.Contains("downloadText: \"<color=#A8A8A8>下载完成  100%</color>\"", output);
            Assert.Contains("videoUpdateTimeTxt: \"2026/12/10 21:00\"", output); // the history tab lists the server's records
        }

        [Fact]
        public void TVChannelRequestAsksTheServersTVData()
        {
            World.StartApp();
            World.Serve("live/v2/tv-data/v1", "{\"code\":200,\"body\":{\"nowVomsId\":\"v1\",\"liveList\":[{\"name\":\"News\",\"vomsID\":\"v1\"}]}}");
            WelvoZa.TVStationChannelModel channel = null;
            WelvoZa.LauncherRequest.GetTVChannelData(new WelvoZa.TVStationChannelRequest { vomsId = "v1" }, m => channel = m, null);
            World.RunUntilAnswered(() => channel != null);
            Assert.Equal(("v1", "News"), (channel.nowVomsId, channel.liveList[0].name));
        }

        [Fact]
        public void AppVersionRequestGivesTheServersNewestVersionRecords()
        {
            World.StartApp();
            World.Serve("vr-appstore/appBaseInfo/batchSearch", "{\"code\":\"200\",\"body\":[{\"appId\":9,\"name\":\"Sky\",\"versionCode\":3}]}");
            System.Collections.Generic.List<WelvoZa.NewRecoderModel> records = null;
            var request = new WelvoZa.AppStoreGetAppNewVersionInfoRequest { appIds = new System.Collections.Generic.List<string> { "9" }, deviceName = "X" };
            Assert.Equal("appIds=9&deviceName=X", request.ToString()); // the query the request sends
            WelvoZa.LauncherRequest.AppStoreGetAppVersionInfo(request, r => records = r, null);
            World.RunUntilAnswered(() => records != null);
            Assert.Equal(("Sky", 3), (records[0].name, records[0].versionCode));
        }
    }
}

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
    }
}

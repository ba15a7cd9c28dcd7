using System;
using System.IO;
using System.Text;
using Server;
using Xunit;

namespace Tests
{
    /// <summary>A channel card played through the movie scene, as the README's start does it.</summary>
    public class PlayerWindowTests
    {
        [Fact]
        public void SeriesCardPlaysThroughTheMovieSceneWithTheServersPlayUrl()
        {
            using StubServer server = StartTests.Serve(out int port);
            var log = new StringBuilder();
            // Each run gets a fresh temporary data directory. The 60-frame waits give the channel
            // page and then the player time to answer before "show" dumps the scene.
            string shown = StartTests.RunHost(Directory.CreateTempSubdirectory("game-player-").FullName, port, StartTests.ToChannelPage + ";frames 60;" +
                "click UICanvas/ChanelWindow(Clone)/TempRoot/Cell_0_VR影院/link/ChanelWindow_DetailsItem(Clone)/PlayButton;frames 60;show", log: log);

            Assert.Contains("VideoName: \"星际远航 VR版\"", shown);
            Assert.Contains("Name: \"2\"", shown); // the second episode's card
            // The play URL and state are read from the host's log, which goes into this builder.
            Assert.Contains("[VideoWindowManager_PlayVideo] https://vr.video-service.example/play/starship_4.m3u8", log.ToString());
            Assert.Contains("play state: Playing", log.ToString());
        }
    }
}

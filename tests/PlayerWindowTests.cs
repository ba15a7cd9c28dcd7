using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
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
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            string root = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../.."));
            using var server = new StubServer(Path.Combine(root, "stubs/Server/data"), port);
            server.Start();
            var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Host.dll"))
            { RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true };
            start.Environment["GAME_SERVER"] = "http://127.0.0.1:" + port;
            start.Environment["GAME_DATA"] = Directory.CreateTempSubdirectory("game-player-").FullName;
            using Process host = Process.Start(start);
            var log = new StringBuilder();
            host.ErrorDataReceived += (s, e) => { lock (log) log.AppendLine(e.Data); };
            host.BeginErrorReadLine();
            host.StandardInput.Write(string.Join("\n", "frames 60", "click UICanvas/LogoControl/ProtocolTogle", "click UICanvas/LogoControl/EnterButton",
                "click UICanvas/LogoControl/NoGetAndroidRootButton", "frames 300", "click UICanvas/SplashPage/skipButton", "frames 30",
                "click UICanvas/SplashPage/raldavioManager/RaldavioEvent/xijaingButton", "frames 60",
                "click UICanvas/SplashPage/RaldavioMenuPanel/RaldavioBtnPanel/RaldavioButtonItem(Clone)/buttonOb", "frames 360",
                "click UICanvas/ChanelWindow(Clone)/TempRoot/Cell_0_VR影院/link/ChanelWindow_DetailsItem(Clone)/PlayButton", "frames 60", "show", "quit", ""));
            host.StandardInput.Close();
            string shown = host.StandardOutput.ReadToEnd();
            Assert.True(host.WaitForExit(120000));
            host.WaitForExit();

            Assert.Contains("VideoName: \"星际远航 VR版\"", shown);
            Assert.Contains("Name: \"2\"", shown); // the second episode's card
            Assert.Contains("[VideoWindowManager_PlayVideo] https://vr.video-service.example/play/starship_4.m3u8", log.ToString());
            Assert.Contains("play state: Playing", log.ToString());
        }
    }
}

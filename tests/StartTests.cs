using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Server;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Starts the program as the README does: the host (Unity's part) with the server stand-in serving
    /// stubs/Server/data, in a process of its own, typed commands on its input.
    /// </summary>
    public class StartTests
    {
        private static readonly string Root = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../.."));

        internal static string RunHost(string dataDir, int port, string commands, string args = "")
        {
            var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Host.dll") + args)
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            start.Environment["GAME_SERVER"] = "http://127.0.0.1:" + port;
            start.Environment["GAME_DATA"] = dataDir;
            using Process host = Process.Start(start);
            host.ErrorDataReceived += (s, e) => { };
            host.BeginErrorReadLine();
            host.StandardInput.Write(commands.Replace(";", "\n") + "\nquit\n");
            host.StandardInput.Close();
            string output = host.StandardOutput.ReadToEnd();
            Assert.True(host.WaitForExit(120000));
            return output;
        }

        [Fact]
        public void StartShowsTheChannelPageWithTheServersData()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            string data = Directory.CreateTempSubdirectory("game-start-").FullName;
            using var server = new StubServer(Path.Combine(Root, "stubs/Server/data"), port);
            server.Start();

            const string mascot = "click UICanvas/SplashPage/raldavioManager/RaldavioEvent/xijaingButton;frames 60;" +
                "click UICanvas/SplashPage/RaldavioMenuPanel/RaldavioBtnPanel/RaldavioButtonItem(Clone)/buttonOb;frames 300;show";
            // First run: consent, skip the first-run guide, then the mascot's menu opens the channel page.
            // Then the channel page's mascot menu, its fourth entry (我的): the user centre.
            string first = RunHost(data, port, "frames 60;click UICanvas/LogoControl/ProtocolTogle;click UICanvas/LogoControl/EnterButton;" +
                "click UICanvas/LogoControl/NoGetAndroidRootButton;frames 300;click UICanvas/SplashPage/skipButton;frames 30;" + mascot +
                ";click UICanvas/ChanelWindow(Clone)/popChanelWindow/closePopChanelWindowButton" +
                ";click UICanvas/ChanelWindow(Clone)/raldaVioManager/RaldavioEvent/xijaingButton;frames 60;" +
                "click UICanvas/ChanelWindow(Clone)/raldavioBtnPanel/RaldavioBtnPanel/RaldavioButtonItem(Clone)#4/buttonOb;frames 30;show");
            Assert.Contains("ChanelWindow(Clone)", first);
            Assert.Contains("Title: \"VR旅行\"", first);
            Assert.Contains("NameText: \"雪山日出\"", first);
            Assert.Contains("UserCenterWindow(Clone)", first);

            // Second run on the same data: consent is kept, the splash ends by itself.
            string second = RunHost(data, port, "frames 300;" + mascot);
            Assert.DoesNotContain("ProtocolTogle", second);
            Assert.Contains("NameText: \"星际远航 VR版\"", second);
        }
    }
}

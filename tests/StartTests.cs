using System;
using System.Diagnostics;
using System.IO;
using System.Text;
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
        internal static readonly string Root = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../.."));

        /// <summary>The README's first run to the channel page: consent, skip the first-run guide, the mascot's menu.</summary>
        internal const string ToChannelPage = "frames 60;click UICanvas/LogoControl/ProtocolTogle;click UICanvas/LogoControl/EnterButton;" +
            "click UICanvas/LogoControl/NoGetAndroidRootButton;frames 300;click UICanvas/SplashPage/skipButton;frames 30;" +
            "click UICanvas/SplashPage/raldavioManager/RaldavioEvent/xijaingButton;frames 60;" +
            "click UICanvas/SplashPage/RaldavioMenuPanel/RaldavioBtnPanel/RaldavioButtonItem(Clone)/buttonOb;frames 300";

        /// <summary>The server stand-in on a free port of this machine, serving stubs/Server/data (or DIR).</summary>
        internal static StubServer Serve(out int port, string dir = null)
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            var server = new StubServer(dir ?? Path.Combine(Root, "stubs/Server/data"), port);
            server.Start();
            return server;
        }

        /// <summary>A copy of the server stand-in's data, to change for one test.</summary>
        internal static string ServedCopy()
        {
            string data = Path.Combine(Root, "stubs/Server/data"), served = Directory.CreateTempSubdirectory("game-served-").FullName;
            foreach (string file in Directory.GetFiles(data, "*", SearchOption.AllDirectories))
            {
                string copy = Path.Combine(served, Path.GetRelativePath(data, file));
                Directory.CreateDirectory(Path.GetDirectoryName(copy));
                File.Copy(file, copy);
            }
            return served;
        }

        internal static string RunHost(string dataDir, int port, string commands, string args = "", StringBuilder log = null)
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
            host.ErrorDataReceived += (s, e) => { if (log != null) lock (log) log.AppendLine(e.Data); };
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
            using StubServer server = Serve(out int port);
            string data = Directory.CreateTempSubdirectory("game-start-").FullName;

            // First run: to the channel page, then the channel page's mascot menu, its fourth entry (我的): the user centre.
            string first = RunHost(data, port, ToChannelPage + ";show" +
                ";click UICanvas/ChanelWindow(Clone)/popChanelWindow/closePopChanelWindowButton" +
                ";click UICanvas/ChanelWindow(Clone)/raldaVioManager/RaldavioEvent/xijaingButton;frames 60;" +
                "click UICanvas/ChanelWindow(Clone)/raldavioBtnPanel/RaldavioBtnPanel/RaldavioButtonItem(Clone)#4/buttonOb;frames 30;show");
            Assert.Contains("ChanelWindow(Clone)", first);
            Assert.Contains("Title: \"VR旅行\"", first);
            Assert.Contains("NameText: \"雪山日出\"", first);
            Assert.Contains("UserCenterWindow(Clone)", first);

            // Second run on the same data: consent is kept, the splash ends by itself.
            string second = RunHost(data, port, "frames 300;" + ToChannelPage.Substring(ToChannelPage.IndexOf("click UICanvas/SplashPage/raldavio")) + ";show");
            Assert.DoesNotContain("ProtocolTogle", second);
            Assert.Contains("NameText: \"星际远航 VR版\"", second);
        }
    }
}

using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Server;
using Xunit;

namespace Tests
{
    /// <summary>The channel page as the README starts it (the host with the server stand-in's data).</summary>
    public class ChanelWindowTests
    {
        [Fact]
        public void ChannelListPicksTheThirdChannelAndThePageMovesToIt()
        {
            using StubServer server = StartTests.Serve(out int port);
            const string W = "click UICanvas/ChanelWindow(Clone)/";
            string output = StartTests.RunHost(Directory.CreateTempSubdirectory("game-list-").FullName, port, StartTests.ToChannelPage + ";" +
                W + "popChanelWindow/closePopChanelWindowButton;" + W + "raldaVioManager/RaldavioEvent/xijaingButton;frames 60;" +
                W + "raldavioBtnPanel/RaldavioBtnPanel/RaldavioButtonItem(Clone)#2/buttonOb;frames 60;show;" +
                W + "jumpChanelWindow/scroller/Content/JumpChanelWindowCell(Clone)#2/JumpChanelWindowItem(Clone)/itemButton;frames 60;show");

            // The list names the server's channels; the pages left to right are previous, current, next.
            string[] channels = Regex.Matches(output, "ButtonName: \"(.*)\"").Select(m => m.Groups[1].Value).ToArray();
            string[] pages = Regex.Matches(output, "(?m)^      Cell_\\d+_(.*)$").Select(m => m.Groups[1].Value).ToArray();
            Assert.NotEqual(channels[2], pages[1]);
            Assert.Equal(channels[2], pages[^2]);
        }
    }
}

/*
 * Runs the host process against a StubServer with a semicolon-separated script of clicks, frame
 * counts and show commands, then checks its printed output with regexes. Each test gets a fresh
 * temporary data directory and its own port from StartTests.Serve. Each show prints the UI tree,
 * in which a page is a line indented six spaces that starts with Cell_, a number and the page
 * name. Several shows concatenate, so the pages array grows by one group per show. Two tests edit
 * a copy of the served data from ServedCopy before starting the server, which leaves the shared
 * data unchanged.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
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
            // Path prefix for clicks inside the channel window.
            const string W = "click UICanvas/ChanelWindow(Clone)/";
            // Closes the pop-up, opens the channel list, clicks a card and picks a channel button.
            // It then jumps from the jump list and opens a card's filter window, closing it with
            // quitFilter, with a show after each step.
            string output = StartTests.RunHost(Directory.CreateTempSubdirectory("game-list-").FullName, port, StartTests.ToChannelPage + ";" +
                W + "popChanelWindow/closePopChanelWindowButton;" + W + "raldaVioManager/RaldavioEvent/xijaingButton;frames 60;" +
                W + "TempRoot/Cell_1_VR旅行/link/ChanelWindow_DetailsItem(Clone)/ItemRawImage;frames 60;" +
                W + "raldavioBtnPanel/RaldavioBtnPanel/RaldavioButtonItem(Clone)#2/buttonOb;frames 60;show;" +
                W + "jumpChanelWindow/scroller/Content/JumpChanelWindowCell(Clone)#2/JumpChanelWindowItem(Clone)/itemButton;frames 60;show;" +
                W + "TempRoot/Cell_2_VR专区/link/ChanelWindow_DetailsItem(Clone)#2/ItemRawImage;frames 120;show;click UICanvas/MoreFilterWindow(Clone)/quitFilter;frames 30;show");

            // The list names the server's channels; the pages left to right are previous, current, next
            // (with the mascot out, a side card leaves the page where it is).
            string[] channels = Regex.Matches(output, "ButtonName: \"(.*)\"").Select(m => m.Groups[1].Value).ToArray();
            // (?m) makes ^ and $ match at each line, and the exact six-space indent keeps only
            // page rows; group 1 is the name after Cell_n_.
            string[] pages = Regex.Matches(output, "(?m)^      Cell_\\d+_(.*)$").Select(m => m.Groups[1].Value).ToArray();
            // pages[1] is the middle of the first show's previous, current and next, so the
            // current page starts at the first channel.
            Assert.Equal(channels[0], pages[1]);
            // pages[^2] is the second-to-last entry, the current page in the last show, which must
            // be the third channel.
            Assert.Equal(channels[2], pages[^2]);
            // (?s) lets .* cross lines, so the film name must be printed before a later
            // ChanelWindow(Clone) line.
            Assert.Matches("videoName: \"雪山日出\"(?s).*ChanelWindow\\(Clone\\)", output); // 全部影片's films, then quitFilter's way back
        }

        [Fact]
        public void ASideCardMoveExposesTheNextPagesGroup()
        {
            using StubServer server = StartTests.Serve(out int port);
            var log = new StringBuilder();
            // The host's log goes to this builder apart from its output, and the expose marker is
            // looked for there.
            string output = StartTests.RunHost(Directory.CreateTempSubdirectory("game-expose-").FullName, port, StartTests.ToChannelPage +
                ";click UICanvas/ChanelWindow(Clone)/popChanelWindow/closePopChanelWindowButton" +
                ";click UICanvas/ChanelWindow(Clone)/TempRoot/Cell_1_VR旅行/link/ChanelWindow_DetailsItem(Clone)/ItemRawImage;frames 60;show", log: log);

            // The first page's group went out at start; the move to VR旅行 sends that page's group.
            Assert.Equal("VR旅行", Regex.Matches(output, "(?m)^      Cell_\\d+_(.*)$")[1].Groups[1].Value);
            // The marker must appear in the log after the move, not only in the output.
            Assert.Contains("------groupExpose------", log.ToString());
        }

        [Fact]
        public void AGroupAnsweredWithoutBodyLeavesTheOtherGroupsPages()
        {
            // Edits go to a copy, so the other tests keep the full served data.
            string served = StartTests.ServedCopy();
            // Replaces one group's answer with one that has a code but no body.
            File.WriteAllText(Path.Combine(served, "display/v3/static/channel-navigation/nav-vr-live.json"), "{'code':200,'message':'OK'}");
            using StubServer server = StartTests.Serve(out int port, served);
            string output = StartTests.RunHost(Directory.CreateTempSubdirectory("game-nobody-").FullName, port, StartTests.ToChannelPage + ";show");

            // The single show lists three pages, none from the group left without a body.
            Assert.Equal(new[] { "VR专区", "VR影院", "VR旅行" }, Regex.Matches(output, "(?m)^      Cell_\\d+_(.*)$").Select(m => m.Groups[1].Value));
        }

        [Fact]
        public void ChannelListOfTwoChannelsMovesThePageToTheSecond()
        {
            string served = StartTests.ServedCopy(), navigation = Path.Combine(served, "display/v3/static/channel-navigation.json");
            // Parses the navigation, keeps its first two groups and writes it back before the
            // server starts.
            var page = Newtonsoft.Json.Linq.JObject.Parse(File.ReadAllText(navigation));
            var groups = (Newtonsoft.Json.Linq.JArray)page["body"]["groups"];
            while (groups.Count > 2) groups.RemoveAt(2); // VR影院 and VR旅行, a page each
            File.WriteAllText(navigation, page.ToString());
            using StubServer server = StartTests.Serve(out int port, served);
            const string W = "click UICanvas/ChanelWindow(Clone)/";
            string output = StartTests.RunHost(Directory.CreateTempSubdirectory("game-two-").FullName, port, StartTests.ToChannelPage + ";" +
                W + "popChanelWindow/closePopChanelWindowButton;" + W + "raldaVioManager/RaldavioEvent/xijaingButton;frames 60;" +
                W + "raldavioBtnPanel/RaldavioBtnPanel/RaldavioButtonItem(Clone)#2/buttonOb;frames 60;show;" +
                W + "jumpChanelWindow/scroller/Content/JumpChanelWindowCell(Clone)#1/JumpChanelWindowItem(Clone)#2/itemButton;frames 60;show");

            // Two pages, two views: the current one is the second; the jump brings VR旅行 there.
            string[] pages = Regex.Matches(output, "(?m)^      Cell_\\d+_(.*)$").Select(m => m.Groups[1].Value).ToArray();
            // Two shows of two pages each: the first shows VR旅行 then VR影院; after the jump, VR影院
            // then VR旅行.
            Assert.Equal(new[] { "VR旅行", "VR影院", "VR影院", "VR旅行" }, pages);
        }
    }
}

using System;
using System.IO;
using System.Text;
using IxvoRa.Class;
using Server;
using UnityEngine;
using WelvoZa;
using Xunit;

namespace Tests
{
    public class LiveCardTests
    {
        [Fact]
        public void CardOfAProgrammeToComeOpensTheAppointmentWindowAndBooksIt()
        {
            // The app is started inside the test, with the live prefabs this card's windows need.
            World.StartApp();
            StartScene.LivePrefabs();
            var settings = ZalteRia.ClassFactory.Instance.dataSetting.CurrentDataSetting();
            // The path carries the app id, terminal id and version code of the current settings,
            // so it is built from them.
            World.Serve($"vms-match/v3/staticcache/basic/basic-data/t7-p/{settings.APP_ID}/{settings.TerminalId}/{settings.APP_VERSION_CODE}",
                App.Ok("{'pId':'t7-c','title':'跨年晚会','startTime':4102444800000}"));
            World.Serve("private/uic_new/subscribe-status/t7-c", App.Ok("{'isSubscribe':false}"));
            World.Serve("private/uic_new/add-subscribe", App.Ok("{'count':1}"));
            // Booking needs a signed-in user; the key is deleted in finally.
            PlayerPrefs.SetString("SECONDARY_TOKEN_KEY", "{\"userId\":\"u7\",\"userToken\":\"t\"}");
            WindowManager windows = Singleton<WindowManager>.Instance;
            try
            {
                var card = new ContentData { name = "跨年晚会", pID = "t7-p", pics = new PicsModel(), action = new ActionModel { type = "JUMP_INNER_NEW_PAGE", @params = new ActionParamModel() } };
                new RouteAction.SubscribePendant().LiveJump(card);
                World.RunUntilAnswered(() => windows.GetCurrentPageId() == PageID.SubscribeWindow);
                var window = (SubscribeWindow)windows.GetCurrentWindow();
                // The subscribe button shows only after the subscribe-status answer arrives.
                World.RunUntilAnswered(() => window.SubscribeButton.gameObject.activeSelf);
                Assert.Equal("跨年晚会", window.NameText.text);
                window.SubscribeButton.Press();
                World.RunUntilAnswered(() => window.SubscribeDone.gameObject.activeSelf);
            }
            finally
            {
                PlayerPrefs.DeleteKey("SECONDARY_TOKEN_KEY");
                while (windows.windowStack.Count > 0) windows.GetWindowFromPageID(windows.windowStack.Pop())?.OnWindowDestory();
                EngineLoop.Frame();
            }
        }

        /// <summary>The README's start to VR直播's 热门直播, whose TV channel item plays in THEATRE; back on the channel
        /// page, a card plays in the phone's player again.</summary>
        [Fact]
        public void TvChannelItemOfTheAppsLivePageEntersTheTheatreAndPlays()
        {
            // The server's data, with the channel's programme list of today (the request names the day) on air now.
            string served = StartTests.ServedCopy();
            long now = DateTimeOffset.Now.ToUnixTimeMilliseconds();
            // The file is named by today's date, as the request names the day. The programme runs
            // an hour either side of now, so it is on air.
            File.WriteAllText(Path.Combine(served, $"live/v2/tv-programs-data/700000402/{DateTime.Now:yyyyMMdd}.json"),
                App.Ok($"{{'content':[{{'pID':'700000402','startTime':{now - 3600000},'endTime':{now + 3600000}}}]}}"));
            using StubServer server = StartTests.Serve(out int port, served);
            var log = new StringBuilder();
            const string Page = "click UICanvas/ChanelWindow(Clone)/";
            // A fresh data directory for the host. Steps are separated by ';', and each "frames N"
            // gives the host time between clicks.
            string shown = StartTests.RunHost(Directory.CreateTempSubdirectory("game-tv-data-").FullName, port, StartTests.ToChannelPage +
                $";{Page}popChanelWindow/closePopChanelWindowButton;{Page}raldaVioManager/RaldavioEvent/xijaingButton;frames 60;" +
                $"{Page}raldavioBtnPanel/RaldavioBtnPanel/RaldavioButtonItem(Clone)#2/buttonOb;frames 60;" +
                $"{Page}jumpChanelWindow/scroller/Content/JumpChanelWindowCell(Clone)#2/JumpChanelWindowItem(Clone)#2/itemButton;frames 60;" +
                $"{Page}TempRoot/Cell_3_VR直播/link/ChanelWindow_DetailsItem(Clone)#1/PlayButton;frames 120;" +
                "click UICanvas/LiveBroadcastWindow(Clone)/lormeroTVSubWindow/TVcontener/ItemTemplate(Clone)/BtnShowTv;frames 150;show;" +
                $"click TheatreWindow/videoControllerBar/backButton;frames 60;key Escape;frames 60;{Page}TempRoot/Cell_3_VR直播/link/ChanelWindow_DetailsItem(Clone)#3/PlayButton;frames 200", log: log);

            Assert.Contains("TheatreWindowEntry(Clone)", shown);
            // (?s) lets .* span lines. The state must enter playing before the player's Playing
            // callback is logged.
            Assert.Matches("(?s)State Enter PlayingPlayState.*ControlMenu_OnPlayerStateChangeCallback. OnPlayerStateChangeCallback play state: Playing", log.ToString());
        }
    }
}

/*
 * Drives the app's live-content screens inside the test world. A card for a programme still to
 * come is routed to the appointment window and booked against served subscribe endpoints. A TV
 * channel item is followed from the channel page into the theatre through the scripted host. A
 * splash video cell is given its data twice and then liked, double-tapped and shared. The tests
 * seed server answers, and where needed a stored sign-in token, wait on frames for the
 * asynchronous UI, and restore shared singletons such as WindowManager, PlayerPrefs and
 * MediaPlayerManager in finally blocks.
 */
using System;
using System.IO;
using System.Text;
using IxvoRa.Class;
using Server;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using WelvoZa;
using Xunit;

namespace Tests
{
    public class LiveCardTests
    {
        [Fact]
        public void CardOfAProgrammeToComeOpensTheAppointmentWindowAndBooksIt()
        {
            World.StartApp();
            StartScene.LivePrefabs();
            var settings = ZalteRia.ClassFactory.Instance.dataSetting.CurrentDataSetting();
            // The basic-data path is built from the current data setting's app id, terminal id and
            // version code, so the served answer matches whatever values that setting holds.
            World.Serve($"vms-match/v3/staticcache/basic/basic-data/t7-p/{settings.APP_ID}/{settings.TerminalId}/{settings.APP_VERSION_CODE}",
                App.Ok("{'pId':'t7-c','title':'跨年晚会','startTime':4102444800000}"));
            // The status answers not subscribed, and add-subscribe answers the button press
            // further down.
            World.Serve("private/uic_new/subscribe-status/t7-c", App.Ok("{'isSubscribe':false}"));
            World.Serve("private/uic_new/add-subscribe", App.Ok("{'count':1}"));
            // A stored sign-in token; the finally block deletes it so it does not carry into later
            // tests.
            PlayerPrefs.SetString("SECONDARY_TOKEN_KEY", "{\"userId\":\"u7\",\"userToken\":\"t\"}");
            WindowManager windows = Singleton<WindowManager>.Instance;
            try
            {
                // The card's pID t7-p is the basic-data path segment served above, and that
                // answer's pId t7-c matches the subscribe-status path.
                var card = new ContentData { name = "跨年晚会", pID = "t7-p", pics = new PicsModel(), action = new ActionModel { type = "JUMP_INNER_NEW_PAGE", @params = new ActionParamModel() } };
                new RouteAction.SubscribePendant().LiveJump(card);
                // LiveJump returns before the window is up, so frames run until the window
                // manager's current page is the subscribe window.
                World.RunUntilAnswered(() => windows.GetCurrentPageId() == PageID.SubscribeWindow);
                var window = (SubscribeWindow)windows.GetCurrentWindow();
                // Waits for the button to be active before the name is checked and the button
                // pressed.
                World.RunUntilAnswered(() => window.SubscribeButton.gameObject.activeSelf);
                Assert.Equal("跨年晚会", window.NameText.text);
                window.SubscribeButton.Press();
                // The booking is checked only by the done marker becoming active within the wait.
                World.RunUntilAnswered(() => window.SubscribeDone.gameObject.activeSelf);
            }
            finally
            {
                PlayerPrefs.DeleteKey("SECONDARY_TOKEN_KEY");
                while (windows.windowStack.Count > 0) windows.GetWindowFromPageID(windows.windowStack.Pop())?.OnWindowDestory();
                // One more frame lets the destroyed objects go away.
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
            // The programme runs from 3600000 ms (one hour) before now to one hour after, so it is
            // on air whenever the test runs.
            long now = DateTimeOffset.Now.ToUnixTimeMilliseconds();
            // The file name carries today's date as yyyyMMdd, the day the request names.
            File.WriteAllText(Path.Combine(served, $"live/v2/tv-programs-data/700000402/{DateTime.Now:yyyyMMdd}.json"),
                App.Ok($"{{'content':[{{'pID':'700000402','startTime':{now - 3600000},'endTime':{now + 3600000}}}]}}"));
            using StubServer server = StartTests.Serve(out int port, served);
            var log = new StringBuilder();
            const string Page = "click UICanvas/ChanelWindow(Clone)/";
            // Closes the pop-up, picks the second radio button and a jump-window item, plays the
            // first VR live detail item, enters the theatre from the TV item, then goes back,
            // presses Escape and plays the third detail item.
            string shown = StartTests.RunHost(Directory.CreateTempSubdirectory("game-tv-data-").FullName, port, StartTests.ToChannelPage +
                $";{Page}popChanelWindow/closePopChanelWindowButton;{Page}raldaVioManager/RaldavioEvent/xijaingButton;frames 60;" +
                $"{Page}raldavioBtnPanel/RaldavioBtnPanel/RaldavioButtonItem(Clone)#2/buttonOb;frames 60;" +
                $"{Page}jumpChanelWindow/scroller/Content/JumpChanelWindowCell(Clone)#2/JumpChanelWindowItem(Clone)#2/itemButton;frames 60;" +
                $"{Page}TempRoot/Cell_3_VR直播/link/ChanelWindow_DetailsItem(Clone)#1/PlayButton;frames 120;" +
                "click UICanvas/LiveBroadcastWindow(Clone)/lormeroTVSubWindow/TVcontener/ItemTemplate(Clone)/BtnShowTv;frames 150;show;" +
                $"click TheatreWindow/videoControllerBar/backButton;frames 60;key Escape;frames 60;{Page}TempRoot/Cell_3_VR直播/link/ChanelWindow_DetailsItem(Clone)#3/PlayButton;frames 200", log: log);

            Assert.Contains("TheatreWindowEntry(Clone)", shown);
            // (?s) lets .* cross line breaks, so the theatre's playing state and the player
            // callback may lie far apart in the log but must come in this order.
            Assert.Matches("(?s)State Enter PlayingPlayState.*ControlMenu_OnPlayerStateChangeCallback. OnPlayerStateChangeCallback play state: Playing", log.ToString());
        }

        /// <summary>The splash page's video cell given its data a second time, as the scroller does with a reused cell:
        /// a tap on like likes the video once, a double tap on the screen pauses the playing clip.</summary>
        [Fact]
        public void SplashVideoCellGivenItsDataAgainActsOnceATap()
        {
            World.StartApp();
            // The event system and the media player manager are created only when absent, as both
            // may remain from an earlier test in the process.
            if (UnityEngine.Object.FindObjectOfType<EventSystem>() == null) new GameObject("EventSystem", typeof(EventSystem));
            if (MediaPlayerManager.Instance == null) UnityEngine.Object.Instantiate(Resources.Load<MediaPlayerManager>("MediaPlayerManager"));
            // The splash page as the start scene holds it: the headset page and the logo hidden, the picture pager a scroll view.
            SplashMovieLogicManager prefab = Resources.Load<SplashMovieLogicManager>("SplashMovieLogicManager");
            // These edits change the loaded prefab before it is instantiated, so the copy starts
            // with the headset canvas hidden, the animation off and a ScrollRect on the helper.
            prefab.CardboardPage.transform.SetParent(prefab.CardboardCanvas.transform, false);
            prefab.CardboardCanvas.gameObject.SetActive(false);
            prefab.splashAni.gameObject.SetActive(false);
            if (prefab.scrollRectHelper.GetComponent<ScrollRect>() == null) prefab.scrollRectHelper.gameObject.AddComponent<ScrollRect>();
            SplashMovieLogicManager page = UnityEngine.Object.Instantiate(prefab);
            SplashVideoItem cell = UnityEngine.Object.Instantiate(Resources.Load<SplashVideoItem>("SplashVideoItem"));
            // One frame lets the new objects start before data is given.
            EngineLoop.Frame();
            PlayerPrefs.SetString("SECONDARY_TOKEN_KEY", "{\"userId\":\"u7\",\"userToken\":\"t\"}");
            try
            {
                var clip = new ComponentDataModel { name = "极地冰川", pID = "t7-s", pics = new PicsModel() };
                // Giving the same data twice mirrors a reused scroller cell; the single like press
                // must still end selected.
                cell.SetData(clip, page);
                cell.SetData(clip, page);
                // Records the splash as play source for content t7-s before the like press.
                VideoSourceAdapter.Create().SetContId("t7-s").SetSourceEnum(PlaySourceEnum.Splash).Save();
                cell.LikeItem.button.Press();
                Assert.True(cell.LikeItem.IsSelected);

                // Switches the source to a movie URL so the manager has a clip to analyse and
                // autoplay.
                VideoSourceAdapter.Create().SetSourceEnum(PlaySourceEnum.Movie).SetUrl("http://cdn.example/t7-s.m3u8").Save();
                MediaPlayerManager.Instance.SetShouldAutoplay(true);
                MediaPlayerManager.Instance.AnalizeVideo();
                World.RunUntil(() => MediaPlayerManager.Instance.GetPlayState() == (int)MediaPlayerPlayState.Playing, 10);
                // Two press-and-release pairs, each spread over two frames, make the double tap
                // that must pause the clip and show the play button.
                for (int tap = 0; tap < 2; tap++)
                {
                    Input.SetMouseButton(0, true);
                    EngineLoop.Frame();
                    Input.SetMouseButton(0, false);
                    EngineLoop.Frame();
                }
                Assert.Equal((int)MediaPlayerPlayState.Paused, MediaPlayerManager.Instance.GetPlayState());
                Assert.True(cell.Play_Button.gameObject.activeSelf);

                // Shared while paused, the clip stays paused on the return from the share app; shared while playing, it
                // pauses for the share and plays again.
                foreach (var state in new[] { MediaPlayerPlayState.Paused, MediaPlayerPlayState.Playing })
                {
                    // On the Playing pass the play button resumes the clip first, so the share
                    // starts from playing.
                    if (state == MediaPlayerPlayState.Playing) cell.Play_Button.Press();
                    SingletonSuperMono<NotificationCenter>.Instance.PostNotification(new PausePlayerBeforShareMessage());
                    Assert.Equal((int)MediaPlayerPlayState.Paused, MediaPlayerManager.Instance.GetPlayState());
                    // The share result comes back; frames then run for one second of Time.time
                    // before the state is compared with the one held before the share.
                    MGVRAndroidRouter.ShareResult("1", "wechat");
                    float back = Time.time + 1;
                    World.RunUntil(() => Time.time > back);
                    Assert.Equal((int)state, MediaPlayerManager.Instance.GetPlayState());
                }
            }
            finally
            {
                // Stops playback and removes the token and both objects; the last frame lets the
                // destroys take effect.
                MediaPlayerManager.Instance.Stop();
                PlayerPrefs.DeleteKey("SECONDARY_TOKEN_KEY");
                UnityEngine.Object.Destroy(cell.gameObject);
                UnityEngine.Object.Destroy(page.gameObject);
                EngineLoop.Frame();
            }
        }
    }
}

/*
 * Covers two ways into playback. A scripted host run plays a channel card through the movie scene
 * and checks the shown episode card and the logged play URL and state. Touches fed straight to the
 * InputAdaptor singleton check which vertical gesture events a swipe raises; four handlers append
 * to one builder, so a swipe's result is the names that fired, and they are removed in finally
 * because the adaptor outlives the test.
 */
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
            // Receives the host's log: the play URL and state are asserted from it, the card
            // fields from the show output.
            var log = new StringBuilder();
            string shown = StartTests.RunHost(Directory.CreateTempSubdirectory("game-player-").FullName, port, StartTests.ToChannelPage + ";frames 60;" +
                "click UICanvas/ChanelWindow(Clone)/TempRoot/Cell_0_VR影院/link/ChanelWindow_DetailsItem(Clone)/PlayButton;frames 60;show", log: log);

            Assert.Contains("VideoName: \"星际远航 VR版\"", shown);
            Assert.Contains("Name: \"2\"", shown); // the second episode's card
            Assert.Contains("[VideoWindowManager_PlayVideo] https://vr.video-service.example/play/starship_4.m3u8", log.ToString());
            Assert.Contains("play state: Playing", log.ToString());
        }

        [Fact]
        public void VerticalSwipeFiresEitherTheFullGestureOrTheNotReachedOneNeverBoth()
        {
            World.StartApp();
            // An event system is created only when none exists yet.
            if (UnityEngine.Object.FindObjectOfType<UnityEngine.EventSystems.EventSystem>() == null)
                new UnityEngine.GameObject("EventSystem", typeof(UnityEngine.EventSystems.EventSystem));
            var input = IxvoRa.Class.SingletonSuperMono<InputAdaptor>.Instance;
            var fired = new StringBuilder();
            InputAdaptor.OnUpGesture up = () => fired.Append("up ");
            InputAdaptor.OnDownGesture down = () => fired.Append("down ");
            InputAdaptor.OnUpGesturenNotReached upShort = () => fired.Append("up-short ");
            InputAdaptor.OnDownGestureNotReached downShort = () => fired.Append("down-short ");
            input.OnUpGestureEvent += up; input.OnDownGestureEvent += down;
            input.OnUpGesturenNotReachedEvent += upShort; input.OnDownGestureNotReachedEvent += downShort;
            // A swipe is a touch at y 500 that begins, moves by dy and ends there, each phase in
            // its own frame, then one frame with no touches; Swipe(300f) ends at y 800.
            string Swipe(float dy)
            {
                fired.Clear();
                foreach (var (phase, y) in new[] { (UnityEngine.TouchPhase.Began, 500f), (UnityEngine.TouchPhase.Moved, 500f + dy), (UnityEngine.TouchPhase.Ended, 500f + dy) })
                {
                    UnityEngine.Input.SetTouches(new UnityEngine.Touch { position = new UnityEngine.Vector2(600f, y), phase = phase });
                    UnityEngine.EngineLoop.Frame();
                }
                UnityEngine.Input.SetTouches();
                UnityEngine.EngineLoop.Frame();
                // Trim drops the trailing space each handler appends, so one event reads as its
                // bare name and two would show both.
                return fired.ToString().Trim();
            }
            try
            {
                Assert.Equal("up", Swipe(300f)); // 300 pixels up: past the 216 of a full swipe
                Assert.Equal("down", Swipe(-300f));
                // 100 pixels falls short of a full swipe, so only the not-reached event may fire.
                Assert.Equal("up-short", Swipe(100f));
                Assert.Equal("down-short", Swipe(-100f));
                Assert.Equal("up-short", Swipe(0f)); // a tap: one of the two, as the editor's mouse gesture gives it
            }
            finally
            {
                input.OnUpGestureEvent -= up; input.OnDownGestureEvent -= down;
                input.OnUpGesturenNotReachedEvent -= upShort; input.OnDownGestureNotReachedEvent -= downShort;
            }
        }
    }
}

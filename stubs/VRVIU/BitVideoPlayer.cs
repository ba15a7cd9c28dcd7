// Stand-in for the VRVIU BitVRPlayer SDK: BitVideoPlayer holds the video id or file, account, loop flag,
// play state and seek position it is given; it decodes nothing and reaches no device. A set video (see
// VideoClock) is prepared on the next frame, plays as frames run and raises its ready/first-frame/end events.
using System;
using UnityEngine;

namespace VRVIU.BitVRPlayer.BitData
{
    public class Account
    {
        public string appId;
        public string bizId;
        public string accessKey;
        public string accessKeyId;
        public int code;
    }
}

namespace VRVIU.BitVRPlayer.BitVideo
{
    using VRVIU.BitVRPlayer.BitData;

    public class BitVideoPlayer : MonoBehaviour
    {
        public enum PlayState { Idle, Prepared, Playing, Paused, Stopped, Released }

        public event Action OnVideoReady;
        public event Action OnVideoFirstFrameReady;
        public event Action OnVideoEnd;
        public event Action<int, int> OnVideoError;

        public string Vid { get; private set; }
        public int Definition { get; private set; }
        public string LocalPath { get; private set; }
        public Account CurrentAccount { get; private set; }
        public int LoopPlay { get; private set; }
        public PlayState State { get; private set; } = PlayState.Idle;
        private readonly VideoClock clock = new VideoClock();

        private void Update()
        {
            clock.Looping = LoopPlay != 0;
            var (ready, first, ended) = clock.Tick();
            if (ready) { if (State == PlayState.Idle) State = PlayState.Prepared; OnVideoReady?.Invoke(); }
            if (first) OnVideoFirstFrameReady?.Invoke();
            if (ended) { State = PlayState.Stopped; OnVideoEnd?.Invoke(); }
        }

        public void SetVid(string vid, int definition, Account account) { Vid = vid; Definition = definition; CurrentAccount = account; LocalPath = null; State = PlayState.Idle; clock.Open(); }
        public void SetLocalVideoInfo(string path, Account account) { LocalPath = path; CurrentAccount = account; Vid = null; State = PlayState.Idle; clock.Open(); }
        public void SetLoopPlay(int loop) => LoopPlay = loop;
        public void Play() { State = PlayState.Playing; clock.Playing = true; }
        public void Resume() { if (State == PlayState.Paused) { State = PlayState.Playing; clock.Playing = true; } }
        public void Pause() { if (State == PlayState.Playing) { State = PlayState.Paused; clock.Playing = false; } }
        public void Stop() { State = PlayState.Stopped; clock.Playing = false; clock.Seek(0); }
        public void Release() { State = PlayState.Released; clock.Close(); }
        public void SeekTo(int ms) => clock.Seek(ms);
        public long GetPlayPosition() => clock.PositionMs;
        public long GetDuration() => clock.Ready ? VideoClock.DurationMs : 0;
        /// <summary>
        /// Always 0 here, even once prepared, as nothing is decoded; a real player reports the
        /// video's frame size.
        /// </summary>
        public int GetVideoWidth() => 0;
        public int GetVideoHeight() => 0;
    }
}

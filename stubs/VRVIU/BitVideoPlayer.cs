// Stand-in for the VRVIU BitVRPlayer SDK: BitVideoPlayer holds the video id or file, account, loop flag,
// play state and seek position it is given and returns defaults for the rest; it decodes nothing, reaches
// no device and raises no event by itself.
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
        private long position;

        public void SetVid(string vid, int definition, Account account) { Vid = vid; Definition = definition; CurrentAccount = account; LocalPath = null; position = 0; }
        public void SetLocalVideoInfo(string path, Account account) { LocalPath = path; CurrentAccount = account; Vid = null; position = 0; }
        public void SetLoopPlay(int loop) => LoopPlay = loop;
        public void Play() => State = PlayState.Playing;
        public void Resume() { if (State == PlayState.Paused) State = PlayState.Playing; }
        public void Pause() { if (State == PlayState.Playing) State = PlayState.Paused; }
        public void Stop() { State = PlayState.Stopped; position = 0; }
        public void Release() { State = PlayState.Released; position = 0; }
        public void SeekTo(int ms) => position = Math.Max(0, ms);
        public long GetPlayPosition() => position;
        public long GetDuration() => 0;
        public int GetVideoWidth() => 0;
        public int GetVideoHeight() => 0;
    }
}

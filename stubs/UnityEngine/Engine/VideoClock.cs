// Stand-in support for the video renderer stand-ins (Easy Movie Texture, AVPro, BitVideoPlayer,
// SvrVideoPlayer): with no decoder, every opened video is taken to last DurationMs; it becomes ready
// on the frame after it is opened, and its position runs with the player loop's time while playing.
namespace UnityEngine
{
    internal class VideoClock
    {
        public const long DurationMs = 10000;
        public bool Opened, Ready, Playing, FirstFrameShown, Looping;
        public long PositionMs;
        public float Speed = 1f;

        public void Open() { Opened = true; Ready = Playing = FirstFrameShown = false; PositionMs = 0; }
        public void Close() { Opened = Ready = Playing = FirstFrameShown = false; PositionMs = 0; }
        public void Seek(long ms) => PositionMs = ms < 0 ? 0 : ms > DurationMs ? DurationMs : ms;

        // One frame: tells what happened, so the stand-in raises its own events.
        public (bool becameReady, bool firstFrame, bool ended) Tick()
        {
            if (!Opened) return (false, false, false);
            if (!Ready) { Ready = true; return (true, false, false); }
            if (!Playing) return (false, false, false);
            bool first = !FirstFrameShown;
            FirstFrameShown = true;
            PositionMs += (long)(Time.deltaTime * 1000f * Speed);
            if (PositionMs < DurationMs) return (false, first, false);
            if (Looping) { PositionMs = 0; return (false, first, false); }
            PositionMs = DurationMs;
            Playing = false;
            return (false, first, true);
        }
    }
}

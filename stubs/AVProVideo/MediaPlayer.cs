// Stand-in for AVPro Video (RenderHeads.Media.AVProVideo): MediaPlayer holds the path it opens, its play
// state and seek time; Control and Info exist once a video is opened. It decodes and draws nothing: an
// opened video (see VideoClock) is ready on the next frame, plays as frames run and raises its events.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace RenderHeads.Media.AVProVideo
{
    public enum ErrorCode { None = 0, LoadFailed = 100, DecodeFailed = 200 }

    public class MediaPlayerEvent : UnityEngine.Events.UnityEvent<MediaPlayer, MediaPlayerEvent.EventType, ErrorCode>
    {
        public enum EventType
        {
            MetaDataReady, ReadyToPlay, Started, FirstFrameReady, FinishedPlaying, Closing, Error, SubtitleChange,
            Stalled, Unstalled, ResolutionChanged, StartedSeeking, FinishedSeeking, StartedBuffering, FinishedBuffering,
            PropertiesChanged, PlaylistItemChanged, PlaylistFinished
        }
    }

    public interface IMediaControl
    {
        bool IsPlaying();
        bool IsPaused();
        bool IsFinished();
        void Play();
        void Pause();
        void Stop();
        void Seek(float timeMs);
        float GetCurrentTimeMs();
        void SetLooping(bool looping);
        bool IsLooping();
        void SetVolume(float volume);
        float GetVolume();
        ErrorCode GetLastError();
    }

    public interface IMediaInfo
    {
        float GetDurationMs();
        int GetVideoWidth();
        int GetVideoHeight();
        float GetVideoFrameRate();
        bool HasVideo();
        bool HasAudio();
    }

    internal class StandInControl : IMediaControl, IMediaInfo
    {
        internal readonly VideoClock clock = new VideoClock();
        private bool paused;
        private float volume = 1f;
        public bool IsPlaying() => clock.Playing;
        public bool IsPaused() => paused;
        public bool IsFinished() => clock.Ready && !clock.Playing && clock.PositionMs >= VideoClock.DurationMs;
        public void Play() { if (IsFinished()) clock.Seek(0); clock.Playing = true; paused = false; }
        public void Pause() { if (clock.Playing) paused = true; clock.Playing = false; }
        public void Stop() { clock.Playing = paused = false; }
        public void Seek(float ms) => clock.Seek((long)ms);
        public float GetCurrentTimeMs() => clock.PositionMs;
        public void SetLooping(bool l) => clock.Looping = l;
        public bool IsLooping() => clock.Looping;
        public void SetVolume(float v) => volume = v;
        public float GetVolume() => volume;
        /// <summary>
        /// The last error is always None in this stub, unlike AVPro Video, which reports load and
        /// decode failures.
        /// </summary>
        public ErrorCode GetLastError() => ErrorCode.None;
        public float GetDurationMs() => clock.Ready ? VideoClock.DurationMs : 0f;
        /// <summary>
        /// Width, height and frame rate read zero here, unlike AVPro Video, which gives the opened
        /// video's values.
        /// </summary>
        public int GetVideoWidth() => 0;
        public int GetVideoHeight() => 0;
        public float GetVideoFrameRate() => 0f;
        public bool HasVideo() => clock.Ready;
        public bool HasAudio() => false;
    }

    public class MediaPlayer : MonoBehaviour
    {
        public enum FileLocation { AbsolutePathOrURL, RelativeToProjectFolder, RelativeToStreamingAssetsFolder, RelativeToDataFolder, RelativeToPersistentDataFolder }

        public FileLocation m_VideoLocation = FileLocation.RelativeToStreamingAssetsFolder;
        public string m_VideoPath;
        public bool m_AutoOpen = true;
        public bool m_AutoStart = true;
        public bool m_Loop;
        [SerializeField] private MediaPlayerEvent m_events;
        private StandInControl control;

        public MediaPlayerEvent Events => m_events ??= new MediaPlayerEvent();
        public IMediaControl Control => control;
        public IMediaInfo Info => control;
        public FileLocation VideoLocation => m_VideoLocation;
        public string VideoPath => m_VideoPath;

        public bool OpenVideoFromFile(FileLocation location, string path, bool autoPlay = true)
        {
            m_VideoLocation = location; m_VideoPath = path; m_AutoStart = autoPlay;
            control = new StandInControl();
            control.SetLooping(m_Loop);
            control.clock.Open();
            return !string.IsNullOrEmpty(path);
        }

        private void Update()
        {
            if (control == null) return;
            var (ready, first, ended) = control.clock.Tick();
            if (ready)
            {
                Events.Invoke(this, MediaPlayerEvent.EventType.MetaDataReady, ErrorCode.None);
                Events.Invoke(this, MediaPlayerEvent.EventType.ReadyToPlay, ErrorCode.None);
                if (m_AutoStart) { control.Play(); Events.Invoke(this, MediaPlayerEvent.EventType.Started, ErrorCode.None); }
            }
            if (first) Events.Invoke(this, MediaPlayerEvent.EventType.FirstFrameReady, ErrorCode.None);
            if (ended) Events.Invoke(this, MediaPlayerEvent.EventType.FinishedPlaying, ErrorCode.None);
        }
        public void CloseVideo() => control = null;
        public void Play() => control?.Play();
        public void Pause() => control?.Pause();
        public void Stop() => control?.Stop();
        public void Rewind(bool pause) { control?.Seek(0f); if (pause) Pause(); }
    }
}

// Stand-in for Easy Movie Texture: MediaPlayerCtrl holds the file name, play state and seek position it is
// given; it decodes and draws nothing. A loaded video (see VideoClock) is ready on the next frame, then
// plays as frames run and raises OnReady, OnVideoFirstFrameReady and OnEnd.
using UnityEngine;

public class MediaPlayerCtrl : MonoBehaviour
{
    public enum MEDIAPLAYER_ERROR
    {
        MEDIA_ERROR_NOT_VALID_FOR_PROGRESSIVE_PLAYBACK = 200, MEDIA_ERROR_IO = -1004, MEDIA_ERROR_MALFORMED = -1007,
        MEDIA_ERROR_TIMED_OUT = -110, MEDIA_ERROR_UNSUPPORTED = -1010, MEDIA_ERROR_SERVER_DIED = 100, MEDIA_ERROR_UNKNOWN = 1
    }

    public enum MEDIAPLAYER_STATE { NOT_READY = 0, READY = 1, END = 2, PLAYING = 3, PAUSED = 4, STOPPED = 5, ERROR = 6 }

    public delegate void VideoEnd();
    public delegate void VideoReady();
    public delegate void VideoFirstFrameReady();
    public delegate void VideoResize();
    public delegate void VideoError(MEDIAPLAYER_ERROR errorCode, MEDIAPLAYER_ERROR errorCodeExtra);

    public VideoEnd OnEnd;
    public VideoReady OnReady;
    public VideoFirstFrameReady OnVideoFirstFrameReady;
    /// <summary>
    /// OnResize and OnVideoError are never raised in this stub, unlike the real player, which
    /// raises them when the video's size changes or playback fails.
    /// </summary>
    public VideoResize OnResize;
    public VideoError OnVideoError;

    public string m_strFileName;
    public bool m_bAutoPlay = true;
    public bool m_bLoop;
    public GameObject[] m_TargetMaterial;

    private MEDIAPLAYER_STATE state = MEDIAPLAYER_STATE.NOT_READY;
    private readonly VideoClock clock = new VideoClock();
    private float volume = 1f;

    private void Start()
    {
        if (!string.IsNullOrEmpty(m_strFileName) && !clock.Opened) Load(m_strFileName);
    }

    private void Update()
    {
        clock.Looping = m_bLoop;
        var (ready, first, ended) = clock.Tick();
        if (ready)
        {
            state = MEDIAPLAYER_STATE.READY;
            OnReady?.Invoke();
            if (m_bAutoPlay) Play();
        }
        if (first) OnVideoFirstFrameReady?.Invoke();
        if (ended) { state = MEDIAPLAYER_STATE.END; OnEnd?.Invoke(); }
    }

    public void Load(string strFileName)
    {
        m_strFileName = strFileName;
        state = MEDIAPLAYER_STATE.NOT_READY;
        clock.Open();
    }
    public void Play()
    {
        if (!clock.Ready) return;
        if (state == MEDIAPLAYER_STATE.END || state == MEDIAPLAYER_STATE.STOPPED) clock.Seek(0);
        clock.Playing = true;
        state = MEDIAPLAYER_STATE.PLAYING;
    }
    public void Pause() { if (clock.Playing) { clock.Playing = false; state = MEDIAPLAYER_STATE.PAUSED; } }
    public void Stop() { clock.Playing = false; clock.Seek(0); state = MEDIAPLAYER_STATE.STOPPED; }
    public void UnLoad() { clock.Close(); state = MEDIAPLAYER_STATE.NOT_READY; m_strFileName = null; }
    public void SeekTo(int iSeek) => clock.Seek(iSeek);
    public int GetSeekPosition() => (int)clock.PositionMs;
    public int GetDuration() => clock.Ready ? (int)VideoClock.DurationMs : 0;
    /// <summary>
    /// Width and height are always 0 in this stub, whereas the real player reports the opened
    /// video's size.
    /// </summary>
    public int GetVideoWidth() => 0;
    public int GetVideoHeight() => 0;
    public int GetCurrentSeekPercent() => clock.Ready ? 100 : 0;
    public MEDIAPLAYER_STATE GetCurrentState() => state;
    public void SetVolume(float fVolume) => volume = fVolume;
    public float GetVolume() => volume;
    public void SetSpeed(float fSpeed) => clock.Speed = fSpeed;
    public float GetSpeed() => clock.Speed;
    public string GetTrafficDataStat() => null;
    public string GetStatisticsPeriodDownloadInfos() => null;
}

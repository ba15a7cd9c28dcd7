// Stand-in for Easy Movie Texture: MediaPlayerCtrl holds the file name, play state and seek position it is
// given and returns defaults for the rest; it decodes nothing, draws nothing and raises no event by itself.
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
    public VideoResize OnResize;
    public VideoError OnVideoError;

    public string m_strFileName;
    public bool m_bAutoPlay = true;
    public bool m_bLoop;
    public GameObject[] m_TargetMaterial;

    private MEDIAPLAYER_STATE state = MEDIAPLAYER_STATE.NOT_READY;
    private int seekPosition;
    private float volume = 1f, speed = 1f;

    public void Load(string strFileName)
    {
        m_strFileName = strFileName;
        seekPosition = 0;
        state = MEDIAPLAYER_STATE.NOT_READY;
    }
    public void Play() => state = MEDIAPLAYER_STATE.PLAYING;
    public void Pause() => state = MEDIAPLAYER_STATE.PAUSED;
    public void Stop() { state = MEDIAPLAYER_STATE.STOPPED; seekPosition = 0; }
    public void UnLoad() { state = MEDIAPLAYER_STATE.NOT_READY; seekPosition = 0; m_strFileName = null; }
    public void SeekTo(int iSeek) => seekPosition = iSeek < 0 ? 0 : iSeek;
    public int GetSeekPosition() => seekPosition;
    public int GetDuration() => 0;
    public int GetVideoWidth() => 0;
    public int GetVideoHeight() => 0;
    public int GetCurrentSeekPercent() => 0;
    public MEDIAPLAYER_STATE GetCurrentState() => state;
    public void SetVolume(float fVolume) => volume = fVolume;
    public float GetVolume() => volume;
    public void SetSpeed(float fSpeed) => speed = fSpeed;
    public float GetSpeed() => speed;
    public string GetTrafficDataStat() => null;
    public string GetStatisticsPeriodDownloadInfos() => null;
}

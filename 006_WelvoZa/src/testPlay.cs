/*
 * Test screen for the media player. Start links the time slider in both directions, configures a
 * TV source in normal mode and analyzes it. Public handlers switch between flat, 180° and 360°
 * stereo, cubemap and fisheye playback. Update turns mouse drags into rotation of this object in
 * every mode except Normal, and Recenter zeroes that rotation. SetSqmListener registers a proxy
 * that logs the native player's SQM events.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class TestPlay : MonoBehaviour
{
    private string url = "http://video-gateway.example:8080/gslbadapter/forwardServlet?type=vod_54&jid=234";
    public SliderTimeMove slider;
    public Button playBtn;
    public Button pauseBtn;

    /// <summary>
    /// Read from the player once, at the end of Start.
    /// </summary>
    private float totalTime;
    private VideoCallbackListenerProxy videoCallbackListenerProxy;

    void Start()
    {
        // Releasing the slider seeks the player, and player time changes move the slider, so the
        // two stay in step.
        slider.SliderEndAction = Seek;
        MediaPlayerManager.Instance.mediaPlayer.PlayVideoTimeChangeAction = SetSliderValue;

        VideoSourceAdapter.Create()
                            .SetSourceEnum(PlaySourceEnum.TV)
                            .SetUrl(url)
                            .SetSeekTime(0)
                            .SetUrl(url)
                            .SetMode(PlayModeEnum.Normal)
                            .Save();

        MediaPlayerManager.Instance.AnalizeVideo();

        totalTime = MediaPlayerManager.Instance.mediaPlayer.GetTotalTime();
    }

    public void CubemapClickAction()
    {
        MediaPlayerManager.Instance.PlayVideo("http://203.0.113.10/media/abc/7VPSDIQ.ts");
        MediaPlayerManager.Instance.SetPlayVideoMeshType(PlayModeEnum.Cubemap, PlayTypeEnum.TwoD);
    }

    #region 播放暂停

    private void Play()
    {
        MediaPlayerManager.Instance.Play();
    }

    private void Pause()
    {
        MediaPlayerManager.Instance.Pause();
    }
    #endregion
    #region 播放视频模式

    public void VideoTypeNormal()
    {
        MediaPlayerManager.Instance.PlayVideo("http://video-gateway.example:8080/gslbadapter/forwardServlet?type=vod_54&jid=234");
        MediaPlayerManager.Instance.SetPlayVideoMeshType(PlayModeEnum.Normal, PlayTypeEnum.TwoD);
    }

    public void VideoType180_LeftRight()
    {
        MediaPlayerManager.Instance.PlayVideo("http://203.0.113.10/media/abc/Top-Girl-Full.mp4");
        MediaPlayerManager.Instance.SetPlayVideoMeshType(PlayModeEnum.HalfPanorama, PlayTypeEnum.ThreeD_LeftRight);
    }

    public void VideoType180_TopBottom()
    {
        MediaPlayerManager.Instance.PlayVideo("http://video-gateway.example:8080/gslbadapter/forwardServlet?type=vr_vod_55");
        MediaPlayerManager.Instance.SetPlayVideoMeshType(PlayModeEnum.HalfPanorama, PlayTypeEnum.ThreeD_TopBottom);
    }

    public void VideoType360_LeftRight()
    {
        MediaPlayerManager.Instance.PlayVideo("http://vod.example/asset/media/panorama_sample.mp4.m3u8");
        MediaPlayerManager.Instance.SetPlayVideoMeshType(PlayModeEnum.Panorama, PlayTypeEnum.TwoD);
    }

    public void VideoType360__TopBottom()
    {
        MediaPlayerManager.Instance.PlayVideo("http://203.0.113.10/media/abc/360.mp4");
        MediaPlayerManager.Instance.SetPlayVideoMeshType(PlayModeEnum.Panorama, PlayTypeEnum.ThreeD_TopBottom);
    }

    public void VideoTypeFish()
    {
        // Only the mesh changes; whatever video is already loaded keeps playing.
        MediaPlayerManager.Instance.SetPlayVideoMeshType(PlayModeEnum.FishEye, PlayTypeEnum.TwoD);
    }
    #endregion

    /// <summary>
    /// Pitch and yaw in degrees, accumulated from drags. Recenter resets them together with the
    /// rotation, so the next drag starts from zero.
    /// </summary>
    private float horizontal;
    private float vertical;
    public void Recenter()
    {
        gameObject.transform.eulerAngles = Vector3.zero;
        horizontal = 0;
        vertical = 0;
    }

    private void SetSliderValue(float currentTime, float totalTime)
    {
        // While the user holds the slider, playback updates are skipped so the handle stays under
        // the pointer. For example, 30 of 120 seconds sets the value to 0.25.
        if (!slider.IsPointDownEnter)
        {
            float value = currentTime / totalTime;
            slider.value = value;
        }
    }

    private void Seek(float seekValue)
    {
        // seekValue is the slider's value. The log shows it next to the player's current time
        // after the seek.
        MediaPlayerManager.Instance.Seek(seekValue);
        LorroLin.MGPLogger.LogError("=======sliderValue==" + seekValue +  "===currentTime===" + MediaPlayerManager.Instance.mediaPlayer.GetCurrentTime());
    }


    #region SQM事件
    /**
   * 设置监听
   */
    private void SetSqmListener()
    {
        // The proxy is created once and reused, so repeated calls register the same listener
        // again.
        if (videoCallbackListenerProxy == null)
        {
            videoCallbackListenerProxy = new VideoCallbackListenerProxy();
            videoCallbackListenerProxy.handleSQMEvent = HandleMediaSQMEvent;
        }
        LorroLin.MGPLogger.LogError("SetSqmListener");
        IxvoRa.Class.Singleton<JavaObjectContainer>.Instance.MGPlayer.CallStatic("SetMGPlayerListener", videoCallbackListenerProxy);
    }

    /** 
     * 完成SQM事件上报
     */
    public void HandleMediaSQMEvent(string str)
    {
        LorroLin.MGPLogger.LogError(str);
    }
    #endregion
    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButton(0) && MediaPlayerManager.Instance.CurrentPlayMode != PlayModeEnum.Normal && !EventSystem.current.IsPointerOverGameObject())
        {
            // Vertical mouse motion drives pitch and horizontal motion drives yaw, at five degrees
            // per axis unit. For example, a Mouse X of 0.4 adds 2 to vertical and turns the object
            // by -2 degrees around Y. Drags over UI elements are ignored.
            horizontal += Input.GetAxis("Mouse Y") * 5f;
            vertical += Input.GetAxis("Mouse X") * 5f;

            transform.rotation = Quaternion.Euler(horizontal, -vertical, 0);
        }
    }


}

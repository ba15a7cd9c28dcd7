/*
 * Declares what each playback source must do for the theatre window: switch player, request and
 * play, set the UI, seek and fill the seek bar, reconnect, upload history, and end the video. Init
 * must run first, since every subclass reaches the window through Reference. The four business
 * properties look their object up in BusinessManager on every read instead of keeping it.
 * GetSeekBarSliderValue is the one shared default, worked out from the JalreLiaPlayer singleton.
 */
using System;

/// <summary>
/// 播放源基类: 每种 PlaySourceEnum 一个, 负责切换播放器SDK、请求并播放当前视频、设置界面、
/// 进度条显示与定位、断网重连和播放结束。影院的播放源通过 Reference 操作 TheatreWindow。
/// </summary>
public abstract class AbstractPlayerSource : IReference<TheatreWindow>
{
    public TheatreWindow Reference { get; set; }

    /// <summary>
    /// 直播拖动得到的时移(毫秒), 0 表示播放直播当前时间
    /// </summary>
    public long CurrenSeekTime { get; set; }

    /// <summary>
    /// Each read asks BusinessManager again, so the source always gets whatever object the manager
    /// holds at that moment.
    /// </summary>
    protected TheatreBusiness TheatreBusiness
    {
        get { return BusinessManager.Instance.GetBusiness<TheatreBusiness>(BusinessName.TheatreBusiness); }
    }

    protected LivingBusiness LivingBusiness
    {
        get { return BusinessManager.Instance.GetBusiness<LivingBusiness>(BusinessName.LivingBusiness); }
    }

    protected LoginBusiness LoginBusiness
    {
        get { return BusinessManager.Instance.GetBusiness<LoginBusiness>(BusinessName.LoginBusiness); }
    }

    protected HistoryBusiness HistoryBusiness
    {
        get { return BusinessManager.Instance.GetBusiness<HistoryBusiness>(BusinessName.HistoryBusiness); }
    }

    public void Init(TheatreWindow reference)
    {
        Reference = reference;
    }

    public abstract PlaySourceEnum GetSourceEnum();

    //切换出自己的MediaPlayer
    public abstract void SwitchPlayer();

    //获取当前的播放源并播放
    public abstract void RequestCurrentSource();

    //设置UI
    public abstract void SetUI();

    //获取下一个播放源
    public abstract void GetNextSource();

    //上传历史记录
    public abstract void UploadHistory();

    //wifi重新连接
    public abstract void WifiReconnect();

    //快进预处理
    public abstract void SeekPretreat();

    //获取进度条总共时间
    public abstract string GetSeekBarTotalTime();

    //获取进度条当前时间
    public abstract string GetSeekBarCurrentTime();

    //快进(进度 0-1)
    public abstract void Seek(float seekPosition);

    //设置进度条
    public abstract void SetSeekBarValue();

    //获取进度条快进时候的时间标志
    public abstract string GetSeekBarSliderTimeStamp(float value);

    //开始播放前的光束效果, 结束后回调
    public abstract void ShowLightBeam(Action ShowLightBeamComplete);

    //播放结束
    public abstract void OnVideoEnd();

    /// <summary>
    /// 进度条的值(0-1): 当前时间占总时长的比例, 总时长未知时为 0
    /// </summary>
    public virtual float GetSeekBarSliderValue()
    {
        JalreLiaPlayer player = SingletonMono<JalreLiaPlayer>.Instance;
        // With no player, or no current media player yet, the slider stays at 0.
        if (player == null || player.GetCurrentMediaPlayer() == null)
        {
            return 0;
        }
        float total = player.GetTotalTime();
        // A total of 0 or below means the length is unknown, and this check also keeps the
        // division below from dividing by zero.
        if (total <= 0)
        {
            return 0;
        }
        // For example, current 30 over total 120 gives 0.25. The result is not clamped, so a
        // current time past the total gives more than 1.
        return player.GetCurrentTime() / total;
    }
}

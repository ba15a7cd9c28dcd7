/// <summary>
/// 开屏精选视频: 播完接下一个精选视频(到最后一个为止)
/// </summary>
public class SplashPlayerSource : OnDemandPlayerSource
{
    public override PlaySourceEnum GetSourceEnum()
    {
        return PlaySourceEnum.Splash;
    }

    public override void GetNextSource()
    {
        // Inside the theatre no next splash video is requested; the call returns at once.
        if (InTheatre)
        {
            return;
        }

        // With no VideoWindowManager instance there is nothing to ask, so the call does nothing.
        if (VideoWindowManager.Instance != null)
        {
            VideoWindowManager.Instance.GetNextSplashVideo();
        }
    }

    /// <summary>
    /// 精选视频不上传播放历史
    /// </summary>
    public override void UploadHistory()
    {
    }
}

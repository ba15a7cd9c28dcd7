/// <summary>
/// 播放前处理基类: 在播放源开始播放时决定是否先定位
/// </summary>
public abstract class AbstractPlayPreTreat : IReference<TheatreWindow>
{
    public TheatreWindow Reference { get; set; }

    /// <summary>
    /// This stays null until SetvideoPlayerSourceDependence is called, and a subclass's Seek reads
    /// it from here.
    /// </summary>
    protected AbstractPlayerSource videoPlayerSource;

    public void Init(TheatreWindow reference)
    {
        Reference = reference;
    }

    public void SetvideoPlayerSourceDependence(AbstractPlayerSource videoPlayerSource)
    {
        this.videoPlayerSource = videoPlayerSource;
    }

    public abstract void Seek();
}

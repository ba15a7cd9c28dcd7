/// <summary>
/// 播放格式基类; SetPlayTypeDependence 把它交给当前播放模式, 由模式在 SetMesh 中调用
/// </summary>
public abstract class AbstractPlayType : IVideoPlayType, IReference<TheatreWindow>
{
    public TheatreWindow Reference { get; set; }

    /// <summary>
    /// Reference stays null until Init; the format methods in subclasses reach the window through
    /// it.
    /// </summary>
    public void Init(TheatreWindow reference)
    {
        Reference = reference;
    }

    /// <summary>
    /// A concrete subclass must implement all six format methods, one for each playback format.
    /// </summary>
    public abstract void SetNormal();

    public abstract void SetPanorama();

    public abstract void SetHalfPanorama();

    public abstract void SetFishEye();

    public abstract void Set8K();

    public abstract void SetCubemap();
}

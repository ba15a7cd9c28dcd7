/// <summary>
/// 画面尺寸档位基类
/// </summary>
public abstract class AbstractPlayScale : IReference<TheatreWindow>
{
    public TheatreWindow Reference { get; set; }

    /// <summary>
    /// Reference stays null until Init is called with the window that SetScale acts on.
    /// </summary>
    public void Init(TheatreWindow reference)
    {
        Reference = reference;
    }

    public abstract void SetScale();
}

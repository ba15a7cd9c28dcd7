/// <summary>
/// 画面比例基类
/// </summary>
public abstract class AbstractPlayRatio : IReference<TheatreWindow>
{
    public TheatreWindow Reference { get; set; }

    /// <summary>
    /// Reference stays null until Init is called with the window that SetRatio acts on.
    /// </summary>
    public void Init(TheatreWindow reference)
    {
        Reference = reference;
    }

    public abstract void SetRatio();
}

/// <summary>
/// 正在进行的直播
/// </summary>
public class LivePlayerSource : LiveStreamPlayerSource
{
    /// <summary>
    /// All request and seek-bar behaviour comes from LiveStreamPlayerSource.
    /// </summary>
    public override PlaySourceEnum GetSourceEnum()
    {
        return PlaySourceEnum.Live;
    }
}

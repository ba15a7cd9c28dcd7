/// <summary>
/// 在线点播(类型未细分，如从播放历史进入)
/// </summary>
public class OnlinePlayerSource : OnDemandPlayerSource
{
    /// <summary>
    /// Only the source kind is overridden; everything else comes from OnDemandPlayerSource.
    /// </summary>
    public override PlaySourceEnum GetSourceEnum()
    {
        return PlaySourceEnum.Online;
    }
}

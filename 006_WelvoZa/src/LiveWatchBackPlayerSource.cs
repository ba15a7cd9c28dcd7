/// <summary>
/// 已结束的直播的回看: 按点播播放
/// </summary>
public class LiveWatchBackPlayerSource : OnDemandPlayerSource
{
    /// <summary>
    /// LivePlayPage.IsBackWatch checks for this value.
    /// </summary>
    public override PlaySourceEnum GetSourceEnum()
    {
        return PlaySourceEnum.LiveBackWatch;
    }

    /// <summary>
    /// Theatre requests use the same call, with false, as the live source.
    /// </summary>
    protected override void RequestInTheatre()
    {
        RequestOnlineInTheatre(false);
    }

    public override void GetNextSource()
    {
    }
}

/// <summary>
/// 在线剧集: 影院详情页可选集，播完接下一集
/// </summary>
public class TVPlayerSource : OnDemandPlayerSource
{
    public override PlaySourceEnum GetSourceEnum()
    {
        return PlaySourceEnum.TV;
    }

    /// <summary>
    /// Always reports a series, which turns on whatever series-specific behaviour the base class
    /// keys on IsSeries.
    /// </summary>
    protected override bool IsSeries
    {
        get { return true; }
    }
}

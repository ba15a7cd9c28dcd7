/// <summary>
/// 在线电影
/// </summary>
public class MoviePlayerSource : OnDemandPlayerSource
{
    /// <summary>
    /// Reports Movie; all playing behaviour is inherited from OnDemandPlayerSource.
    /// </summary>
    public override PlaySourceEnum GetSourceEnum()
    {
        return PlaySourceEnum.Movie;
    }
}

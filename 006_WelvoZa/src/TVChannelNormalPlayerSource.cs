/// <summary>
/// 电视频道节目的回放: 点播播放，影院中显示节目单
/// </summary>
public class TVChannelNormalPlayerSource : OnDemandPlayerSource
{
    public override PlaySourceEnum GetSourceEnum()
    {
        return PlaySourceEnum.TVChannelNormal;
    }

    protected override void RequestInTheatre()
    {
        // Requests the theatre data through the online path with the flag false; what that flag
        // changes is decided in the base class.
        RequestOnlineInTheatre(false);
    }

    public override void SetUI()
    {
        base.SetUI();
        if (InTheatre)
        {
            Reference.videoDetailPage.gameObject.SetActive(false);
            Reference.movieRecommendPage.gameObject.SetActive(false);
            Reference.livingChangeChannelPage.gameObject.SetActive(true);
            Reference.livingProgramPage.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// This override is empty, so no next source is requested after a programme replay.
    /// </summary>
    public override void GetNextSource()
    {
    }
}

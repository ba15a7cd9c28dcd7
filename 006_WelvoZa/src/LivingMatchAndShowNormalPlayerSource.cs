/// <summary>
/// 赛事/LIVE 现场的回看(已结束): 点播播放，影院中显示直播推荐与赛事页
/// </summary>
public class LivingMatchAndShowNormalPlayerSource : OnDemandPlayerSource
{
    public override PlaySourceEnum GetSourceEnum()
    {
        return PlaySourceEnum.MatchNormal;
    }

    /// <summary>
    /// Uses the online theatre request with its flag set to false instead of the base request.
    /// </summary>
    protected override void RequestInTheatre()
    {
        RequestOnlineInTheatre(false);
    }

    public override void SetUI()
    {
        base.SetUI();
        // In the theatre, hides the video detail and movie recommendation pages and shows the live
        // recommendation and match pages after the base layout.
        if (InTheatre)
        {
            Reference.videoDetailPage.gameObject.SetActive(false);
            Reference.movieRecommendPage.gameObject.SetActive(false);
            Reference.livingRecommendPage.gameObject.SetActive(true);
            Reference.livingMatchAndShowPage.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Empty, so this source looks up no next source.
    /// </summary>
    public override void GetNextSource()
    {
    }
}

/// <summary>
/// 赛事/LIVE 现场的直播: 影院中显示直播推荐与赛事页
/// </summary>
public class LivingMatchAndShowLivePlayerSource : LiveStreamPlayerSource
{
    public override PlaySourceEnum GetSourceEnum()
    {
        return PlaySourceEnum.MatchLive;
    }

    /// <summary>
    /// Keeps the base live-stream layout and, only inside the theatre, also shows the match and
    /// show page.
    /// </summary>
    public override void SetUI()
    {
        base.SetUI();
        if (InTheatre)
        {
            Reference.livingMatchAndShowPage.gameObject.SetActive(true);
        }
    }
}

/// <summary>
/// 电视频道直播: 影院中显示频道与节目单
/// </summary>
public class TVChannelLivePlayerSource : LiveStreamPlayerSource
{
    public override PlaySourceEnum GetSourceEnum()
    {
        return PlaySourceEnum.TVChannelLive;
    }

    public override void SetUI()
    {
        base.SetUI();
        // After the base UI is set, the theatre swaps the recommendation page for the channel
        // switcher and the programme list; outside the theatre only the base layout applies.
        if (InTheatre)
        {
            Reference.livingRecommendPage.gameObject.SetActive(false);
            Reference.livingChangeChannelPage.gameObject.SetActive(true);
            Reference.livingProgramPage.gameObject.SetActive(true);
        }
    }
}

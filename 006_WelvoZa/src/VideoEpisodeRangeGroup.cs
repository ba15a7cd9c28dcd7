// Token: 0x02000178 RID: 376
public class VideoEpisodeRangeGroup : DynamicGroup<VideoEpisodeRangeItem, EpisodeRangeData>
{
    // Token: 0x06000C69 RID: 3177 RVA: 0x000037E7 File Offset: 0x000019E7
    public VideoEpisodeRangeGroup()
    {
    }
}

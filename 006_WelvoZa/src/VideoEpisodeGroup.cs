// Token: 0x02000172 RID: 370
public class VideoEpisodeGroup : DynamicGroup<VideoEpisodeItem, IndexSeriesData>
{
    // Token: 0x06000C5E RID: 3166 RVA: 0x000037E7 File Offset: 0x000019E7
    public VideoEpisodeGroup()
    {
    }
}

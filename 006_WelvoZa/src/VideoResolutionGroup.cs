// Token: 0x0200016A RID: 362
public class VideoResolutionGroup : DynamicGroup<VideoResolutionItem, IndexSeriesPlayRateData>
{


    // Token: 0x06000C4B RID: 3147 RVA: 0x000037E7 File Offset: 0x000019E7
    public VideoResolutionGroup()
    {
    }
}

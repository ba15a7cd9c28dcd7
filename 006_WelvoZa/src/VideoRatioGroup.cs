// Token: 0x02000168 RID: 360
public class VideoRatioGroup : UI_GroupBtnControl<VideoRatioItem, PlayRatioEnum>
{
    // Token: 0x06000C45 RID: 3141 RVA: 0x000037E7 File Offset: 0x000019E7
    public VideoRatioGroup()
    {
    }
}

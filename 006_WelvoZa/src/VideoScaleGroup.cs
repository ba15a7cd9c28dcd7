// Token: 0x0200016C RID: 364
public class VideoScaleGroup : UI_GroupBtnControl<VideoScaleItem, PlayScaleEnum>
{
    // Token: 0x06000C50 RID: 3152 RVA: 0x000037E7 File Offset: 0x000019E7
    public VideoScaleGroup()
    {
    }
}

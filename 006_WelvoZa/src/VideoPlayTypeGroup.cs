// Token: 0x02000165 RID: 357
public class VideoPlayTypeGroup : UI_GroupBtnControl<VideoPlayTypeItem, PlayTypeEnum>
{
    // Token: 0x06000C3F RID: 3135 RVA: 0x000037E7 File Offset: 0x000019E7
    public VideoPlayTypeGroup()
    {
    }
}

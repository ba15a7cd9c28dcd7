// Token: 0x02000162 RID: 354
public class VideoPlayModeGroup : UI_GroupBtnControl<VideoPlayModeItem, PlayModeEnum>
{
    // Token: 0x06000C39 RID: 3129 RVA: 0x000037E7 File Offset: 0x000019E7
    public VideoPlayModeGroup()
    {
    }
}

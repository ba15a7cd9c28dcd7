// Token: 0x02000163 RID: 355
public class VideoPlayModeItem : UI_GroupButtonItem<PlayModeEnum>
{
    // Token: 0x06000C3B RID: 3131 RVA: 0x000037E7 File Offset: 0x000019E7
    public VideoPlayModeItem()
    {
    }
}

// Token: 0x0200016D RID: 365
public class VideoScaleItem : UI_GroupButtonItem<PlayScaleEnum>
{
    // Token: 0x06000C52 RID: 3154 RVA: 0x000037E7 File Offset: 0x000019E7
    public VideoScaleItem()
    {
    }
}

// Token: 0x02000166 RID: 358
public class VideoPlayTypeItem : UI_GroupButtonItem<PlayTypeEnum>
{
    // Token: 0x06000C41 RID: 3137 RVA: 0x000037E7 File Offset: 0x000019E7
    public VideoPlayTypeItem()
    {
    }
}

// Token: 0x02000169 RID: 361
public class VideoRatioItem : UI_GroupButtonItem<PlayRatioEnum>
{
    // Token: 0x06000C47 RID: 3143 RVA: 0x000037E7 File Offset: 0x000019E7
    public VideoRatioItem()
    {
    }
}

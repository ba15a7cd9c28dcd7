// Token: 0x02000171 RID: 369
public class VideoDetailMenuItem : UI_GroupButtonItem<VideoDetailEnum>
{
    // Token: 0x06000C5C RID: 3164 RVA: 0x000037E7 File Offset: 0x000019E7
    public VideoDetailMenuItem()
    {
    }
}

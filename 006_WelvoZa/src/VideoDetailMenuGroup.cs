// Token: 0x02000170 RID: 368
public class VideoDetailMenuGroup : UI_GroupBtnControl<VideoDetailMenuItem, VideoDetailEnum>
{
    // Token: 0x06000C5A RID: 3162 RVA: 0x000037E7 File Offset: 0x000019E7
    public VideoDetailMenuGroup()
    {
    }
}

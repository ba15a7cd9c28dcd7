// Token: 0x0200017A RID: 378
public class EpisodeRangeData
{
    // Token: 0x040009D5 RID: 2517
    public int index;

    // Token: 0x040009D6 RID: 2518
    public int totalCount;
}

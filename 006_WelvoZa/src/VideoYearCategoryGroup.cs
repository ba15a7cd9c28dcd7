// Token: 0x02000325 RID: 805
public class VideoYearCategoryGroup : DynamicGroup<MainCategoryItem, MoreWonderfulLevelOnePageData>
{
    // Token: 0x0600115C RID: 4444 RVA: 0x000037E7 File Offset: 0x000019E7
    public VideoYearCategoryGroup()
    {
    }
}

// Token: 0x02000313 RID: 787
public class VideoTypeCategoryGroup : DynamicGroup<MainCategoryItem, MoreWonderfulLevelOnePageData>
{
    // Token: 0x0600113C RID: 4412 RVA: 0x000037E7 File Offset: 0x000019E7
    public VideoTypeCategoryGroup()
    {
    }
}

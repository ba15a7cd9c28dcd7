// Token: 0x02000245 RID: 581
public class MainCategoryGroup : DynamicGroup<MainCategoryItem, MoreWonderfulLevelOnePageData>
{
    // Token: 0x0600121A RID: 4634 RVA: 0x000037E7 File Offset: 0x000019E7
    public MainCategoryGroup()
    {
    }
}

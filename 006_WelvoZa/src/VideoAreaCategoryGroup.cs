/// <summary>
/// A category row that uses the same item and data type as the main category group.
/// </summary>
public class VideoAreaCategoryGroup : DynamicGroup<MainCategoryItem, MoreWonderfulLevelOnePageData>
{
    // Token: 0x06000BC8 RID: 3016 RVA: 0x000037E7 File Offset: 0x000019E7
    public VideoAreaCategoryGroup()
    {
    }
}

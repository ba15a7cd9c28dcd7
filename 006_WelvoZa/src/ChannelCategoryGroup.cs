/// <summary>
/// Dynamic group creating one ChannelCategoryItem per MoreWonderfulLevelOnePageData entry.
/// </summary>
public class ChannelCategoryGroup : DynamicGroup<ChannelCategoryItem, MoreWonderfulLevelOnePageData>
{
}

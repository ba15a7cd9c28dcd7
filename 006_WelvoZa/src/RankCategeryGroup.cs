/// <summary>
/// Dynamic rank (sort order) categories of the filter page; picked like the channel row, by countNum.
/// </summary>
public class RankCategeryGroup : DynamicGroup<ChannelCategoryItem, MoreWonderfulLevelOnePageData>
{
}

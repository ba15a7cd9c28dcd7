/// <summary>
/// Dynamic secondary categories (费用, 全部, 排行, 类型, 地区): each button names one filter dimension.
/// </summary>
public class SecondaryCategoryGroup : DynamicGroup<DetailCategoryItem, string>
{
}

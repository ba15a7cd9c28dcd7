/// <summary>
/// Tab group of TVGroupItem buttons over TVData, with all of its behavior inherited from
/// DynamicGroup.
/// </summary>
public class TVGroup : DynamicGroup<TVGroupItem, TVData>
{

}

/// <summary>
/// Tells the page parser to leave a group out; true means drop it.
/// </summary>
public interface IGroupFilter
{
    bool Filter(GroupModel groupData);
}

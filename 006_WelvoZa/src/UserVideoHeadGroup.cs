/// <summary>
/// Dynamic group creating one UserVideoHeadItem per UserVideoType value.
/// </summary>
public class UserVideoHeadGroup : DynamicGroup<UserVideoHeadItem, UserVideoType>
{

}

using System.Collections.Generic;
using WelvoZa;

/// <summary>
/// One group of the channel navigation page: its title (from its LABEL-05 component), details text
/// and the cards fetched for it.
/// </summary>
public class ChannelGroupData
{
    /// <summary>
    /// 分组 id (the group id in the navigation page)
    /// </summary>
    public string id;
    /// <summary>
    /// pageId#groupId
    /// </summary>
    public string location;
    /// <summary>
    /// Null when the group has no LABEL-05 title; such groups are not shown.
    /// </summary>
    public string GroupName;
    public string GroupDetails;
    public List<ComponentDataModel> Items;
}

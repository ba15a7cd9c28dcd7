using System.Collections.Generic;
using UnityEngine;

public class GetBranchMarkStatic
{
    /// <summary>
    /// 组件id【根据上层组件的id，去合(xu)成】
    /// </summary>
    public string bodyId;

    /// <summary>
    /// 组件名字
    /// </summary>
    public string bodyName;
    /// <summary>
    /// 组件是否有角标
    /// </summary>
    public bool branchMark;

    /// <summary>
    /// Starts as an empty list, never null, so entries can be added directly.
    /// </summary>
    public List<BranchMarkgroups> groups = new List<BranchMarkgroups>();
}

public class BranchMarkgroups
{
    /// <summary>
    /// 组id
    /// </summary>
    public string groupId;
    /// <summary>
    /// 组名字
    /// </summary>
    public string groupName; 
    /// <summary>
    /// 组内是否有角标
    /// </summary>
    public bool groupBranchMark;
    /// <summary>
    /// 组件id
    /// </summary>
    public string componentsId;
}                            

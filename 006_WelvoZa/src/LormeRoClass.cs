/*
 * Serializable data types: an empty navigation base and a hot-recommendation record with ids,
 * locations and group.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 导航节点父类
/// </summary>
[System.Serializable]
public class BaseData
{
}


[System.Serializable]
public class HotRecommendedNavData : BaseData
{
    public string id;
    public List<string> pageIDs;
    public List<string> locations;
    public string groupID;
}

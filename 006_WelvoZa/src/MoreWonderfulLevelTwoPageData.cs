/*
 * Serializable second-level entry holding a name, id, group id and location.
 */
using System;
using UnityEngine;

[Serializable]
public class MoreWonderfulLevelTwoPageData
{
    public string name;
    public string id;
    public string groupId;
    public string location;
}

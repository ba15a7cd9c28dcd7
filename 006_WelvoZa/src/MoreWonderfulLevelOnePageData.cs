/*
 * Serializable first-level entry with name, id, display type, key, count, pack and media filters,
 * location and action type.
 */
using System;
using UnityEngine;

[Serializable]
public class MoreWonderfulLevelOnePageData
{
    public string name;
    public string id;
    public string contDisplayType;
    public string key;
    public int countNum;
    public string mediaChu;
    public string packId;
    public string mediaShape;
    public string loaction;
    public string actionType;
}

/*
 * Defines two serializable page models for category data: one holds a flat list of level-one
 * entries, the other maps each level-one entry to its list of child entries.
 */
using System;
using UnityEngine.Networking;
using System.Collections.Generic;
using System.Net.Cache;
using IxvoRa.Class;
using DG.Tweening;
using CyriNia;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI; 
using WelvoZa;

[Serializable]
public class MoreWonderfulPageData : PageModel
{
    public List<MoreWonderfulLevelOnePageData> Categories { get; set; }
}
[Serializable]
public class MoreFilterPage : PageModel
{
    public Dictionary<MoreWonderfulLevelOnePageData, List<MoreWonderfulLevelOnePageData>> Categories
    {
        get;
        set;
    }
}

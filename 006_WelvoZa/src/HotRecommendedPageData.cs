/*
 * Serializable data for one home-page component: its type, name, id, position and item list. It
 * also holds a table from content type code to the item class that represents it.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using LitJson;
using System.Numerics;

[Serializable]
public class HotRecommendedPageData : BaseData
{
    public string compType;
    public string name;
    public string id;
    public int index;
    public List<ContentDataBase> list;

    public string ContentType;
    public Dictionary<string, Type> ContentDic = new Dictionary<string, Type>();

    /// <summary>
    /// For example, code "2" maps to HRContentData, "10" to StaticAddressData, and "" or "4" to
    /// ContentData.
    /// </summary>
    public HotRecommendedPageData()
    {
        ContentDic.Add("", typeof(ContentData));//默认的普通格式
        ContentDic.Add("1", typeof(SkipContentData));//跳转格式
        ContentDic.Add("2", typeof(HRContentData));
        ContentDic.Add("3", typeof(SkipContentData));
        ContentDic.Add("4", typeof(ContentData));//普通格式：比如视频
        ContentDic.Add("10", typeof(StaticAddressData));
       }
}

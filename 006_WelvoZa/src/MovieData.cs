/*
 * Serializable tree of a page layout: a page holds groups, each group holds components, and each
 * component holds its display settings and a list of data items. Version, fit-area and platform-id
 * types sit alongside, and several of them declare no fields. ComponentModel adds two helpers: a
 * typed view of its extraData dictionary and the page id parsed from its location.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

[Serializable]
public class MovieData
{
    public string id;
    public string name;
    public string title;
    public string branchMark;
    public bool isEmbedPopupPage;
    public List<GroupModel> groups;

    public List<FitArea> fitAreas;
    public string isShared;
    public List<PlatformId> platformIds;
    public IosVersion iosVersion;
    public AndroidVersion androidVersion;
    public string transparency;
    public ExtraData extraData;
    public IpadVersion ipadVersion;
    public string refreshColor;
    public string backToTop;
    public string refreshTime;//刷新时间间隔
}
[Serializable]
public class IpadVersion
{
    public string isAllVersion;
}

[Serializable]
public class ExtraData
{
}
[Serializable]
public class AndroidVersion
{
    public string isAllVersion;
}
[Serializable]
public class IosVersion
{
    public string isAllVersion;
}
[Serializable]
public class PlatformId
{
}
[Serializable]
public class FitArea
{
}

[Serializable]
public class GroupModel
{
    public string id;
    public string name;
    public bool branchMark;
    public List<string> fitArea;
    public List<ComponentModel> components;
    public List<string> platformId;
    public IosVersion iosVersion;
    public AndroidVersion androidVersion;
    public List<string> userTypes;
    public string isSegmentLine;
    public string isPopup;
    public IpadVersion ipadVersion;
    public WelvoZa.MGVersionModel vrVersion;
}
[Serializable]
public class ComponentModel
{
    public string id;
    public string name;
    public string compType;
    public string compStyle;
    public string fetchDataType;
    public string dataCount;
    public string dataSource;
    public string isWaterfallFlow;
    public string sortValue;
    public string status;
    public string location;
    public string displayCount;
    public string zIndex;
    public List<string> fitArea;
    public List<string> platformId;
    public IosVersion iosVersion;
    public WelvoZa.MGVersionModel androidVersion;
    public List<string> userType;
    public IpadVersion ipadVersion;
    public WelvoZa.MGVersionModel vrVersion;
    public string vomsNodeID;
    public Dictionary<string, object> searchCondition;
    /// <summary>
    /// Raw extra fields; read them in typed form through extraDataModel.
    /// </summary>
    public Dictionary<string, object> extraData;
    /// <summary>
    /// 组件数据
    /// </summary>
    public List<WelvoZa.ComponentDataModel> data;

    /// <summary>
    /// extraData read as the typed area model (labels, notices, menus...); null when there is none.
    /// </summary>
    [Newtonsoft.Json.JsonIgnore]
    public WelvoZa.ExtraDataModel extraDataModel
    {
        get
        {
            // Round-trips the dictionary through a JObject on every read, so each access builds a
            // new ExtraDataModel. JsonIgnore keeps this view out of serialized output.
            return extraData == null ? null : Newtonsoft.Json.Linq.JObject.FromObject(extraData).ToObject<WelvoZa.ExtraDataModel>();
        }
    }

    /// <summary>
    /// 组件所在页面的 id: location 形如 "pageId#groupId#compId" 的第一段；没有 location 时为 null
    /// </summary>
    public string PageId()
    {
        // Null and empty locations both give null.
        if (string.IsNullOrEmpty(location))
        {
            return null;
        }
        // Split keeps the text before the first '#': "p1#g2#c3" gives "p1", and a location without
        // '#' is returned whole.
        return location.Split('#')[0];
    }
}

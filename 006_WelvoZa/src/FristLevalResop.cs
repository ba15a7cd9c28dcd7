/*
 * Serializable shapes for a first-level listing response. The response holds paging counts and
 * refresh time as strings and a list of entries. Each entry has a name, pictures in four
 * resolutions, two action objects of the same shape and fit areas. An action carries a type, a
 * name and parameters such as frame, page, path and location.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

[Serializable]
public class FristLevalResop
{
    public string id;
    public string name;
    public List<FirstLevalData> data;
    public string totalPage;
    public string totalCount;
    public string refreshTime;
    public string dataSourceType;
}
[Serializable]
public class FirstLevalData
{
    public string name;
    public Pics pics;
    public H5Pics h5Pics;
    public DataAction action;
    public DataAction actions;
    public List<FitArea> fitArea;

}

[Serializable]
public class DataAction
{
    public string type;
    public string name;
    public DataParams @params;
    public List<FitArea> fitArea;
}

[Serializable]
public class DataParams
{
    public string frameID;
    public string pageID;
    public string path;
    public string location;
    public List<FitArea> fitArea;
}

[Serializable]
public class H5Pics
{
}

[Serializable]
public class Pics
{
    public string lowResolutionH;
    public string lowResolutionV;
    public string highResolutionH;
    public string highResolutionV;
}

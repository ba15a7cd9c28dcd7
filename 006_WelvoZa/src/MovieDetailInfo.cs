/*
 * Serializable detail response: id, name, a list of detail items, and paging counts kept as
 * strings.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using LitJson;

[Serializable]
public class MovieDetailInfo
{
    public string id;
    public string name;
    public List<MovieDetailData> data;
    public string totalPage;
    public string totalCount;
    public string refreshTime;
    public string dataSourceType;
}

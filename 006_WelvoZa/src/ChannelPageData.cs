/*
 * Serializable page of channel content: its index and the content items shown on it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
//栏目分类页面数据

[Serializable]
public class ChannelPageData:BaseData
{
    public int index;
    public List<ContentData> contentDatas;//内容条目

    public ChannelPageData() { }

}

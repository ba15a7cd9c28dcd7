/*
 * Serializable filter options for one channel pack: its display type plus lists of allowed pay
 * types, years, ranking types, media types and areas.
 */
using System;
using System.Collections.Generic;
using LitJson;

[Serializable]
public class ChannelCategoryData:BaseData
{
    
    public string packId;//包ID

    public string contDisplayType;//内容类型对象

    public List<string> payType;//付费类型支持情形

    public List<string> mediaYear;//年份支持类型

    public List<string> rankingType;//按下面表格要求生成对应的列表

    public List<string> mediaType;//类型

    public List<string> mediaArea;//地区

    public ChannelCategoryData() { }


}

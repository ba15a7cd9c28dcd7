using System;

[Serializable]
public class ContentDataBase
{
    /// <summary>
    /// Shared fields for every home-page item type. ContentType selects the subclass through
    /// HotRecommendedPageData.ContentDic.
    /// </summary>
    public string name;
    public string ContentType;
    public string picture_H_low;//图片
}

using System;

[Serializable]
public class ContentDataBase : WelvoZa.ComponentDataModel
{
    /// <summary>
    /// Shared fields for every home-page item type, on top of the lego card data (name, action,
    /// pics... come from ComponentDataModel). ContentType selects the subclass through
    /// HotRecommendedPageData.ContentDic.
    /// </summary>
    public string ContentType;
    public string picture_H_low;//图片
}

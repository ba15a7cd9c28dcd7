using System;
using LitJson;
/// <summary>
/// 筛选条件
/// </summary>
[Serializable]
public class ChannelSearchCondition
{
    public string mediaType;//媒体类型
    public string rankingType;//排序方式
    public string payType;//付费类型
    public string mediaArea;//地区
    public string mediaShape;//媒体格式
    public string mediaYear;//年份
    public string mediaChu;//初选条件

    /// <summary>
    /// Pages count from 1. pageNum is the item count per page, 10 by default.
    /// </summary>
    public int pageStart=1;//起始页
    public int pageNum=10;//起始数量
}

/*
 * Loads the filter screen's channel and navigation lists and its filtered content, and serves that
 * content page by page. GetFirstLevelPageContent switches to first-level mode, stores the returned
 * list and reports the total to OnGetPageCount once per request. GetCategoryDataForPage then
 * slices pages from that stored list. In any other mode each page is requested anew with the
 * filter values in the public current* fields and ID, which callers must fill beforehand.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 更多按钮的筛选业务
/// </summary>
public class MoreFilterBusiness : BusinessBase
{
    //记录选择的当前频道类型 添加分页加载时使用状态
    public string currentChannel;
    public string currentVideoType;
    public string currentVideoArea;
    public string currentVideoYear;
    public string currentRankType;
    public string currentMediaChu;
    public string currentPackId;
    public string currentMediaShape;//片长
    private List<ContentData> firstLevelContentData = new List<ContentData>();
    /// <summary>
    /// Set true by each new first-level request and cleared after the first report, so
    /// OnGetPageCount fires at most once per request.
    /// </summary>
    private bool isNeedToCallbackPageCount = true;
    public string ID;
    /// <summary>
    /// Written by GetTotal from the content request and passed unchanged to OnGetPageCount.
    /// </summary>
    private int total;
    public CategoryType currentCategoryType;
#region 页签请求相关方法
    public Action<int> OnGetPageCount { get; set; }
    public override void Init()
    {
        base.Init();
    }
    /// <summary>
    /// 获取频道类型（电影、电视剧、体育等）
    /// </summary>
    public void GetChannelTypeData(Action<List<MoreWonderfulLevelOnePageData>> callback)
    {
        HTTPController.Instance.GetMoreFilterLevelOnePage(callback);
    }
    /// <summary>
    /// 获取主页导航ID
    /// </summary>
    /// <param name="pageId"></param>
    /// <param name="callback"></param>
    public void GetMainCategoryData(string pageId, Action<List<MoreWonderfulLevelOnePageData>> callback)
    {
        HTTPController.Instance.GetMoreFilterLevelOnePage2(pageId, callback);
    }
    /// <summary>
    /// 获取左侧导航
    /// </summary>
    /// <param name="pageId"></param>
    /// <param name="callback"></param>
    public void GetLeftTypeData(string pageId,string currentType,Action<List<MoreWonderfulLevelOnePageData>> callback)
    {
        HTTPController.Instance.GetMoreFilterMainLevelOnePage(pageId,currentType, callback);
    }
#endregion

    public void GetFirstLevelPageContent(string pageId, string channel, string videoType, string videoArea,
        string videoYear, string packId, string mediaShape, string mediaChu, string rankType = null,string pageStart = "1")
    {
        isNeedToCallbackPageCount = true;
        currentCategoryType = CategoryType.FirstLevel;
        // Passes CountEachPage as the page size and GetTotal alongside the content callback. The
        // total reported in OnGetFirstPageContent is whatever total holds when that callback runs.
        HTTPController.Instance.GetMoreFilterLevelPageContent(pageId,  channel, videoType, videoArea, videoYear, rankType, packId, mediaShape, mediaChu,CountEachPage, OnGetFirstPageContent,pageStart,GetTotal);
    }

    /// <summary>
    /// 返回请求下来的数据及页数
    /// </summary>
    /// <param name="list"></param>
    private void OnGetFirstPageContent(ChannelPageData dataList)
    {
        firstLevelContentData.Clear();

        firstLevelContentData = dataList.contentDatas;
        if (isNeedToCallbackPageCount)
        {
            isNeedToCallbackPageCount = false;
            if (OnGetPageCount != null)
            {
                OnGetPageCount(total);
            }
        }

    }
    public void GetCategoryDataForPage(ChannelSearchCondition channelSearchCondition, Action<ChannelPageData> callback)
    {
        if (currentCategoryType == CategoryType.FirstLevel)
        {
            var currentChannelPageData = new ChannelPageData();
            currentChannelPageData.index = channelSearchCondition.pageStart;
            // Slices 1-based page index from the stored list. With 8 per page and 20 items, page 2
            // gives 16 ≤ 20, so GetRange(8, 8); page 3 gives 24 > 20, so GetRange(16, 20 % 8 = 4).
            // pageStart must lie between 1 and the page count, or GetRange throws. When the count
            // is an exact multiple, the page just after the last comes back empty.
            currentChannelPageData.contentDatas = currentChannelPageData.index * CountEachPage > firstLevelContentData.Count
                ? firstLevelContentData.GetRange((currentChannelPageData.index - 1) * CountEachPage, firstLevelContentData.Count % CountEachPage)
                : firstLevelContentData.GetRange((currentChannelPageData.index - 1) * CountEachPage, CountEachPage);
            callback?.Invoke(currentChannelPageData);
        }
        else
        {
            // Uses the stored filter state rather than the condition, taking only its pageStart,
            // which is sent as a string.
            HTTPController.Instance.GetMoreFilterLevelPageContent(ID, currentChannel,
                currentVideoType, currentVideoArea, currentVideoYear, currentRankType, currentPackId, currentMediaShape,
                currentMediaChu, CountEachPage, callback, channelSearchCondition.pageStart.ToString());
        }
    }
    private void OnChannelPageCountReceived(int pageCount)
    {
        if (isNeedToCallbackPageCount)
        {
            isNeedToCallbackPageCount = false;
            if (OnGetPageCount != null)
            {
                OnGetPageCount(pageCount);
            }
        }
    }


    private void GetTotal(int num)
    {
        total = num;
    }
}

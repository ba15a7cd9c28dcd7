/*
 * Supplies the movie screens: the hot-recommendation navigation, category listings and the
 * guess-you-like list. A first-level request or a guess-you-like result replaces
 * firstLevelContentData and reports its page count. GetCategoryDataForPage then cuts pages from
 * that list while currentCategoryType is FirstLevel; in other modes pages come from a channel
 * search for currentChannelType. Guess-you-like results arrive through a DataManager event
 * subscribed in Init, not through a callback. Callers set currentCategoryType.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MovieDataBusiness : BusinessBase
{
    /// <summary>
    /// Raised by each new request so the page count reaches OnGetPageCount only once. Later page
    /// fetches through the same handler stay silent.
    /// </summary>
    private bool isNeedToCallbackPageCount = true;
    public ChannelType currentChannelType = ChannelType.Movie;
    public CategoryType currentCategoryType;
    private List<ContentData> firstLevelContentData = new List<ContentData>();
    #region 首页导航相关
    /// <summary>
    /// 获取热门推荐的导航条数（头部/电影/电视剧）
    /// </summary>
    public Action<int> OnGetNavPageCount { get; set; }
    public Action<HotRecommendedPageData> OnNavPageData { get; set; }
    public override void Init()
    {
        base.Init();
        // Subscribed here so that data requested by GetGuessYouLikeData lands in
        // OnGuessYouLiKeRecieved.
        DataManager.Instance.OnGuessYouLikeReveiced += OnGuessYouLiKeRecieved;
    }
    /// <summary>
    /// 获取头导航条数
    /// </summary>
    public void GetNavPageCount()
    {
        // The count arrives asynchronously, and OnNavInitialized forwards it to OnGetNavPageCount.
        HTTPController.Instance.InitializeHotRecommendedNav(OnNavInitialized);
    }
    /// <summary>
    /// 获取导航页数据
    /// </summary>
    /// <param name="index"></param>
    /// <param name="callback"></param>
    public void GetNavPageData(int index, Action<HotRecommendedPageData> callback)
    {
        HTTPController.Instance.GetHotRecommendedPageData(index, callback);
    }
    private void OnNavInitialized(int count)
    {
        if (OnGetNavPageCount != null)
        {
            OnGetNavPageCount(count);
        }
    }
    #endregion


    #region 分类页面相关
    public Action<ChannelCategoryData> OnGetCategoryData { get; set; }
    public Action<int> OnGetPageCount { get; set; }
    public Action<ChannelPageData> OnGetVideoData { get; set; }
    

    /// <summary>
    /// 获取主导航
    /// </summary>
    /// <param name="callback"></param>
    public void GetMainCategoryData(Action<List<MoreWonderfulLevelOnePageData>> callback)
    {
        isNeedToCallbackPageCount = true;
        HTTPController.Instance.GetMoreWonderfulLevelOnePage(callback);
    }
    /// <summary>
    /// 获取头部导航
    /// </summary>
    /// <param name="callback"></param>
    public void GetHeadCategoryData(string pageId, Action<List<MoreWonderfulLevelTwoPageData>> callback)
    {
        isNeedToCallbackPageCount = true;
        HTTPController.Instance.GetMoreWonderfulLevelTwoPage(pageId, callback);
    }


    public void GetFirstLevelPageContent(string pageId)
    {
        isNeedToCallbackPageCount = true;
        HTTPController.Instance.GetMoreWonderfulLevelPageContent(pageId, OnGetFirstPageContent);
    }

    /// <summary>
    /// 返回请求下来的数据及页数
    /// </summary>
    /// <param name="list"></param>
    private void OnGetFirstPageContent(List<ContentData> dataList)
    {
        firstLevelContentData.Clear();

        firstLevelContentData = dataList;
        // Rounds up so a partial page is counted: 20 items at 8 per page give 20 / 8 = 2.5, so 3
        // pages. An empty list gives 0.
        int pageCount = Mathf.CeilToInt(firstLevelContentData.Count / (float)CountEachPage);
        if (isNeedToCallbackPageCount)
        {
            isNeedToCallbackPageCount = false;
            if (OnGetPageCount != null)
            {

                OnGetPageCount(pageCount);
            }
        }

    }
    /// <summary>
    /// 获取节目数据(这个接口仅用于1级分页，)
    /// </summary>
    /// <param name="index"></param>
    /// <param name="callback"></param>
    public void GetCategoryDataForPage(ChannelSearchCondition channelSearchCondition, Action<ChannelPageData> callback)
    {
        if (currentCategoryType == CategoryType.FirstLevel)
        {
            var currentChannelPageData = new ChannelPageData();
            currentChannelPageData.index = channelSearchCondition.pageStart;
            // Pages are 1-based. With 8 per page and 20 items, page 3 takes GetRange(16, 20 % 8 =
            // 4) and page 2 takes GetRange(8, 8). pageStart must lie within the page count for
            // GetRange to succeed.
            currentChannelPageData.contentDatas = currentChannelPageData.index * CountEachPage > firstLevelContentData.Count
                ? firstLevelContentData.GetRange((currentChannelPageData.index - 1) * CountEachPage, firstLevelContentData.Count % CountEachPage)
                : firstLevelContentData.GetRange((currentChannelPageData.index - 1) * CountEachPage, CountEachPage);
            callback?.Invoke(currentChannelPageData);
        }
        else
        {
            // Also passes OnChannelPageCountReceived, which forwards a count only if a new request
            // has raised the flag since the last report.
            HTTPController.Instance.SearchChannelContent(currentChannelType, channelSearchCondition, OnChannelPageCountReceived, callback);
        }
    }
    /// <summary>
    /// 获取节目数据
    /// </summary>
    public void GetCategoryData(ChannelSearchCondition channelSearchCondition)
    {
        isNeedToCallbackPageCount = true;
        // Starts a fresh search with the flag raised, so its page count reaches OnGetPageCount.
        // This call passes no page callback.
        HTTPController.Instance.SearchChannelContent(currentChannelType, channelSearchCondition, OnChannelPageCountReceived);
    }
    private void OnChannelCategoryInitialized(ChannelCategoryData channelCategoryData)
    {
        if (OnGetCategoryData != null)
        {
            OnGetCategoryData(channelCategoryData);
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
    private void OnChannelPageReceived(int pageCount, ChannelPageData channelPageData)
    {
        if (OnGetVideoData != null)
        {
            OnGetVideoData(channelPageData);
        }
    }
    #endregion

    #region 猜你喜欢
    /// <summary>
    /// 获取猜你喜欢
    /// </summary>
    public void GetGuessYouLikeData()
    {
        // Asks for two pages' worth of items. The result comes back through the DataManager event
        // rather than a callback here.
        HTTPController.Instance.GetGuessYouLike("", CountEachPage * 2);
    }
    private void OnGuessYouLiKeRecieved(List<ContentData> dataList)
    {
        firstLevelContentData = dataList;
        // Rounds up so a partial page counts (15 items at 10 per page gives 2). Invoked without
        // a null check, unlike the other handlers.
        OnGetPageCount(Mathf.CeilToInt(dataList.Count / (float)CountEachPage));
    }
    #endregion
}

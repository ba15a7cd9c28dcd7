/*
 * Loads cloud-movie category pages and reports their page counts, eight items per page.
 * First-level categories are fetched whole and paged locally, while other categories ask the
 * server for each page. Every request sets isNeedToCallbackPageCount, so OnGetPageCount fires once
 * for the first count that arrives and not for later page fetches.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CloudMovieDataBusiness : BusinessBase
{
    //提供给外界获取相应的回调
    public Action<int> OnGetNavPageCount { get; set; }//获取导航页页数
    public Action<int> OnGetPageCount { get; set; }//获取影片页页数

    public CategoryType currentCategoryType;
    public ChannelType currentChannelType = ChannelType.Movie;
    /// <summary>
    /// Set true by each request and cleared after the first page count is reported, which keeps
    /// later page replies from reporting it again.
    /// </summary>
    private bool isNeedToCallbackPageCount = true;

    public override void Init()
    {
        base.Init();
    }

    #region 云影视 二级页头部分类
    //获取大类数据
    public void GetMainCategoryData(Action<List<MoreWonderfulLevelOnePageData>> callback)
    {
        //请求得到当前导航页的页数
        isNeedToCallbackPageCount = true;
        HTTPController.Instance.GetCloudMovieLevelOnePage(callback, null);
    }

    //获取头部分类页
    public void GetHeadCategoryData(string pageId, Action<List<MoreWonderfulLevelTwoPageData>> callback)
    {
        //请求得到当前导航页的页数
        isNeedToCallbackPageCount = true;
        HTTPController.Instance.GetCloudMovieLevelTwoPage(pageId, callback, null);
    }

    private List<ContentData> firstLevelContentData = new List<ContentData>();//用于存储一级分类的数据，因为一级是动态加载分类，所以需要先得到所有的数据，然后进行分页
    public void GetFirstLevelPageContent(string pageId)
    {
        isNeedToCallbackPageCount = true;
        HTTPController.Instance.GetCloudMovieLevelPageContent(pageId, OnGetFirstPageContent, null);
    }

    //获取分类数据，直接回调总页数
    public void GetCategoryData(ChannelSearchCondition channelSearchCondition)
    {
        //请求得到当前导航页的页数
        isNeedToCallbackPageCount = true;

        HTTPController.Instance.SearchChannelContent(currentChannelType, channelSearchCondition, OnChannelPageCountReceived, null,null);
    }

    private void OnGetFirstPageContent(List<ContentData> dataList)
    {
        firstLevelContentData.Clear();
        firstLevelContentData = dataList;
        // Example: 17 items make Mathf.CeilToInt(2.125), which gives 3 pages.
        int pageCount = Mathf.CeilToInt(firstLevelContentData.Count / 8f);
        if (isNeedToCallbackPageCount)
        {
            isNeedToCallbackPageCount = false;
            if (OnGetPageCount != null)
                OnGetPageCount(pageCount);
        }
    }

    public void GetCategoryDataForPage(ChannelSearchCondition channelSearchCondition,Action<ChannelPageData> callback)
    {
        //当前选择的是一级导航 动态加载的内容
        if (currentCategoryType == CategoryType.FirstLevel)
        {
            ChannelPageData pageData = new ChannelPageData();
            pageData.index = channelSearchCondition.pageStart;
            // pageStart is 1-based. With 17 items, page 2 gives GetRange(8, 8). Page 3 has 24 >
            // 17, so it gives GetRange(16, 17 % 8 = 1).
            pageData.contentDatas = pageData.index * 8 > firstLevelContentData.Count ? firstLevelContentData.GetRange((pageData.index - 1) * 8, firstLevelContentData.Count % 8) : firstLevelContentData.GetRange((pageData.index - 1) * 8, 8);
            if (callback != null)
                callback(pageData);
            return;
        }
        // Any other category asks the server for the page.
        HTTPController.Instance.SearchChannelContent(currentChannelType, channelSearchCondition, OnChannelPageCountReceived, callback);
    }
    
    /// <summary>
    /// Also passed as the count callback on every server page request, but the flag lets only the
    /// first count through.
    /// </summary>
    private void OnChannelPageCountReceived(int pageCount)
    {
        if (isNeedToCallbackPageCount)
        {
            isNeedToCallbackPageCount = false;
            if (OnGetPageCount != null)
                OnGetPageCount(pageCount);
        }
    }
    #endregion
}

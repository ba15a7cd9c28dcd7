/*
 * Drives paged content screens by requesting data through HTTPController and reporting results
 * through Action properties that the UI assigns. The hot-recommended path reports its page count
 * once navigation is initialized. For categories, each new query sets isNeedToCallbackPageCount,
 * and the first page count that comes back, from the first-level list or from a channel search, is
 * reported once through OnGetPageCount before the flag is cleared. First-level content is held in
 * memory and cut into pages of eight here, while other category types are fetched page by page
 * from the server.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 云上校园业务类
/// </summary>
public class CloudOnSchoolBusiness : BusinessBase
{
    #region properties
    public System.Action<int> OnGetNavPageCount
    {
        get;
        set;
    }

    public System.Action<HotRecommendedPageData> OnNavPageData
    {
        get;
        set;
    }

    #endregion

    #region override method
    /// <summary>
    /// 初始化
    /// </summary>
    public override void Init()
    {
        base.Init();
    }
    #endregion

    #region public method

    #region Hot Recommended
    public void GetNavPageCount()
    {
        // The count arrives later through OnNavInitialized, which forwards it to
        // OnGetNavPageCount.
        HTTPController.Instance.InitializeHotRecommendedNav(OnNavInitialized);
    }

    public void GetNavPageData(int index, Action<HotRecommendedPageData> callback)
    {
        HTTPController.Instance.GetHotRecommendedPageData(index,callback);
    }

    void OnNavInitialized(int count)
    {
        if (OnGetNavPageCount != null)
        {
            OnGetNavPageCount(count);
        }
    }
    #endregion

    public CategoryType currentCategoryType;
    /// <summary>
    /// Makes OnGetPageCount fire once per query: the Get methods set it, and whichever count
    /// handler runs first clears it.
    /// </summary>
    private bool isNeedToCallbackPageCount = true;

    public System.Action<ChannelCategoryData> OnGetCategoryData
    {
        get;
        set;
    }

    public System.Action<int> OnGetPageCount
    {
        get;
        set;
    }

    public System.Action<ChannelPageData> OnGetVideoData
    {
        get;
        set;
    }

    public ChannelType currentChannelType = ChannelType.Movie;
    /// <summary>
    /// Whole first-level list from the last GetFirstLevelPageContent reply; GetCategoryDataForPage
    /// slices its pages of eight from this list.
    /// </summary>
    private List<ContentData> firstLevelContentData = new List<ContentData>();
    public void GetMainCategoryData(System.Action<List<MoreWonderfulLevelOnePageData>> callback)
    {
        isNeedToCallbackPageCount = true;
        HTTPController.Instance.GetCloudOnSchoollOnePage(callback);
    }

    public void GetHeadCategoryData(string pageId,System.Action<List<MoreWonderfulLevelTwoPageData>> callback)
    {
        isNeedToCallbackPageCount = true;
        HTTPController.Instance.GetMoreWonderfulLevelTwoPage(pageId, callback);
    }

    public void GetFirstLevelPageContent(string pageId)
    {
        isNeedToCallbackPageCount = true;
        HTTPController.Instance.GetMoreWonderfulLevelPageContent(pageId, OnGetFirstPageContent);
    }

    void OnGetFirstPageContent(List<ContentData> dataList)
    {
        firstLevelContentData.Clear();
        // Clear empties the previous list object, then the field is pointed at the reply list
        // itself.
        firstLevelContentData = dataList;
        // Pages of eight, rounded up: 17 items give 17 / 8.0 = 2.125, so 3 pages; 0 items give 0
        // pages.
        int pageCount = Mathf.CeilToInt(firstLevelContentData.Count / 8.0f);
        //判断是否需要回调总页数，如果是，则回调。
        if (isNeedToCallbackPageCount)
        {
            isNeedToCallbackPageCount = false;
            if (OnGetPageCount != null)
            {
                OnGetPageCount(pageCount);
            }
        }
    }

    public void GetCategoryDataForPage(ChannelSearchCondition channelSearchCondition, System.Action<ChannelPageData> callback)
    {
        if (currentCategoryType == CategoryType.FirstLevel)
        {
            ChannelPageData channelPageData = new ChannelPageData();
            channelPageData.index = channelSearchCondition.pageStart;
            // pageStart is 1-based. With 19 items, page 2 has 2*8 = 16, which is not above 19, so
            // items 8..15 are taken; page 3 has 24 > 19, so it starts at 16 and takes 19 % 8 = 3
            // items.
            channelPageData.contentDatas = channelPageData.index * 8 > firstLevelContentData.Count ? firstLevelContentData.GetRange((channelPageData.index-1) * 8, firstLevelContentData.Count % 8) : firstLevelContentData.GetRange((channelPageData.index - 1) * 8, 8);
            if (callback != null)
            {
                callback(channelPageData);
            }
        }
        else
        {
            // Other category types go to the server. The page count handler reports only if a
            // fresh query has reset the flag, and the page data goes to the caller's callback.
            HTTPController.Instance.SearchChannelContent(currentChannelType, channelSearchCondition, OnChannelPageCountReceived, callback);
        }
    }

    public void GetCategoryData(ChannelSearchCondition channelSearchCondition)
    {
        isNeedToCallbackPageCount = true;
        // No page-data callback is passed here; the page count reaches OnGetPageCount through
        // OnChannelPageCountReceived because the flag was just set.
        HTTPController.Instance.SearchChannelContent(currentChannelType, channelSearchCondition, OnChannelPageCountReceived, null);
    }
    #endregion

    #region system methods

    void OnChannelCategoryInitialized(ChannelCategoryData channelCategoryData)
    {
        if (OnGetCategoryData != null)
        {
            OnGetCategoryData(channelCategoryData);
        }
    }

    void OnChannelPageCountReceived(int pageCount)
    {
        //判断是否需要回调总页数，如果是，则回调。
        if (isNeedToCallbackPageCount)
        {
            isNeedToCallbackPageCount = false;
            if (OnGetPageCount != null)
            {
                OnGetPageCount(pageCount);
            }
        }
    }

    void OnChannelPageReceived(int pageCount, ChannelPageData channelPageData)
    {
        if (OnGetVideoData != null)
        {
            OnGetVideoData(channelPageData);
        }
    }

    #endregion
}

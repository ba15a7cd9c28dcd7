/*
 * Singleton that runs searches and hotword requests through MobileRequest and keeps search history
 * in the SQLite table "searchhistory" through SQLManager. SearchContentRequest builds the request
 * and sends the reply either to SearchWindow.ParseSearchResponse, outside VR mode, or to
 * SearchCallbackAction, in VR mode. For page 1 it also switches the window to its result state and
 * saves the keyword. The latest search and hotword replies are cached in fields.
 */
using System.Collections.Generic;
using LANMETO.Engine;
using IxvoRa.Class;
using UnityEngine;
using WelvoZa;

public class SearchBusinessManager : Singleton<SearchBusinessManager>
{
    /// <summary> 搜索界面的单例对象 </summary>
    private SearchWindow searchWindow;

    /// <summary> PCC 平台热词 </summary>
    private HotwordModel hotwordResponse;

    /// <summary> Lego 平台接口 Notice 热词 </summary>
    List<NoticesModel> hotwordResponseLego;

    /// <summary> 搜索结果 </summary>
    private SearchModel searchResponse;

    /// <summary> 搜索结果回调 </summary>
    public System.Action<SearchModel> SearchCallbackAction;

    public SearchWindow SearchWindow
    {
        get
        {
            // Unity's overloaded bool test is also false for a destroyed window, so the scene is
            // searched again. If none is found, null is returned and the search repeats on the
            // next access.
            if (!searchWindow)
            {
                return searchWindow = GameObject.FindObjectOfType<SearchWindow>();
            }

            return searchWindow;
        }
    }

    public HotwordModel HotwordResponse
    {
        get => hotwordResponse;
        set => hotwordResponse = value;
    }

    public SearchModel SearchResponse
    {
        get => searchResponse;
    }

    #region SearchProcess 搜索过程

    /// <summary>
    /// 搜索
    /// </summary>
    /// <param name="searchContent">   搜索内容 </param>
    /// <param name="pageNum">         当前搜索第几页     默认为1 </param>
    /// <param name="perPageSize">     每页多少条搜索结果 默认为10 </param>
    public void SearchContentRequest(string searchContent, string pageNum = "1", int perPageSize = 10)
    {
        //内容为空直接返回
        if (searchContent == "" || searchContent == "请输入搜索内容")
        {
            // Empty text and the placeholder prompt text stop here, so nothing is requested or
            // saved to history.
            return;
        }

        SearchRequest searchRequest = new SearchRequest(pageNum, searchContent);
        searchRequest.perPageSize = perPageSize.ToString();
        searchRequest.searchScene = "1";
        searchRequest.isCorrectWord = "1";
        searchRequest.isTonkenSearch = "0";
        // Logged-in users send their mobile number from secondTokenData, and anyone else sends
        // "0".
        searchRequest.msisdn =
            SingletonSuperMono<AccountManager>.Instance.IsLogin
                ? SingletonSuperMono<AccountManager>.Instance.secondTokenData.mobile
                : "0";
        searchRequest.type = "0";

        // In VR mode no direct callback is passed; the reply reaches listeners only through
        // SearchCallbackAction inside GetSearchInfo.
        if (LanmetoManager.SDK.IsVRMode)
        {
            GetSearchInfo(searchRequest, null);
        }
        else
        {
            GetSearchInfo(searchRequest, SearchWindow.ParseSearchResponse);
        }

        // Only the first page switches the window state and records history, so loading more pages
        // adds no duplicate entries.
        if (pageNum == "1")
        {
            if (!LanmetoManager.SDK.IsVRMode)
            {
                SearchWindow.ChangeCurrenState(SearchWindow.searchResultState);
            }

            SQLInsertSearchContent(searchContent);
        }
    }

    /// <summary> 搜索请求 </summary>
    /// <param name="searchRequest"> 搜索请求request参数 </param>
    /// <param name="action"> 搜索回调 </param>
    private void GetSearchInfo(SearchRequest searchRequest, System.Action<SearchModel> action)
    {
        MobileRequest.GetSearchInfo(searchRequest, (SearchModel model) =>
        {
            // Cached before any callback runs, so SearchResponse already holds this reply inside
            // them.
            searchResponse = model;
            action?.Invoke(searchResponse);

            if (LanmetoManager.SDK.IsVRMode)
            {
                SearchCallbackAction?.Invoke(searchResponse);
            }
        }, null, null);
    }

    /// <summary>
    /// 获取搜索热词
    /// </summary>
    public void GetHotSearchWord(System.Action<HotwordModel> action)
    {
        // Failures are ignored and the action is not called, so callers get nothing on error.
        MobileRequest.GetSearchHotWord((HotwordModel model) =>
        {
            hotwordResponse = model;
            action?.Invoke(hotwordResponse);
        }, error => { }, null);
    }

    /// <summary> 获取搜索热词 Cardboard版 </summary>
    public void GetHotSearchForCardboard(System.Action<List<NoticesModel>> action,
        System.Action<List<NoticesModel>> hotReAction)
    {
        // The request targets the hotword page id and delivers two separate lists to the two
        // callbacks; errors are swallowed.
        MobileRequest.GetHotSearchWordForCardboard(GlobalConstant.PageID_Search_Hotword,
            (List<NoticesModel> model)
                => action?.Invoke(model),
            (List<NoticesModel> hotRemodel)
                => hotReAction?.Invoke(hotRemodel), error => { }, null);
    }

    #region 搜索历史记录维护    EntryPageDefine_CardBoard.SQLManage(SQLite)

    #region SQLite

    /// <summary> 保存搜索历史记录 </summary>
    public void SQLInsertSearchContent(string searchContent)
    {
        // Both values are wrapped in single quotes, and quotes inside the keyword are doubled for
        // an SQL literal; for example it's becomes 'it''s'. The millisecond timestamp goes in the
        // time column.
        SingletonSuperMono<SQLManager>.Instance.InsertValues("searchhistory",
            new string[] { "'" + CommonUtils.GetTimeStampMiliseconds() + "'", "'" + searchContent?.Replace("'", "''") + "'" });
    }

    /// <summary> 超过指定个数时向前约束 </summary>
    /// <param name="Count"> 最大个数 </param>
    public void DeleteMoreHistory(int Count)
    {
        // Passes the table, the time column used for ordering and the limit to SQLManager.
        SingletonSuperMono<SQLManager>.Instance.DeleteValueCountByOrderField("searchhistory", "time", Count);
    }

    /// <summary> 取出搜索历史记录 </summary>
    public List<string> GetSearchHistory()
    {
        List<string> list = new List<string>();
        // Reads at most 10 keywords ordered by the time column; the list created above is simply
        // replaced.
        list = SingletonSuperMono<SQLManager>.Instance.ReadCountValue("searchhistory", "time", "keyword", 10);
        if (list != null && list.Count > 0)
        {
            // An empty result returns null rather than an empty list, so callers must check for
            // null.
            return list;
        }

        return null;
    }

    /// <summary> 删除搜索历史记录数据表中所有数据 </summary>
    public void DeleteAllHistory()
    {
        SingletonSuperMono<SQLManager>.Instance.DeleteTableData("searchhistory");
    }

    /// <summary> 删除指定关键字的历史记录 </summary>
    /// <param name="keyword">   要删除的关键字 </param>
    public void DeleteSearchHistoryItem(string keyword)
    {
        // Uses the same quote doubling as the insert, so a stored keyword matches the one passed
        // in.
        SingletonSuperMono<SQLManager>.Instance.DeleteValuesAND("searchhistory", new string[] { "keyword" },
            new string[] { "=" }, new string[] { "'" + keyword?.Replace("'", "''") + "'" });
    }

    #endregion

    #endregion

    #endregion
}

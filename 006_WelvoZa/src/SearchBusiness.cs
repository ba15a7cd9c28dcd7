/*
 * Builds and sends the three search requests: hot words, suggestions while typing and full search.
 * Each fills fixed request fields plus the user's phone and id from LoginBusiness, serializes the
 * request with JsonUtility and passes the raw response string to the caller. Init must run first,
 * since the suggestion and search calls read the LoginBusiness it resolves.
 */
using System;
using UnityEngine;
using IxvoRa.Class;
using IxbeTiaNet.Log.UITools.Search.GetReqTest;

public class SearchBusiness : BusinessBase
{
    public SearchResponse SearchResponse;
    private int currentIndex;
    private LoginBusiness loginBusiness;
    public Action<string> OnGetTotalPageCount { get; set; }
    public override void Init()
    {
        base.Init();
        if(loginBusiness == null)
        {
            loginBusiness = Singleton<BusinessManager>.Instance.GetBusiness<LoginBusiness>(BusinessName.LoginBusiness);
        }
    }

  

    public void SearchHotword(Action<string> callback)
    {
        HotwordRequest request = new HotwordRequest();
        AndroidJavaObject commonUtils = Singleton<JavaObjectContainer>.Instance.CommonUtils;
        // The terminal string is 2-android- followed by the system version fetched through the
        // Android helper object.
        request.copyrightTerminal = string.Format("2-android-{0}", commonUtils.CallStatic<string>("GetSystemVersion"));
        request.ct = "vr";
        request.appName = Application.productName;

        HTTPController.Instance.SearchHotWord(request, callback, null);
    }

    public void AssociateSearch(SuggestRequest suggestRequest, Action<string> callback)
    {
        suggestRequest.appVersion = Application.version;
        suggestRequest.msisdn = loginBusiness.SecondaryToken?.userInfo?.mobile;
        suggestRequest.packId = "1002581,1002601,1003861,1003862,1003863,1003864,1003865,1003866,1004041,1004121,1004261,1004262,1004281,1004321,1004262,1004281,1004322,1004261,1004421,1004422,1002781,1004301,1004641,1004761";
        // Each request gets a fresh GUID as sid. mobile and userId become null when the token or
        // its user info is missing.
        suggestRequest.sid = Guid.NewGuid().ToString();
        suggestRequest.useId = loginBusiness.SecondaryToken?.userInfo?.userId;
        
      
        string jsonStr = JsonUtility.ToJson(suggestRequest);
       Debug.LogError(jsonStr);
        HTTPController.Instance.AssociateSearch(jsonStr, callback, null);
    }


    public void Search(SearchRequest searchRequest,bool isGetTotalPage,Action<string> onGetPageResult=null)
    {
        searchRequest.appVersion = Application.version;
        searchRequest.ct = "vr";
        searchRequest.isCorrectWord = "1";
        searchRequest.isTonkenSearch = "0";
        // An empty or missing mobile is sent as "0" here, whereas the suggestion request leaves it
        // null.
        searchRequest.msisdn = string.IsNullOrEmpty(loginBusiness.SecondaryToken?.userInfo?.mobile) ? "0" : loginBusiness.SecondaryToken?.userInfo?.mobile;
        searchRequest.type = "0";
        searchRequest.packId = "1002581,1002601,1003861,1003862,1003863,1003864,1003865,1003866,1004041,1004121,1004261,1004262,1004281,1004321,1004262,1004281,1004322,1004261,1004421,1004422,1002781,1004301,1004641,1004761";
        // Page size is fixed at 8 results per search page.
        searchRequest.perPageSize = 8.ToString();
        searchRequest.userId = loginBusiness.SecondaryToken?.userInfo?.userId;
        searchRequest.sid = Guid.NewGuid().ToString();
        string jsonStr = JsonUtility.ToJson(searchRequest);
        Debug.Log(jsonStr);
        HTTPController.Instance.Search(jsonStr, (result) =>
        {
            // The same raw result goes either to the OnGetTotalPageCount event or to this call's
            // callback, chosen by isGetTotalPage; the other receiver gets nothing.
            if (isGetTotalPage)
            {
                OnGetTotalPageCount?.Invoke(result);
            }
            else
            {
                onGetPageResult?.Invoke(result);
            }
        }, null);
    }
}

/*
 * Wraps the app's HTTP traffic to its content, search, user, order, app store and live services
 * behind one lazily created instance. Each public method builds a URL, and for signed or
 * user-specific calls a header set taken from the login token, then sends it and turns the JSON
 * reply into view-model objects. Those objects go to a callback or to a DataManager event. GET
 * calls go through BestHTTP and are unwrapped by GetRequest, which treats a top-level code other
 * than "200" or a missing body as failure and passes only the body on. POST and DELETE calls run
 * NetHelper on a worker thread and come back through MessageCenter to the handler the constructor
 * registers. Base URLs depend on whether a marker file exists, and some calls need an earlier one:
 * hot-recommended pages need InitializeHotRecommendedNav, and channel searches need
 * InitializeChannelCategory.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using BestHTTP;
using LitJson;
using UnityEngine;
using IxvoRa.Class;
using cool.jalrenor.vrplayer.Jalrizo.Network.GetReqTest;
using IxbeTiaNet.Log.UITools.Search.GetReqTest;


/// <summary>
/// All request methods are instance members reached through Instance. The per-instance clientId and
/// the cached business references live on the object, while the endpoint strings and the
/// environment switch are static and shared by every caller.
/// </summary>
public class HTTPController
{
    #region 单例
    /// <summary>
    /// Backing field for the lazily created instance. It stays null until Instance is first read.
    /// </summary>
    private static HTTPController _Instance;

    public static HTTPController Instance
    {
        get
        {
            // Created on first read. The constructor reads SingletonMono<MessageCenter>.Instance,
            // so the first access to Instance also depends on the MessageCenter singleton being
            // obtainable at that moment.
            if (_Instance == null)
            {
                _Instance = new HTTPController();
            }

            return _Instance;
        }
    }
    #endregion

    /// <summary>
    /// Cached answer of CheckoutTestFile. It is meaningful only once initTestFile is true.
    /// </summary>
    private static bool hasTestFile = false;
    /// <summary>
    /// Guards the file lookup so the storage check runs once per process and later calls reuse
    /// hasTestFile.
    /// </summary>
    private static bool initTestFile = false;

    /// <summary>
    /// Production base addresses for the main service, as plain and TLS variants. MelmetiaHttp and
    /// MelmetiaHttps pick between these and the preview pair below.
    /// </summary>
    public static string EnvProductMelmetiaHttp = "http://vr.example";
    public static string EnvProductMelmetiaHttps="https://vr.example";

    /// <summary>
    /// Production base addresses for the search service, selected by MgSearchHttp and
    /// MgSearchHttps.
    /// </summary>
    public static string EnvProductSearchHttp = "http://search.example:7090";

    public static string EnvProductSearchHttps = "https://search.example";

    /// <summary>
    /// Preview base addresses, returned instead of the production ones when the marker file exists.
    /// Both preview variants use the same plain-HTTP value.
    /// </summary>
    public static string EnvPreviewMelmetiaHttp = "http://203.0.113.10:8084";
    public static string EnvPreviewMelmetiaHttps="http://203.0.113.10:8084";

    public static string EnvPreviewSearchHttp = "http://search.example:8030";

    public static string EnvPreviewSearchHttps = "http://search.example:8030";


    /// <summary>
    /// Looks for the marker file the first time it is called and caches the result, so creating or
    /// deleting the file while the app runs does not switch environments. Every
    /// environment-dependent property below routes through this method.
    /// </summary>
    private static bool CheckoutTestFile()
    {
        if (!initTestFile)
        {
            hasTestFile = System.IO.File.Exists("/sdcard/test.txt");
            initTestFile = true;
        }
        return hasTestFile;
    }
    
    /// <summary>
    /// Returns the preview base when the marker file exists, otherwise the production base, and
    /// logs the preview choice. The static URI fields further down read this during type
    /// initialization, so their prefixes are fixed at that moment.
    /// </summary>
    public static string MelmetiaHttp
    {
        get
        {
            if (CheckoutTestFile())
            {
                Debug.Log("KMN MelmetiaHttp ===>EnvPreviewMelmetiaHttp");
                return EnvPreviewMelmetiaHttp;
            }

            return EnvProductMelmetiaHttp;
        }
    }

    /// <summary>
    /// Same switch as MelmetiaHttp but for the TLS base. PlayUri, DownloadUri and CreateOrderUri
    /// are built from it.
    /// </summary>
    public static string MelmetiaHttps
    {
        get
        {
            if (CheckoutTestFile())
            {
                Debug.Log("KMN MelmetiaHttps====>EnvPreviewMelmetiaHttps");
                return EnvPreviewMelmetiaHttps;
            }

            return EnvProductMelmetiaHttps;
        }
    }
    
    /// <summary>
    /// Chooses the search base by the same marker-file rule. No field below reads it; the search
    /// URIs use MgSearchHttps.
    /// </summary>
    public static string MgSearchHttp
    {
        get
        {
            if (CheckoutTestFile())
            {
                return EnvPreviewSearchHttp;
            }

            return EnvProductSearchHttp;
        }
    }
    
    /// <summary>
    /// Chooses the TLS search base by the marker-file rule. SearchProductUri, SearchPrepProductUri
    /// and MoreFilterPageContentUri capture its value at type initialization.
    /// </summary>
    public static string MgSearchHttps
    {
        get
        {
            if (CheckoutTestFile())
            {
                return EnvPreviewSearchHttps;
            }

            return EnvProductSearchHttps;
        }
    }

    /// <summary>
    /// When the marker file exists, the getter returns a fixed preview URL and ignores whatever the
    /// setter stored. Otherwise it returns the backing field, which starts as MelmetiaHttp plus the
    /// same path and can be replaced through the setter.
    /// </summary>
    public static string AppStorePreassembleUri
    {
        get
        {
            if (CheckoutTestFile())
            {
                return "http://203.0.113.20/vr-appstore/appPreassemble/list";
            }

            return appStorePreassembleUri;
        }
        set
        {
            appStorePreassembleUri = value;
        }
    }

    /// <summary>
    /// Same pattern as AppStorePreassembleUri: a fixed preview URL under the marker file, otherwise
    /// the settable backing field. GetAppStoreTypeList reads it.
    /// </summary>
    public static string AppStoreGetTypeListUri
    {
        get
        {
            if (CheckoutTestFile())
            {
                return "http://203.0.113.21:18080/vr-appstore/appType/getList";
            }

            return appStoreGetTypeListUri;
        }
        set
        {
            appStoreGetTypeListUri = value;
        }
    }

    /// <summary>
    /// Same preview-or-field pattern. GetAppPageList appends the request object's query text to it.
    /// </summary>
    public static string AppStorePageListUri
    {
        get
        {
            if (CheckoutTestFile())
            {
                return "http://203.0.113.21:18080/vr-appstore/appBaseInfo/pagelist";
            }

            return appStorePageListUri;
        }
        set
        {
            appStorePageListUri = value;
        }
    }

    /// <summary>
    /// Same preview-or-field pattern. AppStoreGetAppVersionInfo adds "?" and the request's query
    /// text to it.
    /// </summary>
    public static string AppStoreGetAppVersionInfoUri
    {
        get
        {
            if (CheckoutTestFile())
            {
                return "http://203.0.113.21:18080/vr-appstore/appBaseInfo/batchSearch";
            }

            return appStoreGetAppVersionInfoUri;
        }
        set
        {
            appStoreGetAppVersionInfoUri = value;
        }
    }

    /// <summary>
    /// Same preview-or-field pattern. GetAppDetailedInfo appends the request's query text to it.
    /// </summary>
    public static string AppStoreGetAppDetailedInfoUri
    {
        get
        {
            if (CheckoutTestFile())
            {
                return "http://203.0.113.21:18080/vr-appstore/appPackage/batchSearch";
            }

            return appStoreGetAppDetailedInfoUri;
        }
        set
        {
            appStoreGetAppDetailedInfoUri = value;
        }
    }

    /// <summary>
    /// Same preview-or-field pattern. AppStoreGetAppAddress adds a vid query parameter to it.
    /// </summary>
    public static string AppStoreGetAppAddressUri
    {
        get
        {
            if (CheckoutTestFile())
            {
                return "http://203.0.113.21:18080/vr-appstore/appFile/getAddress";
            }

            return appStoreGetAppAddressUri;
        }
        set
        {
            appStoreGetAppAddressUri = value;
        }
    }

    /// <summary>
    /// Same preview-or-field pattern. AppStoreUpdateDownloadCount posts a JSON body to it.
    /// </summary>
    public static string AppStoreUpdateDownloadCountUri
    {
        get
        {
            if (CheckoutTestFile())
            {
                return "http://203.0.113.20:18080/vr-appstore/appBaseInfo/downloadCount";
            }

            return appStoreUpdateDownloadCountUri;
        }
        set
        {
            appStoreUpdateDownloadCountUri = value;
        }
    }

    /// <summary>
    /// In production this returns hotRecommendNavID, which starts empty. If nothing sets it before
    /// InitializeHotRecommendedNav runs, that call requests PageUri with no page ID. With the
    /// marker file a fixed preview ID is returned and the setter has no visible effect.
    /// </summary>
    public static string HotRecommendedNavID
    {
        get
        {
            if (CheckoutTestFile())
            {
                return "a51861a407a94f6f8df61138be000fd0";
            }

            return hotRecommendNavID;
        }
        set
        {
            hotRecommendNavID = value;
        }
    }

    /// <summary>
    /// Nav ID for the app store's featured page, read by the three GetAppStoreSelectPage methods.
    /// It follows the same rules as HotRecommendedNavID: a fixed ID under the marker file,
    /// otherwise the public field, which starts empty.
    /// </summary>
    public static string AppstoreHotRecommendedNavID
    {
        get
        {
            if (CheckoutTestFile())
            {
                return "1841ccbaad524329abcb5ff8ca7a383f";
            }

            return appstoreHotRecommendedNavID;
        }
        set
        {
            appstoreHotRecommendedNavID = value;
        }
    }

    /// <summary>
    /// These static initializers run in declaration order during type initialization, after the Env
    /// fields above have their values, so MelmetiaHttp already resolves. The resulting strings are
    /// plain fields and do not follow later changes to the Env fields or to the marker file.
    /// </summary>
    public static string PageUri = MelmetiaHttp + "/display/v3/static/";
    public static string CompUri = MelmetiaHttp + "/display/v3/static/data/comps/";
    public static string ContentInfoUri = MelmetiaHttp + "/program/v1/cont/content-info/";
    public static string GetHistoryUri = MelmetiaHttp + "/private/uic_new/user-play-history/";
    public static string PlayPointUri = MelmetiaHttp + "/program/v1/cont/assetDot-info/";
    public static string GuessYouLikeUri = MelmetiaHttp + "/recommend/search/v1/guess-you-like";
    public static string GetMemberInfoUri = MelmetiaHttp + "/user/v1/member-info/";
    public static string GetUserInfoUri = MelmetiaHttp + "/user/v1/user-info/";
    public static string SendHistoryUri = MelmetiaHttp + "/private/uic_new/add-user-play-history/";
    /// <summary>
    /// Play and download endpoints use the TLS base. The other content endpoints here use the plain
    /// base.
    /// </summary>
    public static string PlayUri = MelmetiaHttps + "/playurl-vr/v1/play/playurl";
    public static string DownloadUri = MelmetiaHttps + "/playurl-vr/v1/down/downurl";
    /// <summary>
    /// The path segment after "check" is the same digit string as the AppId constant. GetUpdateInfo
    /// appends the update channel ID, a slash and the app version code.
    /// </summary>
    public static string UpdateAppUri = MelmetiaHttp + "/app-management/v1/staticcache/check/203023/1/";
    /// <summary>
    /// Same path as GetHistoryUri. DeleteHistory reaches it with a DELETE request and
    /// GetHistoryList with a GET request.
    /// </summary>
    public static string DeleteHistoryUri = MelmetiaHttp + "/private/uic_new/user-play-history/";
    public static string MovieRecommendUri = MelmetiaHttp + "/recommend/search/v1/recommend-related-long/";
    #region 构建搜索路径

    public static string SearchPrepProductUri = MgSearchHttps + "/ search";

    /// <summary>
    /// Base for the search POSTs (/vr/suggest, /vr/search) and the hotword GET.
    /// </summary>
    public static string SearchProductUri = MgSearchHttps + "/search";


    /// <summary>
    /// Public backing fields for the AppStore properties. Reading them directly skips the preview
    /// switch that the properties apply.
    /// </summary>
    public static string appStorePreassembleUri = MelmetiaHttp + "/vr-appstore/appPreassemble/list";

    public static string appStoreGetTypeListUri = MelmetiaHttp + "/vr-appstore/appType/getList";

    public static string appStorePageListUri = MelmetiaHttp + "/vr-appstore/appBaseInfo/pagelist";

    public static string appStoreGetAppVersionInfoUri = MelmetiaHttp + "/vr-appstore/appBaseInfo/batchSearch";

    public static string appStoreGetAppDetailedInfoUri = MelmetiaHttp + "/vr-appstore/appPackage/batchSearch";

    public static string appStoreGetAppAddressUri = MelmetiaHttp + "/vr-appstore/appFile/getAddress";

    public static string appStoreUpdateDownloadCountUri = MelmetiaHttp + "/vr-appstore/appBaseInfo/downloadCount";
    

    /// <summary>
    /// Both the static and dynamic featured-page bases end in a slash, and the select-page methods
    /// append AppstoreHotRecommendedNavID to them.
    /// </summary>
    public static string AppStoreGetFocusStatic = MelmetiaHttp + "/display/v3/static/";
    
    public static string AppStoreGetFocusDynamic = MelmetiaHttp + "/display/v3/dynamic/";


    /// <summary>
    /// No trailing slash here. Whatever follows comes from the living request object's ToString in
    /// the GetLiving methods.
    /// </summary>
    public static string GetLivingDisplayUri = MelmetiaHttp + "/display/v3/static";

    public static string GetMatchListUri = MelmetiaHttp + "/vms-worldcup/v3/program/choiceness-list";

    public static string GetMgdbIdInfoUri = MelmetiaHttp + "/vms-match/v3/staticcache/basic/basic-data";

    public static string GetTVChannelUri = MelmetiaHttp + "/live/v2/tv-data";
    
    

    public static string GetMatchDetailsUri = MelmetiaHttp + "/vms-worldcup-userdata/v3/match-details/";

    public static string GetProgramListUri = MelmetiaHttp + "/live/v2/tv-programs-data";

    public static string GetLivingRecommendUri = MelmetiaHttp + "/vms-worldcup/v3/basic-data/all-view-list";
   #endregion

    public static string MoreFilterUri = MelmetiaHttp + "/display/v3/static/";
    /// <summary>
    /// Shared by GetMoreFilterLevelPageContent and SearchChannelContent, which each append their
    /// own query string.
    /// </summary>
    public static string MoreFilterPageContentUri = MgSearchHttps + "/search/vr/category";

    /// <summary>
    /// Empty until assigned through HotRecommendedNavID's setter. It is used only when the marker
    /// file is absent.
    /// </summary>
    private static string hotRecommendNavID = "";
    public static string appstoreHotRecommendedNavID ="";

    /// <summary>
    /// GetDownloadRate appends the content ID and device chip as query parameters to this.
    /// </summary>
    public static string DownloadRateUri = MelmetiaHttp + "/playurl-vr/v1/media/list";

    public static string SalesPriceUri = MelmetiaHttp + "/order/v1/sales-pricing";
    public static string CreateOrderUri = MelmetiaHttps + "/morder/v2/order-info";
    public static string CheckOrderUri = MelmetiaHttp + "/order/v1/order-info/";

    /// <summary>
    /// Empty prefix placed before PlayUri and DownloadUri in string.Format. With "" the URL is just
    /// the endpoint plus the query, for example "" + PlayUri + "?contId=...".
    /// </summary>
    public const string Domain = "";
    /// <summary>
    /// Sent as the appId header by the play, download, history and user calls. CreateOrder and
    /// CheckOrder send GlobalConstant.APP_ID instead.
    /// </summary>
    public const string AppId = "203023";
    /// <summary>
    /// Fixed page IDs appended to PageUri or MoreFilterUri to reach specific navigation pages.
    /// </summary>
    public const string MoreWonderfulNavID = "e5fb54fde9ab48119c87b7945585bc42";
    public const string TeleplayID = "1ef88febec634bc19e2a95d0c8d45efd";
    public const string MovieID = "16e6196fa3704e299c408b0a613dd869";
    public const string MoreFilterID = "2f009c6bfc974fe0893029ade23f270a";
    public const string Media8KPageID = "75169aabcd834264a0dca3a112531619";
    public const string CloudOnSchoolNavID = "9d030e49fa6e43e3815c610999ed03dc";
    public const string CloudMovieNavID = "bb4051526c824db8b59a6d53d3a33904";
    /// <summary>
    /// A new GUID is made in the constructor, so each app process uses its own value. It is sent as
    /// a header on signed calls and as a query parameter by GetGuessYouLike.
    /// </summary>
    private string clientId;

    #region get

    /// <summary>
    /// Resolved from BusinessManager on first use through the StatisticBusiness property.
    /// </summary>
    private StatisticBusiness statisticBusiness;

    /// <summary>
    /// Lazily fetched and cached. If the manager returns null, the lookup repeats on the next read.
    /// </summary>
    public StatisticBusiness StatisticBusiness
    {
        get
        {
            if (statisticBusiness == null)
            {
                statisticBusiness = Singleton<BusinessManager>.Instance.GetBusiness<StatisticBusiness>(BusinessName.StatisticBusiness);
            }

            return statisticBusiness;
        }
    }

    /// <summary>
    /// Cached like statisticBusiness. InitializeHotRecommendedNav uses it to decide whether to add
    /// the 8K page.
    /// </summary>
    private SettingsBusiness settingsBusiness;

    public SettingsBusiness SettingsBusiness
    {
        get
        {
            if (settingsBusiness == null)
            {
                settingsBusiness = Singleton<BusinessManager>.Instance.GetBusiness<SettingsBusiness>(BusinessName.SettingsBusiness);
            }

            return settingsBusiness;
        }
    }
    #endregion

    /// <summary>
    /// Filled by InitializeHotRecommendedNav. GetHotRecommendedPageData indexes its pageIDs, so it
    /// is null until that first call succeeds.
    /// </summary>
    public HotRecommendedNavData hotRecommendedNavData;
    public HotRecommendedNavData moreWonderfulNavData;

    /// <summary>
    /// Search conditions per channel, written by InitializeChannelCategory and read by
    /// SearchChannelContent. A repeat initialization for the same channel overwrites the earlier
    /// entry.
    /// </summary>
    private Dictionary<ChannelType, ChannelCategoryData> tempChannelDic = new Dictionary<ChannelType, ChannelCategoryData>();

    /// <summary>
    /// Private so that Instance is the only way to create the object.
    /// </summary>
    private HTTPController()
    {
        clientId = Guid.NewGuid().ToString();
        // POST and DELETE results are posted to MessageCenter from worker threads as
        // "POST_RESPONSE" messages. This registration routes them to OnGetPostResponseMessage,
        // which runs the caller's callbacks.
        SingletonMono<MessageCenter>.Instance.RegistMessage("POST_RESPONSE", OnGetPostResponseMessage);
    }

    /// <summary>
    /// Fetches the hot-recommended navigation page and records which sub-pages it lists. It reports
    /// the number of pages so the caller can later request each one by index through
    /// GetHotRecommendedPageData.
    /// </summary>
    public void InitializeHotRecommendedNav(Action<int> successCallback, Action<string> failCallback = null)
    {
        var url = PageUri + HotRecommendedNavID;
        GetRequest("InitializeHotRecommendedNav", url, (body) =>
        {
            // Each call replaces the earlier nav data. pageIDs and locations are parallel lists:
            // entry i of each describes the same tab.
            hotRecommendedNavData = new HotRecommendedNavData()
            {
                id = HotRecommendedNavID,
                pageIDs = new List<string>() ,
                locations = new List<string>()
            };
            // The tab list is read from the first component of the first group. A reply without
            // that path throws inside the response callback before any callback runs.
            JsonData menus = body["groups"][0]["components"][0]["extraData"]["menus"];
            hotRecommendedNavData.groupID = (string) body["groups"][0]["id"];
            for (int i = 0; i < menus.Count; i++)
            {
                hotRecommendedNavData.locations.Add((string) menus[i]["action"]["params"]["location"]);
                hotRecommendedNavData.pageIDs.Add((string) menus[i]["action"]["params"]["path"]);
            }

            // Devices that support the 8K player get an extra page appended with an empty
            // location. For example, a reply with 4 menus yields 5 pages on such a device.
            if (this.SettingsBusiness.IsSupport8kPlayer())
            {
                hotRecommendedNavData.pageIDs.Add(Media8KPageID);
                hotRecommendedNavData.locations.Add("");
            }
            // The count includes the appended 8K page, so indexes 0 to count-1 are all valid for
            // GetHotRecommendedPageData.
            successCallback?.Invoke(hotRecommendedNavData.pageIDs.Count);
        }, failCallback);
    }

    /// <summary>
    /// Precondition: InitializeHotRecommendedNav has completed and index is below the count it
    /// reported. Otherwise hotRecommendedNavData is null or the list index is out of range.
    /// </summary>
    public void GetHotRecommendedPageData(int index,Action<HotRecommendedPageData> successCallback, Action<string> failCallback = null)
    {
        var url = PageUri + hotRecommendedNavData.pageIDs[index];
        GetRequest("GetHotRecommendedPageData", url, (body) =>
        {
            // The page reply only names its first component. A second request, made by
            // GetHotRecommendedContent, fetches that component's content items.
            var id = (string)body["groups"][0]["components"][0]["id"];
            string compType = body["groups"][0]["components"][0]["compType"].ToString();
            GetHotRecommendedContent(index, id, compType, successCallback);
        }, failCallback);
    }

    /// <summary>
    /// Second step of GetHotRecommendedPageData. It loads one component's items and wraps them,
    /// with the caller's index, into a HotRecommendedPageData.
    /// </summary>
    private void GetHotRecommendedContent(int index, string pageID,string compType,Action<HotRecommendedPageData> successCallback, Action<string> failCallback = null)
    {
        var url = CompUri + pageID;
        GetRequest("GetHotRecommendedContent", url, (body) =>
        {
            // A component with no items ends here without calling successCallback, so the caller
            // gets no reply for that index.
            if ((string)body["totalCount"] == "0")
            {
                return;
            }

            // The parameter is overwritten with the ID from the reply, and that value becomes the
            // page data's id.
            pageID = (string)body["id"];
            var name = (string)body["name"];

            HotRecommendedPageData pageData = new HotRecommendedPageData()
            {
                id = pageID,
                name = name,
                index =  index,
                list = new List<ContentDataBase>()
            };

            for (int i = 0; i < body["data"].Count; i ++)
            {
                // Items without extraData use the empty string as their type. ContentDic must have
                // an entry for every type value that appears, including "", or the lookup throws.
                var type = body["data"][i].Keys.Contains("extraData") ? (string)body["data"][i]["extraData"]["type"] : "";
                // Creates the content class mapped to the type, passing the raw JSON item as the
                // only constructor argument. The `as` cast yields null if the created object is
                // not a ContentDataBase.
                pageData.list.Add(Activator.CreateInstance(pageData.ContentDic[type], body["data"][i]) as ContentDataBase);
                // Set inside the loop, with the same value on every pass. When data is empty,
                // compType stays at its default.
                pageData.compType = compType;
            }
            successCallback?.Invoke(pageData);
        }, failCallback);
    }

    /// <summary>
    /// Two-step load: the fixed MoreWonderful page names a component, and
    /// GetMoreWonderfulLevelOnePage2 turns that component's items into level-one tabs.
    /// </summary>
    public void GetMoreWonderfulLevelOnePage(Action<List<MoreWonderfulLevelOnePageData>> successCallback, Action<string> failCallback = null)
    {
        var url = PageUri + MoreWonderfulNavID;
        GetRequest("GetMoreWonderfulLevelOnePage", url, (body) =>
        {
            var id = (string)body["groups"][0]["components"][0]["id"];
            // Both callbacks are forwarded, so a failure in the second request also reaches
            // failCallback.
            GetMoreWonderfulLevelOnePage2(id, successCallback, failCallback);
        }, failCallback);
    }


    /// <summary>
    /// Converts a component's items into level-one tab entries (target path, name, location, action
    /// type). GetCloudOnSchoollOnePage reuses it for its second step.
    /// </summary>
    private void GetMoreWonderfulLevelOnePage2(string pageID, Action<List<MoreWonderfulLevelOnePageData>> successCallback, Action<string> failCallback = null)
    {
        var url = CompUri + pageID;
        GetRequest("GetMoreWonderfulLevelOnePage2", url, (body) =>
        {
            // No items means no callback at all, not an empty list.
            if ((string)body["totalCount"] == "0")
            {
                return;
            }

            pageID = (string)body["id"];

            List<MoreWonderfulLevelOnePageData> datas = new List<MoreWonderfulLevelOnePageData>();

            // Each item's action params give the page it opens (path) and where it sits
            // (location). These fill id and loaction in the same order as the reply.
            for (int i = 0; i < body["data"].Count; i ++)
            {
                datas.Add(new MoreWonderfulLevelOnePageData
                {
                    id = (string)body["data"][i]["action"]["params"]["path"],
                    name = (string)body["data"][i]["name"],
                    loaction = (string)body["data"][i]["action"]["params"]["location"],
                    actionType = (string)body["data"][i]["action"]["type"],
                });
            }
            successCallback?.Invoke(datas);
        }, failCallback);
    }

    /// <summary>
    /// Lists the components of a level-two page. Each becomes an entry that can be passed to
    /// GetMoreWonderfulLevelPageContent by its id.
    /// </summary>
    public void GetMoreWonderfulLevelTwoPage(string pageID,Action<List<MoreWonderfulLevelTwoPageData>> successCallback, Action<string> failCallback = null)
    {
        var url = PageUri + pageID;
        GetRequest("GetMoreWonderfulLevelTwoPage", url, (body) =>
        {
            List<MoreWonderfulLevelTwoPageData> datas = new List<MoreWonderfulLevelTwoPageData>();
            var components = body["groups"][0]["components"];
            for (int i = 0; i < components.Count; i ++)
            {
                // All entries share the first group's id. location joins the MoreWonderful nav ID,
                // "#" and the component's own location; a component location "3" gives
                // MoreWonderfulNavID + "#3".
                datas.Add(new MoreWonderfulLevelTwoPageData()
                {
                    id = (string)components[i]["id"],
                    name = (string)components[i]["name"],
                    groupId = (string)body["groups"][0]["id"],
                    location = MoreWonderfulNavID + "#" + (string)components[i]["location"]
                });
            }
            successCallback?.Invoke(datas);
        }, failCallback);
    }

    /// <summary>
    /// Loads a component's content cards. A reply without totalCount gives no callback, a
    /// totalCount of "0" gives an empty list, and any other count is read from data.
    /// </summary>
    public void GetMoreWonderfulLevelPageContent(string pageID,Action<List<ContentData>> successCallback, Action<string> failCallback = null)
    {
        var url = CompUri + pageID;
        GetRequest("GetMoreWonderfulLevelPageContent", url, (body) =>
        {
            // Returning here leaves the caller without either callback; only the log line records
            // it.
            if (!body.Keys.Contains("totalCount"))
            {
                Debug.Log("GetMoreWonderfulLevelPageContent no totalCount");
                return;
            }

            if ((string) body["totalCount"] == "0")
            {
                successCallback?.Invoke(new List<ContentData>());
                return;
            }

            var datas = new List<ContentData>();
            for (int i = 0; i < body["data"].Count; i++)
            {
                // Required fields (pID, name, assetID, programTypeV2, the four pictures, location)
                // are cast directly. The tip and subTxt fields are optional and become "" when the
                // outer or inner key is missing.
                datas.Add(new ContentData
                {
                    id = (string)body["data"][i]["pID"],
                    name = (string)body["data"][i]["name"],
                    assetId = (string)body["data"][i]["assetID"],
                    programTypeV2 = (string)body["data"][i]["programTypeV2"],
                    picture_H_high = (string)body["data"][i]["h5pics"]["highResolutionH"],
                    picture_H_low = (string)body["data"][i]["h5pics"]["lowResolutionH"],
                    picture_V_high = (string)body["data"][i]["h5pics"]["highResolutionV"],
                    picture_V_low = (string)body["data"][i]["h5pics"]["lowResolutionV"],
                    tip_code = body["data"][i].Keys.Contains("tip") ? (body["data"][i]["tip"].Keys.Contains("code") ? (string)body["data"][i]["tip"]["code"] : "") : "",
                    tip_msg = body["data"][i].Keys.Contains("tip") ? (body["data"][i]["tip"].Keys.Contains("msg") ? (string)body["data"][i]["tip"]["msg"] : "") : "",
                    location = (string)body["data"][i]["action"]["params"]["location"],
                    leftDownConnerText = body["data"][i].Keys.Contains("subTxt") ? (body["data"][i]["subTxt"].Keys.Contains("txt") ? (string) body["data"][i]["subTxt"]["txt"] : "") : "",
                    leftDownLabType = body["data"][i].Keys.Contains("subTxt") ? (body["data"][i]["subTxt"].Keys.Contains("subTxtStyle") ? (string) body["data"][i]["subTxt"]["subTxtStyle"] : "") : ""
                });
            }

            successCallback?.Invoke(datas);
        }, failCallback);
    }

    /// <summary>
    /// Reads the filter page's tab bar. countNum records each tab's position, 0, 1, 2 and so on, in
    /// reply order.
    /// </summary>
    public void GetMoreFilterLevelOnePage(Action<List<MoreWonderfulLevelOnePageData>> successCallback, Action<string> failCallback = null)
    {
        var url = MoreFilterUri + MoreFilterID;
        // The log tag matches GetMoreWonderfulLevelOnePage, so this call's request and response
        // lines appear under that name.
        GetRequest("GetMoreWonderfulLevelOnePage", url, (body) =>
        {
            List<MoreWonderfulLevelOnePageData> datas = new List<MoreWonderfulLevelOnePageData>();

            JsonData tabList = body["groups"][0]["components"][0]["extraData"]["menus"];
            for (var i = 0; i < tabList.Count; i++)
            {
                datas.Add(new MoreWonderfulLevelOnePageData
                {
                    id = (string) tabList[i]["action"]["params"]["path"],
                    name = (string) tabList[i]["title"],
                    countNum = i
                });
            }

            successCallback?.Invoke(datas);

        }, failCallback);
    }

    /// <summary>
    /// Builds the filter rows for one tab page. The first entry is a fixed "频道" row, followed by
    /// one entry per category in screenList, and every entry carries the page's shared search
    /// condition.
    /// </summary>
    public void GetMoreFilterLevelOnePage2(string pageID, Action<List<MoreWonderfulLevelOnePageData>> successCallback, Action<string> failCallback = null)
    {
        var url = MoreFilterUri + pageID;
        // Logs under the GetMoreWonderfulLevelOnePage2 tag, although it is a separate method.
        GetRequest("GetMoreWonderfulLevelOnePage2", url, (body) =>
        {
            List<MoreWonderfulLevelOnePageData> datas = new List<MoreWonderfulLevelOnePageData>();

            // The search condition sits on the second component and the category list on the
            // first. contDisplayType and packId are required; mediaChu and mediaShape are null
            // when absent.
            string contDisplayType = (string) body["groups"][0]["components"][1]["searchCondition"]["contDisplayType"];
            string packId = (string) body["groups"][0]["components"][1]["searchCondition"]["packId"];
            string mediaChu = body["groups"][0]["components"][1]["searchCondition"].Keys.Contains("mediaChu")
                                          ? (string) body["groups"][0]["components"][1]["searchCondition"]["mediaChu"]
                                          : null;
            
            string mediaShape = body["groups"][0]["components"][1]["searchCondition"].Keys.Contains("mediaShape")
                ? (string) body["groups"][0]["components"][1]["searchCondition"]["mediaShape"]
                : null;
            JsonData screenList = body["groups"][0]["components"][0]["extraData"]["screenList"];
            
            // Leading row with the fixed name and no countNum set. For a screenList of 3
            // categories the result holds 4 entries.
            datas.Add(new MoreWonderfulLevelOnePageData
            {
                id = pageID,
                name = "频道",
                contDisplayType = contDisplayType,
                mediaChu = mediaChu,
                packId = packId,
                mediaShape = mediaShape,
            });
            
            // countNum is the category's position in screenList, starting at 0, so it matches the
            // index GetMoreFilterMainLevelOnePage will scan.
            for (int i = 0; i < screenList.Count; i++)
            {
                datas.Add(new MoreWonderfulLevelOnePageData
                {
                    id = pageID,
                    name = (string)screenList[i]["categoryValue"],
                    contDisplayType = contDisplayType,
                    countNum = i,
                    mediaChu = mediaChu,
                    packId = packId,
                    mediaShape = mediaShape,
                });
            }
            
            
            successCallback?.Invoke(datas);
            
            

        }, failCallback);
    }

    /// <summary>
    /// Returns the selectable key/value options of the category whose categoryValue equals type.
    /// The result is empty when no category matches.
    /// </summary>
    public void GetMoreFilterMainLevelOnePage(string pageID, string type, Action<List<MoreWonderfulLevelOnePageData>> successCallback,
        Action<string> failCallback = null)
    {
        var url = MoreFilterUri + pageID;

        GetRequest("GetMoreFilterMainLevelOnePage",url,
            (body) =>
            {
                List<MoreWonderfulLevelOnePageData> datas = new List<MoreWonderfulLevelOnePageData>();

                JsonData screenList = body["groups"][0]["components"][0]["extraData"]["screenList"];
                for (int i = 0; i < screenList.Count; i++)
                {
                    // Categories are matched by exact string equality on categoryValue. If several
                    // match, their options are all appended and countNum restarts at 0 for each.
                    if ((string) screenList[i]["categoryValue"] != type)
                    {
                        continue;
                    }
                    
                    JsonData contents = body["groups"][0]["components"][0]["extraData"]["screenList"][i]["content"];
                    for (int j = 0; j < contents.Count; j ++)
                    {
                        datas.Add(new MoreWonderfulLevelOnePageData
                        {
                            name = (string) contents[j]["value"],
                            key = (string) contents[j]["key"],
                            countNum = j
                        });
                    }
                }

                successCallback?.Invoke(datas);
            }, failCallback);
    }

    /// <summary>
    /// Fetches one page of filtered content. The filter values go into the query string unchanged,
    /// and at most pageCount items with a shortMediaAsset entry are returned.
    /// </summary>
    public void GetMoreFilterLevelPageContent(string pageID, string channel,
        string videoType, string videoArea, string videoYear, string rankType, string packId
        , string mediaShape
        , string mediaChu
        ,int pageCount,
        Action<ChannelPageData> successCallback,
        string pageStart = "1"
        ,Action<int> pageNum = null
        ,Action<string> failCallback = null)
    {
        // Placeholders map by index: {0} videoType, {1} channel, {2} videoArea, {3} videoYear, {4}
        // pageStart, {5} rankType, {6} mediaChu, {7} packId, {8} mediaShape, {9} a fixed app
        // version string, {10} pageCount. Values are inserted without URL encoding.
        var url = MoreFilterPageContentUri + string.Format("?packId={7}&mediaType={0}&contDisplayType={1}&payType=&mediaArea={2}&mediaShape={8}&mediaYear={3}&mediaChu={6}&pageStart={4}&rankingType={5}&pageNum={10}&appVersion={9}&ct=vr", 
                         videoType, channel, videoArea, videoYear, pageStart, rankType, mediaChu, packId,mediaShape,"25000301",pageCount); 
        
        GetRequest("GetMoreFilterLevelPageContent", url, (body) =>
        {
            // index is pageStart parsed as an integer, so a non-numeric pageStart throws inside
            // the response callback.
            ChannelPageData data = new ChannelPageData()
            {
                index = int.Parse(pageStart),
                contentDatas = new List<ContentData>()
            };
            
            // totalPage is read before the list check. A reply without it throws before either
            // callback runs.
            int totPage = (int)body["totalPage"];
            
            

            // A reply without contentInfoList still calls successCallback with an empty page, but
            // pageNum is not invoked.
            if (!body.Keys.Contains("contentInfoList"))
            {
                successCallback?.Invoke(data);
                return;
            }
            
            var list = body["contentInfoList"];
            // Caps the loop at pageCount. For example, 30 returned items with pageCount 20 give 20
            // iterations, while 12 items give 12.
            var maxCount = list.Count > pageCount ? pageCount : list.Count;
            for (int i = 0; i < maxCount; i++)
            {
                // Items without shortMediaAsset are skipped but still use up a slot of the cap, so
                // the page may hold fewer than maxCount entries.
                if (body["contentInfoList"][i].Keys.Contains("shortMediaAsset"))
                {
                    data.contentDatas.Add(new ContentData
                    {
                        id = (string)body["contentInfoList"][i]["shortMediaAsset"]["pID"],
                        name = (string)body["contentInfoList"][i]["shortMediaAsset"]["name"],
                        assetId = (string)body["contentInfoList"][i]["shortMediaAsset"]["assetID"],
                        programTypeV2 = (string)body["contentInfoList"][i]["shortMediaAsset"]["programTypeV2"],
                        picture_H_high = (string)body["contentInfoList"][i]["shortMediaAsset"]["h5pics"]["highResolutionH"],
                        picture_H_low = (string)body["contentInfoList"][i]["shortMediaAsset"]["h5pics"]["lowResolutionH"],
                        picture_V_high = (string)body["contentInfoList"][i]["shortMediaAsset"]["h5pics"]["highResolutionV"],
                        picture_V_low = (string)body["contentInfoList"][i]["shortMediaAsset"]["h5pics"]["lowResolutionV"],
                        tip_code = body["contentInfoList"][i]["shortMediaAsset"].Keys.Contains("tip") ? (body["contentInfoList"][i]["shortMediaAsset"]["tip"].Keys.Contains("code") ? (string)body["contentInfoList"][i]["shortMediaAsset"]["tip"]["code"] : "") : "",
                        tip_msg = body["contentInfoList"][i]["shortMediaAsset"].Keys.Contains("tip") ? (body["contentInfoList"][i]["shortMediaAsset"]["tip"].Keys.Contains("code") ? (string)body["contentInfoList"][i]["shortMediaAsset"]["tip"]["msg"] : "") : "",
                        location = (string)body["contentInfoList"][i]["shortMediaAsset"]["action"]["params"]["location"],
                        leftDownConnerText = body["contentInfoList"][i]["shortMediaAsset"].Keys.Contains("subTxt") ? (body["contentInfoList"][i]["shortMediaAsset"]["subTxt"].Keys.Contains("txt") ? (string) body["contentInfoList"][i]["shortMediaAsset"]["subTxt"]["txt"] : "") : "",
                        leftDownLabType = body["contentInfoList"][i]["shortMediaAsset"].Keys.Contains("subTxt") ? (body["contentInfoList"][i]["shortMediaAsset"]["subTxt"].Keys.Contains("subTxtStyle") ? (string) body["contentInfoList"][i]["shortMediaAsset"]["subTxt"]["subTxtStyle"] : "") : ""
                    });
                }
            }
            
            // The total page count is reported before the page data, so a pager can update its
            // range before rendering.
            pageNum?.Invoke(totPage);
            
            successCallback?.Invoke(data);
        }, failCallback);
    }

    /// <summary>
    /// Downloads an image and hands back a texture. An empty URI calls back with null at once; on
    /// success the texture comes back, and on failure the action is not called.
    /// </summary>
    public void GetPicture(string pictureUri, Action<Texture2D> action,int width = 0,int height = 0)
    {
        if (string.IsNullOrEmpty(pictureUri))
        {
            action?.Invoke(null);
            return;
        }

        // The statistic record is opened before sending and uploaded once the outcome is known, on
        // both the success and failure paths.
        var pictureDownloadSpeedQualityStatistic = StatisticBusiness.StartRecordStatisticEvent<PictureDownloadSpeedQualityStatistic, PictureDownloadSpeedStatisticData>("PICTURE_LOAD_SPEED_QUALITY_STATISTIC");

        // Asks Unity to release unreferenced assets before each picture download.
        Resources.UnloadUnusedAssets();
        HTTPRequest request = new HTTPRequest(new Uri(pictureUri), HTTPMethods.Get, (q, p) => {
            // A successful download with a null action goes to the else branch. It is logged as a
            // failure and reported with size "0" and the real status code.
            if (p.IsSuccess && action != null)
            {
                // Statistics are uploaded only for URIs starting with "http", which includes
                // https. The host IP is resolved asynchronously before the upload.
                if (pictureUri.StartsWith("http"))
                {
                    CommonUtils.GetHostIp(pictureUri, (ip) =>
                    {
                        StatisticBusiness
                            .UploadStatisticEvent<PictureDownloadSpeedQualityStatistic,
                                PictureDownloadSpeedStatisticData>(
                                pictureDownloadSpeedQualityStatistic,
                                new PictureDownloadSpeedStatisticData()
                                {
                                    size = p.Data.Length.ToString(),
                                    picID = CommonUtils.GetPictureID(),
                                    result = p.StatusCode.ToString(),
                                    picIP = ip,
                                    programeUrl = pictureUri
                                });
                    }); 
                }
                
                // Files ending in ".webp" are decoded through BestHTTP's WebP helper. All other
                // formats go through Resize.
                if (pictureUri.EndsWith(".webp"))
                {
                    Texture2D texture2D = p.DataAsTexture2DFromWebp;
                    action(texture2D);
                }
                else
                {
                    // width and height default to 0 and only set the texture's size before
                    // decoding. The decoded image determines the final size.
                    Texture2D texture2D = Resize(p.Data, width, height);
                    texture2D.filterMode = FilterMode.Bilinear;
                    action(texture2D);   
                }
            }
            else
            {
                // Failure path: the caller's action is not called. Only the log line and the
                // statistic upload with size "0" record the failure.
                Debug.Log("获取图片失败");
                if (pictureUri.StartsWith("http"))
                {
                    CommonUtils.GetHostIp(pictureUri, (ip) =>
                    {
                        StatisticBusiness
                            .UploadStatisticEvent<PictureDownloadSpeedQualityStatistic,
                                PictureDownloadSpeedStatisticData>(
                                pictureDownloadSpeedQualityStatistic, new PictureDownloadSpeedStatisticData
                                {
                                    size = "0",
                                    picID = CommonUtils.GetPictureID(),
                                    result = p.StatusCode.ToString(),
                                    picIP = ip,
                                    programeUrl = pictureUri
                                });
                    });
                }
            }
        });

        // Leaves BestHTTP's cache enabled, so repeated requests for the same picture URI can be
        // served from the cache.
        request.DisableCache = false;
        request.Send();
    }

    /// <summary>
    /// Texture2D.LoadImage replaces the texture's size with that of the decoded image, so newWidth
    /// and newHeight only shape the empty texture created first. Apply uploads the pixels for
    /// rendering.
    /// </summary>
    public Texture2D Resize(byte[] source, int newWidth, int newHeight)
    {
        Texture2D texture2D = new Texture2D(newWidth, newHeight);
        texture2D.LoadImage(source);
        texture2D.Apply();
        return texture2D;
    }

    /// <summary>
    /// Loads a content's detail and episode list. The result goes to
    /// DataManager.Instance.OnContentInfoReveiced, not to a callback parameter; failures upload a
    /// statistic and call failCallback with the error code.
    /// </summary>
    public void GetContentInfo(string contentID,Action<string> failCallback = null)
    {
        var getContentInfoQualityStatistic = StatisticBusiness.StartRecordStatisticEvent<GetContentInfoQualityStatistic, ContentInfoStatisticData>("CONTENT_INFO_QUALITY_STATISTIC");
        Debug.Log("PVS GetContent Info");
        var url = ContentInfoUri + contentID;
        GetRequest("GetContentInfo",url,
            (body) =>
            {
                // The success statistic is uploaded with result "200" before the reply is parsed,
                // so it is recorded even if parsing later throws.
                StatisticBusiness
                    .UploadStatisticEvent<GetContentInfoQualityStatistic, ContentInfoStatisticData>(
                        getContentInfoQualityStatistic, new ContentInfoStatisticData
                        {
                            ContentID = contentID,
                            result = "200"
                        });
                
                
                // assetId prefers epsAssetID and falls back to assetID, while id is always
                // assetID. For example, epsAssetID "E1" with assetID "A1" gives assetId "E1" and
                // id "A1". Optional text fields become "", and stat becomes an empty ContentStat
                // when absent.
                ContentInfoData info = new ContentInfoData()
                {
                    epsID = body["data"].Keys.Contains("epsID") ? (string)body["data"]["epsID"] : "",
                    epsAssetID = body["data"].Keys.Contains("epsAssetID") ? (string)body["data"]["epsAssetID"] : "",
                    assetId = body["data"].Keys.Contains("epsAssetID") ? (string)body["data"]["epsAssetID"] : (string)body["data"]["assetID"],
                    contId = (string)body["data"]["playing"]["pID"],
                    id = (string)body["data"]["assetID"],
                    name = (string)body["data"]["name"],
                    tip_code = body["data"].Keys.Contains("tip") ? (body["data"]["tip"].Keys.Contains("code") ? (string)body["data"]["tip"]["code"] : "") : "",
                    tip_msg = body["data"].Keys.Contains("tip") ? (body["data"]["tip"].Keys.Contains("msg") ? (string)body["data"]["tip"]["msg"] : "") : "",
                    
                    director = !body["data"].Keys.Contains("director")?"":(string)body["data"]["director"],
                    actor = !body["data"].Keys.Contains("actor") ? "" : (string)body["data"]["actor"],
                    
                    contentStyle = !body["data"].Keys.Contains("contentStyle") ? "" : (string) body["data"]["contentStyle"],
                 
                    area = !body["data"].Keys.Contains("area") ? "" : (string)body["data"]["area"],
                  
                    detail = !body["data"].Keys.Contains("detail")?"":(string)body["data"]["detail"],
                   
                    score = !body["data"].Keys.Contains("score") ? "" : (string) body["data"]["score"],
                 
                    publishTime = !body["data"].Keys.Contains("year") ? "" : (string)body["data"]["year"],
                    stat = !body["data"].Keys.Contains("stat") ? new ContentInfoData.ContentStat() : JsonMapper.ToObject<ContentInfoData.ContentStat>(body["data"]["stat"].ToJson()),
                    seriesDatas = new List<SeriesData>()
                };

                // With an episode list, each entry of data.datas becomes a SeriesData that shares
                // the content-level assetId. duration, detail and the pictures are required on
                // every episode.
                if (body["data"].Keys.Contains("datas"))
                {
                    
                    for (int i = 0; i < body["data"]["datas"].Count; i ++)
                    {
                        info.seriesDatas.Add(new SeriesData
                        {
                            assetId = body["data"].Keys.Contains("epsAssetID") ? (string)body["data"]["epsAssetID"] : (string)body["data"]["assetID"], 
                            contId = (string)body["data"]["datas"][i]["pID"],
                            name = (string)body["data"]["datas"][i]["name"],
                            id = (string)body["data"]["datas"][i]["pID"],
                            tip_code = body["data"]["datas"][i].Keys.Contains("tip") ? (body["data"]["datas"][i]["tip"].Keys.Contains("code") ? (string)body["data"]["datas"][i]["tip"]["code"] : "") : "",
                            tip_msg = body["data"]["datas"][i].Keys.Contains("tip") ? (body["data"]["datas"][i]["tip"].Keys.Contains("msg") ? (string)body["data"]["datas"][i]["tip"]["msg"] : "") : "",
                            
                            download_code = body["data"]["datas"][i].Keys.Contains("downloadTip") ? (string)body["data"]["datas"][i]["downloadTip"]["code"] : "",
                            download_msg = body["data"]["datas"][i].Keys.Contains("downloadTip") ? (string)body["data"]["datas"][i]["downloadTip"]["msg"] : "",
                            
                            duration= (string)body["data"]["datas"][i]["duration"],
                            detail = (string)body["data"]["datas"][i]["detail"],
                        
                            picture_H_low = (string)body["data"]["datas"][i]["pics"]["lowResolutionH"],
                            picture_H_high = (string)body["data"]["datas"][i]["pics"]["highResolutionH"],
                            picture_V_low = (string)body["data"]["datas"][i]["pics"]["lowResolutionV"],
                            picture_V_high = (string)body["data"]["datas"][i]["pics"]["highResolutionV"]
                        });
                    }
                }
                else
                {
                    // Without an episode list, one SeriesData is built from the playing item and
                    // the content-level tip, downloadTip, detail and pictures.
                    info.seriesDatas.Add(new SeriesData
                    {
                        assetId = body["data"].Keys.Contains("epsAssetID") ? (string)body["data"]["epsAssetID"] : (string)body["data"]["assetID"],
                        contId = (string)body["data"]["playing"]["pID"],
                        name = (string)body["data"]["playing"]["name"],
                        id = (string)body["data"]["playing"]["pID"],
                        tip_code = body["data"].Keys.Contains("tip") ? (body["data"]["tip"].Keys.Contains("code") ? (string)body["data"]["tip"]["code"] : "") : "",
                        tip_msg = body["data"].Keys.Contains("tip") ? (body["data"]["tip"].Keys.Contains("msg") ? (string)body["data"]["tip"]["msg"] : "") : "",
                        
                        download_code = body["data"].Keys.Contains("downloadTip") ? (string)body["data"]["downloadTip"]["code"] : "",
                        download_msg = body["data"].Keys.Contains("downloadTip") ? (string)body["data"]["downloadTip"]["msg"] : "",
                        
                        duration =body["data"]["playing"].Keys.Contains("duration") ? (string)body["data"]["playing"]["duration"] : "",
                        detail = (string)body["data"]["detail"],

                        picture_H_low = (string)body["data"]["pics"]["lowResolutionH"],
                        picture_H_high = (string)body["data"]["pics"]["highResolutionH"],
                        picture_V_low = (string)body["data"]["pics"]["lowResolutionV"],
                        picture_V_high = (string)body["data"]["pics"]["highResolutionV"]
                    });
                }
                
                // Listeners subscribe to this DataManager event. With no subscribers the parsed
                // info is dropped.
                DataManager.Instance.OnContentInfoReveiced?.Invoke(info);
                
            }, (errorCode) =>
            {

                // The failure statistic records the error code string from GetRequest before
                // failCallback receives the same code.
                StatisticBusiness
                    .UploadStatisticEvent<GetContentInfoQualityStatistic, ContentInfoStatisticData>(
                        getContentInfoQualityStatistic, new ContentInfoStatisticData
                        {
                            ContentID = contentID,
                            result = errorCode
                        });
                failCallback?.Invoke(errorCode);
            });
            
    }

    /// <summary>
    /// Requests a signed play URL together with its available bitrates and works out the video
    /// layout. The result is a SeriesPlayData whose rate list is sorted from highest to lowest rate
    /// type.
    /// </summary>
    public void GetPlayRate(string seriesID, string rateType,Action<SeriesPlayData> successCallback, Action<string> failCallback = null)
    {
        LoginBusiness loginBusiness = Singleton<BusinessManager>.Instance.GetBusiness<LoginBusiness>(BusinessName.LoginBusiness);
        AndroidJavaObject activity = Singleton<JavaObjectContainer>.Instance.CurrentActivity;
        // The Java Encrypt call returns an array read by index: [0] becomes the User-Agent header,
        // [1] the timestamp, [2] the salt and [3] the sign query values.
        string[] verifyAndUaData = Singleton<JavaObjectContainer>.Instance.EncryptObject.Call<string[]>("Encrypt", "25000301", seriesID, activity);

        GetPlayUrlQualityStatistic getPlayUrlQualityStatistic =
            StatisticBusiness.StartRecordStatisticEvent<GetPlayUrlQualityStatistic, GetPlayUrlStatisticData>("GET_PLAY_URL_QUALITY_STATISTIC");
        
        // Besides the signed values, the query asks for VR, H.265 and the device chip as reported
        // by SDKEnvironment.
        var url = string.Format("{0}{1}?contId={2}&rateType={3}&timestamp={4}&salt={5}&sign={6}&vr=true&xh265=true&chip={7}", Domain, PlayUri, seriesID, rateType, verifyAndUaData[1], verifyAndUaData[2], verifyAndUaData[3],
            Singleton<SDKEnvironment>.Instance.GetSettingsEnvironment().GetDeviceChip());
        Dictionary<string, string> headerDic = new Dictionary<string, string>();
        headerDic.Add("APP-VERSION-CODE", "25000301");
        headerDic.Add("appVersion", "25000301");
        headerDic.Add("clientId", clientId);
        headerDic.Add("User-Agent", verifyAndUaData[0]);
        headerDic.Add("channel", GlobalConstant.CHANNEL);
        headerDic.Add("SDKCEId", GlobalConstant.CLIEND_ID);
        headerDic.Add("X-UP-CLIENT-CHANNEL-ID", Singleton<SDKEnvironment>.Instance.GetSettingsEnvironment().GetChannelId());
        // BUSS_ID is a fresh GUID per request, while clientId stays the same for the whole
        // process.
        headerDic.Add("BUSS_ID", Guid.NewGuid().ToString());
        headerDic.Add("appId", AppId);
        headerDic.Add("terminalId", "android");

        // User headers are added only when a secondary token exists. Without a login the request
        // goes out with the device headers alone.
        if (loginBusiness.SecondaryToken != null)
        {
            headerDic.Add("clientProvinceCode", loginBusiness.SecondaryToken.userInfo.areaId);
            headerDic.Add("clientCityId", loginBusiness.SecondaryToken.userInfo.cityId);
            headerDic.Add("userToken", loginBusiness.SecondaryToken.userInfo.userToken);
            headerDic.Add("userId", loginBusiness.SecondaryToken.userInfo.userId);
            headerDic.Add("mobile", loginBusiness.SecondaryToken.userInfo.mobile);
            headerDic.Add("sign", loginBusiness.SecondaryToken.sign);
            headerDic.Add("userInfo", JsonUtility.ToJson(loginBusiness.SecondaryToken.userInfo));
        }

        GetRequest("GetPlayRate", url, headerDic,
        (body) =>
        {
            // Every success upload gets a new playSessionID GUID.
            StatisticBusiness.UploadStatisticEvent<GetPlayUrlQualityStatistic, GetPlayUrlStatisticData>
            (getPlayUrlQualityStatistic,new GetPlayUrlStatisticData
            {
                ContentID = seriesID,
                playSessionID = Guid.NewGuid().ToString(),
                Result = "200",
                videoType = ""
                
            });

            SeriesPlayData seriesPlayData = new SeriesPlayData()
            {
                seriesPlayRateDatas = new List<SeriesPlayRateData>()
            };

            // Layout decision: with vrContentType present the result is a panoramic type,
            // otherwise a flat 2D or 3D type. Within each, dimension, formatOf3D and viewDegree
            // refine the choice.
            if (body["content"].Keys.Contains("vrContentType") && body["content"]["vrContentType"] != null)
            {
                // Flat (2D) handling needs the dimension key present with null or "2". A missing
                // dimension key falls to the 3D branch below.
                if (body["content"].Keys.Contains("dimension") && (body["content"]["dimension"] == null || (string) body["content"]["dimension"] == "2"))
                {
                    if (body["content"].Keys.Contains("viewDegree") && body["content"]["viewDegree"] != null && (string) body["content"]["viewDegree"] == "2")
                    {
                        seriesPlayData.playType = SeriesPlayData.PlayType._HalfPano;
                    }
                    else
                    {
                        seriesPlayData.playType = SeriesPlayData.PlayType._Pano;
                    }
                }
                else
                {
                    // 3D panorama: formatOf3D "1" means left-right and "2" top-bottom, and
                    // viewDegree "1" means full and "2" half. For example, formatOf3D "2" with
                    // viewDegree "1" gives _PanoTopBottom.
                    if (body["content"].Keys.Contains("formatOf3D") && body["content"]["formatOf3D"] != null && (string) body["content"]["formatOf3D"] == "1" && body["content"].Keys.Contains("viewDegree") && body["content"]["viewDegree"] != null && (string) body["content"]["viewDegree"] == "1")
                    {
                        seriesPlayData.playType = SeriesPlayData.PlayType._PanoLeftRight;
                    }
                    else if (body["content"].Keys.Contains("formatOf3D") && body["content"]["formatOf3D"] != null && (string) body["content"]["formatOf3D"] == "1" && body["content"].Keys.Contains("viewDegree") && body["content"]["viewDegree"] != null && (string) body["content"]["viewDegree"] == "2")
                    {
                        seriesPlayData.playType = SeriesPlayData.PlayType._HalfPanoLeftRight;
                    }
                    else if (body["content"].Keys.Contains("formatOf3D") && body["content"]["formatOf3D"] != null && (string) body["content"]["formatOf3D"] == "2" && body["content"].Keys.Contains("viewDegree") && body["content"]["viewDegree"] != null && (string) body["content"]["viewDegree"] == "1")
                    {
                        seriesPlayData.playType = SeriesPlayData.PlayType._PanoTopBottom;
                    }
                    else if (body["content"].Keys.Contains("formatOf3D") && body["content"]["formatOf3D"] != null && (string) body["content"]["formatOf3D"] == "2" && body["content"].Keys.Contains("viewDegree") && body["content"]["viewDegree"] != null && (string) body["content"]["viewDegree"] == "2")
                    {
                        seriesPlayData.playType = SeriesPlayData.PlayType._HalfPanoTopBottom;
                    }
                    else
                    {
                        // Any other combination, including missing keys, falls back to full
                        // left-right panorama.
                        seriesPlayData.playType = SeriesPlayData.PlayType._PanoLeftRight;
                    }
                }
            }
            else
            {
                // Non-VR content follows the same dimension rule: a present null or "2" gives _2D,
                // otherwise 3D.
                if (body["content"].Keys.Contains("dimension") && (body["content"]["dimension"] == null || (string) body["content"]["dimension"] == "2"))
                {
                    seriesPlayData.playType = SeriesPlayData.PlayType._2D;
                }
                else
                {
                    // Flat 3D uses formatOf3D alone, "1" for left-right and "2" for top-bottom.
                    // Anything else falls back to left-right.
                    if (body["content"].Keys.Contains("formatOf3D") && body["content"]["formatOf3D"] != null && (string) body["content"]["formatOf3D"] == "1")
                    {
                        seriesPlayData.playType = SeriesPlayData.PlayType._3DLeftRight;
                    }
                    else if (body["content"].Keys.Contains("formatOf3D") && body["content"]["formatOf3D"] != null && (string) body["content"]["formatOf3D"] == "2")
                    {
                        seriesPlayData.playType = SeriesPlayData.PlayType._3DTopBottom;
                    }
                    else
                    {
                        seriesPlayData.playType = SeriesPlayData.PlayType._3DLeftRight;
                    }
                }
            }
            
            
            
            

            // Enum.Parse accepts either a member name or a numeric string. A value matching no
            // member throws inside the callback.
            seriesPlayData.seriesPlayRateIndex = (SeriesPlayData.RateType) Enum.Parse(typeof(SeriesPlayData.RateType), (string) body["urlInfo"]["rateType"]);
            seriesPlayData.playUrl = (string) body["urlInfo"]["url"];
            seriesPlayData.urlType = (string) body["urlInfo"]["urlType"];

            // Each media file becomes one selectable rate. needAuth is parsed from the JSON
            // value's text, such as "True" or "False".
            for (int i = 0; i < body["mediaFiles"].Count; i ++)
            {
                seriesPlayData.seriesPlayRateDatas.Add(new SeriesPlayRateData
                {
                    usageCode = (string) body["mediaFiles"][i]["usageCode"],
                    mediaType = (string) body["mediaFiles"][i]["mediaType"],
                    codeRate = (string) body["mediaFiles"][i]["codeRate"],
                    rateDesc = (string) body["mediaFiles"][i]["rateDesc"],
                    rateType = (SeriesPlayData.RateType) Enum.Parse(typeof(SeriesPlayData.RateType), (string)body["mediaFiles"][i]["rateType"]),
                    needAuth = Boolean.Parse(body["mediaFiles"][i]["needAuth"].ToString())
                });
            }

            // The comparison puts qq before pp, so the sort is descending. Rates 1, 3, 2 end up as
            // 3, 2, 1.
            seriesPlayData.seriesPlayRateDatas.Sort((pp, qq) => qq.rateType.CompareTo(pp.rateType));

            successCallback?.Invoke(seriesPlayData);
            

        },(error)=>
        {
            // On failure the caller is notified first and the statistic is uploaded afterwards,
            // the reverse of the success path.
            failCallback?.Invoke(error);
            
            StatisticBusiness.UploadStatisticEvent<GetPlayUrlQualityStatistic, GetPlayUrlStatisticData>
                (getPlayUrlQualityStatistic,new GetPlayUrlStatisticData
                {
                    ContentID = seriesID,
                    playSessionID = Guid.NewGuid().ToString(),
                    Result =error,
                    videoType = ""
                });
        });
    }

    /// <summary>
    /// Leaner form of GetPlayRate that returns only the play URL string.
    /// </summary>
    public void GetPlayUrl(string seriesID, string rateType, Action<string> successCallback, Action<string> failCallback = null)
    {
        LoginBusiness loginBusiness = Singleton<BusinessManager>.Instance.GetBusiness<LoginBusiness>(BusinessName.LoginBusiness);
        AndroidJavaObject activity = Singleton<JavaObjectContainer>.Instance.CurrentActivity;
        String[] verifyAndUaData = Singleton<JavaObjectContainer>.Instance.EncryptObject.Call<string[]>("Encrypt", "25000301", seriesID, activity);

        // sign takes Encrypt's [3] and salt takes [2], the same pairing as GetPlayRate even though
        // the query lists them in a different order. There are no H.265 or chip parameters here.
        var url = string.Format("{0}{1}?contId={2}&rateType={3}&timestamp={4}&sign={5}&salt={6}&vr=true", Domain, PlayUri, seriesID, rateType, verifyAndUaData[1], verifyAndUaData[3], verifyAndUaData[2]);
        Dictionary<string, string> headerDic = new Dictionary<string, string>();
        headerDic.Add("APP-VERSION-CODE", "25000301");
        headerDic.Add("appVersion", "25000301");
        headerDic.Add("clientId", clientId);
        headerDic.Add("User-Agent", verifyAndUaData[0]);
        headerDic.Add("channel", GlobalConstant.CHANNEL);
        headerDic.Add("SDKCEId", GlobalConstant.CLIEND_ID);
        headerDic.Add("X-UP-CLIENT-CHANNEL-ID", Singleton<SDKEnvironment>.Instance.GetSettingsEnvironment().GetChannelId());
        headerDic.Add("BUSS_ID", Guid.NewGuid().ToString());
        headerDic.Add("appId", AppId);
        headerDic.Add("terminalId", "android");
        if (loginBusiness.SecondaryToken != null)
        {
            headerDic.Add("clientProvinceCode", loginBusiness.SecondaryToken.userInfo.areaId);
            headerDic.Add("clientCityId", loginBusiness.SecondaryToken.userInfo.cityId);
            headerDic.Add("userToken", loginBusiness.SecondaryToken.userInfo.userToken);
            headerDic.Add("userId", loginBusiness.SecondaryToken.userInfo.userId);
            headerDic.Add("mobile", loginBusiness.SecondaryToken.userInfo.mobile);
            headerDic.Add("sign", loginBusiness.SecondaryToken.sign);
            headerDic.Add("userInfo", JsonUtility.ToJson(loginBusiness.SecondaryToken.userInfo));
        }

        GetRequest("GetPlayUrl", url, headerDic,

        (body) =>
        {
            string playUrl = (string) body["urlInfo"]["url"];
            // Invoked without a null check, so successCallback must not be null.
            successCallback.Invoke(playUrl);
        }, failCallback);
    }

    /// <summary>
    /// Fetches the start and end marker points of a series. The result goes to
    /// DataManager.Instance.OnContentPlayPointReceived.
    /// </summary>
    public void GetPlayPoint(string seriesID, Action<string> failCallback = null)
    {
        var url = PlayPointUri + seriesID;

        GetRequest("GetPlayPoint", url,
        (body) =>
        {
            SeriesPlayPointData seriesPlayPointData = new SeriesPlayPointData();
            // Either point may be missing, and the matching property then keeps its default value.
            // dot is read as an integer.
            if (body.Keys.Contains("start"))
            {
                seriesPlayPointData.startPoint = new SeriesPlayPointData.PointData
                {
                    detail = (string)body["start"]["detail"],
                    dot = (int)body["start"]["dot"],
                    pic_uri = (string)body["start"]["img"]
                };
            }
            if (body.Keys.Contains("end"))
            {
                seriesPlayPointData.endPoint = new SeriesPlayPointData.PointData
                {
                    detail = (string)body["end"]["detail"],
                    dot = (int)body["end"]["dot"],
                    pic_uri = (string)body["end"]["img"]
                };
            }

            DataManager.Instance.OnContentPlayPointReceived?.Invoke(seriesPlayPointData);
        }, null);
    }

    /// <summary>
    /// Fetches personalised recommendations. The list goes to
    /// DataManager.Instance.OnGuessYouLikeReveiced, and request failures are only logged.
    /// </summary>
    public void GetGuessYouLike(string contDisplayType = "",int reqNum = 3, Action<string> failCallback = null)
    {
        // clientId here is the per-process GUID. reqNum, default 3, sets how many items are
        // requested.
        var url = GuessYouLikeUri + String.Format("?clientId={0}&reqNum={1}", clientId, reqNum);

        LoginBusiness loginBusiness = Singleton<BusinessManager>.Instance.GetBusiness<LoginBusiness>(BusinessName.LoginBusiness);
        // User ID and mobile are added only when a secondary token exists, so anonymous users get
        // recommendations keyed on clientId alone.
        if (loginBusiness != null && loginBusiness.SecondaryToken != null)
        {
            var userId = loginBusiness.SecondaryToken.userInfo.userId;
            var mobile = loginBusiness.SecondaryToken.userInfo.mobile;
            url += string.Format("&userId={0}&mobile={1}", userId, mobile);
        }

        // The empty default means no display-type filter parameter is added.
        if (contDisplayType != "")
        {
            url += string.Format("&contDisplayType={0}", contDisplayType);
        }
        
        
        GetRequest("GetGuessYouLike",url,
        (body) =>
        {
            List<ContentData> guessYouLikeDatas = new List<ContentData>();

            for (int i = 0; i < body["data"].Count; i++)
            {
                guessYouLikeDatas.Add(new ContentData
                {
                    id = (string)body["data"][i]["pID"],
                    name = (string)body["data"][i]["name"],
                    assetId = (string)body["data"][i]["assetID"],
                    picture_H_high = (string)body["data"][i]["h5pics"]["highResolutionH"],
                    picture_H_low = (string)body["data"][i]["h5pics"]["lowResolutionH"],
                    picture_V_high = (string)body["data"][i]["h5pics"]["highResolutionV"],
                    picture_V_low = (string)body["data"][i]["h5pics"]["lowResolutionV"],
                    tip_code = body["data"][i].Keys.Contains("tip") ? (body["data"][i]["tip"].Keys.Contains("code") ? (string)body["data"][i]["tip"]["code"] : "") : "",
                    tip_msg = body["data"][i].Keys.Contains("tip") ? (body["data"][i]["tip"].Keys.Contains("msg") ? (string)body["data"][i]["tip"]["msg"] : "") : ""
                });
            }

            DataManager.Instance.OnGuessYouLikeReveiced?.Invoke(guessYouLikeDatas);
        }, null);
    }

    /// <summary>
    /// Lists the bitrates available for download of one series. The reply body is a JSON array, one
    /// element per rate.
    /// </summary>
    public void GetDownloadRate(string seriesID,Action<List<SeriesDownRateData>> successCallback, Action<string> failCallback = null)
    {
        var url = DownloadRateUri + string.Format("?contId={0}&download=1&xh265=true&chip={1}&h265=true&vr=true", seriesID, Singleton<SDKEnvironment>.Instance.GetSettingsEnvironment().GetDeviceChip());
        GetRequest("GetDownloadRate",url,
        (body) =>
        {
            List<SeriesDownRateData> seriesDownRateDatas = new List<SeriesDownRateData>();
            // body is indexed as an array here. Each optional descriptive field becomes null when
            // missing.
            for (int i = 0; i < body.Count; i ++)
            {
                seriesDownRateDatas.Add(new SeriesDownRateData
                {
                    usageCode = body[i].Keys.Contains("usageCode") ? (string)body[i]["usageCode"] : null,
                    mediaType = body[i].Keys.Contains("mediaType") ? (string)body[i]["mediaType"] : null,
                    codeRate = body[i].Keys.Contains("codeRate") ? (string)body[i]["codeRate"] : null,
                    rateDesc = body[i].Keys.Contains("rateDesc") ? (string)body[i]["rateDesc"] : null,
                    rateType = (SeriesPlayData.RateType)Enum.Parse(typeof(SeriesPlayData.RateType), (string)(body[i].Keys.Contains("rateDesc") ? (string)body[i]["rateType"] : null))
                }) ;
            }

            successCallback?.Invoke(seriesDownRateDatas);
        }, failCallback);
    }

    /// <summary>
    /// Requests a signed download URL for one series at the given rate. Only the first element of
    /// the reply array is read.
    /// </summary>
    public void GetDownloadUri(string seriesID,string rateType, Action<DownloadData> successCallback, Action<string> failCallback = null)
    {
        LoginBusiness loginBusiness = Singleton<BusinessManager>.Instance.GetBusiness<LoginBusiness>(BusinessName.LoginBusiness);
        AndroidJavaObject activity = Singleton<JavaObjectContainer>.Instance.CurrentActivity;
        String[] verifyAndUaData = Singleton<JavaObjectContainer>.Instance.EncryptObject.Call<string[]>("Encrypt", "25000301", seriesID, activity);
        
        // The query uses the contIds parameter name and puts rateType last. timestamp, salt and
        // sign come from Encrypt as in GetPlayRate.
        var url = string.Format("{0}{1}?contIds={2}&timestamp={3}&salt={4}&sign={5}&vr=true&rateType={6}", Domain, DownloadUri, seriesID, verifyAndUaData[1], verifyAndUaData[2], verifyAndUaData[3],rateType);
        Dictionary<string, string> headerDic = new Dictionary<string, string>();
        headerDic.Add("APP-VERSION-CODE", "25000301");
        headerDic.Add("appVersion", "25000301");
        headerDic.Add("clientId", clientId);
        headerDic.Add("User-Agent", verifyAndUaData[0]);
        headerDic.Add("channel", GlobalConstant.CHANNEL);
        headerDic.Add("SDKCEId", GlobalConstant.CLIEND_ID);
        headerDic.Add("X-UP-CLIENT-CHANNEL-ID", Singleton<SDKEnvironment>.Instance.GetSettingsEnvironment().GetChannelId());
        headerDic.Add("BUSS_ID", Guid.NewGuid().ToString());
        headerDic.Add("appId", AppId);
        headerDic.Add("terminalId", "android");
        if(loginBusiness.SecondaryToken != null)
        {
            headerDic.Add("clientProvinceCode", loginBusiness.SecondaryToken.userInfo.areaId);
            headerDic.Add("clientCityId", loginBusiness.SecondaryToken.userInfo.cityId);
            headerDic.Add("userToken", loginBusiness.SecondaryToken.userInfo.userToken);
            headerDic.Add("userId", loginBusiness.SecondaryToken.userInfo.userId);
            headerDic.Add("mobile", loginBusiness.SecondaryToken.userInfo.mobile);
            headerDic.Add("sign", loginBusiness.SecondaryToken.sign);
            headerDic.Add("userInfo", JsonUtility.ToJson(loginBusiness.SecondaryToken.userInfo));
        }
        

        GetRequest("GetDownloadUri", url, headerDic,
        (body) =>
        {
            // The envelope code is already checked by GetRequest. This is the per-item code, and
            // anything other than "200" goes to failCallback with that code.
            if ((string)body[0]["code"] == "200")
            {
                // JSON nulls become empty strings, so callers get non-null fields for keys whose
                // value is null.
                DownloadData downloadContent = new DownloadData()
                {
                    codeRate = body[0]["codeRate"] == null ? "" : (string)body[0]["codeRate"],
                    contId = body[0]["contId"] == null ? "" : (string)body[0]["contId"],
                    mediaType = body[0]["mediaType"] == null ? "" : (string)body[0]["mediaType"],
                    rateDesc = body[0]["rateDesc"] == null ? "" : (string)body[0]["rateDesc"],
                    url = body[0]["url"] == null ? "" : (string)body[0]["url"],
                    urlType = body[0]["urlType"] == null ? "" : (string)body[0]["urlType"],
                    usageCode = body[0]["usageCode"] == null ? "" : (string)body[0]["usageCode"],
                };
                successCallback?.Invoke(downloadContent);
            }
            else
            {
                //没权限
                failCallback?.Invoke((string)body[0]["code"]);
            }
        }, failCallback);

    }

    /// <summary>
    /// Collects the background image URLs of the first group of a fixed page. A reply without
    /// groups, or a first group without components, gives no callback.
    /// </summary>
    public void GetPostersPictures(Action<List<string>> successCallback, Action<string> failCallback = null)
    {
        var url = MelmetiaHttp + "/display/v3/static/9f1c135359b74adcb0731b4e492d3be7";
        GetRequest("GetPostersPictures", url,
        (body) =>
            {
                List<string> posterPics = new List<string>();
                if (!body.Keys.Contains("groups"))
                {
                    return;
                }

                JsonData groups = body["groups"];
                for (int i = 0;                i < groups.Count;                i++)
                {
                    // Only the first group is read; the loop stops on its second pass.
                    if (i > 0)
                    {
                        break;
                    }

                    if (!groups[i].Keys.Contains("components"))
                    {
                        return;
                    }

                    JsonData comps = groups[i]["components"];
                    for (int j = 0;                    j < comps.Count;                    j++)
                    {
                        // A component counts only when extraData.style.backgroundImage exists.
                        // Others are skipped, so the list can be empty.
                        if (comps[j].Keys.Contains("extraData") &&
                            comps[j]["extraData"].Keys.Contains("style") &&
                            comps[j]["extraData"]["style"].Keys.Contains("backgroundImage"))
                        {
                            string backgroundImage =
                                (string) comps[j]["extraData"]["style"]["backgroundImage"];
                            posterPics.Add(backgroundImage);
                        }
                    }
                }

                successCallback?.Invoke(posterPics);
            
            
            }, failCallback);
    }

    /// <summary>
    /// Picks one loading-screen tip at random from a fixed component and passes its text.
    /// </summary>
    public void GetLoadingTips(Action<string> successCallback, Action<string> failCallback = null)
    {
        var url = MelmetiaHttp + "/display/v3/static/9f1c135359b74adcb0731b4e492d3be7" + "/09e12957831840f9bce3f2cf6e76b433/7e4ba644d92949f682c22830f42d517c";
        GetRequest("GetLoadingTips", url,
        (body) =>
            {
                // data is null when the key is missing. The next line reads data.Count, so that
                // case throws inside the callback.
                JsonData data = body.Keys.Contains("data") ? body["data"] : null;
                int number = 0;
                if (data.Count > 1)
                {
                    // Random.Range with int arguments excludes the upper bound. For 5 tips the
                    // index is 0 to 4; with 0 or 1 tips it stays 0.
                    number = UnityEngine.Random.Range(0, data.Count);
                }

                if (data[number] != null)
                {
                    JsonData extraData = data[number].Keys.Contains("extraData") ? data[number]["extraData"] : null;
                    // A missing text key gives string.Empty rather than skipping the callback.
                    string text = extraData.Keys.Contains("text") ? extraData["text"].ToString() : string.Empty;
                    successCallback?.Invoke(text);
                }
            
            
            
            
            }, failCallback);
    }

    /// <summary>
    /// Fetches related-content recommendations and passes the body as JSON text. The clientId query
    /// parameter here is GlobalConstant.CLIEND_ID, not the per-process GUID.
    /// </summary>
    public void MovieRecommend(string pID, string programType, Action<string> successCallback, Action<string> failCallback = null)
    {
        var url = MovieRecommendUri + pID;
        url += String.Format("?programType={0}&clientId={1}", programType, GlobalConstant.CLIEND_ID);
        GetRequest("MovieRecommend", url,
        (body) =>
        {
            successCallback?.Invoke(body.ToJson());
        }, failCallback);
    }
    #region 根据频道获取搜索条件
    /// <summary>
    /// 根据频道获取搜索条件
    /// </summary>
    /// <param name="channelType">频道</param>
    /// <param name="successCallback">成功回调</param>
    /// <param name="failCallback">失败回调</param>
    public void InitializeChannelCategory(ChannelType channelType, Action<ChannelCategoryData> successCallback, Action<string> failCallback = null)
    {
        // Only TV and Movie have a page ID here. Other channel types leave url empty.
        var url = "";
        switch (channelType)
        {
            case ChannelType.TV:
                url = PageUri + TeleplayID;
                break;
            case ChannelType.Movie:
                url = PageUri + MovieID;
                break;
        }
       
        
        GetRequest("InitializeChannelCategory",url,
        (body) =>
        {
            // packId and contDisplayType come from the second group's search condition. The option
            // lists come from the first group's extraData.
            ChannelCategoryData data = new ChannelCategoryData
            {
                mediaArea = new List<string>(),
                mediaType = new List<string>(),
                mediaYear = new List<string>(),
                payType = new List<string>(),
                rankingType = new List<string>(),
                packId = (string)body["groups"][1]["components"][0]["searchCondition"]["packId"],
                contDisplayType = (string)body["groups"][1]["components"][0]["searchCondition"]["contDisplayType"]
            };

            // Each list keeps the server's order, so an index into it matches the order the UI
            // shows.
            for (int i = 0; i < body["groups"][0]["components"][0]["extraData"]["mediaArea"].Count; i++)
            {
                data.mediaArea.Add((string)body["groups"][0]["components"][0]["extraData"]["mediaArea"][i]);
            }
            for (int i = 0; i < body["groups"][0]["components"][0]["extraData"]["mediaType"].Count; i++)
            {
                data.mediaType.Add((string)body["groups"][0]["components"][0]["extraData"]["mediaType"][i]);
            }
            for (int i = 0; i < body["groups"][0]["components"][0]["extraData"]["mediaYear"].Count; i++)
            {
                data.mediaYear.Add((string)body["groups"][0]["components"][0]["extraData"]["mediaYear"][i]);
            }
            for (int i = 0; i < body["groups"][0]["components"][0]["extraData"]["payType"].Count; i++)
            {
                data.payType.Add((string)body["groups"][0]["components"][0]["extraData"]["payType"][i]);
            }
            for (int i = 0; i < body["groups"][0]["components"][0]["extraData"]["rankingType"].Count; i++)
            {
                data.rankingType.Add((string)body["groups"][0]["components"][0]["extraData"]["rankingType"][i]);
            }

            // Stores the conditions SearchChannelContent will need for this channel before
            // notifying the caller.
            tempChannelDic[channelType] = data;
            
            successCallback?.Invoke(data);
        }, failCallback);
    }
    #endregion

    #region 搜索频道下的内容

    /// <summary>
    /// Fetches one page of a channel's content. pageCountCallback gets totalPage and
    /// successCallback gets the page tagged with the start index that was requested.
    /// </summary>
    public void SearchChannelContent(ChannelType channelType,ChannelSearchCondition condition ,Action<int> pageCountCallback,Action<ChannelPageData> successCallback = null, Action<string> failCallback = null)
    {
        
        // Reads tempChannelDic[channelType] directly, so InitializeChannelCategory must have
        // succeeded for this channel first or the dictionary indexer throws.
        var url = MoreFilterPageContentUri +
                  string.Format(
                      "?packId={0}&mediaType={1}&contDisplayType={2}&payType={3}&mediaArea={4}&mediaShape={5}&mediaYear={6}&mediaChu={7}&pageStart={8}&rankingType={9}&pageNum={10}",
                      tempChannelDic[channelType].packId, condition.mediaType, tempChannelDic[channelType].contDisplayType, condition.payType,
                      condition.mediaArea, condition.mediaShape, condition.mediaYear, condition.mediaChu, condition.pageStart, condition.rankingType,condition.pageNum);
        
        // The start index is read before sending, so the returned page carries the index this
        // request used even if condition is reused for another page.
        int indexCache = condition.pageStart;
        GetRequest("SearchChannelContent", url,
            
        (body) =>
        {
            ChannelPageData data = new ChannelPageData
            {
                index = indexCache,
                contentDatas = new List<ContentData>()
            };


            for (int i = 0; i < body["data"].Count; i++)
            {
                data.contentDatas.Add(new ContentData
                {
                    id = (string)body["data"][i]["pID"],
                    name = (string)body["data"][i]["name"],
                    picture_H_high = (string)body["data"][i]["h5pics"]["highResolutionH"],
                    picture_H_low = (string)body["data"][i]["h5pics"]["lowResolutionH"],
                    picture_V_high = (string)body["data"][i]["h5pics"]["highResolutionV"],
                    picture_V_low = (string)body["data"][i]["h5pics"]["lowResolutionV"],
                    tip_code = body["data"][i].Keys.Contains("tip") ? (body["data"][i]["tip"].Keys.Contains("code") ? (string)body["data"][i]["tip"]["code"] : "") : "",
                    tip_msg = body["data"][i].Keys.Contains("tip") ? (body["data"][i]["tip"].Keys.Contains("msg") ? (string)body["data"][i]["tip"]["msg"] : "") : ""
                });
            }

            // totalPage is read after the items are built and reported before the page data.
            int allPageCount = (int)body["totalPage"];
            pageCountCallback?.Invoke(allPageCount);
            LogUtils.Log("PVS pageStart : " + data.index);

            successCallback?.Invoke(data);
        }, failCallback);
    }
    
    #endregion

    #region 搜索跳转

    /// <summary>
    /// Uses the threaded PostRequest, so the raw response text reaches successCallback through
    /// MessageCenter rather than being unwrapped like GET replies.
    /// </summary>
    public void AssociateSearch(string body, Action<string> successCallback, Action<string> faildCallback)
    {
        var requestUrl = SearchProductUri + "/vr/suggest";

        PostRequest(requestUrl, null, body, successCallback, faildCallback);
    }

    /// <summary>
    /// Same threaded path as AssociateSearch, against the full search endpoint.
    /// </summary>
    public void Search(string body, Action<string> successCallback, Action<string> faildCallback)
    {
        var requestUrl = SearchProductUri + "/vr/search";
        Debug.Log("Search:"+requestUrl);
        PostRequest(requestUrl, null, body, successCallback, faildCallback);
    }

    /// <summary>
    /// A null request object sends the bare hotword endpoint. Otherwise its ToString supplies the
    /// rest of the URL, and the body is passed on re-serialized as JSON text.
    /// </summary>
    public void SearchHotWord(HotwordRequest hotwordRequest,Action<string> successCallback,Action<string> failCallback)
    {
        var requestUrl = SearchProductUri + "/hotword";
        if (hotwordRequest != null)
        {
            requestUrl += hotwordRequest.ToString();
        }

        Debug.Log("SearchHotWord:" + requestUrl);
        GetRequest("SearchHotWord",requestUrl,
            (body) =>
        {
            successCallback?.Invoke(body.ToJson());
        },failCallback);
        
    }
    #endregion

    /// <summary>
    /// Exchanges a signed login body for a secondary token. The raw response text reaches
    /// successCallback through the threaded PostRequest.
    /// </summary>
    public void GetSecondaryToken(string body,string sign, Action<string> successCallback, Action<string> failCallback = null)
    {
        Dictionary<string, string> headerDic = new Dictionary<string, string>();
        headerDic.Add("sourceId", GlobalConstant.SOURCE_ID);
        headerDic.Add("appType","3");
        headerDic.Add("version", "2.0");
        
        // The caller-supplied sign goes into the query unencoded. clientId here is
        // GlobalConstant.CLIEND_ID.
        var requesUrl = "https://login.example/login/tokenforall?clientId="+GlobalConstant.CLIEND_ID+"&sign="+sign+"&signType=RSA";
        
        PostRequest(requesUrl,headerDic  ,body, successCallback, failCallback);
    }
    

    /// <summary>
    /// Fetches one page of play history for the logged-in user. The raw response text and the
    /// requested index are handed back together, so out-of-order replies can be placed.
    /// </summary>
    public void GetHistoryList(int index, Action<string, int> successCallback = null,
        Action<string> failCallback = null)
    {
        LoginBusiness loginBusiness = Singleton<BusinessManager>.Instance.GetBusiness<LoginBusiness>(BusinessName.LoginBusiness);
        // Without a secondary token the request is not sent, and failCallback gets the "user not
        // logged in" message.
        if(loginBusiness.SecondaryToken == null)
        {
            Debug.LogFormat("GetHistoryList Request fail:User Not Login");
            failCallback?.Invoke("用户未登录");
            return;
        }
        
        // Pages hold 10 entries, so index 2 requests start 20 and limit 10.
        int limit = 10;
        int start = index * limit;
        // Fixed list of product IDs the history is filtered by, sent as one comma-separated
        // parameter.
        string prdInfoIds = "1002601,1002581,1003861,1003862,1003863,1003864,1003865,1004041,1004121,1004422," +
                             "1004421,1004261,1004262,1004281,1004322,1004321,1004301";
        var url = GetHistoryUri + string.Format("?start={0}&limit={1}&platform=0005&prdInfoIds={2}", start, limit,prdInfoIds);
        Dictionary<string, string> HeaderDic = new Dictionary<string, string>();
        HeaderDic.Add("APP-VERSION-CODE", "25000301");
        HeaderDic.Add("appVersion", "25000301");
        HeaderDic.Add("clientId", clientId);
        // This call sends a fixed User-Agent value instead of the one produced by Encrypt.
        HeaderDic.Add("User-Agent", "http.agent");
        HeaderDic.Add("channel", GlobalConstant.CHANNEL);
        HeaderDic.Add("SDKCEId", GlobalConstant.CLIEND_ID);
        HeaderDic.Add("X-UP-CLIENT-CHANNEL-ID", Singleton<SDKEnvironment>.Instance.GetSettingsEnvironment().GetChannelId());
        HeaderDic.Add("BUSS_ID", Guid.NewGuid().ToString());
        HeaderDic.Add("appId", AppId);
        HeaderDic.Add("terminalId", "android");
        HeaderDic.Add("clientProvinceCode", loginBusiness.SecondaryToken.userInfo.areaId);
        HeaderDic.Add("clientCityId", loginBusiness.SecondaryToken.userInfo.cityId);
        HeaderDic.Add("userToken", loginBusiness.SecondaryToken.userInfo.userToken);
        HeaderDic.Add("userId", loginBusiness.SecondaryToken.userInfo.userId);
        HeaderDic.Add("mobile", loginBusiness.SecondaryToken.userInfo.mobile);
        HeaderDic.Add("sign", loginBusiness.SecondaryToken.sign);
        HeaderDic.Add("userInfo", JsonUtility.ToJson(loginBusiness.SecondaryToken.userInfo));

        // successCallback takes a string, which selects the raw-text GetRequest overload. The
        // reply is not unwrapped or checked for its code.
        GetRequest("HistoryRequestUrl", url, HeaderDic, 
        (body) =>
        {
            successCallback?.Invoke(body, index);
        }, failCallback);
    }

    /// <summary>
    /// Posts a play-history record for the logged-in user. Success is silent; only a non-"0000"
    /// result code or a transport error reaches failCallback.
    /// </summary>
    public void SendHistory(string contentID, string contentName, string assetId, string startTime = "", string endTime = "",string currentTime = "", string totalTime = "", Action<string> failCallback = null)
    {
        Debug.LogFormat("SendHistory paras:[contentID:{0}][contentName:{1}][seriesID:{2}][currentTime:{3}][totalTime:{4}]",
            contentID, contentName, assetId,currentTime,totalTime);
        LoginBusiness loginBusiness = Singleton<BusinessManager>.Instance.GetBusiness<LoginBusiness>(BusinessName.LoginBusiness);
        if(loginBusiness.SecondaryToken == null)
        {
            Debug.LogFormat("SendHistory Request fail:User Not Login");
            failCallback?.Invoke("用户未登录");
            return;
        }
        
        Dictionary<string, string> headerDic = new Dictionary<string, string>();
        headerDic.Add("APP-VERSION-CODE", "25000301");
        headerDic.Add("appVersion", "25000301");
        headerDic.Add("clientId", clientId);
        headerDic.Add("channel", GlobalConstant.CHANNEL);
        headerDic.Add("SDKCEId", GlobalConstant.CLIEND_ID);
        headerDic.Add("X-UP-CLIENT-CHANNEL-ID", Singleton<SDKEnvironment>.Instance.GetSettingsEnvironment().GetChannelId());
        headerDic.Add("BUSS_ID", Guid.NewGuid().ToString());
        headerDic.Add("appId", AppId);
        headerDic.Add("terminalId", "android");
        headerDic.Add("clientProvinceCode", loginBusiness.SecondaryToken.userInfo.areaId);
        headerDic.Add("clientCityId", loginBusiness.SecondaryToken.userInfo.cityId);
        headerDic.Add("userToken", loginBusiness.SecondaryToken.userInfo.userToken);
        headerDic.Add("userId", loginBusiness.SecondaryToken.userInfo.userId);
        headerDic.Add("mobile", loginBusiness.SecondaryToken.userInfo.mobile);
        headerDic.Add("sign", loginBusiness.SecondaryToken.sign);
        headerDic.Add("userInfo", JsonUtility.ToJson(loginBusiness.SecondaryToken.userInfo));

        // Fixed platform and source type plus the content identifiers. The optional times follow
        // only when non-empty.
        Dictionary<string, object> paramsDic = new Dictionary<string, object>();
        paramsDic.Add("platform", "0005");        
        paramsDic.Add("sourceType", "ONDEMAND");
        paramsDic.Add("contId", contentID);
        paramsDic.Add("contName", contentName);
        paramsDic.Add("mId", assetId);
        // Empty or null time values are omitted from the JSON rather than sent as empty strings.
        if (!string.IsNullOrEmpty(startTime))
        {
            paramsDic.Add("startTime", startTime);
        }
        if (!string.IsNullOrEmpty(endTime))
        {
            paramsDic.Add("endTime", endTime);
        }
        if (!string.IsNullOrEmpty(currentTime))
        {
            paramsDic.Add("currTime", currentTime);
        }
        if (!string.IsNullOrEmpty(totalTime))
        {
            paramsDic.Add("totalTime", totalTime);
        }
        // LitJson serializes the dictionary into the JSON object sent as the request body.
        string jsonStr = JsonMapper.ToJson(paramsDic);
        Debug.Log("SendHistory Body:" + jsonStr);
        var url = SendHistoryUri ?? string.Empty;
        Debug.LogFormat("{0} request:{1}", "SendHistory", url);

        // Runs from OnGetPostResponseMessage after the worker thread posts the result.
        PostRequest(url, headerDic, jsonStr,(response) =>
        {
            LogUtils.LogFormat("{0} response:{1}", "SendHistory", response);
            JsonData json=JsonMapper.ToObject(response);
            JsonData body = json["body"];
            // A missing body key in the response throws on the line above. Missing result fields
            // become empty strings.
            string resultCode = body.Keys.Contains("resultCode") ? (string)body["resultCode"] :string.Empty;
            string resultDesc = body.Keys.Contains("resultDesc") ? (string)body["resultDesc"] :string.Empty;
            // An absent result code counts as success here, so nothing is called. "0001" with desc
            // "x" gives failCallback the failure message followed by "x".
            if (!string.IsNullOrEmpty(resultCode) && !resultCode.Equals("0000"))
            {
                failCallback?.Invoke("提交数据失败："+resultDesc);
            }
        }, failCallback);
    }
    
    /// <summary>
    /// Deletes history entries for the logged-in user through a DELETE request, calling
    /// successAction on result code "0000" and failCallback otherwise.
    /// </summary>
    public void DeleteHistory(string contentID, string contentName, string assetId,string cleanUp, Action successAction,Action<string> failCallback = null)
    {
        LoginBusiness loginBusiness = Singleton<BusinessManager>.Instance.GetBusiness<LoginBusiness>(BusinessName.LoginBusiness);
        if(loginBusiness.SecondaryToken == null)
        {
            Debug.LogFormat("DeleteHistory Request fail:User Not Login");
            failCallback?.Invoke("用户未登录");
            return;
        }
        
        Dictionary<string, string> headerDic = new Dictionary<string, string>();
        headerDic.Add("APP-VERSION-CODE", "25000301");
        headerDic.Add("appVersion", "25000301");
        headerDic.Add("clientId", clientId);
        headerDic.Add("channel", GlobalConstant.CHANNEL);
        headerDic.Add("SDKCEId", GlobalConstant.CLIEND_ID);
        headerDic.Add("X-UP-CLIENT-CHANNEL-ID", Singleton<SDKEnvironment>.Instance.GetSettingsEnvironment().GetChannelId());
        headerDic.Add("BUSS_ID", Guid.NewGuid().ToString());
        headerDic.Add("appId", AppId);
        headerDic.Add("terminalId", "android");
        headerDic.Add("clientProvinceCode", loginBusiness.SecondaryToken.userInfo.areaId);
        headerDic.Add("clientCityId", loginBusiness.SecondaryToken.userInfo.cityId);
        headerDic.Add("userToken", loginBusiness.SecondaryToken.userInfo.userToken);
        headerDic.Add("userId", loginBusiness.SecondaryToken.userInfo.userId);
        headerDic.Add("mobile", loginBusiness.SecondaryToken.userInfo.mobile);
        headerDic.Add("sign", loginBusiness.SecondaryToken.sign);
        headerDic.Add("userInfo", JsonUtility.ToJson(loginBusiness.SecondaryToken.userInfo));

       Debug.Log("DeleteHistory Body:"+loginBusiness.SecondaryToken.userInfo.userId);
        Dictionary<string, object> paramsDic = new Dictionary<string, object>();
        paramsDic.Add("platform", "0005");
        paramsDic.Add("contId", contentID);
        paramsDic.Add("contName", contentName);
        paramsDic.Add("mId", assetId);
        paramsDic.Add("cleanUp", cleanUp);
        // The body is a form-style string, not JSON. Values are concatenated as given without
        // encoding, for example "platform=0005&contId=c1&contName=n&mId=m&cleanUp=0".
        string jsonStr = "platform="+paramsDic["platform"]+"&contId="+paramsDic["contId"]+"&contName="+paramsDic["contName"]+"&mId="+paramsDic["mId"]+"&cleanUp="+paramsDic["cleanUp"];
        Debug.Log("DeleteHistory Body:"+jsonStr);
        var url = DeleteHistoryUri ?? string.Empty;
        Debug.LogFormat("{0} request:{1}", "DeleteHistory", url);
        
        // DeleteRequest uses the same worker-thread and MessageCenter path as PostRequest.
        DeleteRequest(url, headerDic,jsonStr, (response) =>
        {
            LogUtils.LogFormat("{0} response:{1}", "DeleteHistory", response);
            JsonData json=JsonMapper.ToObject(response);
            JsonData body = json["body"];
            string resultDesc = body.Keys.Contains("resultDesc") ? (string)body["resultDesc"] :string.Empty;
            string resultCode = body.Keys.Contains("resultCode") ? (string)body["resultCode"] :string.Empty;
            // Unlike SendHistory, a missing result code is treated as failure: "" does not equal
            // "0000", so failCallback runs.
            if (!resultCode.Equals("0000"))
            {
                failCallback?.Invoke("删除数据失败："+resultDesc);
            }
            else
            {
                successAction?.Invoke();
            }
        }, failCallback);
    }

    /// <summary>
    /// Fetches member info for the logged-in user and passes the raw response text. The envelope
    /// code is not checked.
    /// </summary>
    public void GetMemberInfo(Action<string> successCallback, Action<string> failCallback = null)
    {
        LoginBusiness loginBusiness = Singleton<BusinessManager>.Instance.GetBusiness<LoginBusiness>(BusinessName.LoginBusiness);
        if(loginBusiness.SecondaryToken == null)
        {
            Debug.LogFormat("GetHistoryList Request fail:User Not Login");
            failCallback?.Invoke("用户未登录");
            return;
        }
        
        Dictionary<string, string> HeaderDic = new Dictionary<string, string>();
        HeaderDic.Add("APP-VERSION-CODE", "25000301");
        HeaderDic.Add("appVersion", "25000301");
        HeaderDic.Add("clientId", clientId);
        HeaderDic.Add("User-Agent", "http.agent");
        HeaderDic.Add("channel", GlobalConstant.CHANNEL);
        HeaderDic.Add("SDKCEId", GlobalConstant.CLIEND_ID);
        HeaderDic.Add("X-UP-CLIENT-CHANNEL-ID", Singleton<SDKEnvironment>.Instance.GetSettingsEnvironment().GetChannelId());
        HeaderDic.Add("BUSS_ID", Guid.NewGuid().ToString());
        HeaderDic.Add("appId", AppId);
        HeaderDic.Add("terminalId", "android");
        HeaderDic.Add("clientProvinceCode", loginBusiness.SecondaryToken.userInfo.areaId);
        HeaderDic.Add("clientCityId", loginBusiness.SecondaryToken.userInfo.cityId);
        HeaderDic.Add("userToken", loginBusiness.SecondaryToken.userInfo.userToken);
        HeaderDic.Add("userId", loginBusiness.SecondaryToken.userInfo.userId);
        HeaderDic.Add("mobile", loginBusiness.SecondaryToken.userInfo.mobile);
        HeaderDic.Add("sign", loginBusiness.SecondaryToken.sign);
        HeaderDic.Add("userInfo", JsonUtility.ToJson(loginBusiness.SecondaryToken.userInfo));
        
        var url = GetMemberInfoUri ?? string.Empty;
        // The string-typed lambda selects the raw-text GetRequest overload.
        GetRequest("GetMemberInfo",url, HeaderDic, (result) =>
        {
            successCallback?.Invoke(result);
        }, failCallback);
    }

    /// <summary>
    /// Same header set and raw-text handling as GetMemberInfo, against the user-info endpoint.
    /// </summary>
    public void GetUserInfo(Action<string> successCallback, Action<string> failCallback = null)
    {
        LoginBusiness loginBusiness = Singleton<BusinessManager>.Instance.GetBusiness<LoginBusiness>(BusinessName.LoginBusiness);
        if(loginBusiness.SecondaryToken == null)
        {
            Debug.LogFormat("GetHistoryList Request fail:User Not Login");
            failCallback?.Invoke("用户未登录");
            return;
        }
        
        Dictionary<string, string> HeaderDic = new Dictionary<string, string>();
        HeaderDic.Add("APP-VERSION-CODE", "25000301");
        HeaderDic.Add("appVersion", "25000301");
        HeaderDic.Add("clientId", clientId);
        HeaderDic.Add("User-Agent", "http.agent");
        HeaderDic.Add("channel", GlobalConstant.CHANNEL);
        HeaderDic.Add("SDKCEId", GlobalConstant.CLIEND_ID);
        HeaderDic.Add("X-UP-CLIENT-CHANNEL-ID", Singleton<SDKEnvironment>.Instance.GetSettingsEnvironment().GetChannelId());
        HeaderDic.Add("BUSS_ID", Guid.NewGuid().ToString());
        HeaderDic.Add("appId", AppId);
        HeaderDic.Add("terminalId", "android");
        HeaderDic.Add("clientProvinceCode", loginBusiness.SecondaryToken.userInfo.areaId);
        HeaderDic.Add("clientCityId", loginBusiness.SecondaryToken.userInfo.cityId);
        HeaderDic.Add("userToken", loginBusiness.SecondaryToken.userInfo.userToken);
        HeaderDic.Add("userId", loginBusiness.SecondaryToken.userInfo.userId);
        HeaderDic.Add("mobile", loginBusiness.SecondaryToken.userInfo.mobile);
        HeaderDic.Add("sign", loginBusiness.SecondaryToken.sign);
        HeaderDic.Add("userInfo", JsonUtility.ToJson(loginBusiness.SecondaryToken.userInfo));
        
        var url = GetUserInfoUri ?? string.Empty;
        GetRequest("GetUserInfo",url, HeaderDic, (result) =>
        {
            successCallback?.Invoke(result);
        }, failCallback);
    }

    #region 更新应用
    /// <summary>
    /// 获取更新应用信息
    /// </summary>
    /// <param name="successCallback"></param>
    /// <param name="failCallback"></param>
    public void GetUpdateInfo(Action<UpdateAppValueObject> successCallback, Action<string> failCallback = null)
    {
        // The update channel ID comes from the environment. When it is empty the method returns
        // without any callback.
        var url = Singleton<SDKEnvironment>.Instance.GetSettingsEnvironment().GetUpdateChannelId();
        if (string.IsNullOrEmpty(url))
        {
            Debug.Log("PVS no update channel Id");
            return;
        }
        
        SettingsBusiness settingsBusiness = Singleton<BusinessManager>.Instance.GetBusiness<SettingsBusiness>(BusinessName.SettingsBusiness);
        // For channel "c9" and version code 100 the URL is UpdateAppUri + "c9/100".
        var requestUrl = UpdateAppUri+url+"/"+settingsBusiness.GetVersionCode();
        // The lambda uses JsonData members, so this is the unwrapping GET overload with no extra
        // headers. Failures are only logged.
        GetRequest("GetUpdateInfo", requestUrl,null,
            (result) =>
            {
                UpdateAppValueObject updateAppValueObject = new UpdateAppValueObject();
                updateAppValueObject.version = result.Keys.Contains("version")?result["version"].ToString():string.Empty;
                // Missing fields fall back to empty string, 0 and false. The update fields are
                // read only when the reply says this is not the latest version.
                updateAppValueObject.versionCode = result.Keys.Contains("versionCode")?(int)result["versionCode"]:0;
                updateAppValueObject.latestVersion = result.Keys.Contains("latestVersion")?Convert.ToBoolean(result["latestVersion"].ToString()):false;
                if (!updateAppValueObject.latestVersion)
                {
                    updateAppValueObject.downloadUrl = result.Keys.Contains("downloadUrl")?result["downloadUrl"].ToString():string.Empty;
                    updateAppValueObject.reNew = result.Keys.Contains("reNew")?Convert.ToBoolean(result["reNew"].ToString()):false;
                    updateAppValueObject.forceVersionId = null;
                    // forceVersionId stays null unless the reply holds an array. Each element is
                    // added as its string form.
                    JsonData forceVersionIds = result.Keys.Contains("forceVersionId") ? (result["forceVersionId"] != null ? result["forceVersionId"] : null) : null;
                    if (forceVersionIds != null && forceVersionIds.IsArray)
                    {
                        updateAppValueObject.forceVersionId = new List<string>();
                        foreach (JsonData forceVersionId in forceVersionIds)
                        {
                            updateAppValueObject.forceVersionId.Add(forceVersionId.ToString());
                        }
                    }

                }

                Debug.Log("PVS GetUpdateInfo resultObject "+updateAppValueObject.ToString());
                if (successCallback != null)
                {
                    successCallback(updateAppValueObject);
                }
            }, null);
    }
    #endregion
    
    
    #region AppStore
    
    /// <summary>
    /// 获取本地预安装应用信息
    /// </summary>
    /// <param name="successCallback"></param>
    /// <param name="failCallback"></param>
    public void GetAppStorePreassemble(Action<JsonData> successCallback, Action<string> failCallback = null)
    {
        // Appends the device name as a query parameter, without encoding, to the possibly
        // preview-switched preassemble URL.
        var url = AppStorePreassembleUri ?? string.Empty;
        url += "?deviceName=" + CommonUtils.GetDeviceName();

        Debug.Log("请求本地预安装app信息地址: " + url);
        GetRequest("GetAppStorePreassemble", url,
        (json) =>
        {
            // successCallback is invoked without a null check and receives the unwrapped body.
            successCallback(json);
        }, failCallback);
    }
    /// <summary>
    /// 获取应用商店一级菜单内容
    /// </summary>
    /// <param name="successCallback">成功回调</param>
    /// <param name="failCallback">失败回调</param>
    public void GetAppStoreTypeList(Action<JsonData> successCallback, Action<string> failCallback = null)
    {
        // Same device-name query as the preassemble call.
        var url = AppStoreGetTypeListUri ?? string.Empty;
        url += "?deviceName=" + CommonUtils.GetDeviceName();;

        Debug.Log("KMN 获取一级菜单请求：" + url);
        GetRequest("GetAppStoreTypeList", url,
        (json) =>
        {
            successCallback(json);
            
            var jsonStr = json.ToJson();
            Debug.Log("传回的值："+jsonStr);
        }, failCallback);
    }

    /// <summary>
    /// 应用分页查询
    /// </summary>
    /// <param name="appStorePagelistRequest">请求参数</param>
    /// <param name="successCallback">成功回调</param>
    /// <param name="failCallback">失败回调</param>

    public void GetAppPageList(AppStorePagelistRequest appStorePagelistRequest,Action<JsonData> successCallback, Action<string> failCallback = null)
    {
        // With a null request object the bare endpoint is requested.
        var url = AppStorePageListUri ?? string.Empty;
        if (appStorePagelistRequest != null)
        {
            url += appStorePagelistRequest.ToString();
        }
        Debug.Log("应用查询请求内容+-+-+-：   " + url);
        GetRequest("GetAppPageList", url,
            (json) =>
            {
                // A body without records ends without any callback.
                if (!json.Keys.Contains("records"))
                {
                    return;
                }

                successCallback(json);
            }, failCallback);
    }
    /// <summary>
    /// 根据包名查询查询应用详情
    /// </summary>
    /// <param name="appStoreGetAppDetailByPackageIdRequest">请求参数</param>
    /// <param name="successCallback">成功回调</param>
    /// <param name="failCallback">失败回调</param>
    public void GetAppDetailedInfo(AppStoreGetAppDetailByPackageIdRequest appStoreGetAppDetailByPackageIdRequest, Action<JsonData> successCallback, Action<string> failCallback = null)
    {
        // The request object's ToString supplies the query text.
        var url = AppStoreGetAppDetailedInfoUri ?? string.Empty;
        if (appStoreGetAppDetailByPackageIdRequest != null)
        {
            url += appStoreGetAppDetailByPackageIdRequest.ToString();
        }
        
        Debug.Log("查询应用详情请求：  " + url);
        // Logs under the GetAppPageList tag although it fetches details.
        GetRequest("GetAppPageList", url,
            (json) =>
            {
                Debug.Log("GetAppPageList respon:=" + json.ToJson());
                successCallback(json);
            }, failCallback);
    }
    /// <summary>
    /// 获取下载应用地址
    /// </summary>
    /// <param name="vid"></param>
    /// <param name="successCallback"></param>
    /// <param name="failCallback"></param>

    public void AppStoreGetAppAddress(string vid,
    Action<JsonData> successCallback, Action<string> failCallback = null)
    {
        // Requires IsLogin rather than a secondary token. When logged out it shows a toast, calls
        // failCallback and returns.
        LoginBusiness loginBusiness = Singleton<BusinessManager>.Instance.GetBusiness<LoginBusiness>(BusinessName.LoginBusiness);
        if (!loginBusiness.IsLogin)
        {
            Debug.LogFormat("GetHistoryList Request fail:User Not Login");
            Singleton<WindowManager>.Instance.ShowToast(" 请登录", 3, -20);
            failCallback?.Invoke("用户未登录");
            return;
        }
        
        var url = AppStoreGetAppAddressUri + "?vid=" + vid;
        // An empty vid sends nothing and calls neither callback.
        if (!string.IsNullOrEmpty(vid))
        {
            Debug.Log("下载APP地址请求路径： " + url);
            GetRequest("AppStoreGetAppAddress", url,
                (json) =>
                {
                    successCallback(json);
                }, failCallback);
        }



    }

    /// <summary>
    /// 查询应用最新版本信息
    /// </summary>
    /// <param name="appStoreGetAppNewVersionInfoRequest"></param>
    /// <param name="successCallback"></param>
    /// <param name="failCallback"></param>
    public void AppStoreGetAppVersionInfo(AppStoreGetAppNewVersionInfoRequest appStoreGetAppNewVersionInfoRequest,Action<JsonData> successCallback, Action<string> failCallback = null)
    {
        // The request's ToString must be non-empty, otherwise the method returns without a
        // callback. That check calls ToString on the object before the null test below.
        if (string.IsNullOrEmpty(appStoreGetAppNewVersionInfoRequest.ToString()))
        {
            Debug.Log("应用最新版本信息 appid为空");
            return;
        }
        // The "?" is added here, so the request's ToString is expected to supply only the
        // parameters.
        var url = AppStoreGetAppVersionInfoUri + "?";
        if (appStoreGetAppNewVersionInfoRequest != null)
        {
            url += appStoreGetAppNewVersionInfoRequest.ToString();
        }

        Debug.Log("AppStoreGetAppVersionInfo :" + url);
        GetRequest("AppStoreGetAppVersionInfo", url,
            (json) =>
            {
                successCallback(json);
            }, failCallback);
    }

    public void AppStoreUpdateDownloadCount(AppStoreUpdateDownLoadCountRequest appStoreUpdateDownLoadCountRequest,
        Action<string> successCallback, Action<string> failCallback = null)
    {
        // The request object is serialized to JSON by LitJson and sent through the threaded
        // PostRequest. The raw response text comes back via MessageCenter.
        var url = AppStoreUpdateDownloadCountUri ?? string.Empty;
        PostRequest(url, null, JsonMapper.ToJson(appStoreUpdateDownLoadCountRequest), successCallback, failCallback);
    }

    #region AppStore静态数据精选
/// <summary>
/// AppStore静态数据精选
/// </summary>
/// <param name="focusStaticRequest"></param>
/// <param name="successCallback"></param>
/// <param name="failCallback"></param>
    public void GetAppStoreSelectPageStatic(FocusStaticRequest focusStaticRequest,Action<GetBranchMarkStatic> successCallback, Action<string> failCallback = null)
    {
        // The request argument is not read; the URL is the static featured base plus the app store
        // nav ID.
        string uri = AppStoreGetFocusStatic + AppstoreHotRecommendedNavID;
        Debug.Log("请求精选页分众body：" + uri);
        GetRequest("GetAppStoreSelectPageStatic", uri, (body) =>
        {
            GetBranchMarkStatic getBranchMarkStatic = new GetBranchMarkStatic();
            getBranchMarkStatic.bodyName = body.Keys.Contains("name") ? (string)body["name"] : string.Empty;
            getBranchMarkStatic.bodyId = body.Keys.Contains("id") ? (string)body["id"] : string.Empty;
            // Page-level fields default to empty or false. A body without groups ends without a
            // callback.
            getBranchMarkStatic.branchMark = body.Keys.Contains("branchMark") ? ((bool)body["branchMark"]) : false;
            if (!body.Keys.Contains("groups"))
            {
                return;
            }

            JsonData groups = body["groups"];
            for (int i = 0; i < groups.Count; i++)
            {
                BranchMarkgroups branchMarkgroups = new BranchMarkgroups();
                branchMarkgroups.groupId = groups[i].Keys.Contains("id") ? ((string)groups[i]["id"]) : string.Empty;
                branchMarkgroups.groupName = groups[i].Keys.Contains("name") ? ((string)groups[i]["name"]) : string.Empty;
                branchMarkgroups.groupBranchMark = groups[i].Keys.Contains("branchMark") ? ((bool)groups[i]["branchMark"]) : false;
                // The first group without components ends the loop, so later groups are dropped
                // even if they have components.
                if (!groups[i].Keys.Contains("components"))
                {
                    break;
                }
                else
                {
                    JsonData components = groups[i]["components"];
                    // Only the first component of each group is recorded, and its id may be empty.
                    branchMarkgroups.componentsId = components[0].Keys.Contains("id") ? ((string)components[0]["id"]) : string.Empty;
                    getBranchMarkStatic.groups.Add(branchMarkgroups);
                }
            }

            successCallback?.Invoke(getBranchMarkStatic);
        }, failCallback);
    }
    #endregion
    #region AppStore数据精选

    /// <summary>
    /// AppStore数据精选
    /// </summary>
    /// <param name="focusDataRequest"></param>
    /// <param name="successCallback"></param>
    /// <param name="failCallback"></param>
    public void GetAppStoreSelectPageData(FocusDataRequest focusDataRequest, Action<BranchMarkPage> successCallback, Action<string> failCallback = null)
    {
        // The nav ID is followed by "/" and then by the request object's text.
        string uri = AppStoreGetFocusStatic + AppstoreHotRecommendedNavID + "/";
        
        if (focusDataRequest != null)
        {
            uri += focusDataRequest.ToString();
        }
        
        Debug.Log("应用精选查询请求内容+-+-+-：   " + uri);
        GetRequest("GetAppStoreSelectPageData", uri,
            (json) =>
            {
                BranchMarkPage branchMarkPage = new BranchMarkPage();
                // totalPage and totalCount are read as strings and parsed with int.Parse;
                // non-numeric text throws inside the callback.
                branchMarkPage.totalPage = json.Keys.Contains("totalPage") ? int.Parse((string)json["totalPage"]) : 0;
                branchMarkPage.totalCount = json.Keys.Contains("totalCount") ? int.Parse((string)json["totalCount"]) : 0;
                // A body without data gives no callback.
                if (!json.Keys.Contains("data"))
                {
                    return;
                }
                JsonData datas = json["data"];
                for (int i = 0; i < datas.Count; i++)
                {
                    BranchMarkItem branchMarkItem = new BranchMarkItem();                
                    branchMarkItem.appname = datas[i].Keys.Contains("name") ? ((string)datas[i]["name"]) : string.Empty;
                    branchMarkItem.lowResolutionH = datas[i].Keys.Contains("pics") ? ((string)datas[i]["pics"]["lowResolutionH"]) : string.Empty;                
                    // Items without extraData or without extraData.url are skipped with a log
                    // line.
                    if(!datas[i].Keys.Contains("extraData"))
                    {
                        Debug.Log("应用精选查询请求内容 配置缺少 appid");
                        continue;
                    }
                    else if (!datas[i]["extraData"].Keys.Contains("url"))
                    {
                        Debug.Log("应用精选查询请求内容 配置缺少 appid");                       
                        continue;
                    }
                    else
                    {
                        string url = datas[i]["extraData"].Keys.Contains("url") ? ((string)datas[i]["extraData"]["url"]) : string.Empty;

                        if (!string.IsNullOrEmpty(url))
                        {
                            // The url is expected as "appid=<id>". For "appid=123" the parts are
                            // "appid" and "123"; any other leading key skips the item. Only the
                            // second part is kept, so "appid=a=b" gives "a".
                            string[] urlStr = url.Split('=');
                            if (urlStr[0].Equals("appid"))
                            {
                                branchMarkItem.appid = urlStr[1];
                            }
                            else
                            {
                                Debug.Log(branchMarkItem.appname + "---->appid没有配置");
                                branchMarkItem = null;                              
                                continue;
                            }
                            // Items with an empty url are dropped without a log line because this
                            // add sits inside the non-empty check.
                            branchMarkPage.branchMarkItems.Add(branchMarkItem);
                        }
                    }

                }
                successCallback?.Invoke(branchMarkPage);
            }, failCallback);
    }
    #endregion

    #region AppStore动态数据精选
/// <summary>
/// AppStore动态数据精选
/// </summary>
/// <param name="successCallback"></param>
/// <param name="failCallback"></param>

    public void GetAppStoreSelectPageDynamic(Action<JsonData> successCallback, Action<string> failCallback = null)
    {

        // Same nav ID as the static featured page, under the dynamic base. The unwrapped body is
        // passed unchanged.
        string uri = AppStoreGetFocusDynamic + AppstoreHotRecommendedNavID;
        Debug.Log("请求精选页分众group：" + uri);
        GetRequest("GetAppStoreSelectPageDynamic", uri,
            (json) =>
            {
                successCallback(json);
            }, failCallback);
    }
    #endregion
    #endregion

    #region 活动直播
/// <summary>
/// 直播间查询数据
/// </summary>
/// <param name="livingPageRequest"></param>
/// <param name="successCallback"></param>
/// <param name="failCallback"></param>
    public void GetLivingPageData(LivingPageRequest livingPageRequest, Action<string> successCallback, Action<string> failCallback)
    {
        // Only the request's livingPage part is appended, not the whole request object.
        string uri = GetLivingDisplayUri ?? string.Empty;
        if (livingPageRequest != null && livingPageRequest.livingPage != null)
        {
            uri += livingPageRequest.livingPage.ToString();
        }
        Debug.Log("GetLivingPageData:" + uri);
        GetRequest("GetLivingPageData", uri,
            (json) =>
            {
                successCallback?.Invoke(json.ToJson());
            }, failCallback);
    }

    public void GetLivingNoticeData(LivingNoticeRequest livingNoticeRequest, Action<string> successCallback, Action<string> failCallback)
    {
        string uri = GetLivingDisplayUri ?? string.Empty;
        // Here the whole request's ToString is appended, once its livingNoticeComponent is known
        // to be non-null.
        if (livingNoticeRequest != null && livingNoticeRequest.livingNoticeComponent != null)
        {
            uri += livingNoticeRequest.ToString();
        }
        Debug.Log("GetLivingNoticeData:" + uri);
        GetRequest("GetLivingNoticeData", uri,
            (json) =>
            {
                successCallback?.Invoke(json.ToJson());
            }, failCallback);
    }

    public void GetLivingShowData(LivingShowRequest livingShowRequest, Action<string> successCallback, Action<string> failCallback)
    {
        string uri = GetLivingDisplayUri ?? string.Empty;
        // Same pattern as GetLivingNoticeData, gated on livingShowComponent.
        if (livingShowRequest != null && livingShowRequest.livingShowComponent != null)
        {
            uri += livingShowRequest.ToString();
        }
        Debug.Log("GetLivingShowData:" + uri);
        GetRequest("GetLivingShowData", uri,
            (json) =>
            {
                successCallback?.Invoke(json.ToJson());
            }, failCallback);
    }

    public void GetLivingRecommendData(LivingRecommendRequest livingRecommendRequest, Action<string> successCallback, Action<string> failCallback)
    {
        Debug.LogError("000000000");
        // The recommend endpoint plus the request object's text; the body is returned as JSON
        // text.
        string uri = GetLivingRecommendUri ?? string.Empty;
        if (livingRecommendRequest != null)
        {
            uri += livingRecommendRequest.ToString();
        }
        Debug.Log("GetLivingRecommendData:" + uri);
        GetRequest("GetLivingRecommendData", uri,
            (json) =>
            {
                successCallback?.Invoke(json.ToJson());
            }, failCallback);
    }

    public void GetMatchListData(LivingMatchRequest livingMatchRequest, Action<string> successCallback, Action<string> failCallback)
    {
        // The match list endpoint plus the request object's query text; the body is returned as
        // JSON text.
        string uri = GetMatchListUri ?? string.Empty;
        if (livingMatchRequest != null)
        {
            uri += livingMatchRequest.ToString();
        }
        Debug.Log("GetMatchListData:" + uri);
        GetRequest("GetMatchListData", uri,
            (json) =>
            {
                successCallback?.Invoke(json.ToJson());
            }, failCallback);
    }

    public void GetMatchDetailData(string mgdbid,Action<string> successCallback, Action<string> failCallback)
    {
        string uri = GetMatchDetailsUri ?? string.Empty;
        // An empty ID logs an error and returns without either callback. Otherwise the ID is
        // appended directly to the path.
        if (string.IsNullOrEmpty(mgdbid))
        {
            Debug.LogError("MgdbId is NULL");
                return;
        }
        uri += mgdbid;
        Debug.Log("GetMatchDetailData:" + uri);
        GetRequest("GetMatchDetailData", uri,
            (json) =>
            {
                successCallback?.Invoke(json.ToJson());

            }, failCallback);
    }

    public void GetTVChannelData(TVStationChannelRequest tvStationChannelRequest, Action<string> successCallback, Action<string> failCallback)
    {
        // The TV channel endpoint plus the request object's text.
        string uri = GetTVChannelUri ?? string.Empty;
        if (tvStationChannelRequest != null)
        {
            uri += tvStationChannelRequest.ToString();
        }
        Debug.Log("GetTVChannelData:" +uri);
        GetRequest("GetTVChannelData", uri,
            (json) =>
            {
                successCallback?.Invoke(json.ToJson());
            }, failCallback);
    }

    public void GetProgramListData(TVStationProgramListRequest tvStationProgramListRequest, Action<string> successCallback, Action<string> failCallback)
    {
        // The programme list endpoint plus the request object's text.
        string uri = GetProgramListUri ?? string.Empty;
        if (tvStationProgramListRequest != null)
        {
            uri += tvStationProgramListRequest.ToString();
        }
        Debug.Log("GetProgramListData:" + uri);
        GetRequest("GetProgramListData", uri,
            (json) =>
            {
                successCallback?.Invoke(json.ToJson());

            }, failCallback);
    }

    public void GetMgdbIdInfoData(MgdbIdInfoRequest mgdbIdInfoRequest, Action<string> successCallback, Action<string> failCallback)
    {
        // The basic-data endpoint plus the request object's text.
        string uri = GetMgdbIdInfoUri ?? string.Empty;
        if (mgdbIdInfoRequest != null)
        {
            uri += mgdbIdInfoRequest.ToString();
        }
        Debug.Log("GetMgdbIdInfoData" + uri);
        GetRequest("GetMgdbIdInfoData", uri,
            ( json) =>
            {
                successCallback?.Invoke(json.ToJson());
            }, failCallback);
    }

    #endregion

    #region 获取预售价格

    /// <summary>
    /// 获取预售价格
    /// </summary>
    /// <param name="successCallback"></param>
    /// <param name="failCallback"></param>
    public void GetSalesPrice(GetSalesPricingRequest request, Action<JsonData> successCallback,
        Action<string> failCallback = null)
    {
        // Pricing query without extra headers.
        string url = SalesPriceUri ?? string.Empty;
        if (request != null)
        {
            url += request.ToString();
        }
        // successCallback already has the JsonData signature, so it is passed straight to the
        // unwrapping GET overload.
        GetRequest("GetSalesPrice", url, successCallback, failCallback);
    }

    /// <summary>
    /// Posts an order body through the threaded PostRequest with the login headers when a token
    /// exists. The raw response text comes back via MessageCenter.
    /// </summary>
    public void CreateOrder(string userToken, string userid, string body, Action<string> successCallback,
        Action<string> failCallback = null)
    {
        var url = CreateOrderUri ?? string.Empty;
        LoginBusiness loginBusiness =
            Singleton<BusinessManager>.Instance.GetBusiness<LoginBusiness>(BusinessName.LoginBusiness);

        Dictionary<string, string> headerDic = new Dictionary<string, string>();
        headerDic.Add("APP-VERSION-CODE", "25000301");
        headerDic.Add("appVersion", "25000301");
        headerDic.Add("clientId", clientId);
        headerDic.Add("channel", GlobalConstant.CHANNEL);
        headerDic.Add("SDKCEId", GlobalConstant.CLIEND_ID);
        headerDic.Add("X-UP-CLIENT-CHANNEL-ID",
            Singleton<SDKEnvironment>.Instance.GetSettingsEnvironment().GetChannelId());
        headerDic.Add("BUSS_ID", Guid.NewGuid().ToString());
        // The order calls send GlobalConstant.APP_ID as appId, not the AppId constant used
        // elsewhere.
        headerDic.Add("appId", GlobalConstant.APP_ID);
        headerDic.Add("terminalId", "android");

        if (loginBusiness.SecondaryToken != null)
        {
            headerDic.Add("clientProvinceCode", loginBusiness.SecondaryToken.userInfo.areaId);
            headerDic.Add("clientCityId", loginBusiness.SecondaryToken.userInfo.cityId);
            headerDic.Add("userToken", loginBusiness.SecondaryToken.userInfo.userToken);
            headerDic.Add("userId", loginBusiness.SecondaryToken.userInfo.userId);
            headerDic.Add("mobile", loginBusiness.SecondaryToken.userInfo.mobile);
            headerDic.Add("sign", loginBusiness.SecondaryToken.sign);
            headerDic.Add("userInfo", JsonUtility.ToJson(loginBusiness.SecondaryToken.userInfo));
        }


        PostRequest(url, headerDic, body, successCallback, failCallback);
        // This log line runs right after the worker thread starts, before any response arrives.
        Debug.Log($"PostRequest CreateOrder ,userid:{userid}，requestUrl{url}");
    }

    /// <summary>
    /// 获取预支付订单信息
    /// </summary>
    /// <param name="successCallback"></param>
    /// <param name="failCallback"></param>
    public void CheckOrder(CheckOrderInfoRequest request, Action<JsonData> successCallback,
        Action<string> failCallback = null)
    {
        // The request object's ToString is appended to CheckOrderUri, which ends in a slash.
        string url = CheckOrderUri ?? string.Empty;
        if (request != null)
        {
            url += request.ToString();
        }

        LoginBusiness loginBusiness =
            Singleton<BusinessManager>.Instance.GetBusiness<LoginBusiness>(BusinessName.LoginBusiness);

        Dictionary<string, string> headerDic = new Dictionary<string, string>();
        headerDic.Add("APP-VERSION-CODE", "25000301");
        headerDic.Add("appVersion", "25000301");
        headerDic.Add("clientId", clientId);
        headerDic.Add("channel", GlobalConstant.CHANNEL);
        headerDic.Add("SDKCEId", GlobalConstant.CLIEND_ID);
        headerDic.Add("X-UP-CLIENT-CHANNEL-ID",
            Singleton<SDKEnvironment>.Instance.GetSettingsEnvironment().GetChannelId());
        headerDic.Add("BUSS_ID", Guid.NewGuid().ToString());
        headerDic.Add("appId", GlobalConstant.APP_ID);
        headerDic.Add("terminalId", "android");

        if (loginBusiness.SecondaryToken != null)
        {
            headerDic.Add("clientProvinceCode", loginBusiness.SecondaryToken.userInfo.areaId);
            headerDic.Add("clientCityId", loginBusiness.SecondaryToken.userInfo.cityId);
            headerDic.Add("userToken", loginBusiness.SecondaryToken.userInfo.userToken);
            headerDic.Add("userId", loginBusiness.SecondaryToken.userInfo.userId);
            headerDic.Add("mobile", loginBusiness.SecondaryToken.userInfo.mobile);
            headerDic.Add("sign", loginBusiness.SecondaryToken.sign);
            headerDic.Add("userInfo", JsonUtility.ToJson(loginBusiness.SecondaryToken.userInfo));
        }

        // Headers plus a JsonData callback select the unwrapping GET overload that takes headers.
        GetRequest("CheckOrder", url, headerDic, successCallback, failCallback);
    }

    #endregion

    #region 魔百盒  云电影  更多 热推爆款  二级页面

    //        获取云电影分页分类
    public void GetCloudMovieLevelOnePage(Action<List<MoreWonderfulLevelOnePageData>> successCallback, Action<string> failCallback = null)
    {
        // Same two-step flow as GetMoreWonderfulLevelOnePage, but the JSON is turned into typed
        // classes with Unity's JsonUtility.
        var url = PageUri + CloudMovieNavID;
        GetRequest("GetCloudMovieLevelOnePage", url, (body) =>
        {
            // The body is re-serialized to text so JsonUtility can map it onto MovieData. Only
            // fields that class declares are filled.
            var id = JsonUtility.FromJson<MovieData>(body.ToJson()).groups[0].components[0].id;
            GetResloveCloudMovieLevelOnePage(id, successCallback, failCallback);
        }, failCallback);
    }


    //获取解析的魔百盒  云电影 更多数据1

    private void GetResloveCloudMovieLevelOnePage(string pageID, Action<List<MoreWonderfulLevelOnePageData>> successCallback, Action<string> failCallback = null)
    {
        var url = CompUri + pageID;
        GetRequest("GetResloveCloudMovieLevelOnePage", url, (body) =>
        {
            // The component reply is mapped onto FristLevalResop, and its items become level-one
            // tabs.
            FristLevalResop list = JsonUtility.FromJson<FristLevalResop>(body.ToJson());
            // totalCount is compared as text, so only the exact string "0" stops here, without a
            // callback.
            if (list.totalCount == "0")
            {
                return;
            }

            List<MoreWonderfulLevelOnePageData> datas = new List<MoreWonderfulLevelOnePageData>();

            for (int i = 0; i < list.data.Count; i++)
            {
                datas.Add(new MoreWonderfulLevelOnePageData
                {
                    id = list.data[i].action.@params.path,
                    name = list.data[i].name,
                    loaction = list.data[i].action.@params.location,
                    actionType = list.data[i].action.type,
                });
            }
            successCallback?.Invoke(datas);
        }, failCallback);
    }

    //获取云电影  分页分类 更多数据2
    public void GetCloudMovieLevelTwoPage(string pageID, Action<List<MoreWonderfulLevelTwoPageData>> successCallback, Action<string> failCallback = null)
    {
        var url = PageUri + pageID;
        GetRequest("GetCloudMovieLevelTwoPage", url, (body) =>
        {
            List<MoreWonderfulLevelTwoPageData> datas = new List<MoreWonderfulLevelTwoPageData>();
            // The typed page is read once, and every entry comes from its first group.
            var component = JsonUtility.FromJson<MovieData>(body.ToJson());
            for (int i = 0; i < component.groups[0].components.Count; i++)
            {
                datas.Add(new MoreWonderfulLevelTwoPageData()
                {
                    id = component.groups[0].components[i].id,
                    name = component.groups[0].components[i].name,
                    groupId = component.groups[0].id,
                    location = CloudMovieNavID + "#" + component.groups[0].components[i].location
                });
            }
            successCallback?.Invoke(datas);
        }, failCallback);
    }

    //获取云电影  分页分类  更多 三级数据
    public void GetCloudMovieLevelPageContent(string pageID, Action<List<ContentData>> successCallback, Action<string> failCallback = null)
    {
        var url = CompUri + pageID;
        GetRequest("GetCloudMovieLevelPageContent", url, (body) =>
        {
            // totalCount "0" gives an empty list. Otherwise every item in data becomes a
            // ContentData.
            var detailInfo = JsonUtility.FromJson<MovieDetailInfo>(body.ToJson());
            if (detailInfo.totalCount == "0")
            {
                successCallback?.Invoke(new List<ContentData>()); return;
            }

            var datas = new List<ContentData>();
            for (int i = 0; i < detailInfo.data.Count; i++)
            {
                // Required fields come from the typed object. The optional tip and subTxt fields
                // are read from the raw body at the same index, which works because both views
                // come from the same array.
                datas.Add(new ContentData
                {
                    id = detailInfo.data[i].pID,
                    name = detailInfo.data[i].name,
                    assetId = detailInfo.data[i].assetID,
                    programTypeV2 = detailInfo.data[i].programTypeV2,
                    picture_H_high = detailInfo.data[i].h5pics.highResolutionH,
                    picture_H_low = detailInfo.data[i].h5pics.lowResolutionH,
                    picture_V_high = detailInfo.data[i].h5pics.highResolutionV,
                    picture_V_low = detailInfo.data[i].h5pics.lowResolutionV,
                    tip_code = body["data"][i].Keys.Contains("tip") ? (body["data"][i]["tip"].Keys.Contains("code") ? (string)body["data"][i]["tip"]["code"] : "") : "",
                    tip_msg = body["data"][i].Keys.Contains("tip") ? (body["data"][i]["tip"].Keys.Contains("msg") ? (string)body["data"][i]["tip"]["msg"] : "") : "",
                    location = detailInfo.data[i].action.@params.location,
                    leftDownConnerText = body["data"][i].Keys.Contains("subTxt") ? (body["data"][i]["subTxt"].Keys.Contains("txt") ? (string) body["data"][i]["subTxt"]["txt"] : "") : "",
                    leftDownLabType = body["data"][i].Keys.Contains("subTxt") ? (body["data"][i]["subTxt"].Keys.Contains("subTxtStyle") ? (string) body["data"][i]["subTxt"]["subTxtStyle"] : "") : ""
                });
            }
            successCallback?.Invoke(datas);
        }, failCallback);
    }
    #endregion

    #region 网络请求
    /// <summary>
    /// Convenience overload that sends no extra headers.
    /// </summary>
    private void GetRequest(string tag, string uri, Action<JsonData> bodyJson, Action<string> failCallback)
    {
        GetRequest(tag, uri, new Dictionary<string, string>(), bodyJson, failCallback);
    }



    /// <summary>
    /// Main GET path. A transport failure passes the HTTP status code. A reply whose top-level code
    /// is not "200" passes that code. A missing or null body passes a fixed "no valid data"
    /// message. Otherwise only the body object reaches bodyJson.
    /// </summary>
    private void GetRequest(string tag, string uri, Dictionary<string, string> headerDic, Action<JsonData> bodyJson, Action<string> failCallback)
    {
        Debug.LogFormat("{0} request:{1}", tag, uri);

        var request = new HTTPRequest(new Uri(uri), HTTPMethods.Get, (q, p) =>
        {
            LogUtils.LogFormat("{0} response:{1}", tag, p.DataAsText);
            if (p.IsSuccess)
            {
                JsonData json = JsonMapper.ToObject(p.DataAsText);
                var errorCode = json["code"];
                // The code is compared as text, so a numeric 200 and the string "200" both pass.
                // "401" goes to failCallback as "401".
                if (errorCode.ToString()!="200")
                {
                    failCallback?.Invoke(errorCode.ToString());
                    return;
                }
                // A reply with a success code but no body is still reported as a failure.
                if (!json.Keys.Contains("body"))
                {
                    Debug.LogErrorFormat("{0} response fail:NotContain Body Json", tag);
                    failCallback?.Invoke("无有效数据");
                    return;
                }

                if (json["body"] == null)
                {
                    Debug.LogErrorFormat("{0} response fail:Body Json Is Null", tag);
                    failCallback?.Invoke("无有效数据");
                    return;
                }
                bodyJson?.Invoke(json["body"]);

            }
            else
            {
                Debug.LogErrorFormat("{0} response fail:[{1}]{2}", tag, p.StatusCode, p.Message);
                // Transport failures report the numeric status code as text, unlike the raw-text
                // overload, which reports the message.
                failCallback?.Invoke(p.StatusCode.ToString());
            }
        });

        // Turns off BestHTTP's alternate TLS implementation for these requests.
        request.UseAlternateSSL = false;
        if (headerDic != null)
        {
            // Collects the header names into one comma-separated line for the log. Header values
            // are added to the request but not logged.
            string header="";
            foreach (var info in headerDic)
            {
                Debug.LogFormat("{0} request:add header {1}", tag, info.Key);
                header = header + info.Key + ",";
                request.AddHeader(info.Key, info.Value);
            }

            if (!string.IsNullOrEmpty(header))
            {
                Debug.Log(header);
            }
        }
        request.Send();
    }

    /// <summary>
    /// POST through BestHTTP that unwraps the body like the GET path. The outcome depends on a
    /// non-null body being present, not on the code value.
    /// </summary>
    private void PostRequest(string tag, string uri, Dictionary<string, string> headerDic, string body, Action<JsonData> bodyJson, Action<string> failCallback)
    {
        Debug.LogFormat("{0} request:{1}", tag, uri);
        var request = new HTTPRequest(new Uri(uri), HTTPMethods.Post, (q, p) =>
        {
            LogUtils.LogFormat("{0} response:{1}", tag, p.DataAsText);
            if (p.IsSuccess)
            {
                JsonData json = JsonMapper.ToObject(p.DataAsText);
                var code = json["code"];
                var message = json["message"];
                var eventTs = json["eventTs"];
                if (!json.Keys.Contains("body"))
                {
                    Debug.LogErrorFormat("{0} response fail:NotContain Body Json", tag);
                    failCallback?.Invoke("无有效数据");
                    return;
                }

                if (json["body"] == null)
                {
                    Debug.LogErrorFormat("{0} response fail:Body Json Is Null", tag);
                    failCallback?.Invoke("无有效数据");
                    return;
                }

                bodyJson?.Invoke(json["body"]);

            }
            else
            {
                Debug.LogErrorFormat("{0} response fail:[{1}]{2}", tag, p.StatusCode, p.Message);
                failCallback?.Invoke(p.Message);
            }
        });

        if (headerDic != null)
        {
            foreach (var info in headerDic)
            {
                Debug.LogFormat("{0} request:add header {1}", tag, info.Key);
                request.AddHeader(info.Key, info.Value);
            }
        }

        Debug.LogFormat("{0} request:add body {1}", tag, body);
    
        // The body string is sent as UTF-8 bytes.
        request.RawData = Encoding.UTF8.GetBytes(body);
        request.Send();
    }

    /// <summary>
    /// GET that hands back the raw response text without parsing or code checks. GetHistoryList,
    /// GetMemberInfo and GetUserInfo use it.
    /// </summary>
    private void GetRequest(string tag, string uri, Dictionary<string, string> headerDic, Action<string> json, Action<string> failCallback = null)
    {
        Debug.LogFormat("{0} request:{1}", tag, uri);

        var request = new HTTPRequest(new Uri(uri), HTTPMethods.Get, (q, p) =>
        {
            LogUtils.LogFormat("{0} response:{1}", tag, p.DataAsText);
            if (p.IsSuccess)
            {
                json?.Invoke(p.DataAsText);
            }
            else
            {
                Debug.LogErrorFormat("{0} response fail:[{1}]{2}", tag, p.StatusCode, p.Message);
                // On failure this overload passes the response message, not the status code.
                failCallback?.Invoke(p.Message);
            }
        });

        if (headerDic != null)
        {
            foreach (var info in headerDic)
            {
                Debug.LogFormat("{0} request:add header {1}", tag, info.Key);
                request.AddHeader(info.Key, info.Value);
            }
        }

        request.Send();
    }

    /// <summary>
    /// Runs NetHelper.PostUrl on a new thread and posts the result as a message, so callbacks run
    /// from MessageCenter's dispatch instead of on the worker thread. Each call starts its own
    /// thread.
    /// </summary>
    public void PostRequest(string url, Dictionary<string, string> headerDic, string body, Action<string> resultCallback, Action<string> errorCallback = null)
    {
        //开启线程
        new Thread(() =>
        {
            //------功能代码----------
            PostResult postResult = NetHelper.PostUrl(url, headerDic, body);
            // A success message carries only resultCallback and an error message only
            // errorCallback, so the handler's calls to both fire just one of them.
            SingletonMono<MessageCenter>.Instance.AddMessage(postResult.error == null
                ? new PostResponseMessage(postResult.GetResult(), resultCallback, null)
                : new PostResponseMessage(postResult.error, null, errorCallback));
        }).Start();//线程要调用执行Start方法
    }

    /// <summary>
    /// Same worker-thread path as PostRequest. NetHelper.DeleteUrl takes the body before the
    /// headers, the reverse of PostUrl, and the reply is wrapped in the same PostResponseMessage
    /// type so the same handler delivers it.
    /// </summary>
    public void DeleteRequest(string url, Dictionary<string, string> headerDic, string body, Action<string> resultCallback, Action<string> errorCallback = null)
    {
        //开启线程
        new Thread(() =>
        {
            //------功能代码----------
            DeleteResult deleteResult = NetHelper.DeleteUrl(url,body, headerDic);
            SingletonMono<MessageCenter>.Instance.AddMessage(deleteResult.error == null
                ? new PostResponseMessage(deleteResult.GetResult(), resultCallback, null)
                : new PostResponseMessage(deleteResult.error, null, errorCallback));
        }).Start();//线程要调用执行Start方法
    }
    
    #endregion
    #region 消息模块


    /// <summary>
    /// Receives the messages queued by PostRequest and DeleteRequest. The message carries the
    /// result text and whichever callback applies.
    /// </summary>
    void OnGetPostResponseMessage(AbstractMessage message)
    {

        if (message.messageName == "POST_RESPONSE")
        {
            // The registration is for "POST_RESPONSE", and both senders post PostResponseMessage,
            // so the cast matches those messages.
            PostResponseMessage postResponseMessage = message as PostResponseMessage;
            string result = postResponseMessage.result;
            var onSuccess = postResponseMessage.onSuccess;
            onSuccess?.Invoke(result);
            // On success onError is null, and on failure onSuccess is null, so exactly one of
            // these two lines calls back.
            postResponseMessage.onError?.Invoke(result);
        }

    }
    #endregion 消息模块


    #region 魔百盒校园云电影 热推爆款 ，获取云教室分页分类
    /// <summary>
    /// 获取云教室分页分类
    /// </summary>
    /// <param name="successCallback"></param>
    /// <param name="failCallback"></param>
    public void GetCloudOnSchoollOnePage(Action<List<MoreWonderfulLevelOnePageData>> successCallback, Action<string> failCallback = null)
    {
        // Reuses GetMoreWonderfulLevelOnePage2 for the second step, so the campus page's tabs come
        // back in the same shape as the MoreWonderful tabs.
        var url = PageUri + CloudOnSchoolNavID;
        GetRequest("GetCloudOnSchoolOnePage", url, (body) =>
        {
            var id = (string)body["groups"][0]["components"][0]["id"];
            GetMoreWonderfulLevelOnePage2(id, successCallback, failCallback);
        }, failCallback);
    }
    #endregion
}

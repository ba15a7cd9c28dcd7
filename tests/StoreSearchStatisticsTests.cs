/*
 * Checks the search and app-store businesses against the in-process stub server. Each test writes
 * an answer file with World.Serve, sends a request through a business or HTTPController, and then
 * runs frames with World.RunUntilAnswered until a captured callback or event value shows up. The
 * constructor starts the app and subscribes to Unity's log stream, the search total-page event and
 * the store page-count event. Dispose removes those handlers, so the shared businesses keep no
 * handler from an earlier test instance. The exposure test reads its results from captured log
 * lines rather than from a callback.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using cool.jalrenor.vrplayer.Jalrizo.Network.GetReqTest;
using IxbeTiaNet.Log.UITools.Search.GetReqTest;
using IxvoRa.Class;
using LitJson;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;
using Card = WelvoZa.ComponentDataModel;

namespace Tests;

public class StoreSearchStatisticsTests : IDisposable
{
    /// <summary>
    /// logs gets every Unity log message, and totals gets each answer text raised through
    /// OnGetTotalPageCount, which Body later parses.
    /// </summary>
    readonly List<string> logs = new(), totals = new();
    /// <summary>
    /// Starts at -1 so the page-list test's wait on pages &gt;= 0 can tell "not reported yet" from
    /// a real count of 0.
    /// </summary>
    int pages = -1;
    static SearchBusiness Search => World.Business<SearchBusiness>(BusinessName.SearchBusiness);
    static AppStoreBusiness Store => World.Business<AppStoreBusiness>(BusinessName.AppStoreBusiness);

    public StoreSearchStatisticsTests()
    {
        World.StartApp();
        Application.logMessageReceived += OnLog;
        Search.OnGetTotalPageCount += totals.Add;
        Store.OnGetAppsPages += OnPages;
    }

    public void Dispose()
    {
        Application.logMessageReceived -= OnLog;
        Search.OnGetTotalPageCount -= totals.Add;
        Store.OnGetAppsPages -= OnPages;
    }

    /// <summary>
    /// The exposure test takes the same lock when it reads the list.
    /// </summary>
    void OnLog(string message, string stack, LogType type) { lock (logs) logs.Add(message); }
    void OnPages(int count) => pages = count;
    // Read as the search window reads an answer: LitJson, from "body".
    static T Body<T>(string answer) => JsonMapper.ToObject<T>(JsonMapper.ToObject(answer)["body"].ToJson());

    [Fact]
    public void SearchAndSuggestReachTheServerAndTheirResultsParse()
    {
        // A body with totalPage 3, one highlight and a single content entry, read back in full
        // below.
        World.Serve("search/vr/search", "{\"code\":\"200\",\"body\":{\"totalPage\":3,\"highLightList\":[\"deep\"]," +
            "\"contentInfoList\":[{\"shortMediaAsset\":{\"name\":\"Deep Sea\",\"isLong\":1}}]}}");
        World.Serve("search/vr/suggest", "{\"code\":\"200\",\"body\":{\"suggestList\":[\"Deep Sea\",\"Deep Space\"]}}");
        string suggested = null;
        // With true, the answer is raised through OnGetTotalPageCount, which is how totals gets
        // its entry.
        Search.Search(new SearchRequest { keyword = "deep" }, true);
        Search.AssociateSearch(new SuggestRequest { k = "deep" }, r => suggested = r);
        // Waits for both the event and the suggest callback, which arrive in real time from worker
        // threads.
        World.RunUntilAnswered(() => totals.Count > 0 && suggested != null);

        SearchResponse result = Body<SearchResponse>(totals[0]);
        Assert.Equal((3, "deep"), (result.totalPage, result.highLightList[0]));
        PortalContentVO asset = Assert.Single(result.contentInfoList).shortMediaAsset;
        Assert.Equal(("Deep Sea", 1), (asset.name, asset.isLong));
        Assert.Equal(new[] { "Deep Sea", "Deep Space" }, Body<SuggestResponse>(suggested).suggestList);
    }

    [Fact]
    public void APageSearchAnswersOnlyItsCallbackAndAMissingHotWordListFails()
    {
        World.Serve("search/vr/search", "{\"code\":\"200\",\"body\":{\"totalPage\":0}}");
        string page = null, failed = null, words = null;
        // With false and a callback, the answer goes only to the callback, so totals stays empty
        // below.
        Search.Search(new SearchRequest { keyword = "zzz", pageNum = "2" }, false, r => page = r);
        World.RunUntilAnswered(() => page != null);
        Assert.Empty(totals);
        // A body with no contentInfoList leaves the parsed list null, not empty.
        Assert.Null(Body<SearchResponse>(page).contentInfoList);

        // File.Delete ignores a missing file, so the stub ends up with no hot-word answer
        // whichever test ran first; the failure callback then receives "404" and the success
        // callback never runs.
        File.Delete(Path.Combine(World.ServerDir, "search", "hotword.json"));
        HTTPController.Instance.SearchHotWord(new HotwordRequest(), r => words = r, e => failed = e);
        World.RunUntilAnswered(() => failed != null);
        Assert.Equal(("404", null), (failed, words));
    }

    [Fact]
    public void AppStorePageListGivesItsPageCountAndItsApps()
    {
        // The second record has no price or versionCode, which shows how missing fields come
        // through.
        World.Serve("vr-appstore/appBaseInfo/pagelist", "{\"code\":\"200\",\"body\":{\"pages\":2,\"records\":[" +
            "{\"appId\":7,\"name\":\"Ocean VR\",\"price\":1.5,\"versionCode\":12},{\"appId\":8,\"name\":\"Math Lab\"}]}}");
        var request = new AppStorePagelistRequest { type = "EDUCATION", deviceName = CommonUtils.GetDeviceName() };
        AppStorePagelistResponse list = null;
        // The listing's page count, then one page's apps, as the store window asks them.
        HTTPController.Instance.GetAppPageList(request, Store.GetAppPageListCallBack);
        // Called with the same request, it brings one page's records to the lambda as LitJson
        // data, which is written back out as text and mapped to the response type.
        Store.GetAppPageListCellCallBack(request, json => list = JsonMapper.ToObject<AppStorePagelistResponse>(json.ToJson()), null);
        // pages is set only when OnGetAppsPages fires from GetAppPageListCallBack.
        World.RunUntilAnswered(() => pages >= 0 && list != null);

        Assert.Equal(2, pages);
        Assert.Equal(new[] { "Ocean VR", "Math Lab" }, list.records.Select(a => a.name));
        // The price 1.5 arrives as a decimal, and the versionCode missing from the second record
        // reads as null.
        Assert.Equal((1.5m, 12, null), (list.records[0].price, list.records[0].versionCode, list.records[1].versionCode));
    }

    [Fact]
    public void ARelatedAppWithoutAPriceStillReachesTheDetailPage()
    {
        // A free app's newest-version record carries no price.
        World.Serve(new Uri(HTTPController.AppStoreGetAppVersionInfoUri).AbsolutePath,
            "{\"code\":\"200\",\"body\":[{\"appId\":9,\"name\":\"Sky Free\",\"feeType\":\"FREE\",\"packageId\":31}]}");
        cool.jalrenor.vrplayer.Jalrizo.Network.GetReqTest.Record related = null;
        Action<cool.jalrenor.vrplayer.Jalrizo.Network.GetReqTest.Record> onRelated = r => related = r;
        // The handler is attached before the request and detached in finally, so the shared store
        // business never keeps this test's local.
        Store.SetRelatedRecord += onRelated;
        try
        {
            var request = new AppStoreGetAppNewVersionInfoRequest { appIds = new List<string> { "9" }, deviceName = CommonUtils.GetDeviceName() };
            HTTPController.Instance.AppStoreGetAppVersionInfo(request, Store.GetNewestApp);
            World.RunUntilAnswered(() => related != null);
        }
        finally
        {
            Store.SetRelatedRecord -= onRelated;
        }
        // The missing price comes through as 0m, and the record still reaches SetRelatedRecord.
        Assert.Equal(("Sky Free", 31, 0m), (related.name, related.packageId, related.price));
    }

    [Fact]
    public void FirstChannelPageExposesItsGroupAndCardsOnceNotOnEverySetData()
    {
        // Raises both log levels so the exposure events are written as log lines that OnLog
        // captures; they are set back to silent further down.
        LorroLin.MGPLogger.SetLogLevel(LorroLin.IXTALORLogLevel.Info);
        SolvaLin.Info.enableLog(true);
        var manager = Singleton<ChanelWindowBusinessManager>.Instance;
        // A fresh GUID group name keeps this test's log lines apart from any others; the current
        // group name is saved and restored at the end.
        string group = "group-" + Guid.NewGuid().ToString("N"), saved = manager.currentGroupName;
        var groupData = new ChannelGroupData { GroupName = group, location = "nav#" + group };
        manager.Groupdatas.Add(groupData);
        manager.currentGroupName = null;
        var page = UnityEngine.Object.Instantiate(Resources.Load<ChanelWindow_DetailsPage>("ChanelWindow_DetailsPage"));
        var items = new Dictionary<string, List<Card>> { [group] = new List<Card> { NewCard("c-1", 1), NewCard("c-2", 2) } };
        page.SetData(0, items);
        // SetData runs twice on the same data, and the asserts below require a single group
        // exposure and exactly two card exposures.
        page.SetData(0, items);
        UnityEngine.Object.Destroy(page.gameObject);
        // Unity's Destroy takes effect at the end of a frame, so frames run before the group data
        // is removed.
        EngineLoop.Frames(5);
        manager.Groupdatas.Remove(groupData);
        manager.currentGroupName = saved;
        SolvaLin.Info.enableLog(false);
        LorroLin.MGPLogger.SetLogLevel(LorroLin.IXTALORLogLevel.Silent);

        JObject[] sent;
        // Keeps the "CustomEevent" lines that name this group and parses the JSON from the first
        // '{' on.
        lock (logs) sent = logs.Where(l => l.Contains("CustomEevent {") && l.Contains(group)).Select(l => JObject.Parse(l.Substring(l.IndexOf('{')))).ToArray();
        Assert.Equal("nav#" + group, (string)Assert.Single(sent, e => (string)e["type"] == "EXPOSE_DATA")["params"]["location"]);
        JObject[] cards = sent.Where(e => (string)e["type"] == "EXPOSE_PROGRAM_DATA").ToArray();
        Assert.Equal(new[] { "c-1", "c-2" }, cards.Select(e => (string)e["params"]["programId"]));
        Assert.Equal("Card c-2", (string)cards[1]["params"]["programName"]);

        Card NewCard(string id, int index) => new Card
        {
            name = "Card " + id,
            action = new WelvoZa.ActionModel { @params = new WelvoZa.ActionParamModel { contentID = id, index = index, location = "nav#" + group } }
        };
    }

    [Fact]
    public void FeaturedStorePageKeepsItsPageCountBesideItsItemCount()
    {
        // The path is the focus URI plus the hot-recommended nav ID plus /g1/c1, which matches the
        // groupId and compId below.
        World.Serve(new Uri(HTTPController.AppStoreGetFocusStatic + HTTPController.AppstoreHotRecommendedNavID + "/g1/c1").AbsolutePath,
            "{\"code\":\"200\",\"body\":{\"totalPage\":\"3\",\"totalCount\":\"25\",\"data\":[{\"name\":\"Ocean VR\",\"extraData\":{\"url\":\"appid=7\"}}]}}");
        BranchMarkPage page = null;
        HTTPController.Instance.GetAppStoreSelectPageData(new FocusDataRequest { groupId = "g1", compId = "c1" }, p => page = p);
        World.RunUntilAnswered(() => page != null);
        // The string totals "3" and "25" come out as the ints 3 and 25, and appid "7" is taken
        // from the url "appid=7".
        Assert.Equal((3, 25, "7"), (page.totalPage, page.totalCount, Assert.Single(page.branchMarkItems).appid));
    }

    [Fact]
    public void AnAnswerWithAFailureCodeAndABodyOnlyFails()
    {
        // A failure code with a full body still goes only to the failure callback, which receives
        // the code text "500".
        World.Serve("search/hotword", "{\"code\":\"500\",\"body\":{\"hotwordList\":[\"sea\"]}}");
        string failed = null, words = null;
        HTTPController.Instance.SearchHotWord(new HotwordRequest(), r => words = r, e => failed = e);
        World.RunUntilAnswered(() => failed != null);
        Assert.Equal(("500", null), (failed, words));
    }
}

// The start example's second start: the headset home screen (LormeroWindowsController on UICanvas),
// run as `dotnet run --project host -- launcher`. It builds the objects that the home screen and its
// windows find, and the prefab content their code reads.
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static partial class StartScene
{
    /// <summary>Builds the home screen's scene: the canvases (UICanvas holds LormeroWindowsController with
    /// its menus), the input manager, the event system, the timer manager, the message center and what THEATRE finds.</summary>
    public static LormeroWindowsController BuildLauncher()
    {
        LormeroWindowsController prefab = Resources.Load<LormeroWindowsController>("UICanvas");
        prefab.gameObject.AddComponent<Canvas>();
        SettingsBar bar = prefab.topBarBehaviour.settingsBar;
        bar.wifiRssiImgs = Sprites("wifi", 4);
        bar.bluetoothImgs = Sprites("bluetooth", 2);
        bar.controllerImgs = Sprites("controller", 2);
        foreach (SettingsButton button in bar.GetComponentsInChildren<SettingsButton>(true))
            button.backGrounds = new[] { button.gameObject.AddComponent<Image>() };
        DownMenuGroup menu = prefab.downMenuGroup;
        menu.transform.SetParent(prefab.downMenuContainer.transform, false);
        menu.appMenuItem = MenuItems(menu, "HOT_POINT", "MORE_MOVIE", "LIVE_BROADCAST", "CLOUD_MOVICE", "CLOUDONSCHOOL", "UserVideo");
        menu.launcherMenuItem = MenuItems(menu, "ApptStore");
        // The splash prefab (its root holds Slash); its animation's end event calls DestroySelf.
        Resources.Prefabs["UI/Splash/UICanvasSlash"] = "Slash";
        Resources.Load<Splash.Slash>("UI/Splash/UICanvasSlash").gameObject.AddComponent<SplashClip>();
        // The cloud-school buttons are buttons; the scene's click trigger on the CLOUDONSCHOOL item opens their menu.
        CloudOnSchoolBtnControll cloud = prefab.cloudOnSchoolBtnControll;
        foreach (CloudButtonBase button in new CloudButtonBase[] { cloud.cloudOnSchoolButtonLau, cloud.interactiveSchoolBtn, cloud.immerseExpoBtn })
            button.gameObject.AddComponent<Image>().gameObject.AddComponent<Button>();
        menu.appMenuItem[4].gameObject.AddComponent<CloudSchoolMenuTrigger>();
        LauncherWindows();
        SearchWindowPrefab();
        ToastPrefab();
        LormeroWindowsController home = Object.Instantiate(prefab);
        home.name = "UICanvas";
        foreach (string canvas in new[] { "HeadCanvas", "DialogCanvas" })
            new GameObject(canvas, typeof(RectTransform), typeof(Canvas), typeof(CanvasScaler), typeof(GraphicRaycaster));
        new GameObject("EventSystem", typeof(EventSystem), typeof(VlaStandaloneInputModule));
        new GameObject("TimerManager", typeof(TimerManager));
        new GameObject("MessageCenter", typeof(MessageCenter));
        new GameObject("LormeroInputManager", typeof(LormeroInputManager));
        new GameObject("GlobalEvent", typeof(GlobalEvent));
        new GameObject("VoiceManager", typeof(VoiceManager));
        new GameObject("SQLManager", typeof(SQLManager));
        TheatreStart();
        return home;
    }

    /// <summary>A click as the event system sends it: pointer down, up and click to every pointer handler on the
    /// object (its Button and Toggle among them). Tells whether any took it.</summary>
    public static bool PointerClick(GameObject target)
    {
        var pointer = new PointerEventData(EventSystem.current) { button = PointerEventData.InputButton.Left };
        return ExecuteEvents.Execute(target, pointer, ExecuteEvents.pointerDownHandler)
            | ExecuteEvents.Execute(target, pointer, ExecuteEvents.pointerUpHandler)
            | ExecuteEvents.Execute(target, pointer, ExecuteEvents.pointerClickHandler);
    }

    /// <summary>The windows' prefab content that the blank placeholders lack.</summary>
    private static void LauncherWindows()
    {
        // HOT_POINT: the carousel's cell prefab with its three layouts' tiles (1+5, 1+1, 4+4).
        MarqueeGroup marquee = Resources.Load<HotPointWindow>("Window/HotPointWindow").marqueeGroup;
        Object.DestroyImmediate(marquee.marqueeCellPrefab.gameObject, true);
        HotPointMarqueeCell cell = Resources.Load<HotPointMarqueeCell>("HotPointMarqueeCell");
        cell.itemArray = Slots<HotPointMarqueeItem>(cell.transform, 6);
        cell.itemArray_onePlusOne = Slots<HotPointMarqueeItem>(cell.transform, 2);
        cell.itemArray_FourPlusFour = Slots<HotPointMarqueeItem>(cell.transform, 8);
        marquee.marqueeCellPrefab = cell;
        // LIVE_BROADCAST: the LIVE现场 cards (the appointment window's anchor with them).
        LivePrefabs();
        // APP_STORE: the category toggles (with their on/off looks) in a toggle group, the apps carousel's cell
        // and its app item (icon and name).
        AppStoreWindow store = Resources.Load<AppStoreWindow>("Window/AppStoreWindow");
        store.typeParent.gameObject.AddComponent<ToggleGroup>();
        foreach (Toggle type in new[] { store.AppStoreSelectPageHeadCategoryItem, store.AppStoreApplyHeadCategoryItem, store.AppStoreGameHeadCategoryItem, store.AppStoreEductionHeadCategoryItem })
        {
            AppStoreHeadCategoryItem looks = type.gameObject.AddComponent<AppStoreHeadCategoryItem>();
            looks.ActiveType = new GameObject("ActiveType", typeof(RectTransform));
            looks.UnActiveType = new GameObject("UnActiveType", typeof(RectTransform));
            looks.ActiveType.transform.SetParent(type.transform, false);
            looks.UnActiveType.transform.SetParent(type.transform, false);
        }
        AppStoreMarqueeCell apps = Resources.Load<AppStoreMarqueeCell>("AppStoreMarqueeCell");
        Part("Icon", apps.itemPrefab.transform, typeof(RawImage));
        Part("Name", apps.itemPrefab.transform, typeof(Text));
        SetCell(store.marqueeGroup, apps);
        // APP_Details: the named parts its Awake finds and its six state panels (buy, free download, downloading,
        // open, update paused, updating).
        DetailsWindow details = Resources.Load<DetailsWindow>("Window/DetailsWindow");
        foreach (string name in new[] { "ExitButton", "AppmangerButton", "RefreshRelatedDataButton" }) Part(name, details.transform);
        Part("AppStoreDetailRawImageScrollbar", details.transform, typeof(Scrollbar));
        details.AppStoreDetailRawImageParent.gameObject.AddComponent<GridLayoutGroup>();
        Part("AdditionMoreDecContent", details.AdditionMoreDec.transform);
        Part("AdditionMoreDecContentScrollbarVertical", details.AdditionMoreDec.transform, typeof(Scrollbar));
        string[] states = { "OnSale", "FreeDown", "Downloading", "Open", "UpdatePaused", "Updating" };
        for (int i = 0; i < states.Length; i++) details.State[i] = Part(states[i], details.transform);
        Part("ContinueUpdateDownloadingButton", details.State[4].transform);
        Part("PausUpdateDownloadingButton", details.State[5].transform);
        Part("CurUpdateDownloadMb", details.State[5].transform, typeof(Text));
        Part("TotalUpdateNeedDownloadMb", details.State[5].transform, typeof(Text));
        Part("UpdateDownProgress", details.State[5].transform, typeof(Image));
        foreach (GameObject blank in new[] { details.RecommendPerfab, details.AppStoreDetailRawImagePerfab, details.AppStoreTypeItem }) Object.DestroyImmediate(blank, true);
        details.RecommendPerfab = Resources.Load<AppStoreRelatedDataItem>("AppStoreRelatedDataItem").gameObject;
        details.AppStoreDetailRawImagePerfab = Resources.Load<AppStoreDetailRawImage>("AppStoreDetailRawImage").gameObject;
        details.AppStoreTypeItem = Resources.Load<AppStoreCategoryItem>("AppStoreCategoryItem").gameObject;
        for (int i = 0; i < details.RecommendStarts.Length; i++) details.RecommendStarts[i] = Part("RecommendStart", details.transform);
        // UserVideo: the record menu's two buttons (downloads, history).
        UserVideoWindow userVideo = Resources.Load<UserVideoWindow>("Window/UserVideoWindow");
        userVideo.recordGroup.groupBtns = Slots<RecordGroupItem>(userVideo.recordGroup.transform, 2);
        userVideo.UserPlayVideoGroup.item.itemNameText.gameObject.AddComponent<ContentSizeFitter>();
        // Its downloads list: the cell builds an item (or a series item) per download.
        DownloadMarqueeCell downloads = Resources.Load<DownloadMarqueeCell>("DownloadMarqueeCell");
        downloads.itemPrefab = Resources.Load<DownloadMarqueeItem>("DownloadMarqueeItem").gameObject;
        downloads.SerialItemPrefab = Resources.Load<DownloadSerialVideoMarqueeItem>("DownloadSerialVideoMarqueeItem").gameObject;
        SetCell(userVideo.downloadMarqueeGroup, downloads);
        // Its history list: the cell builds an item per record.
        HistoryMarqueeCell history = Resources.Load<HistoryMarqueeCell>("HistoryMarqueeCell");
        history.itemPrefab = Resources.Load<HistoryMarqueeItem>("HistoryMarqueeItem").gameObject;
        SetCell(userVideo.historyMarqueeGroup, history);
        // SEARCH (the headset layout): a hot word's two rank looks (rose, fell); the history chips (search history
        // items) in two rows; the results carousel's cell builds result tiles.
        SearchWindow search = Resources.Load<SearchWindow>("Window/SearchWindow");
        search.HotSearchItem.RankSprites.AddRange(Sprites("rank", 2));
        HistoryRows(search.MultilineLayoutGroup, Resources.Load<SearchHistoryItem>("SearchHistoryItem").gameObject);
        SearchMovieMarqueeCell results = Resources.Load<SearchMovieMarqueeCell>("SearchMovieMarqueeCell");
        results.itemPrefab = Resources.Load<SearchMovieMarqueeItem>("SearchMovieMarqueeItem").gameObject;
        SetCell(search.ResourcemarqueeGroup, results);
        // MORE_MOVIE, MOREFILTER, CLOUD_MOVICE, CLOUDONSCHOOL: their cell prefab builds tiles from one tile prefab.
        SetCell(Resources.Load<MoreMovieWindow>("Window/MoreMovieWindow").marqueeGroup, Resources.Load<CloudOnSchoolMarqueeCell>("MoreMovieMarqueeCell"));
        MoreFilterPrefab();
        SetCell(Resources.Load<CloudMovieWindow>("Window/CloudMovieWindow").marqueeGroup, Resources.Load<CloudOnSchoolMarqueeCell>("CloudOnSchoolMarqueeCell"));
        SetCell(Resources.Load<CloudOnSchoolWindow>("Window/CloudOnSchoolWindow").marqueeGroup, Resources.Load<CloudOnSchoolMarqueeCell>("CloudOnSchoolMarqueeCell"));
    }

    /// <summary>The more-filter page's carousel cell (the launcher's MOREFILTER, the app's 全部影片 card).</summary>
    private static void MoreFilterPrefab() =>
        SetCell(Resources.Load<MoreFilterWindow>("Window/MoreFilterWindow").marqueeGroup, Resources.Load<CloudOnSchoolMarqueeCell>("MoreMovieMarqueeCell"));

    /// <summary>A carousel's cell prefab, in place of the blank one; a cell building its tiles from itemPrefab gets
    /// the tile prefab (of the class named as the field's callers use it).</summary>
    private static void SetCell(MarqueeGroup marquee, MarqueeCellBase cell)
    {
        Object.DestroyImmediate(marquee.marqueeCellPrefab.gameObject, true);
        marquee.marqueeCellPrefab = cell;
        if (cell is CloudOnSchoolMarqueeCell tiles) tiles.itemPrefab = Resources.Load<MoreMovieMarqueeItem>("MoreMovieMarqueeItem").gameObject;
    }

    /// <summary>COUNT copies of the prefab of class T under PARENT.</summary>
    private static T[] Slots<T>(Transform parent, int count) where T : Component
    {
        var slots = new T[count];
        for (int i = 0; i < count; i++)
        {
            slots[i] = Object.Instantiate(Resources.Load<T>(typeof(T).Name), parent);
            if (slots[i] is Selectable || slots[i].GetComponent<Button>() != null) slots[i].gameObject.AddComponent<Image>();
        }
        return slots;
    }

    /// <summary>Bottom menu items (a button drawn by an image) under the menu, named as given.</summary>
    private static DownMenuItem[] MenuItems(DownMenuGroup menu, params string[] names)
    {
        var items = new DownMenuItem[names.Length];
        for (int i = 0; i < names.Length; i++)
        {
            items[i] = Object.Instantiate(Resources.Load<DownMenuItem>("DownMenuItem"), menu.transform);
            items[i].gameObject.AddComponent<Image>();
            items[i].name = names[i];
        }
        return items;
    }
}

/// <summary>The splash prefab's animation: the end event of its 3 s clip calls Slash.DestroySelf.</summary>
public class SplashClip : MonoBehaviour
{
    private void Start() => Invoke(nameof(End), 3f);
    private void End() => GetComponent<Splash.Slash>().DestroySelf();
}

/// <summary>The CLOUDONSCHOOL item's click trigger in the scene (after its button's own handler): it calls
/// CloudOnSchoolBtnControll.CloudOnSchoolClick, which shows or hides the cloud-school menu.</summary>
public class CloudSchoolMenuTrigger : MonoBehaviour
{
    private System.Collections.IEnumerator Start()
    {
        yield return null; // after the menu's own listener, added in the home screen's Start
        CloudOnSchoolBtnControll menu = LormeroWindowsController.Instance.cloudOnSchoolBtnControll;
        GetComponent<Button>().onClick.AddListener(() => typeof(CloudOnSchoolBtnControll)
            .GetMethod("CloudOnSchoolClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(menu, null));
    }
}

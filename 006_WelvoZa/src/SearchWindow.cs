/*
 * Drives a search window in two layouts. In launcher mode, a state machine switches between a
 * search panel (keyboard input, hot words that refresh on a timer, and a local SQL search history)
 * and a resource panel that pages results into a marquee, one search request per page. In the
 * other mode, the window hooks an input field to suggestion and search requests and swaps between
 * input, result and no-result panels. Both states share the window's buttons, keyboards and voice
 * component: each state wires its listeners on enter and drops them on exit, so only the active
 * state reacts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using IxbeTiaNet.Log.UITools.Search.GetReqTest;
using DG.Tweening;
using LitJson;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using VRKeyboard.Utils;
using IxvoRa.Class;

public class SearchWindow : WindowBase
{
public GameObject SearchPanel;
public GameObject SearchResourcePanel;
public GameObject SearchVoicePanel;
public Button CleanAllHistoryBtn;
public Button HistoryManagerBtn;
public Button ExitDeleteManagerBtn;
public SearchHistoryItem SearchHistoryItem;
public HotSearchItem HotSearchItem;
public Transform HotSearchParent;
public Button ExitSearch;
public LormeroInputTextField LormeroInputTextField;
public KeyboardManager keyboard;
public PageID previouPageId;
public MultilineLayoutGroup MultilineLayoutGroup;
public GameObject MessageBox;
public Button ConfirmClearHistoryBtn;
public Button CancelClearHistoryBtn;
public Button VoiceBtn;
public Button ResourceVoiceBtn;
public VoiceComponent VoiceComponent;

public MarqueeGroup ResourcemarqueeGroup;

public Text ResourceSearchCount;
public Text ResourceSearchStr;
public Button ResourceExitSearch;
public LormeroInputTextField ResourceLormeroInputTextField;
public KeyboardManager Resourcekeyboard;

/// <summary>
/// Drives the periodic hot-word refresh: UpdateHotWordSearch polls it once a second and restarts it
/// after each refresh.
/// </summary>
public Timer timer = new Timer(1000, int.MaxValue);
/// <summary>
/// Threshold compared with timer.RunTime; the hot words are fetched again once RunTime reaches this
/// value.
/// </summary>
private float timeCount = 600;
private List<SearchHistoryItem> searchHistoryItems=new List<SearchHistoryItem>();
private List<HotSearchItem> hotSearchItems=new List<HotSearchItem>();
/// <summary>
/// Hot-word items are capped at this count across all hot-word types together.
/// </summary>
private int hotWordLimit = 10;

private SearchBusiness searchBusiness;
private SearchResponse searchResponse;
private SuggestResponse suggestResponse;
private HotwordResponse hotwordResponse;

/// <summary>
/// Keywords read back from the "searchhistory" table; stays null until GetSearchHistory first runs.
/// </summary>
private List<string> searchHistory;

/// <summary>
/// True while the history list is in delete mode; SearchHistoryInit reapplies it to freshly built
/// items so a rebuild keeps the delete icons.
/// </summary>
private bool isDeleteHistory = false;
private LoginBusiness loginBusiness;

private SearchWindowStateMachine stateMachine;
private Dictionary<SearchWindowStateEnum, IState<SearchWindow>> stateDic;
/// <summary>
/// The last state passed to ChangeState with saveState set; OnWindowShow reopens it, and
/// SetExitButtonPos picks which exit button to move by it.
/// </summary>
public SearchWindowStateEnum CurrentState;

//搜索面板 (the phone layout: input, results and no-result panels)
public InputField SearchInputField;
public SearchInputState searchInputState;
public SearchResultState searchResultState;
public SearchNoResultState searchNoResultState;
/// <summary>
/// Keyword of the current phone-layout search; ParseSearchResponse passes it to the result panel on
/// a first page.
/// </summary>
public string currentSearchContent;
/// <summary>
/// The phone-layout panel now shown; null until the first ChangeCurrenState, so OnWindowShow falls
/// back to the input panel.
/// </summary>
private SearchState currentSearchPanel;
/// <summary>
/// Handle of the running placeholder coroutine, kept so StartRandomText can stop it before starting
/// a new one.
/// </summary>
private Coroutine randomTextCoroutine;
#region 生命周期
/// <summary>
/// Both layouts fetch the search and login businesses once and reuse them on later shows.
/// </summary>
protected override void OnWindowShow()
{
    gameObject.SetActive(true);

    if(searchBusiness == null){
        searchBusiness = Singleton<BusinessManager>.Instance.GetBusiness<SearchBusiness>(
                BusinessName.SearchBusiness);             
    }
    if(loginBusiness == null) {
        loginBusiness = Singleton<BusinessManager>.Instance.GetBusiness<LoginBusiness>(
                BusinessName.LoginBusiness);
    }
    // 应用(非学习机)窗口: 手机版的搜索面板，输入时联想，结束输入时搜索
    if(!Singleton<WindowManager>.Instance.IsLauncherMode){
        SearchInputField.onValueChanged.AddListener(AssociateSearch);
        SearchInputField.onEndEdit.AddListener(SearchContent);
        // Reopens whichever phone panel was shown last, so hiding and showing the window keeps the
        // user's place.
        ChangeCurrenState(currentSearchPanel ?? searchInputState);
        return;
    }

    SingletonMono<LormeroWindowsController>.Instance.downMenuContainer.SetActive(false);
    // The state machine and its two states are built once; Init runs only on the first show, with
    // the search panel as the starting state.
    if(stateMachine == null){
        stateMachine = new SearchWindowStateMachine();
    }
    if(stateDic == null){
        stateDic = new Dictionary<SearchWindowStateEnum, IState<SearchWindow>>();
        stateDic.Add(SearchWindowStateEnum.SearchState, new SearchPanelState());
        stateDic.Add(SearchWindowStateEnum.SearchResourceState, new SearchResourceState());

        stateMachine.Init(this, stateDic, SearchWindowStateEnum.SearchState);
    }
    
    //语音组件初始化
    VoiceComponent.InitComponent();

    // Back on this window returns to the previous page; the resource state later points Back at
    // the search state instead.
    SingletonMono<LormeroInputManager>.Instance.RegistBackKey(
        BackKeyCode.Back, () => { Singleton<WindowManager>.Instance.ReturnToPrevious(); });

    // Restores the state saved by the last ChangeState rather than always reopening the search
    // panel.
    ChangeState(CurrentState);
}
public void CreateHotWordSearch()
{
    // Starts a new polling loop on each call; the search state calls this each time it is entered.
    StartCoroutine(UpdateHotWordSearch());
}

protected override void OnWindowHide()
{
    // In the phone layout only the input listeners are removed and the object is left active; the
    // launcher path deactivates it, releases voice and state machine, and shows the down menu
    // again.
    if(!Singleton<WindowManager>.Instance.IsLauncherMode){
        SearchInputField.onValueChanged.RemoveListener(AssociateSearch);
        SearchInputField.onEndEdit.RemoveListener(SearchContent);
        return;
    }
    gameObject.SetActive(false);
    VoiceComponent.ReleaseComponent();
    SingletonMono<LormeroWindowsController>.Instance.downMenuContainer.SetActive(true);
    stateMachine.Release();
}
#endregion


#region 历史记录相关
public void GetSearchHistory()
{
    // Reads up to 50 keywords from the "searchhistory" table, by the "time" column, and rebuilds
    // the history list from them.
    searchHistory = SingletonMono<SQLManager>.Instance.ReadCountValue("searchhistory", "time", "keyword", 50);
    DeleteMoreHistory();
}

public void DeleteMoreHistory()
{
    // Trims the table once 40 or more keywords were read: 10 rows are deleted by the "time"
    // column. The list built below is still the one read before the delete, so trimmed rows leave
    // the screen only on the next read.
    if (searchHistory.Count >= 40)
    {
        SingletonMono<SQLManager>.Instance.DeleteValueCountByOrderField("searchhistory", "time", 10);
    }
    SearchHistoryInit(searchHistory);
}

public void DeleteAllHistory()
{
    // Empties the table and the in-memory list, then leaves delete mode and hides both manager
    // buttons, since nothing is left to manage.
    SingletonMono<SQLManager>.Instance.DeleteTableData("searchhistory");
    searchHistory.Clear();
    MultilineLayoutGroup.Clear();
    isDeleteHistory = false;
    HistoryManagerBtn.gameObject.SetActive(false);
    ExitDeleteManagerBtn.gameObject.SetActive(false);
    CloseClearAllHistoryMessageBox();
}

public void ShowClearAllHistoryMessageBox(){
    // The null-conditional makes a null list compare as false, so the confirm box opens only when
    // at least one keyword exists.
    if(searchHistory?.Count > 0){
        MessageBox.SetActive(true);
    }
}
public void CloseClearAllHistoryMessageBox(){
    MessageBox.SetActive(false);
}
#endregion


#region 热词搜索
private IEnumerator UpdateHotWordSearch()
{
        // Polls once a second for as long as the window's coroutines run; there is no exit
        // condition inside the loop.
        while (true)
        {
            if (timer.RunTime >= timeCount)
            {
                HotwordSearch();
                timer.ReStart();
            }
            yield return new WaitForSeconds(1f);
        }
}
public void HotwordSearch()
{
    searchBusiness.SearchHotword(SearchHotWordCallBack);
}

/// <summary>
/// Searches a hot word or history keyword: fills the input, sends the search with scene value "10",
/// stores the keyword with a millisecond timestamp, rereads the history and opens the resource
/// state.
/// </summary>
public void HotwordItemSearch(string str){
    SearchRequest searchRequest = new SearchRequest();
    LormeroInputTextField.text = str;
    searchRequest.keyword = str;
    searchRequest.searchScene = "10";
    searchBusiness.Search(searchRequest, true, null);
    SingletonMono<SQLManager>.Instance.InsertValues("searchhistory",
    new string[]{"'" + CommonUtils.GetTimeStampMiliseconds() + "'", "'" + str?.Replace("'", "''") + "'"});
    GetSearchHistory();
    ChangeState(SearchWindowStateEnum.SearchResourceState);
}

/// <summary>
/// Typed or voice search with scene value "2"; null or empty text sends nothing and stores nothing.
/// It does not switch states, so its callers do that after it returns.
/// </summary>
public void SearchWord(string str){
    if (string.IsNullOrEmpty(str))
    {
        return;
    }
    SearchRequest searchRequest = new SearchRequest();
    searchRequest.keyword = str;
    LormeroInputTextField.text = str;
    searchRequest.searchScene = "2";
    searchBusiness.Search(searchRequest, true, null);
    SingletonMono<SQLManager>.Instance.InsertValues("searchhistory",
    new string[]{"'" + CommonUtils.GetTimeStampMiliseconds() + "'", "'" + str.Replace("'", "''") + "'"});
    GetSearchHistory();    
}
/// <summary>
/// Runs on every change of the phone input field, so each keystroke sends a suggestion request with
/// a fresh GUID as sid. userId is null when no secondary token or user info is present.
/// </summary>
public void AssociateSearch(string str)
{
    SuggestRequest suggestRequest = new SuggestRequest();
    suggestRequest.appVersion = "1.0.5";
    suggestRequest.k = str;
    suggestRequest.msisdn = "123456789";
    suggestRequest.packId = "YOUR_PACK_ID";
    suggestRequest.sid =Guid.NewGuid().ToString();
    suggestRequest.useId = loginBusiness.SecondaryToken?.userInfo?.userId;
    searchBusiness.AssociateSearch(suggestRequest, AssociateSearchCallBack);
}

public void HistoryManagerClick()
{
    isDeleteHistory = true;
    HistoryManagerBtn.gameObject.SetActive(false);
    ExitDeleteManagerBtn.gameObject.SetActive(true);
    // Each layout item is cast to SearchHistoryItem, so the group must hold only that type or the
    // cast throws.
    foreach(var child in MultilineLayoutGroup.TextItems){

        ((SearchHistoryItem)child).ShowDeleteIcon(true);
    }
}
public void ExitDeleteManagerClick()
{
    isDeleteHistory = false;
    HistoryManagerBtn.gameObject.SetActive(true);
    ExitDeleteManagerBtn.gameObject.SetActive(false);
    foreach(var child in MultilineLayoutGroup.TextItems){

        ((SearchHistoryItem)child).ShowDeleteIcon(false);
    }
}
public void SearchHotWordCallBack(string response)
{
    Debug.Log(response);
    // Replaces the stored hot words with the parsed reply and rebuilds the hot-word items from it.
    hotwordResponse = JsonMapper.ToObject<HotwordResponse>(response);
    HotwordItemInit(hotwordResponse);
}
public void AssociateSearchCallBack (string response){
    // The suggestion reply wraps its data in a "body" object; only that part is mapped to
    // SuggestResponse.
    JsonData jsonData = JsonMapper.ToObject(response);
    UnityEngine.Debug.Log(jsonData["body"].ToJson());
    suggestResponse = JsonMapper.ToObject<SuggestResponse>(jsonData["body"].ToJson());
    // 手机版: 联想词列在热词处，点击即搜索
    searchInputState.HotwordResponse(suggestResponse.suggestList?.ConvertAll(word => new WelvoZa.NoticesModel { title = word }));
}

/// <summary>
/// 手机版: 搜索输入的内容 (空内容不搜索)
/// </summary>
public void SearchContent(string content)
{
    // Saved before the request so that ParseSearchResponse can label a first page with this
    // keyword.
    currentSearchContent = content;
    Singleton<SearchBusinessManager>.Instance.SearchContentRequest(content);
}


public void HotwordItemInit(HotwordResponse hotwordResponse){
    // Old items are destroyed at once so the new ones are not laid out beside them in the same
    // frame.
    if(hotSearchItems != null){
        for(int i=0 ;i < hotSearchItems.Count;i++){
            DestroyImmediate(hotSearchItems[i].gameObject);
        }
        hotSearchItems.Clear();
    }

    int i1 = 0 ;
    // A null reply clears the old items and builds no new ones.
    if(hotwordResponse == null){
        return ;
    }
    foreach (HotwordType hotwordType in hotwordResponse.hotwords)
    {
        foreach (Hotword hotword in hotwordType.hotwordList){
            // The counter spans all hot-word types: with two types of 6 words each, all 6 of the
            // first and 4 of the second are shown, and the last 2 are skipped.
            if(i1 < hotWordLimit){
                var currentItem=Instantiate<HotSearchItem>(HotSearchItem);
                hotSearchItems.Add(currentItem);
                currentItem.transform.SetParent(HotSearchParent);
                // Reset after reparenting so each item sits at the origin and keeps its prefab
                // scale inside the parent layout.
                currentItem.transform.localPosition=Vector3.zero;
                currentItem.transform.localScale=Vector3.one;
                currentItem.SetSearchItem(hotword, this);
                i1++;
            }
        }
    }
}
public void SearchHistoryInit(List<string> searchHistoryList){
    // History items search on click through HotwordItemSearch and delete through
    // DeleteSearchHistoryItem.
    MultilineLayoutGroup.InitMultilineLayoutGroup(searchHistoryList, HotwordItemSearch, DeleteSearchHistoryItem);
    // The manager button appears only when at least one keyword exists; a null list hides it.
    HistoryManagerBtn.gameObject.SetActive(searchHistoryList?.Count > 0);
    foreach(var child in MultilineLayoutGroup.TextItems){

        ((SearchHistoryItem)child).ShowDeleteIcon(isDeleteHistory);
    }
}
public void Return()
{
    SingletonMono<LormeroInputManager>.Instance.HandleBackKey(true);
}

public void DeleteSearchHistoryItem(string keyword){
    // Deletes every row whose keyword matches, so duplicate entries of one keyword all go
    // together.
    SingletonMono<SQLManager>.Instance.DeleteValuesAND("searchhistory",
        new string[]{"keyword"}, new string[]{"="}, new string[]{"'" + keyword?.Replace("'", "''") + "'"} );
    GetSearchHistory();
    // Delete mode stays on while any keyword remains; when the last one goes, the exit button
    // hides and the mode turns off.
    ExitDeleteManagerBtn.gameObject.SetActive(searchHistory?.Count > 0);
    isDeleteHistory = searchHistory?.Count > 0;
}

#endregion

/// <summary>
/// Pass saveState false to switch states without changing the state OnWindowShow restores.
/// </summary>
public void ChangeState(SearchWindowStateEnum state, bool saveState=true){
    stateMachine.ChangeState(state);
    if(saveState){
        CurrentState = state;
    }
}

public void OnVoiceBtnClick()
{
    VoiceComponent.Show();
}

public void OnCloseVoiceButtonClick()
{
    SingletonMono<LormeroInputManager>.Instance.HandleBackKey(true);
}

public void OnVoiceTimeOut()
{
    SingletonMono<LormeroInputManager>.Instance.HandleBackKey(true);
}

public void SetExitButtonPos(){
    // Called every frame through the active state's breathe; with the keyboard shown, the exit
    // button moves 600 units left, otherwise it is centred at x 0, and y is -536 in both cases.
    switch(CurrentState){
        case SearchWindowStateEnum.SearchState:{
            if (keyboard.gameObject.activeInHierarchy)
            {
                //搜索界面
                ExitSearch.GetComponent<RectTransform>().anchoredPosition=new Vector2(-600, -536);
            }
            else
            {
                ExitSearch.GetComponent<RectTransform>().anchoredPosition=new Vector2(0, -536);
            }
            break;
        }
        case SearchWindowStateEnum.SearchResourceState:{
            if (Resourcekeyboard.gameObject.activeInHierarchy)
            {
                ResourceExitSearch.GetComponent<RectTransform>().anchoredPosition=new Vector2(-600, -536);
            }
            else
            {                
                ResourceExitSearch.GetComponent<RectTransform>().anchoredPosition=new Vector2(0, -536);
            }
            break;
        }
    }
}

/// <summary>
/// Closes the shown panel and opens the given one; asking for the shown panel does nothing.
/// </summary>
public void ChangeCurrenState(SearchState state)
{
    // Order matters: the old panel is closed and its UI items destroyed before the new one
    // initialises and opens.
    if (currentSearchPanel == state)
    {
        return;
    }
    if (currentSearchPanel != null)
    {
        currentSearchPanel.CloseCurrentPanel();
        currentSearchPanel.DestroyUIItem();
    }
    currentSearchPanel = state;
    currentSearchPanel.Init();
    currentSearchPanel.OpenCurrentPanel();
}

/// <summary>
/// Fills the results panel from a search reply: the first page starts a new result list and later
/// pages are added to it. A reply without results shows the no-result panel.
/// </summary>
public void ParseSearchResponse(WelvoZa.SearchModel searchModel)
{
    // A null reply, a null content list or a total count of 0 all lead to the no-result panel.
    if (searchModel == null || searchModel.contentInfoList == null || searchModel.totalCount == 0)
    {
        ChangeCurrenState(searchNoResultState);
        return;
    }
    // A currentPage of 0 or 1 starts a fresh list sized from totalPage and totalCount; any later
    // page is added to the existing list and the visible cells are refreshed in place.
    if (searchModel.currentPage <= 1)
    {
        searchResultState.ChangeNewSearchContent(currentSearchContent, searchModel.totalPage, searchModel.totalCount);
        searchResultState.contentInfoList.AddRange(searchModel.contentInfoList);
        searchResultState.AddSearchRequstItems();
    }
    else
    {
        searchResultState.contentInfoList.AddRange(searchModel.contentInfoList);
        searchResultState.scroller.RefreshActiveCellViews();
    }
}

/// <summary>
/// Shows the input panel's recommended words as the input hint, a random one every 5 seconds.
/// </summary>
public void StartRandomText()
{
    // Stops the earlier loop so only one coroutine writes the placeholder at a time.
    if (randomTextCoroutine != null)
    {
        StopCoroutine(randomTextCoroutine);
    }
    randomTextCoroutine = StartCoroutine(ShowRandomText());
}

private IEnumerator ShowRandomText()
{
    Text placeholder = SearchInputField.placeholder.GetComponent<Text>();
    // The count is checked again after each 5-second wait, and the loop ends once it drops to 0,
    // clearing the handle.
    while (searchInputState.inputListCount > 0)
    {
        // Random.Range with int bounds excludes the upper bound, so a count of 3 picks index 0, 1
        // or 2.
        placeholder.text = searchInputState.InputRecommendList[UnityEngine.Random.Range(0, searchInputState.inputListCount)];
        yield return new WaitForSeconds(5);
    }
    randomTextCoroutine = null;
}

public void Update()
{
    //修改位置    
    stateMachine?.Breathe();
}
}

/// <summary>
/// One clickable hot word with a rank, a rank colour and, in the launcher layout, an up/down
/// sprite.
/// </summary>
public class HotSearchItem:MonoBehaviour
{
    public Text RankText;
    public Text HotSearchName;
    public Image HotSearchIcon;
    public Image RankImage;
    public Button HotSearchBtn;
    public List<Sprite> RankSprites;
    public SearchWindow SearchWindow;
    string HotSearchStr;
    private Hotword hotword;
    /// <summary>
    /// Each call adds another click listener to the button, so an item is filled once after it is
    /// created.
    /// </summary>
    public void SetSearchItem(Hotword hotWord, SearchWindow searchWindow)
    {
        SearchWindow = searchWindow;
        hotword = hotWord;
        RankText.text = hotWord.rank.ToString();
        SetRankIndexColor(hotWord.rank);
        HotSearchName.text = hotWord.word;
        HotSearchStr = hotWord.word;
        // A rankChange of zero or more selects sprite 0 and a negative one selects sprite 1, so
        // RankSprites needs at least two entries.
        int i = hotWord.rankChange >= 0 ? 0 : 1;
        RankImage.sprite=RankSprites[i];
        HotSearchBtn.onClick.AddListener(HotSearchClick);
    }

    /// <summary>
    /// A hot word of the phone layout; index is the zero-based rank.
    /// </summary>
    public void SetData(WelvoZa.NoticesModel notice, SearchWindow searchWindow, int index)
    {
        SearchWindow = searchWindow;
        // Ranks are one-based on screen: index 0 shows "1" and gets the first-place colour.
        RankText.text = (index + 1).ToString();
        SetRankIndexColor(index + 1);
        HotSearchName.text = notice.title;
        HotSearchStr = notice.title;
        HotSearchBtn.onClick.AddListener(HotwordContentClick);
    }

    /// <summary>
    /// Phone-layout click: saves the word for the result header and sends the search through
    /// SearchBusinessManager.
    /// </summary>
    void HotwordContentClick(){
        SearchWindow.currentSearchContent = HotSearchStr;
        Singleton<SearchBusinessManager>.Instance.SearchContentRequest(HotSearchStr);
    }

    /// <summary>
    /// Launcher-layout click: searches and stores the word in history, then opens the resource
    /// state.
    /// </summary>
    void HotSearchClick(){
        SearchWindow.SearchWord(HotSearchStr);
        Debug.Log("Hot search click:"+HotSearchStr);
        SearchWindow.ChangeState(SearchWindowStateEnum.SearchResourceState);
    }

    private void SetRankIndexColor(int index)
    {
        // Ranks 1, 2 and 3 each get their own colour; any other rank, including 0 or a negative
        // one, is white.
        switch (index)
        {
            case 1:
                {
                    RankText.color = new Color(1, 0.75f, 0, 1);
                    break;
                }
            case 2:
                {
                    RankText.color = new Color(0.71f, 0.78f, 0.82f, 1);
                    break;
                }
            case 3:
                {
                    RankText.color = new Color(1f, 0.52f, 0.33f, 1);
                    break;
                }
            default:
                {
                    RankText.color = Color.white;
                    break;
                }
        }
    }
}
public class SearchHistoryItem : BaseTextItem
{
    [SerializeField]
    public Button DeleteBtn;
    [SerializeField]
    public Button SearchHistoryButton;
    public bool IsDeleteState = false;
    public string SearchStr;

    /// <summary>
    /// Listeners are added on enable and removed on disable, so pooled or reactivated items never
    /// hold two copies.
    /// </summary>
    void OnEnable()
    {
        SearchHistoryButton.onClick.AddListener(SearchHistoryClick);
        DeleteBtn.onClick.AddListener(DeleteSearchClick);
    }
    void OnDisable()
    {
        SearchHistoryButton.onClick.RemoveListener(SearchHistoryClick);
        DeleteBtn.onClick.RemoveListener(DeleteSearchClick);
    }

    public override void SetDate(string str, Action<string> action, Action<string> deleteaction)
    {
        // Keywords of 8 or more characters show their first 8 followed by "..."; a 10-character
        // keyword shows 8 characters plus the dots.
        textFild.text = str.Length > 7 ? str.Substring(0, 8) + "..." : str;
        SearchStr = str;
        clickAction = action;
        deleteAction = deleteaction;
    }

    public void ShowDeleteIcon(bool isShow)
    {
        IsDeleteState = isShow;
        DeleteBtn.gameObject.SetActive(isShow);
    }

    public void SearchHistoryClick()
    {
        // While delete mode is on, a tap on the keyword does not search; only the delete button
        // acts.
        if (!IsDeleteState)
        {
            clickAction?.Invoke(SearchStr);
        }
    }

    public void DeleteSearchClick(){
        deleteAction?.Invoke(SearchStr);
    }
}

/// <summary>
/// Launcher results state: it feeds a marquee whose cells each load one result page, and it opens
/// the player for a picked item.
/// </summary>
public class SearchResourceState: IState<SearchWindow>, IMarqueeDelegate{
    public SearchWindow StateReference
    {
        set;get;
    }

    /// <summary>
    /// Number of items that one marquee cell is laid out to hold.
    /// </summary>
    public const int ITEM_PER_CELL = 8;
    private int totalPage = 0 ;
    HistoryBusiness historyBusiness;
    LoginBusiness loginBusiness;
    SearchBusiness searchBusiness;
    SearchResponse searchResponse;
    string currentSearchStr;
    public MarqueeCellBase GetMarqueeItem(MarqueeGroup group, int index)
    {
        // The marquee index is zero-based and pages are one-based, so cell 0 asks for page 1. The
        // cell is returned now and gets its items and click handler in the callback.
        MarqueeCellBase marqueeCell = group.GetPrefabInstance(group.marqueeCellPrefab) as MarqueeCellBase;
        
        SearchMovieMarqueeCell searchMovieMarqueeCell = marqueeCell as SearchMovieMarqueeCell;

        int ix = index + 1;

        // Each page is searched by the first highlight word of the current reply, not by the raw
        // input text.
        SearchWordPerPage(searchResponse.highLightList?.FirstOrDefault(),
            ix, (response) =>
            {                
                var jsondata = LitJson.JsonMapper.ToObject(response);
                SearchResponse searchResponse;
                searchResponse = LitJson.JsonMapper.ToObject<SearchResponse>(jsondata["body"].ToJson());
                searchMovieMarqueeCell.SetData(searchResponse.contentInfoList);
                searchMovieMarqueeCell.OnItemClick = OnItemClick;
            });

        marqueeCell = searchMovieMarqueeCell;
        
        return marqueeCell;
    }

    public void SetTextUI()
    {
        // The count shows totalCount only when a content list exists, otherwise 0, followed by the
        // count suffix.
        StateReference.ResourceSearchCount.text = (searchResponse.contentInfoList != null ? searchResponse.totalCount : 0).ToString() + "条";
        string searchstr=searchResponse.highLightList?.FirstOrDefault() ?? "";
        searchstr=searchstr.Length>7?searchstr.Substring(0,8) +"...":searchstr;
        StateReference.ResourceSearchStr.text = "“" + searchstr + "”";
    }

    /// <summary>
    /// Runs whenever the business reports a page count while this state is active. It stores the
    /// reply in the business and here, clears the marquee, and reloads it only when the reply
    /// carries content.
    /// </summary>
    private void ReloadSearchInfo(string response)
    {
        var jsonData = LitJson.JsonMapper.ToObject(response);
        SearchResponse searchResponse;

        // The reply wraps its data in a "body" object, as in the other search callbacks.
        searchResponse = LitJson.JsonMapper.ToObject<SearchResponse>(jsonData["body"].ToJson());

        if (searchResponse != null)
        {
            searchBusiness.SearchResponse = searchResponse;
            this.searchResponse = searchResponse;         
            currentSearchStr = searchResponse.highLightList?.FirstOrDefault();
            StateReference.ResourcemarqueeGroup.ClearMarquee();

            if (searchResponse.contentInfoList != null)
            {
                OnGetPageCount(searchResponse.totalPage);
            }
            SetTextUI();
        }
    }

    public int GetMarqueeListCount()
    {
        // The marquee creates one cell per result page.
        return totalPage;
    }
    private void OnGetPageCount(int pageCount)
    {
        SingletonMono<LormeroWindowsController>.Instance.UploadStartLoad();
        this.totalPage = pageCount;
        // Reloads with the group's current cellNum; OnStateExit sets that to 0.
        StateReference.ResourcemarqueeGroup.ReloadMarquee(StateReference.ResourcemarqueeGroup.cellNum);
    }

    /// <summary>
    /// Fetches one page without storing history; the second argument is false here and the callback
    /// receives the raw reply.
    /// </summary>
    public void SearchWordPerPage(string str, int index, Action<string> resulCallback)
    {
        SearchRequest searchRequest = new SearchRequest();
        searchRequest.keyword = str;
        searchRequest.pageNum = index.ToString();
        searchRequest.searchScene = "2";
        searchRequest.sid = System.Guid.NewGuid().ToString();
        searchBusiness.Search(searchRequest, false, resulCallback);
    }

    /// <summary>
    /// Searches again from the resource keyboard or voice and stores the keyword. It does not
    /// reread the window's history list; the search panel does that when it is entered.
    /// </summary>
    public void SearchWord(string str)
    {
        if (string.IsNullOrEmpty(str))
        {
            return;
        }

        SearchRequest searchRequest = new SearchRequest();
        searchRequest.keyword = str;
        searchRequest.searchScene = "2";
        searchBusiness.Search(searchRequest, true, null);
        SingletonMono<SQLManager>.Instance.InsertValues("searchhistory",
        new string[]{"'" + CommonUtils.GetTimeStampMiliseconds() + "'", "'" + str.Replace("'", "''") + "'"});
    }

    void OnItemClick(PortalContentInfo data)
    {
        // Starts playback from 0 with the item's own content id and name unless a logged-in user
        // has a history row for this asset.
        float historyDate = 0;
        string contId = data.shortMediaAsset?.action?.@params.contentID;
        string name = data.shortMediaAsset.name;
        if (loginBusiness.IsLogin)
        {
            string userId = loginBusiness.SecondaryToken.userInfo.userId;
            string assetId = data.shortMediaAsset.assetID;

            if (historyBusiness.SeletDataSql(userId, "mId", assetId, "history") != null)
            {
                // Resumes from the stored history: time, episode content id and name all come from
                // the user's row for this asset.
                historyDate = float.Parse(historyBusiness.SeletDataSql(userId, "mId", assetId, "history"));
                contId = historyBusiness.SeletEpisodeSql(userId, "mId", assetId, "history");
                name = historyBusiness.SeletSqlData(userId, "mId", assetId, "name", "name", "history");
            }

        }
        VideoSourceAdapter.Create().SetAssetId(data.shortMediaAsset.assetID).SetContId(contId)
        .SetName(name).SetSourceEnum(data.shortMediaAsset.programTypeV2 == "LIVE"?PlaySourceEnum.Live:PlaySourceEnum.PortalMovie).SetSeekTime((int)historyDate * 1000).Save();

        Singleton<WindowManager>.Instance.ShowPage(PageID.THEATRE);
    }

    public void OnStateEnter(){
        StateReference.SearchResourcePanel.SetActive(true);
        StateReference.SearchPanel.SetActive(false);
        // Businesses are fetched once and kept for later entries.
        if(searchBusiness == null){
            searchBusiness = Singleton<BusinessManager>.Instance.GetBusiness<SearchBusiness>(
                BusinessName.SearchBusiness);             
        }
        if(loginBusiness == null) {
            loginBusiness = Singleton<BusinessManager>.Instance.GetBusiness<LoginBusiness>(
                    BusinessName.LoginBusiness);
        }
        if (historyBusiness == null)
        {
            historyBusiness = Singleton<BusinessManager>.Instance.GetBusiness<HistoryBusiness>(
                BusinessName.HistoryBusiness);
        }

        StateReference.Resourcekeyboard.HideKeyBoard();
        StateReference.ResourceLormeroInputTextField.Init(20, "再次搜索", StateReference.Resourcekeyboard, new Vector3(0,-380,0));
        // Paired with the removals in OnStateExit, so each active period holds one subscription.
        searchBusiness.OnGetTotalPageCount += ReloadSearchInfo;
        StateReference.Resourcekeyboard.OnEnterAction += SearchWord; 

        SingletonMono<LormeroInputManager>.Instance.RegistBackKey(
            BackKeyCode.Back, () => { StateReference.ChangeState(SearchWindowStateEnum.SearchState); });


        StateReference.VoiceComponent.SetListener(OnVoiceResultSuccessCallback, OnVoiceComponentShow, StateReference.OnCloseVoiceButtonClick, StateReference.OnVoiceTimeOut); 

        StateReference.ResourceExitSearch.onClick.AddListener(StateReference.Return);
        StateReference.ResourceVoiceBtn.onClick.AddListener(StateReference.OnVoiceBtnClick);

        // The delegate is set only on an empty marquee, so a marquee that already has cells keeps
        // its delegate.
        if (StateReference.ResourcemarqueeGroup.isEmpty())
        {
            StateReference.ResourcemarqueeGroup.SetMarqueeDelegate(this);
        }       

        if (searchBusiness.SearchResponse != null)
        {
            // Reloads only when the business holds a reply for a keyword other than the one last
            // shown; re-entering for the same keyword keeps the marquee as it was.
            if (currentSearchStr != searchBusiness.SearchResponse.highLightList?.FirstOrDefault())
            {
                currentSearchStr = searchBusiness.SearchResponse.highLightList?.FirstOrDefault();
                searchResponse = searchBusiness.SearchResponse;
                totalPage = searchBusiness.SearchResponse.totalPage;
                OnGetPageCount(totalPage);
                SetTextUI();
            }

        }
    }
    public void OnStateBreathe(){
        StateReference.SetExitButtonPos();
    }
    public void OnStateExit(){
        StateReference.Resourcekeyboard.HideKeyBoard();
        StateReference.ResourceLormeroInputTextField.Init(20, "再次搜索", StateReference.Resourcekeyboard, new Vector3(0,-380,0));
        StateReference.ResourceExitSearch.onClick.RemoveListener(StateReference.Return);
        StateReference.ResourceVoiceBtn.onClick.RemoveListener(StateReference.OnVoiceBtnClick);
        searchBusiness.OnGetTotalPageCount -= ReloadSearchInfo;
        // Reset so that the next reload does not use the cell count of this visit.
        StateReference.ResourcemarqueeGroup.cellNum = 0;
        StateReference.Resourcekeyboard.OnEnterAction -= SearchWord; 
    }

    //搜索按钮按下
    public void OnVoiceComponentShow()
    {
        // With the keyboard up, one back press is handled first; Back is then pointed at hiding
        // the voice panel.
        if (StateReference.Resourcekeyboard.isActiveAndEnabled)
        {
            SingletonMono<LormeroInputManager>.Instance.HandleBackKey(true);
        }
        SingletonMono<LormeroInputManager>.Instance.RegistBackKey(BackKeyCode.Back, () => { StateReference.VoiceComponent.Hide(); });
    } 

    //语音搜索结果返回
    private void OnVoiceResultSuccessCallback(string result)
    {
        // Handles one back press before using the recognised text, then searches from this state
        // without switching.
        SingletonMono<LormeroInputManager>.Instance.HandleBackKey(true);

        StateReference.ResourceLormeroInputTextField.text = result;
        UnityEngine.Debug.Log("dbg StateResource OnVoiceResultSuccessCallback 被调用");
        SearchWord(result);
    }

}

/// <summary>
/// Launcher search state: it shows keyboard input, periodically refreshed hot words and the
/// editable history list.
/// </summary>
public class SearchPanelState :IState<SearchWindow>{
    public SearchWindow StateReference
    {
        set;get;
    }

    public void OnStateBreathe(){
        StateReference.SetExitButtonPos();
    }

    public void OnStateEnter(){
        StateReference.SearchPanel.SetActive(true);
        StateReference.SearchResourcePanel.SetActive(false);

        // Enters with delete mode off and the confirm box closed, so a new visit never starts in
        // an old edit state.
        StateReference.ExitDeleteManagerClick();
        StateReference.CloseClearAllHistoryMessageBox();
        StateReference.keyboard.HideKeyBoard();

        StateReference.HistoryManagerBtn.onClick.AddListener(StateReference.HistoryManagerClick);
        StateReference.ExitDeleteManagerBtn.onClick.AddListener(StateReference.ExitDeleteManagerClick);
        StateReference.ExitSearch.onClick.AddListener(StateReference.Return);
        StateReference.CleanAllHistoryBtn.onClick.AddListener(StateReference.ShowClearAllHistoryMessageBox);  

        // Fetches hot words at once; the timer restart and polling loop that follow refresh them
        // again later.
        StateReference.HotwordSearch();
        StateReference.LormeroInputTextField.Init(60, "搜索", StateReference.keyboard,new Vector3(0,-380,0));
        
        StateReference.keyboard.OnEnterAction+=OnEnterAction;            
        StateReference.ConfirmClearHistoryBtn.onClick.AddListener(StateReference.DeleteAllHistory);
        StateReference.CancelClearHistoryBtn.onClick.AddListener(StateReference.CloseClearAllHistoryMessageBox);  

        // Records the page the search was opened from, as reported by the windows controller.
        StateReference.previouPageId = SingletonMono<LormeroWindowsController>.Instance.EnterSearchPageId;

        StateReference.timer.ReStart();
        StateReference.CreateHotWordSearch();
        StateReference.GetSearchHistory();
        StateReference.VoiceComponent.SetListener(OnVoiceResultSuccessCallback, OnVoiceComponentShow, StateReference.OnCloseVoiceButtonClick, StateReference.OnVoiceTimeOut);
        StateReference.VoiceBtn.onClick.AddListener(StateReference.OnVoiceBtnClick);

    }
    public void OnStateExit(){
        // Every listener added in OnStateEnter is removed here; the timer is reset on leaving.
        StateReference.HotwordSearch();
        StateReference.LormeroInputTextField.Init(60, "搜索", StateReference.keyboard,new Vector3(0,-380,0));
        StateReference.HistoryManagerBtn.onClick.RemoveListener(StateReference.HistoryManagerClick);
        StateReference.ExitDeleteManagerBtn.onClick.RemoveListener(StateReference.ExitDeleteManagerClick);
        StateReference.ExitSearch.onClick.RemoveListener(StateReference.Return);
        StateReference.keyboard.OnEnterAction-=OnEnterAction;            
        StateReference.CleanAllHistoryBtn.onClick.RemoveListener(StateReference.ShowClearAllHistoryMessageBox); 
        StateReference.ConfirmClearHistoryBtn.onClick.RemoveListener(StateReference.DeleteAllHistory);
        StateReference.CancelClearHistoryBtn.onClick.RemoveListener(StateReference.CloseClearAllHistoryMessageBox);
        StateReference.VoiceBtn.onClick.RemoveListener(StateReference.OnVoiceBtnClick);

        StateReference.timer.ReSet();

    }

    //搜索按钮按下
    public void OnVoiceComponentShow()
    {
        // With the keyboard up, one back press is handled first; Back is then pointed at hiding
        // the voice panel.
        if (StateReference.keyboard.isActiveAndEnabled)
        {
            SingletonMono<LormeroInputManager>.Instance.HandleBackKey(true);
        }

        SingletonMono<LormeroInputManager>.Instance.RegistBackKey(BackKeyCode.Back, () => { StateReference.VoiceComponent.Hide(); });
    } 

    //语音搜索结果返回
    private void OnVoiceResultSuccessCallback(string result)
    {
        // Handles one back press, fills the input with the recognised text, searches, and moves to
        // the results state.
        SingletonMono<LormeroInputManager>.Instance.HandleBackKey(true);
        UnityEngine.Debug.Log("dbg search OnVoiceResultSuccessCallback 被调用");
        StateReference.LormeroInputTextField.text = result;
        StateReference.SearchWord(result);
        StateReference.ChangeState(SearchWindowStateEnum.SearchResourceState);
    }

    /// <summary>
    /// Enter on the keyboard searches the text and opens the results state; empty text sends no
    /// request, but the state still changes.
    /// </summary>
    private void OnEnterAction(string text){
        StateReference.SearchWord(text);
        StateReference.ChangeState(SearchWindowStateEnum.SearchResourceState); 
    }
}

/// <summary>
/// Binds the generic state machine to this window and its state enum.
/// </summary>
public class SearchWindowStateMachine: StateMachineBase<SearchWindow, SearchWindowStateEnum>{

}

/*
 * Runs the search screen's idle state. Showing it loads stored history, requests hot words and
 * hint texts, and shows the no-network panel when offline. History is read from the SQL table
 * "searchhistory" into a multiline layout, and its edit mode reveals per-item delete buttons.
 * Clearing everything asks through a two-button dialog and disables the window's back button until
 * the dialog is answered. Hot words become instantiated SearchHotItemCB rows, which are destroyed
 * before each refill. Hints either set the input comment text once or cycle at random every five
 * seconds in a coroutine that Close stops.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using LorroLin;
using ButtonHeadState = VRButtonSelect;

public class SearchInputPanel : SearchStateCB
{
    public Button EditorBtn;

    public Button CancleEditorBtn;

    public Button ClearBtn;

    public MultilineLayoutGroup HistoryGroup;
    //历史记录
    public List<string> SearchHistory;

    bool isDeleteHistory = false;//是否进行删除操作
    private List<SearchHotItemCB> hotSearchItems = new List<SearchHotItemCB>();
    public SearchHotItemCB hotSearchItem;
    public Transform HotSearchParent;

    /// <summary>
    /// Caps the number of hot-word rows; extra entries in the response are ignored.
    /// </summary>
    private int hotWordLimit = 10;

    List<string> InputRecommendList = new List<string>();
    int inputListCount = 0;

    public SearchWindowManagerCB SearchWindowManager;
    int randomNum;
    /// <summary>
    /// Handle kept so StopIEnumerator can stop just this coroutine and mark it gone by setting it
    /// to null.
    /// </summary>
    private Coroutine inputRandomCoroutine;

    public void Start()
    {
        EditorBtn.onClick.AddListener(OnEditorClick);
        CancleEditorBtn.onClick.AddListener(OnCancleEditorClick);
        ClearBtn.onClick.AddListener(OnClearBtnClick);
    }

    public override void Close()
    {
        // Stops the hint loop first, so no hint change runs after Close.
        StopIEnumerator();
        base.Close();
    }

    public override void Show()
    {
        base.Show();
        // Every Show leaves edit mode, so history items are rebuilt without delete buttons.
        isDeleteHistory = false;
        SetHistoryData();
        SearchWindowManager.inputCommentText.gameObject.SetActive(true);
        SearchWindowManager.ClearSearchBtn.gameObject.SetActive(true);
        SetHotData();
        // The data requests above have already started either way; only what is visible depends on
        // the connection.
        if (IxvoRa.Class.SingletonSuperMono<WelvoZa.NetWork.NetWorkManager>.Instance.IsNetConnect == true)
        {
            SearchWindowManager.NoWifiPanel.SetActive(false);
        }
        else
        {
            SearchWindowManager.NoWifiPanel.SetActive(true);
            SearchWindowManager.CurrentState.gameObject.SetActive(false);
        }

    }



    #region 历史记录数据
    //设置历史记录数据
    private void SetHistoryData()
    {
        GetSearchHistoryData();
        if (SearchHistory != null)
        {
            SearchHistoryInit(SearchHistory);
        }

    }
    //获取搜索历史数据
    private void GetSearchHistoryData()
    {
        if (SearchHistory == null)
            SearchHistory = new List<string>();
        // Replaces the list with at most 50 keywords read from the searchhistory table, using the
        // time column for order.
        SearchHistory = IxvoRa.Class.SingletonSuperMono<SQLManager>.Instance.ReadCountValue("searchhistory", "time", "keyword", 50);
        DeleteMoreHistory();
    }


    private void DeleteMoreHistory()
    {
        // At 40 or more entries, 10 rows are deleted by time order. The list already read keeps
        // them until the next read, so with 45 entries this Show still lists 45.
        if (SearchHistory.Count >= 40)
        {
            IxvoRa.Class.SingletonSuperMono<SQLManager>.Instance.DeleteValueCountByOrderField("searchhistory", "time", 10);
        }
    }

    //初始化历史记录
    public void SearchHistoryInit(List<string> searchHistoryList)
    {
        HistoryGroup.InitMultilineLayoutGroup(searchHistoryList, OnClickHistoryItem, DeleteSearchHistoryItem);
        // Edit and clear buttons appear only when there is history; a null list counts as empty
        // because the lifted comparison is false.
        EditorBtn.gameObject.SetActive(searchHistoryList?.Count > 0);
        ClearBtn.gameObject.SetActive(searchHistoryList?.Count > 0);
        CancleEditorBtn.gameObject.SetActive(false);
        // Applies the current mode to the newly built items; each one must be a
        // SearchHistoryItemCB.
        foreach (var item in HistoryGroup.TextItems)
        {
            (item as SearchHistoryItemCB).RefreshDeleteState(isDeleteHistory);
        }
    }
    #endregion

    #region 历史记录的回调

    private void OnClickHistoryItem(string searchword, string page, int pagesize)
    {
        SearchWindowManager.OnSearchWord(searchword, false);
    }

    //删除该历史记录
    public void DeleteSearchHistoryItem(string keyword, string aa)
    {

        // Reloading rebuilds the items while the current mode is still on; afterwards edit mode
        // stays only while any history remains.
        IxvoRa.Class.Singleton<SearchBusinessManager>.Instance.DeleteSearchHistoryItem(keyword);
        SetHistoryData();
        CancleEditorBtn.gameObject.SetActive(SearchHistory?.Count > 0);
        isDeleteHistory = SearchHistory?.Count > 0;
    }

    //进入编辑模式
    private void OnEditorClick()
    {
        isDeleteHistory = true;
        EditorBtn.gameObject.SetActive(false);
        CancleEditorBtn.gameObject.SetActive(true);
        //删除以及无数量限制编辑模式
        foreach (var item in HistoryGroup.TextItems)
        {
            (item as SearchHistoryItemCB).RefreshDeleteState(true);
        }
    }

    //退出编辑模式
    private void OnCancleEditorClick()
    {
        isDeleteHistory = false;
        EditorBtn.gameObject.SetActive(true);
        CancleEditorBtn.gameObject.SetActive(false);
        //退出删除以及数量限制模式
        foreach (var item in HistoryGroup.TextItems)
        {
            (item as SearchHistoryItemCB).RefreshDeleteState(false);
        }
    }

    /// <summary>
    /// 清空历史记录
    /// </summary>
    private void OnClearBtnClick()
    {
        // Back stays disabled while the confirm dialog is open; both dialog answers enable it
        // again.
        SearchWindowManager.BackBtn.interactable = false;
        ClearBtn.GetComponent<ButtonHeadState>().OnPointerExit(null);
        if (SearchHistory?.Count > 0)
        {
            IxvoRa.Class.SingletonSuperMono<DialogManager>.Instance.ShowDialogDoubleBlack("是否清空记录", ClearAllHistory, OnCancleClear, "确定", "取消");
        }
    }
    private void ClearAllHistory()
    {
        SearchWindowManager.BackBtn.interactable = true;
        IxvoRa.Class.SingletonSuperMono<DialogManager>.Instance.HideDialog();
        //清空所有记录
        IxvoRa.Class.SingletonSuperMono<SQLManager>.Instance.DeleteTableData("searchhistory");
        isDeleteHistory = false;
        SearchHistory.Clear();
        HistoryGroup.Clear();
        EditorBtn.gameObject.SetActive(false);
        ClearBtn.gameObject.SetActive(false);
    }
    private void OnCancleClear()
    {
        IxvoRa.Class.SingletonSuperMono<DialogManager>.Instance.HideDialog();
        SearchWindowManager.BackBtn.interactable = true;
    }
    #endregion
    #region 热点搜索的方法
    private void SetHotData()
    {
        // Hands two callbacks to one request: the first builds hot-word rows and the second
        // receives hint texts.
        IxvoRa.Class.Singleton<SearchBusinessManager>.Instance.GetHotSearchForCardboard(SearchHotWordCallBack, InputRecommendResponse);
    }
    /// <summary>
    /// 获取VR搜索热词的回调
    /// </summary>
    /// <param name="responselist"></param>
    public void SearchHotWordCallBack(List<WelvoZa.NoticesModel> responselist)
    {
        MGPLogger.LogInfo(responselist);
        HotwordItemInit(responselist);
    }

    /// <summary>
    /// 热词初始化
    /// </summary>
    public void HotwordItemInit(List<WelvoZa.NoticesModel> hotwordResponse)
    {
        // Old rows are destroyed before the null check, so a null response leaves the hot area
        // empty.
        Clearhotdata();
        int index = 0;
        if (hotwordResponse == null) return;

        foreach (var item in hotwordResponse)
        {
            if (index < hotWordLimit)
            {
                SearchHotItemCB tmptotitem = Instantiate(hotSearchItem);
                hotSearchItems.Add(tmptotitem);
                tmptotitem.transform.SetParent(HotSearchParent);
                tmptotitem.transform.localPosition = Vector3.zero;
                tmptotitem.transform.localScale = Vector3.one;
                // index both counts the rows created and selects the rank sprite, starting at 0.
                tmptotitem.SetSearchItem(item, SearchWindowManager, index);
                index++;
            }

        }

    }
    #endregion
    #region 渐变文字方法
    private void InputRecommendResponse(List<WelvoZa.NoticesModel> InputReTextResponse)
    {
        InputRecommendList.Clear();
        if (InputReTextResponse == null) return;
        foreach (var item in InputReTextResponse)
        {
            InputRecommendList.Add(item.title);
        }
        inputListCount = InputRecommendList.Count;
        // A single hint is set once; two or more start the cycling coroutine.
        if (inputListCount == 1)
        {
            SearchWindowManager.inputCommentText.text = InputRecommendList[0];
        }
        else if (inputListCount > 1)
        {
            // Stopping first keeps only one cycling coroutine alive across repeated responses.
            StopIEnumerator();
            inputRandomCoroutine = StartCoroutine(ShowInputRandomText());
        }
    }

    private IEnumerator ShowInputRandomText()
    {
        while (true)
        {
            // The integer overload excludes the maximum, so randomNum is in 0..inputListCount-1;
            // the same hint can repeat back to back.
            randomNum = UnityEngine.Random.Range(0, inputListCount);
            SearchWindowManager.inputCommentText.text = InputRecommendList[randomNum];
            yield return new WaitForSeconds(5);
        }
    }
    /// <summary>
    /// 停止协程
    /// </summary>
    private void StopIEnumerator()
    {
        if (inputRandomCoroutine != null)
        {
            StopCoroutine(inputRandomCoroutine);
            inputRandomCoroutine = null;
        }
    }
    #endregion
    /// <summary>
    /// Empties the hot rows and the history layout without touching the stored history.
    /// </summary>
    public void OnDataClear()
    {
        Clearhotdata();
        HistoryGroup.Clear();
    }

    private void Clearhotdata()
    {
        if (hotSearchItems != null)
        {
            for (int i = 0; i < hotSearchItems.Count; i++)
            {
                // DestroyImmediate removes rows at once, so rows built right after in the same
                // frame never sit beside the old ones.
                DestroyImmediate(hotSearchItems[i].gameObject);
            }
            hotSearchItems.Clear();
        }
    }
}

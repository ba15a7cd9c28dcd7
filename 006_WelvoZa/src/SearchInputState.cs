/*
 * Drives the search input screen: the hot-word list, input suggestions and the search history.
 * Opening the panel checks the network, asks SearchBusinessManager for hot words and suggestions
 * through two callbacks, and fills the history layout from the stored history. The hot-word
 * callback rebuilds item instances tracked in hotSearchItems. The suggestion callback either sets
 * the input placeholder or starts rotating text. Clearing history goes through a confirmation
 * dialog before the stored and displayed history are both removed.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using WelvoZa.NetWork;
using WelvoZa;
using IxvoRa;
using IxvoRa.Class;
public class SearchInputState : SearchState
{
    public SearchWindow searchWindow;                   //搜索界面
    public Button ClearSearchHistoryBtn;                //清除历史记录按钮
    public DoubleBtnDialog  DoubleBtnDialog;            //删除搜索历史记录弹窗
    public List<string> SearchHistory;              //搜索历史记录
    public Transform SearchHistoryPanel;           //搜索历史记录界面
    public Transform HotSearchParent;               //热搜界面
    public HotSearchItem hotSearchItem;             //热搜条目
    private List<HotSearchItem> hotSearchItems = new List<HotSearchItem>();
     private int hotWordLimit = 10;//10条搜索热词
    public List<string> InputRecommendList = new List<string>();//联想词
    public int inputListCount;
    /// <summary>
    /// Starts with an empty history list so it is never null before the panel opens, and wires the
    /// clear-history button once.
    /// </summary>
    private void Awake()
    {
        SearchHistory = new List<string>();
        ClearSearchHistoryBtn.onClick.AddListener(OnDeletAllBtnClick);
    }
    public override void OpenCurrentPanel()
    {       
        base.OpenCurrentPanel();
       //判断网络是否连接
        if(SingletonSuperMono<NetWorkManager>.Instance.CurrentNetState == NetState.notconnect)
        {
            this.gameObject.SetActive(false);
            return;
        }
        // Both responses arrive through callbacks, so the hot words and suggestions fill in after
        // this method returns, while the history below is read right away.
        Singleton<SearchBusinessManager>.Instance.GetHotSearchForCardboard(HotwordResponse,InputRecommendResponse);
        SearchHistory = Singleton<SearchBusinessManager>.Instance.GetSearchHistory();
        // The history panel is shown only when at least one entry exists. An empty or null history
        // hides it instead of leaving an empty panel visible.
        if(SearchHistory != null && SearchHistory.Count > 0) {
            SearchHistoryPanel.gameObject.SetActive(true);
            searchWindow.MultilineLayoutGroup.InitMultilineLayoutGroup(SearchHistory,HistoryItemClick);
        }else {
            if(SearchHistoryPanel.gameObject.activeSelf) {
                SearchHistoryPanel.gameObject.SetActive(false);
            }
        }

    }
    //历史记录点击
    private void HistoryItemClick(string content, string page="1", int pagesize =10)
    {
        // Records the chosen entry as the current search text before requesting its results, by
        // default page "1" with 10 items.
        searchWindow.currentSearchContent = content;
        Singleton<SearchBusinessManager>.Instance.SearchContentRequest(content,page,pagesize);
    }
    public override void CloseCurrentPanel() 
    {
        // The layout is cleared only when it holds text items, before the base close runs.
        if (searchWindow.MultilineLayoutGroup.TextItems.Count > 0)
        {
            searchWindow.MultilineLayoutGroup.Clear();
        }
        base.CloseCurrentPanel();
    }
    public override void DestroyUIItem() {
    }
    /// <summary>
    /// 清空搜索历史记录
    /// </summary>
    public void ClearSearchHistory() {

        // Runs as the confirm action of the dialog: it hides the dialog, clears the displayed
        // items, deletes the stored history, then hides the empty panel.
        DoubleBtnDialog.HideDialog();
        searchWindow.MultilineLayoutGroup.Clear();
        Singleton<SearchBusinessManager>.Instance.DeleteAllHistory();
        SearchHistoryPanel.gameObject.SetActive(false);
    }
    /// <summary>
    /// 删除全部历史记录
    /// </summary>
    private void OnDeletAllBtnClick()
    {
        // Confirm is bound to ClearSearchHistory and cancel only hides the dialog, so nothing is
        // deleted until the user confirms.
        DoubleBtnDialog.Init(ClearSearchHistory,DoubleBtnDialog.HideDialog,"清空搜索历史记录");
        DoubleBtnDialog.ShowDialog();
    }

    /// <summary>
    /// 热搜索词响应
    /// </summary>
    public void HotwordResponse(List<NoticesModel> hotwordResponse)    {
        // Old items are destroyed before the null check, so a null response leaves the hot-word
        // area empty rather than stale.
        Clearhotdata();
        int i=0;
        if (hotwordResponse == null)
           {           
               return;
            }
        foreach (var item in hotwordResponse)
        {
            // i counts only the items created and doubles as their display index. With 15 hot
            // words, items 0 to 9 are built and the rest are skipped, although the loop still runs
            // over them.
            if(i < hotWordLimit)//热词是否达到10条
            {
                HotSearchItem hotSearchItem1 = Instantiate(hotSearchItem);
                    hotSearchItems.Add(hotSearchItem1);
                     hotSearchItem1.transform.SetParent(HotSearchParent);
                    hotSearchItem1.transform.localPosition = Vector3.zero;
                    hotSearchItem1.transform.localScale = Vector3.one;
                    hotSearchItem1.SetData(item,searchWindow,i);
                    i++;
            }
        }     
        }
         /// <summary>
        /// 删除条目
        /// </summary>
        private void Clearhotdata()
        {
            if (hotSearchItems != null) {
                for (int i = 0; i < hotSearchItems.Count; i++)
                {
                    // DestroyImmediate removes the old items in this frame, so they are gone
                    // before new ones are parented under HotSearchParent.
                    DestroyImmediate(hotSearchItems[i].gameObject);
                }
                hotSearchItems.Clear();
            }
        }
     private void InputRecommendResponse(List<NoticesModel> InputReTextResponse){
        // The list is emptied first, so a null response leaves no old suggestions behind.
        InputRecommendList.Clear();
        if(InputReTextResponse == null){
            return;
        }
        foreach (var textInfo in InputReTextResponse)
            {
                //显示联想词
                InputRecommendList.Add(textInfo.title);
            }
        inputListCount = InputRecommendList.Count;
        // With exactly one suggestion it becomes the placeholder text. With two or more, e.g. 3,
        // the window rotates through them. With zero, the placeholder is left unchanged.
        if(inputListCount == 1){
                searchWindow.SearchInputField.placeholder.GetComponent<Text>().text = InputRecommendList[0];//联想词
            }else if(inputListCount >1){
             searchWindow.StartRandomText();//开启轮播词
        }
     }
}

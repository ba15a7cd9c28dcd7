/*
 * Shows search results in an EnhancedScroller and acts as its data delegate. The scroller is told
 * there are totalCount cells of fixed size. Cells whose entry is not yet in contentInfoList
 * trigger a request for the page that holds them. currentPage and totalPages keep the same page
 * from being requested twice or past the end. A new search resets all paging state and reloads.
 * Init subscribes the recycle and scrolling events, and DestroyUIItem unsubscribes them.
 */
using System.Collections.Generic;
using EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.UI;
using IxvoRa;
using IxvoRa.Class;
using WelvoZa;
using LitJson;
using System;
public class SearchResultState : SearchState, IEnhancedScrollerDelegate
{
    public List<PortalContentInfoModel> contentInfoList = new List<PortalContentInfoModel>();//内容列表
    public int totalPages;
    public int currentPage;
    public int totalCount;
    public string SearchContent;//当前搜索的内容
    public SearchResultItem searchResultItem;
    public SearchWindow searchWindow;               //搜索界面
    public EnhancedScroller scroller;          //搜索结果界面
    public Scrollbar scrollbar;
    public Texture PlaceholderFigure;  //默认图
    public int cellIndex;
    private void Awake()
    {
        // The delegate must be set before any reload, because the scroller pulls the cell count,
        // sizes and views from this object.
        scroller.Delegate = this; 
    }
    public override void Init()
    {
        scroller.cellViewWillRecycle += CellViewWillRecycle;
        scroller.scrollerScrollingChanged += scrollerStopScrolling;
    }
    
    /// <summary>
    /// 克隆滚动视图列表
    /// </summary>
    private void CloneSearchResultItem()
    {
        // Sets the scrollbar to value 1, then reloads so the scroller queries GetNumberOfCells and
        // GetCellView again.
        scrollbar.value = 1;
        scroller.ReloadData();
    }
    /// <summary>
    /// 添加后端响应列表
    /// </summary>
    public void AddSearchRequstItems()
    {  
       
        CloneSearchResultItem();        
    }
    public override void DestroyUIItem()
    {
        scroller.cellViewWillRecycle -= CellViewWillRecycle;
        scroller.scrollerScrollingChanged -= scrollerStopScrolling;
        ResetEnhanceScroller();
        SearchContent = "";
    }

     /// <summary>
    /// 得到显示条目
    /// </summary>
    public int GetNumberOfCells(EnhancedScroller scroller)
    {
       // The cell count is the server's total, not the number loaded, so the list is sized for all
       // results from the start.
       return totalCount;
    }
     /// <summary>
    /// 得到每一项的宽度
    /// </summary>
    public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
    {
        return 128; //Regardless of size, the width here must be greater than the width of each component, otherwise the UI will overlap.
    }
    /// <summary>
    /// 赋值
    /// </summary>
    public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
    {
        SearchResultItem searchResultItem = scroller.GetCellView(this.searchResultItem) as SearchResultItem;
        searchResultItem.transform.parent.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
        searchResultItem.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
        searchResultItem.name = "Cell " + dataIndex.ToString();
        // An entry at cellIndex in the loaded list is shown directly. Otherwise the page is
        // derived from dataIndex at 10 per page: dataIndex 25 gives 25/10 + 1 = 3.
        if (cellIndex <= contentInfoList.Count - 1){
            searchResultItem.SetData(contentInfoList[cellIndex]); 
     }else{
             int indexpage = (dataIndex/10) + 1;
              Calculatepage(searchResultItem,indexpage,cellIndex);  
        }
          return searchResultItem;
    }
    //计算刷新条目的页数
    private void Calculatepage(SearchResultItem searchResultItem,int indexpage,int cellIndex)
    {
            // Pages other than currentPage are requested, so many empty cells from the same page
            // ask for it only once.
            if(indexpage != currentPage)
            {
                RefreshCellViewVisibilityChanged(indexpage);
            }
    }
    /// <summary>
    /// 请求下一页
    /// </summary>
    /// <param name="indexPage"></param>
    private void RefreshCellViewVisibilityChanged(int indexPage)
    {      
        // Pages past totalPages are never requested. After a request, currentPage moves to that
        // page.
        if(indexPage<=totalPages)
        {
            Singleton<SearchBusinessManager>.Instance.SearchContentRequest(SearchContent,indexPage.ToString(),10);
            currentPage = indexPage;//当前页
        }
    }
   /// <summary>
    /// 当前条目离开显示区域
    /// </summary>
    /// <param name="cellView"></param>
    private void CellViewWillRecycle(EnhancedScrollerCellView cellView)
    {
        (cellView as SearchResultItem).ResetItem();
    }
    /// <summary>
    /// 开始新搜索
    /// </summary>
    /// <param name="content"></param>
    public void ChangeNewSearchContent(string content,int totalPages,int totalCount)
    {
        // The reset runs before the new totals are stored, because it zeroes totalCount and
        // totalPages, sets currentPage to 1 and empties the list.
        ResetEnhanceScroller();  
        SearchContent = content;
        this.totalCount = totalCount;
        this.totalPages = totalPages;
        CloneSearchResultItem();
    }
    /// <summary>
    /// 重置ScrollerEnhance列表
    /// </summary>
    private void ResetEnhanceScroller()
    {
        totalCount = 0;
        currentPage = 1;
        totalPages = 0;
        contentInfoList.Clear();
        scroller.ClearAll();
    }

    private void OnEnable() {
    }
      private void scrollerStopScrolling(EnhancedScroller enhanced, bool scrolling)
        {
            // Only when scrolling stops are the visible cells refreshed and a garbage collection
            // forced.
            if (!scrolling) 
            {
                   scroller.RefreshActiveCellViews();
                   System.GC.Collect();
            }            
        }

}

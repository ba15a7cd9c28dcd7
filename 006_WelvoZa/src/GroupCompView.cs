/*
 * Shows one group of content components as vertically paged cards, in either a large main-visual
 * layout or a compact one. SetData builds a Paging table from the GroupModel, makes this view the
 * marquee's delegate and reloads it. GetMarqueeListCount and GetMarqueeItem serve the marquee the
 * page count and filled cells, each showing one page's items and the LABEL component just before
 * its data component. Page changes update the PageNumber indicator, which drives the SideBar, only
 * in the main-visual state. Clicking an item jumps to its content and recenters 0.3 seconds later.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using WelvoZa;
using IxvoRa.Class;
using LANMETO.Engine;
using Newtonsoft.Json;
using LorroLin;

/// <summary>
/// 大卡片分组
/// </summary>
public class GroupCompView : BaseView, IMarqueeDelegate
{
    public enum State
    {
        MAIN_VISUAL, // 大卡片
        NON_MAIN_VISUAL, // 小卡片
    }

    //大卡片标题
    public MainVisualTitle MainGroupTitle;

    //小卡片标题
    public Text NonMainGroupTitle;

    //页面指示器
    public PageNumber PageNumber;

    //页面指示器进度条
    public PageNumberProgressBar SideBar;

    /// <summary>
    /// It reports page changes through PageNumAction, which is subscribed only between OnVisible
    /// and OnHide.
    /// </summary>
    [Header("垂直分页器")]
    public VerticalMarqueeGroup verticalMarqueeGroup;

    private GroupModel _groupModel;

    //分页信息
    private Paging _paging;

    public Paging paging
    {
        get
        {
            return _paging;
        }
    }

    public string Prefb = GlobalDefine.CompPath + "GroupCompView";
    private State curState;
    private bool databinding;

    public override void OnCreate()
    {
        MainGroupTitle.Hide();
        NonMainGroupTitle.gameObject.SetActive(false);
        SideBar.Hide();
        PageNumber.Hide();
    }

    public override void OnRelease()
    {
    }

    public override void OnVisible()
    {
        // These subscriptions are removed in OnHide. Pairing them keeps repeated show and hide
        // cycles from adding duplicate handlers.
        verticalMarqueeGroup.PageNumAction += OnPageNumChanged;
        PageNumber.OnPageNumChanged += SideBar.UpdateProgressBar;
    }

        public override void OnHide()
    {
        verticalMarqueeGroup.PageNumAction -= OnPageNumChanged;
        PageNumber.OnPageNumChanged -= SideBar.UpdateProgressBar;


    }

    public void SetData(GroupModel data, bool inFront)
    {
        MGPLogger.LogInfo("GroupCompView SetData inFront: " + inFront);
        _groupModel = data;

        _paging = new Paging(data);


        verticalMarqueeGroup.SetMarqueeDelegate(this);
        verticalMarqueeGroup.ReloadMarquee();

        //加载大图区
        SetCurrentStateView(inFront ? State.MAIN_VISUAL : State.NON_MAIN_VISUAL);
    }

    public MarqueeCellBase GetMarqueeItem(MarqueeGroup group, int index)
    {
        // The marquee's cell prefab is instantiated through the group and filled for the requested
        // page index before it is returned.
        GroupCompMarqueeCell cell = group.GetPrefabInstance(verticalMarqueeGroup.marqueeCellPrefab) as GroupCompMarqueeCell;
        SetData(cell, index);
        return cell;
    }

    private void SetData(GroupCompMarqueeCell cell, int index)
    {
        ComponentModel comp;
        // GetShowList clears and refills one list held by Paging on every found page. comp comes
        // back null for an index outside every component's page range, which leaves the cell
        // unfilled.
        var dataList = _paging.GetShowList(index, out comp);
        if (comp != null)
        {
            cell.curState = curState;
            MGPLogger.LogInfo("SetData showComp is" + comp.compStyle + " " + dataList.Count);
            // The cell gets the page's items and the click handler. Its title is the LABEL
            // component directly before this data component in the group, or null.
            cell.SetData(comp, dataList, OnItemClick);
            //设置该区域标题
            cell.SetCompTitle(_paging.GetLabelComp(comp));

            //小大图标题
            if (curState == State.NON_MAIN_VISUAL)
            {
                ShowNonMainGroupTitle();
            }


        }
    }

    /// <summary>
    /// 默认无内容ui
    /// </summary>
    public void SetDefaultUI()
    {
        // A non-empty marquee is cleared, then the indicator, the bar and the main title are
        // hidden. The compact title keeps its current visibility.
        if (!verticalMarqueeGroup.isEmpty())
        {
            verticalMarqueeGroup.ClearMarquee();
        }

        PageNumber.Hide();
        SideBar.Hide();
        MainGroupTitle.Hide();
    }
    private void OnDestroy()
    {
        databinding = false;
        _groupModel = null; //防止业务层页面该View未销毁 -》 数据仍被引用未释放
    }

    public int GetMarqueeListCount()
    {
        return _paging.TotalPage;
    }

    private void OnItemClick(ContentData contentData)
    {
        Singleton<RouteAction>.Instance.Jump(contentData);

        // Recentering runs 0.3 seconds later through Invoke by method name, so RecenterAction must
        // keep that exact name.
        Invoke("RecenterAction", 0.3f);
    }

    void RecenterAction()
    {
        LanmetoManager.SDK.ReCenter();
    }

    #region Paging

    private void OnPageNumChanged(int currentPageIndex, int totalPage)
    {//非主视觉视图不做pageNumber切换
        if(curState == State.NON_MAIN_VISUAL)
        {
            return;
        }
        //设置页码
        MGPLogger.LogInfo("GroupCompView  OnPageNumChanged " + currentPageIndex + " " + totalPage);
        // A total of zero hides the indicator and the bar. Otherwise PageNumber.SetData also
        // passes the numbers on to SideBar through the handler added in OnVisible.
        if (totalPage > 0)
        {
            PageNumber.Show();
            SideBar.Show();
            PageNumber.SetData(currentPageIndex, totalPage);
        }
        else
        {
            PageNumber.Hide();
            SideBar.Hide();
        }
    }


    #endregion

    #region 视觉ui切换 SetCurrentStateView

    public void SetCurrentStateView(State state)
    {
        // The state is stored first, so cells filled later through SetData copy it into
        // cell.curState.
        curState = state;
        if (curState == State.MAIN_VISUAL)
        {
            //展示所有视图
            ShowMainVisualView();
            

        }
        else
        {
            ShowNonMainVisualView();
         


        }

    }
    #region 大卡片大图视觉
    private void ShowMainVisualView()
    {
        MGPLogger.LogInfo("GroupCompView ShowMainVisualView ");
        //设置大标题
        if (_groupModel == null)
        {
            // Without data the method returns before touching titles, cells or the indicator, so
            // they keep their previous visibility.
            MGPLogger.LogError("GroupCompView ShowMainVisualView no data");
            return;
        }
        MainGroupTitle.Show();
        MainGroupTitle.SetData(_groupModel.name);
        NonMainGroupTitle.gameObject.SetActive(false);

        // Only the current and next marquee cells are switched to the detail layout here. Other
        // cells only receive curState when they are filled.
        var curItem = verticalMarqueeGroup.GetCurrentMarquee();
        if (curItem != null)
        {
            (curItem as GroupCompMarqueeCell).ShowDetailView();
        }

        var nextItem = verticalMarqueeGroup.GetNextMarquee();
        if (nextItem != null)
        {
            (nextItem as GroupCompMarqueeCell).ShowDetailView();
        }

        //页面指示器
        PageNumber.Show();
        SideBar.Show();
        // The indicator is initialized from the marquee's own index and count; for example, index
        // 0 of 5 shows "1 / 5".
        PageNumber.SetData(verticalMarqueeGroup.currentIndex, verticalMarqueeGroup.marqueeTotalCount);

    }
    #endregion

    #region 小卡片小图视觉
    private void ShowNonMainVisualView()
    {
        MGPLogger.LogInfo("GroupCompView ShowNonMainVisualView ");
        if (_groupModel == null)
        {
            MGPLogger.LogWarning("GroupCompView ShowNonMainVisualView no data!");
            return;
        }
        MainGroupTitle.Hide();
        ShowNonMainGroupTitle();
       

        var curItem = verticalMarqueeGroup.GetCurrentMarquee();
        if (curItem != null)
        {
            (curItem as GroupCompMarqueeCell).ShowSimpleView();
        }

        var nextItem = verticalMarqueeGroup.GetNextMarquee();
        if (nextItem != null)
        {
            (nextItem as GroupCompMarqueeCell).ShowSimpleView();
        }


        // The compact layout hides the indicator, and OnPageNumChanged ignores page changes in
        // this state, so it stays hidden.
        PageNumber.Hide();
        SideBar.Hide();

    }

    /// <summary>
    /// 单视图展示小标题
    /// </summary>
    private void ShowNonMainGroupTitle()
    {
        NonMainGroupTitle.gameObject.SetActive(true);
        NonMainGroupTitle.text = _groupModel.name;
        // The title's vertical position depends on the current cell's component style: y is 56
        // when the style has a background and -56 without one, while x and z are kept.
        var curMarquee = verticalMarqueeGroup.GetCurrentMarquee();
        if (curMarquee != null)
        {
            var comp = (curMarquee as GroupCompMarqueeCell).GetCurComp();
            Vector3 rawPos = NonMainGroupTitle.gameObject.GetComponent<RectTransform>().anchoredPosition3D;

            if (comp != null && Singleton<CompConfig>.Instance.HasBackground(comp.compStyle))
            {
                NonMainGroupTitle.gameObject.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(rawPos.x, 56, rawPos.z);
            }
            else
            {
                NonMainGroupTitle.gameObject.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(rawPos.x, -56, rawPos.z);
            }
        }
    }
    #endregion
    #endregion

    #region class Paging
    /// <summary>
    /// Maps a global page index to a data component and a slice of its items. Each data component
    /// with a config gets a consecutive run of pages sized by displayCount. For example, components
    /// of 7 and 3 items with page size 3 get pages 0 to 2 and page 3, giving a TotalPage of 4.
    /// </summary>
    public class Paging
    {
        /// <summary>
        /// 页面数据
        /// </summary>
        public int TotalPage { get; private set; }

        /// <summary>
        /// Holds one Indexer per paged component, in component order. Each startIndex equals the
        /// previous startIndex plus that component's page count.
        /// </summary>
        readonly List<Indexer> indexList = new List<Indexer>();

        private readonly List<ContentData> _showList = new List<ContentData>();
        private readonly GroupModel groupData;

        private class Indexer
        {
            public int startIndex { get; private set; }
            public int totalPage { get; private set; }
            public int pageSize { get; private set; }
            public ComponentModel dataComp;

            public Indexer(int startIndex, int pageSize, int count, ComponentModel dataComp)
            {
                this.startIndex = startIndex;
                this.pageSize = pageSize;
                totalPage = count;
                this.dataComp = dataComp;
            }
        }

        public Paging(GroupModel data)
        {
            // With no data or components, groupData stays null and TotalPage stays 0, and
            // GetShowList then returns an empty list with a null comp.
            if (data == null || data.components == null)
            {
                MGPLogger.LogError("GroupCompView Paging components empty!");
                return;
            }
            groupData = data;
            indexList.Clear();
            long curTime = DateTime.Now.Millisecond;
            for (int i = 0; i < data.components.Count; i++)
            {
                var comp = data.components[i];
                // Only components that CompConfig reports as data components are paged; other
                // components get no pages.
                if (CompConfig.IsDataComp(comp.compType))
                {
                    MGPLogger.LogInfo("GroupCompView Paging compType: " + comp.compType + " compStyle: " + comp.compStyle);
                    var config = Singleton<CompConfig>.Instance.GetCompConfig(comp.compType, comp.compStyle);
                    if (comp.data != null && config != null)
                    {
                        int pageSize = config.displayCount;
                        int count = comp.data.Count;
                        // A style with a background reserves the first item for it, so that item
                        // is left out of the count. For example, 10 items with a background and
                        // page size 4 give 9 items and 3 pages.
                        if (Singleton<CompConfig>.Instance.HasBackground(comp.compStyle))
                            count--;
                        int pageCount = Mathf.CeilToInt((float)count / (float)pageSize);
                        Indexer lastIndex = indexList.Count == 0 ? null : indexList[indexList.Count - 1];
                        int lastEndIndex = (lastIndex == null) ? 0 : lastIndex.startIndex + lastIndex.totalPage;
                        //分页实现第一版，看版本要求调整
                        indexList.Add(new Indexer(lastEndIndex, pageSize, pageCount, comp));
                        TotalPage += pageCount;
                        MGPLogger.LogInfo("GroupCompView Paging  startIndex " + lastEndIndex + " pageSize " + pageSize + " totalPage " + pageCount + " count " + count);
                    }//未找到样式
                    else
                    {
                        MGPLogger.LogError("GroupCompView Paging not found comp");
                    }

                }
            }
            MGPLogger.LogInfo("GroupCompView Paging  cost: " + (DateTime.Now.Millisecond - curTime));
            MGPLogger.LogInfo("GroupCompView Paging TotalPage " + TotalPage);
        }



        /// <summary>
        /// 通过页码获取展示列表
        /// </summary>
        /// <returns>展示列表</returns>
        /// <param name="index">页码</param>
        public List<ContentData> GetShowList(int index, out ComponentModel comp)
        {
            _showList.Clear();

            if (groupData == null || groupData.components == null)
            {
                comp = null;
                return _showList;
            }

            for (int i = 0; i < indexList.Count; i++)
            {
                var startIndex = indexList[i].startIndex;
                var totalPage = indexList[i].totalPage;
                // Finds the run that contains index. With runs starting at 0 (3 pages) and 3 (1
                // page), index 3 selects the second component's page 0.
                if (index >= startIndex && index < startIndex + totalPage)
                {
                    var dataComp = indexList[i].dataComp;
                    var datas = new List<ContentData>();
                    foreach (var dd in dataComp.data)
                    {
                        // Each item is round-tripped through JSON, so the page holds newly created
                        // ContentData objects instead of the component's own items.
                        var data = JsonConvert.DeserializeObject<ContentData>(JsonConvert.SerializeObject(dd));
                        datas.Add(data);
                    }

                    // The offset is pageSize times the page within this component. With a
                    // background it shifts by one and item 0 leads every page. For example, page
                    // size 4 with a background on page 1 gives start 5, so the list is item 0
                    // followed by items 5 to 8.
                    int start = indexList[i].pageSize * (index - startIndex);
                    if (Singleton<CompConfig>.Instance.HasBackground(dataComp.compStyle))
                    {
                        start += 1;
                        _showList.Add(datas[0]);
                    }

                    int count = datas.Count;
                    for (int j = 0; j < indexList[i].pageSize; j++)
                    {
                        // Stops when start reaches the item count, so the last page can be shorter
                        // than pageSize.
                        if (start + 1 > count)
                        {
                            break;
                        }
                        var item = datas[start];
                        _showList.Add(item);
                        start++;
                    }
                    comp = dataComp;
                    MGPLogger.LogInfo("GroupCompView GetShowListByPageNum " + index + " " + _showList.Count + " " + comp.compStyle);
                    return _showList;
                }
            }
            comp = null;
            // An index outside every run returns a new empty list instead of the shared one.
            return new List<ContentData>();
        }

        /// <summary>
        /// 获取该页当前标题组件
        /// </summary>
        /// <param name="dataComp"></param>
        /// <returns></returns>
        public ComponentModel GetLabelComp(ComponentModel dataComp)
        {
            // Looks only at the component directly before dataComp and returns it when its type is
            // exactly LABEL. A dataComp in first position or not found (-1) gives null.
            int index = groupData.components.IndexOf(dataComp);
            if (index >= 1)
            {
                var comp = groupData.components[index - 1];
                if ("LABEL" == comp.compType)
                {
                    return comp;
                }
            }

            return null;
        }
    }
    #endregion
}

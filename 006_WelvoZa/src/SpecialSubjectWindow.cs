/*
 * Shows a scrolling page of content components for one page ID. SetData stores the ID and title
 * and requests the page, and the first group of the reply becomes a list of ComponentModelShow
 * entries before the EnhancedScroller is reloaded. As the scroller's delegate, the window splits
 * each component into a header cell holding its first items and footer rows holding the rest, two
 * per row in two-column styles. It maps flat data indices back to components by running sums of
 * each entry's count. Cell sizes come from hard-coded per-style values adjusted by offsets that
 * cells report through callbacks; shared fields carry these offsets between calls, so sizes depend
 * on the order in which cells are built.
 */
using EnhancedUI.EnhancedScroller;
using WelvoZa;
using IxvoRa.Class;
using IxvoRa.Method;
using IxvoRa.UI.PullRefresh;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using LorroLin;
/// <summary>
/// Window base plus scroller delegate and pull-refresh receiver; the delegate and refresh hooks are
/// wired in OnCreate and removed in OnRelease.
/// </summary>
public class SpecialSubjectWindow : WindowBase, IEnhancedScrollerDelegate, IPullRefreshEvent
{
    #region Unity组件
    public Button backBtn;
    public Text title;
    public EnhancedScroller Scroller;
    /// <summary>
    /// Hint panel shown while the network is down; its button only hides it again.
    /// </summary>
    public GameObject NoNet;
    #endregion

    /// <summary>
    /// Kept so Wi-Fi reconnects and pull refreshes can request the same page again.
    /// </summary>
    private string pageID;
    /// <summary>
    /// One entry per displayed data component, in page order; the scroller index mapping relies on
    /// each entry's count field, which GetNumberOfCells fills.
    /// </summary>
    private List<ComponentModelShow> components = new List<ComponentModelShow>();
    /// <summary>
    /// Last offset vector reported by a cell callback; OnCellViewHeight and GetCellViewHeight
    /// subtract its smaller component, and (42,42) is treated as the no-offset case.
    /// </summary>
    private Vector2 currentCelloffset;
    /// <summary>
    /// Residual of the latest header's offset after its smaller component is removed, so one of x
    /// or y is zero.
    /// </summary>
    private Vector2 celloffset = Vector2.zero;
    /// <summary>
    /// Running sum of footer row offsets since the last header; GetCellViewHeight removes the
    /// shared part each time it uses it.
    /// </summary>
    private Vector2 subcelloffset = Vector2.zero;
    /// <summary>
    /// Index of the cell most recently requested in GetCellView; SetCellViewSize appends it to the
    /// cell name to build the cache key.
    /// </summary>
    private int DataIndex;
    /// <summary>
    /// Starts at 104 and is overwritten by every cell callback; it is added to header sizes and
    /// decides the top padding.
    /// </summary>
    private int titleheight = 104;
    /// <summary>
    /// True between a header being sized and its first footer row, so the header residual is folded
    /// into subcelloffset exactly once.
    /// </summary>
    private bool celloffsetstate = false;
    /// <summary>
    /// True only while the list's first cell (data index 0) is being sized; SetScrollerPaddingTop
    /// changes padding only then.
    /// </summary>
    private bool oneindexstate = false;

    /// <summary>
    /// Maps a cell's name plus index to the height first applied to it, so recycled cells get the
    /// same height again; cleared on each window show.
    /// </summary>
    private Dictionary<string, float> CellViewHeightDic = new Dictionary<string, float>();
    private RectTransform container;
    public GameObject loadingObj;

    public SpecialAnimHeader animHeader;

    #region Pull Refresh
    public PullRefreshView PullRefreshView;
    /// <summary>
    /// Set to PULLREFRESH by OnRefresh and to DEFAULT only in OnCreate, so after the first pull
    /// every later reply also calls RefreshComplete.
    /// </summary>
    [HideInInspector]
    public PullDownRefreshState pullDownState;
    #endregion

    #region 父类接口 WindowBase IEnhancedScrollerDelegate
    /// <summary>
    /// 给专题窗口传递参数
    /// </summary>
    /// <param name="pageID"></param>
    /// <param name="title"></param>
    public void SetData(string pageID, string title)
    {
        // Stored before the request because Wi-Fi and refresh handlers reuse it.
        this.pageID = pageID;
        this.title.text = title;
        // The title text must be set first, since the reply callback copies it into the group
        // name.
        GetData(this.pageID);
    }
    /// <summary>
    /// 设置数据，填充列表
    /// </summary>
    /// <param name="pageID"></param>
    Coroutine GetData(string pageID)
    {
        // An empty ID yields a null coroutine; RefreshData then only yields one frame.
        if (VerificationUtils.IsNullOrEmpty(pageID))
            return null;

        // The list is cleared only when the reply comes back with groups, just before it is
        // rebuilt and ReloadData runs.
        // The returned coroutine lets RefreshData wait until the request is done. The callback
        // rebuilds components from the first group only.
        return Singleton<HomeWindowBusinessManger>.Instance.GetHomePageData(pageID, delegate (PageModel pageData)
        {
            if (pageData.groups != null && pageData.groups.Count > 0)
            {
                components.Clear();
                // The first group's name is overwritten with the window title.
                pageData.groups[0].name = title.text;
                ComponentModel tile = null;
                for (int i = 0; i < pageData.groups[0].components.Count; i++)
                {
                    ComponentModel componentModel = pageData.groups[0].components[i];
                    // A LABEL-01 label is remembered and attached to the next data component only;
                    // a second label before any data component replaces the first.
                    if (componentModel.compType == "LABEL" &&
                        componentModel.compStyle == "LABEL-01")
                    {
                        tile = componentModel;
                    }
                    if (CompConfig.IsDataComp(componentModel.compType))
                    {
                        // Styles outside this list of six are rewritten to TWO_MULTI_FOUR, so the
                        // height and column switches below only ever see known styles.
                        switch (componentModel.compStyle)
                        {
                            case "ONE_PLUS_FIVE":
                            case "TWO_MULTI_FOUR":
                            case "ONE_PLUS_FOUR":
                            case "ONE_PLUS_THREE":
                            case "TWO_MULTI_THREE":
                            case "TWO_MULTI_TWO":
                                break;
                            default:
                                componentModel.compStyle = "TWO_MULTI_FOUR";
                                break;
                        }
                        ComponentModelShow componentModelShow = new ComponentModelShow
                        {
                            componentModel = componentModel,
                        };
                        if (tile != null)
                        {
                            componentModelShow.labelTitle = tile;
                            // Cleared so the label titles only one component.
                            tile = null;
                        }

                        // Components with fewer items than their display count are left out, so
                        // every entry in components has at least one row.
                        if (componentModelShow.componentModel.data != null && componentModelShow.componentModel.data.Count != 0)
                        {
                            // Config is looked up with the possibly rewritten style, and
                            // WindowType.COMMON is used for every component.
                            componentModelShow.configBean = Singleton<CompConfig>.Instance.GetCompConfig(componentModel.compType, componentModel.compStyle, WindowType.COMMON);
                            if (componentModelShow.componentModel.data.Count >= GetDisplayCount(componentModelShow.configBean))
                                components.Add(componentModelShow);
                        }
                    }
                }

                if (Scroller != null)
                {
                    Scroller.ReloadData();
                }
            }

            // The refresh spinner is closed once the reply arrives, whether or not the page has
            // groups.
            if (pullDownState == PullDownRefreshState.PULLREFRESH)
            {
                PullRefreshView.RefreshComplete();
            }
        });
    }

    #endregion

    #region 父类接口 MonoBehaviour 该名字不可修改,根据需要填入逻辑
    /// <summary>
    /// 在Awake时调用
    /// </summary>
    private void OnCreate()
    {
        // Delegate must be set before any ReloadData so the scroller can query cell counts and
        // sizes.
        Scroller.Delegate = this;
        pullDownState = PullDownRefreshState.DEFAULT;
        PullRefreshView.PullRefreshEvent = this;
        backBtn.onClick.AddListener(OnButtonClick);
        NoNet.GetComponent<BoxHint>().button.onClick.AddListener(OnNoNetComfirm);
        // The hint starts matching the current connection state; later changes arrive through
        // ChangeWifiState.
        NoNet.SetActive(!SingletonSuperMono<WelvoZa.NetWork.NetWorkManager>.Instance.IsNetConnect);
        // The observer is removed in OnRelease; the null-conditional there covers the notification
        // center already being gone at destroy time.
        SingletonSuperMono<IxvoRa.Class.NotificationCenter>.Instance.AddObsever("Changed_state_wifi_PBRequest", ChangeWifiState);
    }
    /// <summary>
    /// 在Show跳转窗口时调用
    /// </summary>
    protected override void OnWindowShow()
    {
        if (Scroller != null)
        {
            // A ContentSizeFitter with preferred vertical size is added to the scroller's
            // Container child, so SetScrollerPaddingTop can force its layout to resize to the
            // cells.
            container = Scroller.transform.Find("Container").GetComponent<RectTransform>();
            if (container != null)
            {
                container.gameObject.AddComponent<ContentSizeFitter>();
                if (Scroller.scrollDirection == EnhancedScroller.ScrollDirectionEnum.Vertical)
                {
                    container.GetComponent<ContentSizeFitter>().verticalFit = ContentSizeFitter.FitMode.PreferredSize;
                }
            }
        }

        // Cached heights and offset state are reset on every show, so cell sizes are worked out
        // again from the first cell.
        if (CellViewHeightDic != null)
        {
            CellViewHeightDic.Clear();
        }
        subcelloffset = Vector2.zero;
        celloffset = Vector2.zero;
        celloffsetstate = false;
        oneindexstate = false;
    }
    /// <summary>
    /// 在Hide跳转窗口时调用
    /// </summary>
    protected override void OnWindowHide()
    {}
    /// <summary>
    /// 在OnDestory时调用
    /// </summary>
    private void OnRelease()
    {
        backBtn.onClick.RemoveListener(OnButtonClick);
        // Scroller cells are cleared and the delegate dropped before the window goes away, so the
        // scroller no longer calls back into it.
        Scroller.ClearAll();
        Scroller.Delegate = null;
        NoNet.GetComponent<BoxHint>().button.onClick.RemoveListener(OnNoNetComfirm);
        SingletonSuperMono<IxvoRa.Class.NotificationCenter>.Instance?.RemoveObsever("Changed_state_wifi_PBRequest", ChangeWifiState);
    }
    private void Awake()
    {
        OnCreate();
    }
    private void OnDestroy()
    {
        OnRelease();
    }
    /// <summary>
    /// 用于慢慢显示Scroller
    /// </summary>
    private void OnEnable()
    {
        // Each time the window is enabled, the scroller fades back in after a short delay; see
        // DelayShow.
        StartCoroutine(DelayShow());
    }
    private void OnDisable()
    {
        // The mask is switched off while disabled and turned back on at the end of DelayShow.
        Scroller.GetComponent<Mask>().enabled = false;
    }
    /// <summary>
    /// UI按钮操作
    /// </summary>
    private void OnButtonClick()
    {
        Singleton<WindowManager>.Instance.ReturnToPrevious();
    }
    public override void OnWindowResume()
    {}
    public override void OnWindowDestory()
    {
        Destroy(this.gameObject);
    }
    #endregion

    #region 父类接口
    /// <summary>
    /// Each component yields one header cell plus footer rows for the items left after its display
    /// count. Two-column styles hold two items per row, rounded up. Example: 9 items with a display
    /// count of 4 leaves 5, giving 5/2 + 5%2 + 1 = 4 cells. A one-column style with 6 items and a
    /// display count of 4 gives 3 cells. A component with too few items gets count 0.
    /// </summary>
    public int GetNumberOfCells(EnhancedScroller scroller)
    {
        if (components != null && components.Count > 0)
        {
            int dataCount = 0;
            for (int i = 0; i < components.Count; i++)
            {
                if (components[i].componentModel.data.Count < GetDisplayCount(components[i].configBean))
                {
                    components[i].count = 0;
                }
                else
                {
                    if (CheckIsTwoColum(components[i].configBean))
                    {
                        components[i].count = (components[i].componentModel.data.Count - GetDisplayCount(components[i].configBean)) / 2 + (components[i].componentModel.data.Count - GetDisplayCount(components[i].configBean)) % 2 + 1;
                    }
                    else
                    {
                        components[i].count = components[i].componentModel.data.Count - GetDisplayCount(components[i].configBean) + 1;
                    }
                }
                dataCount += components[i].count;
            }
            return dataCount;
        }
        return 0;
    }
    /// <summary>
    /// Finds the component owning dataIndex by running sums of counts. Its header index (the sum
    /// before it, or 0) gets the first size from OnCellViewHeight, and any other row gets the
    /// second. Example: counts 4 and 3 put index 4 at the second component's header.
    /// OnCellViewHeight also adjusts padding as a side effect. Past the end, the last row size seen
    /// is returned, or 0.
    /// </summary>
    public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
    {
        int _index = 0;
        float cellOffset = 0;
        float cellWidth = 0;
        for (int i = 0; i < components.Count; i++)
        {
            _index += components[i].count;
            if (dataIndex < _index)
            {
                if (components[i].configBean != null)
                {
                    OnCellViewHeight(components[i].configBean.compStyle, out cellOffset, out cellWidth);

                    if (dataIndex == 0 || dataIndex == _index - components[i].count)
                    {
                        return cellOffset;
                    }
                    return cellWidth;
                }
            }
        }
        return cellWidth;
    }

    /// <summary>
    /// Only TWO_MULTI_FOUR, ONE_PLUS_FOUR and TWO_MULTI_THREE lay their extra items out in two
    /// columns; every other style gets one item per row.
    /// </summary>
    bool CheckIsTwoColum(CompConfigBean configBean)
    {
        bool result = false;
        switch (configBean.compStyle)
        {
            case "TWO_MULTI_FOUR":
            case "ONE_PLUS_FOUR":
            case "TWO_MULTI_THREE":
                result = true;
                break;
        }
        return result;
    }

    /// <summary>
    /// The bound test is inclusive, so an index equal to the running sum plus a component's count
    /// is the first cell of the next component and is built as that component's header. Example:
    /// counts 4 and 3 send index 4 to component 1's header with row 0, and index 5 to component 1's
    /// footer row 1. Each callback stores the cell's reported offsets and records its offset in
    /// CellViewOffset when the list length equals the row number, so each row is stored once and in
    /// order.
    /// </summary>
    public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
    {
        int _Count = 0;
        for (int i = 0; i < components.Count; i++)
        {
            int index = _Count + components[i].count;
            if (dataIndex <= index)
            {
                // Read later by SetCellViewSize to build the cell's cache key.
                DataIndex = dataIndex;
                if (components[i].configBean != null)
                {
                    if (dataIndex == 0)
                    {
                        if (components[i].CellViewOffset == null)
                            components[i].CellViewOffset = new List<Vector2>();
                        return SetCellView(dataIndex, components[i],
                            delegate (Vector2 offset, Vector2 height, int _titleheight, GameObject cellViewobj)
                            {
                                currentCelloffset = height;
                                titleheight = _titleheight;
                                // Only the very first cell of the list may change the scroller's
                                // top padding.
                                oneindexstate = true;
                                SetCellViewSize(components[i].configBean, cellViewobj);
                                if (components[i].CellViewOffset.Count == dataIndex)
                                {
                                    components[i].CellViewOffset.Add(offset);
                                }
                            });
                    }
                    else if (dataIndex == index)
                    {
                        // Header of the following component; its row number is dataIndex - index,
                        // which is 0.
                        if (components[i + 1].CellViewOffset == null)
                            components[i + 1].CellViewOffset = new List<Vector2>();
                        return SetCellView(dataIndex, components[i + 1],
                            delegate (Vector2 offset, Vector2 height, int _titleheight, GameObject cellViewobj)
                        {
                            currentCelloffset = height;
                            titleheight = _titleheight;
                            oneindexstate = false;
                            SetCellViewSize(components[i + 1].configBean, cellViewobj);
                            if (components[i + 1].CellViewOffset.Count == dataIndex - index)
                            {
                                components[i + 1].CellViewOffset.Add(offset);
                            }
                        });
                    }
                    else
                    {
                        // Footer row number within this component, from 1 to count - 1.
                        return SetSubCellView(dataIndex - _Count, components[i],
                            delegate (Vector2 offset, Vector2 hight, int _titleheight, GameObject cellViewobj)
                            {
                                currentCelloffset = hight;
                                titleheight = _titleheight;
                                oneindexstate = false;
                                SetCellViewSize(components[i].configBean, cellViewobj);
                                if (components[i].CellViewOffset == null)
                                    components[i].CellViewOffset = new List<Vector2>();
                                if (components[i].CellViewOffset.Count == dataIndex - _Count)
                                {
                                    components[i].CellViewOffset.Add(offset);
                                }
                            });
                    }
                }
            }
            _Count += components[i].count;
        }
        return null;
    }
    /// <summary>
    /// 只加载第一行的样式
    /// </summary>
    /// <param name="dataIndex"></param>
    /// <param name="cms"></param>
    /// <returns></returns>
    private EnhancedScrollerCellView SetCellView(int dataIndex, ComponentModelShow cms, Action<Vector2, Vector2, int, GameObject> setoffsetCallback)
    {
        // The prefab path doubles as the recycle identifier, so cells are reused only between
        // components sharing a prefab.
        string path = "";
        path = GlobalDefine.StyleCompPath + cms.configBean.compPrefeb;
        EnhancedScrollerCellView scellView = Resources.Load<EnhancedScrollerCellView>(path);
        scellView.cellIdentifier = path;
        EnhancedScrollerCellView cellView = Scroller.GetCellView(scellView);
        // No cell from the scroller means no cell view is returned to it either.
        if (cellView == null) return null;
        cellView.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
        cellView.name = "Cell " + cms.configBean.compPrefeb + dataIndex;

        // The header shows the first GetDisplayCount items together with the component's label
        // title, if any.
        bool IsTwoColum = CheckIsTwoColum(cms.configBean);
        ((StylesItem)cellView).SetData(cms.componentModel.data.GetRange(0, GetDisplayCount(cms.configBean)), cms.configBean, cms.labelTitle, IsTwoColum, setoffsetCallback, Scroller);
        // Unused assets are unloaded and a full collection is forced on every header build.
        Resources.UnloadUnusedAssets();
        GC.Collect();
        return cellView;
    }
    /// <summary>
    /// 加载其他行的样式
    /// </summary>
    /// <param name="dataIndex"></param>
    /// <param name="cms"></param>
    /// <returns></returns>
    private EnhancedScrollerCellView SetSubCellView(int dataIndex, ComponentModelShow cms, Action<Vector2, Vector2, int, GameObject> setoffsetCallBack)
    {
        bool IsTwoColum = CheckIsTwoColum(cms.configBean);
        string path = "";
        // Footer rows use the same prefab path with a "_Footer" suffix.
        path = GlobalDefine.StyleCompPath + cms.configBean.compPrefeb + "_Footer";
        EnhancedScrollerCellView scellView = Resources.Load<EnhancedScrollerCellView>(path);
        scellView.cellIdentifier = path;
        EnhancedScrollerCellView cellView = Scroller.GetCellView(scellView);
        if (cellView == null) return null;
        cellView.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
        cellView.name = "Cell " + cms.configBean.compPrefeb + "_Footer" + dataIndex;
        if (IsTwoColum)
        {
            // Row r shows items starting at display + (r - 1) * 2. Example: 9 items and a display
            // count of 4 give rows starting at 4, 6 and 8. Row 3 hits the last index, so it gets a
            // single item.
            int _showIndex = GetDisplayCount(cms.configBean) + (dataIndex - 1) * 2;
            if (_showIndex < cms.componentModel.data.Count - 1)
            {
                ((StylesItem)cellView).SetData(cms.componentModel.data.GetRange(_showIndex, 2), cms.configBean, null, IsTwoColum, setoffsetCallBack, Scroller);
            }
            else if (_showIndex == cms.componentModel.data.Count - 1)
            {
                ((StylesItem)cellView).SetData(cms.componentModel.data.GetRange(_showIndex, 1), cms.configBean, null, IsTwoColum, setoffsetCallBack, Scroller);
            }

            // Sums the offsets of earlier rows, with row 0 reduced by its own smaller component,
            // and then removes the common part. This leaves only how far one column runs ahead of
            // the other. Example: row 0 (50,30) becomes (20,0); adding row 1 (10,25) gives
            // (30,25), and removing 25 gives (5,0).
            Vector2 offset = new Vector2();
            for (int i = 0; i < cms.CellViewOffset.Count; i++)
            {
                if (i < dataIndex)
                {
                    if (i == 0)
                    {
                        float offsetmin = Math.Min(cms.CellViewOffset[i].x, cms.CellViewOffset[i].y);
                        offset += cms.CellViewOffset[i] - new Vector2(offsetmin, offsetmin);
                    }
                    else
                    {
                        offset += cms.CellViewOffset[i];
                    }
                }
            }
            float circleMin = Math.Min(offset.x, offset.y);
            offset = offset - new Vector2(circleMin, circleMin);
            ((StylesItem)cellView).SetColumnOffset(offset);
        }
        else
        {
            // One-column rows show a single item, at index display - 1 + r. Example: with a
            // display count of 4, row 1 shows item 4.
            if (cellView is StylesSubItem)
            {
                ((StylesSubItem)cellView).SetData(cms.componentModel.data[GetDisplayCount(cms.configBean) - 1 + dataIndex], cms.configBean, Scroller);
            }
            else
            {
                Debug.LogError("");
            }
        }
        return cellView;
    }

    /// <summary>
    /// The first output is the header size and the second the footer row size, from fixed per-style
    /// values plus titleheight. Example: ONE_PLUS_FIVE with titleheight 104 gives 1520 and 174. The
    /// ONE_PLUS_FOUR, TWO_MULTI_FOUR and default branches subtract the smaller component of
    /// currentCelloffset and take the row size from GetCellViewHeight, which changes subcelloffset.
    /// Each branch also sets the top padding.
    /// </summary>
    private void OnCellViewHeight(string compStyle, out float celloffset, out float height)
    {
        celloffset = 0;
        height = 0;
        switch (compStyle)
        {
            case "ONE_PLUS_FIVE":
                celloffset = 1416 + titleheight;
                height = 174;
                SetScrollerPaddingTop(25);
                break;
            case "ONE_PLUS_FOUR":
                celloffset = 1579 + titleheight - Math.Min(currentCelloffset.x, currentCelloffset.y);
                height = GetCellViewHeight();
                SetScrollerPaddingTop(25);
                break;
            case "ONE_PLUS_THREE":
                celloffset = 1668 + titleheight;
                height = 386;
                SetScrollerPaddingTop(1);
                break;
            case "TWO_MULTI_TWO":
                celloffset = 1640 + titleheight;
                height = 386;
                SetScrollerPaddingTop(24);
                break;
            case "TWO_MULTI_THREE":
                celloffset = 988 + titleheight;
                height = 308;
                SetScrollerPaddingTop(24);
                break;
            case "TWO_MULTI_FOUR":
                celloffset = 2356 + titleheight - Math.Min(currentCelloffset.x, currentCelloffset.y);
                height = GetCellViewHeight();
                SetScrollerPaddingTop(24);
                break;
            default:
                celloffset = 2356 + titleheight - Math.Min(currentCelloffset.x, currentCelloffset.y);
                height = GetCellViewHeight();
                SetScrollerPaddingTop(24);
                break;
        }
    }

    /// <summary>
    /// 获取ScrollerView的高度
    /// </summary>
    /// <returns></returns>
    float GetCellViewHeight()
    {
        float height = 0;

        // The (42,42) offset gives a fixed 565 - 42 = 523. Otherwise the shared part of the
        // accumulated footer offsets is subtracted and consumed. Example: subcelloffset (30,12)
        // gives 553 and leaves (18,0) for later rows.
        if (currentCelloffset.x == 42 && currentCelloffset.y == 42)
        {
            height = 565 - Math.Min(currentCelloffset.x, currentCelloffset.y);
        }
        else
        {
            height = 565 - Math.Min(subcelloffset.x, subcelloffset.y);
            float subheight = Math.Min(subcelloffset.x, subcelloffset.y);
            subcelloffset = subcelloffset - new Vector2(subheight, subheight);
        }

        return height;
    }

    /// <summary>
    /// 设置EnhancedScroller ScrollerView的间隔
    /// </summary>
    /// <param name="_top"></param>
    private void SetScrollerPaddingTop(int _top)
    {
        // Padding changes only while the list's first cell is sized: the style's value without a
        // title, or 1 with one. The layout rebuild then runs on every call.
        if (oneindexstate)
        {
            if (titleheight == 0)
            {
                Scroller.padding.top = _top;
            }
            else
            {
                Scroller.padding.top = 1;
            }
        }

        if (container != null)
        {
            container.GetComponent<ContentSizeFitter>().SetLayoutVertical();
            LayoutRebuilder.ForceRebuildLayoutImmediate(container);
        }
    }

    /// <summary>
    /// The two ONE_PLUS styles show one item beyond their configured display count. Example:
    /// displayCount 3 for ONE_PLUS_THREE means 4 items in the header.
    /// </summary>
    int GetDisplayCount(CompConfigBean configBean)
    {
        int count = configBean.displayCount;
        if (configBean.compStyle == "ONE_PLUS_THREE" || configBean.compStyle == "ONE_PLUS_FOUR")
        {
            count = configBean.displayCount + 1;
        }
        return count;
    }
    /// <summary>
    /// 设置EnhancedScroller ScrollerView的高度
    /// </summary>
    /// <param name="configBean"></param>
    /// <param name="obj"></param>
    private void SetCellViewSize(CompConfigBean configBean, GameObject obj)
    {
        float height = 0;
        float footheight = 0;
        if (obj == null) return;
        // The name gets "_" plus the last requested index appended, giving the cache key for this
        // cell's height.
        obj.name = obj.name + "_" + DataIndex;

        // Offsets and sizes are worked out only the first time a key appears; for a cached key
        // both heights stay 0 and SetCellViewHeight applies the cached value instead.
        if (!CellViewHeightDic.ContainsKey(obj.name))
        {
            #region 判断是否是底部刷新
            if (obj.name.Contains("_Footer"))
            {
                //ScrollerView底部有偏移
                if (currentCelloffset.x != 42 || currentCelloffset.y != 42)
                {
                    // The first footer row after a header also takes that header's residual
                    // offset; celloffsetstate is then cleared so later rows add only their own
                    // offset.
                    if (Math.Min(celloffset.x, celloffset.y) == 0 && celloffsetstate)
                    {
                        celloffsetstate = false;
                        subcelloffset += currentCelloffset + celloffset;
                    }
                    else
                    {
                        subcelloffset += currentCelloffset;
                    }
                }
            }
            else
            {
                // A header starts a new component, so footer accumulation resets and the header's
                // offset is kept minus its smaller component.
                celloffsetstate = true;
                subcelloffset = Vector2.zero;
                float offsetmin = Math.Min(currentCelloffset.x, currentCelloffset.y);
                celloffset = currentCelloffset - new Vector2(offsetmin, offsetmin);
            }
            #endregion

            OnCellViewHeight(configBean.compStyle, out height, out footheight);
        }

        if (!obj.name.Contains("_Footer"))
        {
            StaticCoroutine.StartCoroutine(SetCellViewHeight(obj, height));
        }
        else
        {
            StaticCoroutine.StartCoroutine(SetCellViewHeight(obj, footheight));
        }
    }

    /// <summary>
    /// Runs on StaticCoroutine and waits until the cell has a LayoutElement. The first height for a
    /// name is cached and applied as minHeight, and later calls reuse the cached value.
    /// </summary>
    public IEnumerator SetCellViewHeight(GameObject obj, float height)
    {
        if (obj == null || Scroller == null) yield break;

        yield return new WaitUntil(() => obj?.GetComponent<LayoutElement>() != null);

        if (obj?.GetComponent<LayoutElement>() != null)
        {
            if (!CellViewHeightDic.ContainsKey(obj.name))
            {
                CellViewHeightDic.Add(obj.name, height);
                obj.GetComponent<LayoutElement>().minHeight = height;
            }
            else
            {
                obj.GetComponent<LayoutElement>().minHeight = CellViewHeightDic[obj.name];
            }
        }
    }
    /// <summary>
    /// 慢慢的显示Scroller
    /// </summary>
    /// <returns></returns>
    private IEnumerator DelayShow()
    {
        // The scroller stays fully transparent for half a second behind the loading object, then
        // appears with its mask re-enabled. A CanvasGroup is added if the scroller has none.
        loadingObj.SetActive(true);
        CanvasGroup canvas = Scroller.GetComponent<CanvasGroup>();
        if (canvas == null)
        {
            canvas = Scroller.gameObject.AddComponent<CanvasGroup>();
        }
        canvas.alpha = 0;
        yield return new WaitForSeconds(0.5f);
        canvas.alpha = 1;
        Scroller.GetComponent<Mask>().enabled = true;
        loadingObj.SetActive(false);
    }

    public void ChangeWifiState(IxvoRa.Class.AbstractNotificationMessage handler)
    {
        if (handler.messageName == "Changed_state_wifi_PBRequest")
        {
            // A value of 0 is handled as disconnected and shows the hint. The header animation is
            // hidden only when Unity also reports no reachability. Any other value hides the hint
            // and requests the page again.
            if ((handler as WelvoZa.NetWork.WiFiChangedMessage).value == 0)
            {
                NoNet.SetActive(true);
                if (Application.internetReachability == NetworkReachability.NotReachable)
                {
                    animHeader?.FrameAnimation?.gameObject.SetActive(false);
                }
            }
            else
            {
                NoNet.SetActive(false);
                GetData(pageID);
            }
        }
    }
    private void OnNoNetComfirm()
    {
        NoNet.SetActive(false);
    }

    #region 下拉刷新  PullRefreshView
    /// <summary>
    /// The request runs on StaticCoroutine rather than this window. The state set here makes the
    /// GetData callback close the refresh view.
    /// </summary>
    public void OnRefresh(PullRefreshView refreshView, EnhancedScroller scroller)
    {
        MGPLogger.LogInfo("专题页-下拉刷新");
        pullDownState = PullDownRefreshState.PULLREFRESH;
        StaticCoroutine.StartCoroutine(RefreshData(refreshView, scroller));
    }
    /// <summary>
    /// After a fixed half-second delay, the coroutine waits on GetData's own coroutine, so it ends
    /// only when the page request finishes.
    /// </summary>
    IEnumerator RefreshData(PullRefreshView refreshView, EnhancedScroller sroller)
    {
        yield return new WaitForSeconds(0.5f);

        yield return GetData(pageID);
    }
    #endregion
    #endregion
}

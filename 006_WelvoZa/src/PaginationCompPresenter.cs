/*
 * Splits dataLists into pages of GetPageSize() entries and shows them in a MarqueeGroup. Each page
 * is a cell instantiated from a prefab loaded in Awake and turned into a horizontal or a vertical
 * page according to GetOrientation. The page cell calls back into this presenter, through
 * ICompAdapter, to create and bind its items. A refresh requested while the component is hidden is
 * deferred until OnUserVisible. Helper methods map data indices to pages.
 */
using System.Collections.Generic;
using WelvoZa;
using UnityEngine;
using UnityEngine.UI;

public abstract class PaginationCompPresenter<T, D> : CompPresenterMarqueeCell<T, D>, IMarqueeDelegate
    where T : ExposableItem<D> where D : ItemBean
{
    public MarqueeGroup marqueeGroup;
    public Transform itemPrefab;

    protected abstract int GetPageSize();

    private void Awake()
    {
        // The prefab loaded from Resources replaces any prefab already assigned to the group.
        if (marqueeGroup != null)
            marqueeGroup.marqueeCellPrefab =
                Resources.Load<MarqueeCellBase>("Window/Prefabs/CardBoardPrefabs/Comp/PaginationCompCellContainer");
    }

    /// <summary>
    /// Records a refresh that was deferred while the component was hidden.
    /// </summary>
    private bool _refreshRequest;
    /// <summary>
    /// Replaces the base item loop, because pages are built by the marquee. A refresh is deferred
    /// only when the component is both not user-visible and not active and enabled.
    /// </summary>
    protected override void OnRefreshData(List<D> data)
    {
        if (isDestroyed)
        {
            return;
        }
        if (!IsUserVisible() && !isActiveAndEnabled)
        {
            _refreshRequest = true;
            return;
        }
        OnRefreshView();
    }

    protected override void OnUserVisible(bool activeChange)
    {
        // A deferred refresh runs only when visibility changes with an activation change.
        if (activeChange && _refreshRequest)
        {
            _refreshRequest = false;
            this.OnRefreshView();
        }
    }

    protected virtual void OnRefreshView()
    {
        marqueeGroup.SetMarqueeDelegate(this);
        // Registers this presenter as the group's delegate, then reloads the marquee from page 0.
        marqueeGroup.ReloadMarquee(0);
    }

    public MarqueeCellBase GetMarqueeItem(MarqueeGroup group, int index)
    {
        var marqueeCell = Instantiate(marqueeGroup?.marqueeCellPrefab);
        RectTransform marqueeCellRectTransform = marqueeCell.GetComponent<RectTransform>();
        // Assigning parent keeps the world transform, so size, position, scale and rotation are
        // set explicitly afterwards.
        marqueeCellRectTransform.parent = group.transform;
        marqueeCellRectTransform.sizeDelta = group.transform.transform.GetComponent<RectTransform>().sizeDelta;
        marqueeCellRectTransform.localPosition = Vector3.zero;
        marqueeCellRectTransform.localScale = Vector3.one;
        marqueeCellRectTransform.localRotation = Quaternion.identity;

        HorizontalOrVerticalLayoutGroup layout;
        PaginationCompCell cell = marqueeCell.gameObject.GetComponent<PaginationCompCell>();
        VerticalPaginationCompCell verticalCell = marqueeCell.gameObject.GetComponent<VerticalPaginationCompCell>();
        // The prefab carries both cell types; the one that does not match the orientation is
        // destroyed, and the other receives the page index, page size, presenter and its slice of
        // data.
        if (GetOrientation() == Orientation.Horizontal)
        {
            layout = marqueeCell.gameObject.AddComponent<HorizontalLayoutGroup>();
            layout.childForceExpandWidth = false;
            layout.childForceExpandHeight = true;
            Destroy(verticalCell);
            cell.Index = index;
            cell.ItemSize = GetPageSize();
            cell.presenter = this;
            cell.SetData(SnippetData(index),this.OnPageRenderFinished);
            marqueeCell = cell;
        }
        else
        {
            layout = marqueeCell.gameObject.AddComponent<VerticalLayoutGroup>();
            layout.childForceExpandHeight = false;
            layout.childForceExpandWidth = true;
            Destroy(cell);
            verticalCell.Index = index;
            verticalCell.ItemSize = GetPageSize();
            verticalCell.presenter = this;
            verticalCell.SetData(SnippetData(index),this.OnPageRenderFinished);
            marqueeCell = verticalCell;
        }
        // Layout does not control child sizes, so items keep the sizes they set themselves.
        layout.childControlWidth = false;
        layout.childControlHeight = false;
        return marqueeCell;
    }

    /// <summary>
    /// Returns null for a null list or an out-of-range index.
    /// </summary>
    protected D GetData(int index)
    {
        if (dataLists == null || index >= dataLists.Count || index < 0)
        {
            return null;
        }

        return dataLists[index];
    }

    [System.Obsolete("请使用GetPageNum()")]
    public int GetMarqueeListCount()
    {
        return GetPageNum();
    }

    /// <summary>
    /// Rounds up: 10 items with a page size of 4 give 2 full pages plus 1, so 3; no items give 0.
    /// </summary>
    public int GetPageNum()
    {
        int itemCount = base.GetItemCount();
        int yu = itemCount % GetPageSize();
        return itemCount / GetPageSize() + (yu > 0 ? 1 : 0);
    }

    /// <summary>
    /// Without a marquee group, the base container is used; otherwise the group's transform becomes
    /// the container that OnPreRefreshData clears.
    /// </summary>
    protected override void EnsureItemContainer()
    {
        if (marqueeGroup == null)
        {
            base.EnsureItemContainer();
            return;
        }

        itemContainer = marqueeGroup.transform;
    }

    /// <summary>
    /// Copies up to one page starting at snipIndex times the page size. For example, 10 items, size
    /// 4, page 2 start at 8 and take items 8 and 9, then stop when the start index reaches 10.
    /// </summary>
    private List<D> SnippetData(int snipIndex)
    {
        List<D> datas = new List<D>();
        int startIndex = GetPageSize() * snipIndex;
        int showSize = GetPageSize();
        for (int i = 0; i < showSize; i++)
        {
            if (startIndex + 1 > GetItemCount())
            {
                break;
            }

            D data = dataLists[startIndex];
            datas.Add(data);
            startIndex++;
        }

        return datas;
    }

    #region 分页相关的属性设置和回调事件

    /// <summary>
    /// Vertical unless a subclass overrides it.
    /// </summary>
    protected virtual Orientation GetOrientation()
    {
        return Orientation.Vertical;
    }

    /// <summary>
    /// 子类可以重写该方法，当页面数据渲染完时候回调通知
    /// </summary>
    /// <param name="page"></param>
    /// <param name="cellIndex"></param>
    protected virtual void OnPageRenderFinished(MarqueeCellBase page, int cellIndex)
    {
    }

    #endregion

    #region 对分页显示的数据做处理

    protected void PrePage()
    {
        marqueeGroup?.TurnPrevious();
    }

    protected void NextPage()
    {
        marqueeGroup?.TurnNext();
    }

    /// <summary>
    /// 根据数据下标得到其所在的页数，从0开始计数
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public int GetPageIndexByDataIndex(int index)
    {
        return index / GetPageSize();
    }

    /// <summary>
    /// 根据数据下标得到其在指定页面的下标(页面中数据的下标)，从0开始计数。如果下标不在页面中返回-1
    /// </summary>
    /// <param name="pageIndex"></param>
    /// <param name="dataIndex"></param>
    /// <returns></returns>
    public int GetDataIndexInPage(int pageIndex, int dataIndex)
    {
        int startIndex = pageIndex * GetPageSize();
        int endIndex = startIndex + GetPageSize() - 1;
        if (dataIndex < startIndex || dataIndex > endIndex)
        {
            return -1;
        }

        return dataIndex - startIndex;
    }

    /// <summary>
    /// 获取当前展示页面（当前轮播Cell）中的所有 Item
    /// </summary>
    /// <returns></returns>
    public virtual List<T> GetItemsOfCurrentPage()
    {
        List<T> items = new List<T>();
        var marqueeCell = marqueeGroup?.GetCurrentMarquee();
        if (marqueeCell == null)
        {
            return items;
        }

        marqueeCell.transform.GetComponentsOnlyInChildren<T>(items);
        return items;
    }

    /// <summary>
    /// 获取所有 Item（包括每个 page 内的 item）
    /// </summary>
    /// <returns></returns>
    public override List<T> GetItems()
    {
        var marqueeCells = marqueeGroup?.GetComponentsOnlyInChildren<MarqueeCellBase>();
        if (marqueeCells == null || marqueeCells.Length == 0)
        {
            return null;
        }

        List<T> items = new List<T>();
        List<T> pageItems = new List<T>();
        foreach (var cell in marqueeCells)
        {
            if (cell == null)
            {
                continue;
            }

            cell.transform.GetComponentsOnlyInChildren<T>(pageItems);
            items.AddRange(pageItems);
            pageItems.Clear();
        }

        return items;
    }

    #endregion
}

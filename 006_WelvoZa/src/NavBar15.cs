/*
 * Paged navigation bar whose items each point at a page id. Selecting an item deselects the rest,
 * tells contentContainer to show that page and raises OnItemClick. On refresh it selects the item
 * whose action pageID matches the current page presenter's PageId argument, or the first item if
 * none matches. Once the page holding the selection has rendered, it clicks and selects that item.
 */
using System.Collections.Generic;
using UnityEngine;

public class NavBar15 : PaginationCompPresenter<NavBar15Item, ContentData> {
    public PagePresenterWindow contentContainer;

    /// <summary>
    /// Nine items per page.
    /// </summary>
    protected override int GetPageSize() {
        return 9;
    }

    protected override void OnBindItem(NavBar15Item item, ContentData data, int index) {
        item.SetData(data);
        item.Index = index;
        item.OnItemClick = OnClickItem;
    }

    protected override NavBar15Item OnCreateItem(Transform itemContainer, int index, List<Transform> recyclers) {
        return Instantiate(itemPrefab).GetComponent<NavBar15Item>();
    }

    /// <summary>
    /// Stops at the first data entry whose action pageID equals the argument. With no presenter, no
    /// args, no page id or no match, it falls through to index 0.
    /// </summary>
    protected override void OnRefreshView() {
        marqueeGroup.SetMarqueeDelegate(this);
        var curPagePresenter = GetPagePresenter();
        if (curPagePresenter != null && curPagePresenter.Args != null) {
            string pageId = curPagePresenter.Args.GetString(LegoConstans.Args.PageId);
            if (!string.IsNullOrEmpty(pageId)) {
                int index = 0;
                foreach (var data in dataLists) {
                    if (data.action?.@params?.pageID == pageId) {
                        SelectItem(index);
                        return;
                    }

                    index++;
                }
            }
        }

        SelectItem(0);
    }

    int selectedIndex = -1;

    /// <summary>
    /// The target is stored before the marquee reloads, so OnPageRenderFinished can find it when
    /// its page renders.
    /// </summary>
    public void SelectItem(int index) {
        selectedIndex = index;
        marqueeGroup.ReloadMarquee(GetPageIndexByDataIndex(index));
    }

    protected override void OnPageRenderFinished(MarqueeCellBase page, int pageIndex) {
        // The result is -1 when the selection is not on this page.
        var dataIndex = GetDataIndexInPage(pageIndex, selectedIndex);
        if (dataIndex == -1) {
            return;
        }

        if (page.transform.childCount <= 0) {
            LorroLin.MGPLogger.LogWarning("page has no children!");
            return;
        }

        //最后一页可能一个都没有
        if (page.transform.childCount > 0 && dataIndex >= page.transform.childCount) {
            dataIndex = page.transform.childCount - 1;
        }

        var item = page.transform.GetChild(dataIndex)?.GetComponent<ExposableItem<ContentData>>();
        if (item == null) {
            return;
        }

        // Called before item.Select() because OnClickItem returns early for an item that already
        // reports selected.
        OnClickItem(item, item.Data);
        item.Select();
    }

    /// <summary>
    /// Clicking the already-selected item does nothing, so contentContainer is not refreshed again
    /// for the same page.
    /// </summary>
    void OnClickItem(ExposableItem<ContentData> item, ContentData content) {
        if (item.IsSelected()) {
            return;
        }

        selectedIndex = item.Index;

        //清除其他item选中状态
        var items = GetItems();
        if (items != null) {
            foreach (var it in items) {
                if (it.IsSelected()) {
                    it.Deselect();
                }
            }
        }

        //刷新当前页面
        contentContainer.RefreshPage(content.GetAction()?.@params?.pageID);
        //处理item的点击事件
        OnItemClick?.Invoke(content);
    }
}

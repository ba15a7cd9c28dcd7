using System;
using System.Collections.Generic;

/// <summary>
/// Navigation bar of the home window: one button per navigation page. NavBarStateChange tells
/// (pageId, receiveMessage); receiveMessage true asks the home window to turn to that page, false
/// only reports the new highlight.
/// </summary>
public class DownNavGroup : DynamicGroup<AllChannelsItem, NavigationBarItem>
{
    public Action<string, bool> NavBarStateChange;

    private List<NavigationBarItem> items;

    /// <summary>
    /// Rebuilds the buttons and clicks the first one, which sends its page to the home window.
    /// </summary>
    public void SetData(NavigationBarDataModel data)
    {
        ClearGroup();
        items = data != null && data.data != null ? data.data : new List<NavigationBarItem>();
        InitGroup(items, OnNavItemClick);
        if (items.Count > 0)
        {
            SelectDefaultButton(0);
        }
    }

    private void OnNavItemClick(NavigationBarItem item)
    {
        NavBarStateChange?.Invoke(item?.pageId, true);
    }

    /// <summary>
    /// The home window turned to another page: only the highlight follows, nothing moves.
    /// </summary>
    public void OnPageChanged(int pageIndex)
    {
        if (items == null || pageIndex < 0 || pageIndex >= items.Count)
        {
            return;
        }

        SoftClickByIndex(pageIndex);
        NavBarStateChange?.Invoke(items[pageIndex].pageId, false);
    }

    /// <summary>
    /// Highlights the page with this id; doMove true also turns the home window to it. An unknown
    /// id changes nothing.
    /// </summary>
    public void Changestate(string pageId, bool doMove)
    {
        if (items == null)
        {
            return;
        }

        int index = items.FindIndex(item => item != null && item.pageId == pageId);
        if (index < 0)
        {
            return;
        }

        SoftClickByIndex(index);
        NavBarStateChange?.Invoke(pageId, doMove);
    }
}

using System.Collections.Generic;
using UnityEngine;
using WelvoZa;

/// <summary>
/// Shows the components of a whole lego page on this UI gameobject. The page id it shows is kept in
/// Args under LegoConstans.Args.PageId, where the components inside read it.
/// </summary>
public class PagePresenterWindow : WindowBase, IPagePresenter
{
    private readonly Bundle args = new Bundle();

    /// <summary>
    /// The page asked for last; a reply for an older page is dropped.
    /// </summary>
    private string curPageId;

    public Bundle Args
    {
        get { return args; }
    }

    protected override void OnWindowShow()
    {
    }

    protected override void OnWindowHide()
    {
    }

    /// <summary>
    /// Fetches the page's layout and shows it; an empty id leaves the current page.
    /// </summary>
    public void RefreshPage(string pageId)
    {
        if (string.IsNullOrEmpty(pageId))
        {
            return;
        }

        curPageId = pageId;
        args.PutString(LegoConstans.Args.PageId, pageId);
        HomeWindowBusinessManger.Instance.legoApiHander.getLegoDataWithPageId(pageId, page =>
        {
            if (pageId == curPageId)
            {
                ShowPage(page);
            }
        });
    }

    /// <summary>
    /// present components of all groups of a page on this UI gameobject.
    /// </summary>
    public void ShowPage(PageModel page)
    {
        if (this == null || page == null)
        {
            return;
        }

        // Existing children are detached for reuse by CompBuilder, and whatever was not reused is
        // destroyed afterwards.
        var recycled = Helper.RemoveChildren(transform);
        if (page.groups != null)
        {
            foreach (var group in page.groups)
            {
                if (group == null || group.components == null)
                {
                    continue;
                }

                foreach (var comp in group.components)
                {
                    CompBuilder.CreateCompInst(comp, transform, WindowType.COMMON, recycled);
                }
            }
        }

        Helper.UIDestroy(recycled);
    }
}

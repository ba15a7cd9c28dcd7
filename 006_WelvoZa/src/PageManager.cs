/*
 * Splits a list into fixed-size pages and tracks the current page index. NextPage, BackPage and
 * Jump move that index and raise Refresh so a view can redraw.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PageManager<T>
{
    public Action Refresh;
    public List<T> Datas;

    public int TotalDataCount { get; set; }

    public int TotalPageCount { get; set; }

    public int CurrentPageIndex { get; set; }//当前页索引

    public int LastPageCount { get; set; }//最后一页数据个数

    int PageDataCount;//每页个数

    /// <summary>
    /// Example: 23 items at 10 per page give 3 pages, and the last holds 3; 20 items give 2 pages,
    /// and the last holds 10. pageDataCount is the divisor and must be above zero. CurrentPageIndex
    /// is not reset here.
    /// </summary>
    public void Init(List<T> datas, int pageDataCount)
    {
        Datas = datas;
        PageDataCount = pageDataCount;
        TotalDataCount = Datas.Count;


        int lastPageCount = TotalDataCount % PageDataCount;
        TotalPageCount = TotalDataCount / PageDataCount + (lastPageCount > 0 ? 1 : 0);
        LastPageCount = lastPageCount > 0 ? lastPageCount : PageDataCount;
    }

    public bool IsFirstPage
    {
        get
        {
            return CurrentPageIndex == 0;
        }
    }

    public bool IsLastPage
    {
        get
        {
            return CurrentPageIndex == TotalPageCount - 1;
        }
    }

    /// <summary>
    /// At the last page nothing changes and Refresh is not raised. BackPage behaves the same way at
    /// the first page.
    /// </summary>
    public void NextPage()
    {
        if (!IsLastPage)
        {
            CurrentPageIndex++;
            Refresh?.Invoke();
        }
    }

    public void BackPage()
    {
        if (!IsFirstPage)
        {
            CurrentPageIndex--;
            Refresh?.Invoke();
        }
    }

    /// <summary>
    /// Finds the page whose range [start, end) contains dataIndex. An index outside every page
    /// leaves CurrentPageIndex as it was, but Refresh still fires.
    /// </summary>
    public void Jump(int dataIndex)
    {
        for (int i = 0; i < TotalPageCount; i++)
        {
            var start = i * PageDataCount;
            var end = (i + 1) * PageDataCount;
            if (start <= dataIndex && end > dataIndex)
            {
                CurrentPageIndex = i;
            }
        }
        Refresh?.Invoke();
    }
}

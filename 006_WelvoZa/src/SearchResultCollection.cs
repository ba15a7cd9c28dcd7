/*
 * Scroller cell that fills its result items from the panel's SearchDataList in blocks of four per
 * cell. RefreshCellView passes the scroller's dataIndex as the block number. Items with no data
 * are hidden and logged as errors.
 */
using System.Collections.Generic;
using EnhancedUI.EnhancedScroller;
using WelvoZa;
using UnityEngine;
using UnityEngine.UI;

public class SearchResultCollection : EnhancedScrollerCellView
{
    public SearchResultPanel searchResultPanel;
    public SearchResultItemCB[] resultItems;
    public void SetData(ref List<PortalContentInfoModel> smallList, int startingIndex)
    {
        for (int i = 0; i < resultItems.Length; i++)
        {
            // Example: cell 2 starts at entry 8, so with 10 entries its items 0 and 1 show entries
            // 8 and 9, and items from 2 on are hidden.
            int index = startingIndex * 4;
            if (index + i <= smallList.Count - 1)
            {
                resultItems[i].gameObject.SetActive(true);
                resultItems[i].SetData(smallList[index + i]);
            }
            else
            {
                Debug.LogError($"第{startingIndex}Cell缺少第{i}数据");
                resultItems[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 滚动台刷新
    /// </summary>
    public override void RefreshCellView()
    {

        SetData(ref searchResultPanel.SearchDataList, dataIndex);
    }


    /// <summary>
    /// 单个页面重置
    /// </summary>
    public void ResetPageItem()
    {
        for (int i = 0; i < resultItems.Length; i++)
        {
            resultItems[i].ResetItem();
        }
    }
}

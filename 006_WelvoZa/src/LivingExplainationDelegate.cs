/*
 * Feeds a marquee group with explanation entries split into cells of six. The group's cell-count
 * call also caches the entry total, and GetMarqueeItem then slices the list for each cell index.
 * Each new cell gets its slice and the click callback passed to the constructor.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LivingExplainationDelegate : IMarqueeDelegate
{
    private int totalCount;
    private const int ITEM_PER_CELL = 6;
    private List<LivingExplanationData> dataList;
    Action<LivingExplanationData> onItemClick;
    public LivingExplainationDelegate(List<LivingExplanationData> dataList, Action<LivingExplanationData> onItemClick)
    {
        this.dataList = dataList;
        this.onItemClick = onItemClick;
    }
    public MarqueeCellBase GetMarqueeItem(MarqueeGroup group, int index)
    {
        var list = GetSmallVideoList(index);
        var item = group.GetPrefabInstance(group.marqueeCellPrefab) as LivingExplainationVerticalMarqueeCellItem;
        item.SetData(list);
        item.OnItemClick = onItemClick;
        return item;
    }
    /// <summary>
    /// Rounds up, so 13 entries give ceil(13/6) = 3 cells. A null list counts as zero cells.
    /// </summary>
    public int GetMarqueeListCount()
    {
        if (dataList == null)
        {
            totalCount = 0;
            return totalCount;
        }

        totalCount = dataList.Count;
        return Mathf.CeilToInt(totalCount / (float)ITEM_PER_CELL);
    }

    /// <summary>
    /// Relies on the totalCount cached by GetMarqueeListCount. With 14 entries, index 2 starts at
    /// 12 and stops after 13, because 15 &gt; 14.
    /// </summary>
    private List<LivingExplanationData> GetSmallVideoList(int index)
    {
        var listData = new List<LivingExplanationData>();
        var globalItemIndex = ITEM_PER_CELL * index;
        for (int j = 0; j < ITEM_PER_CELL; j++)
        {
            if (globalItemIndex + 1 > totalCount)
            {
                break;
            }

            var itemData = dataList[globalItemIndex];
            listData.Add(itemData);
            globalItemIndex++;
        }

        return listData;
    }
}

/*
 * Serves a marquee its recommendation data, six items per cell. GetMarqueeListCount gives the cell
 * count, and GetMarqueeItem fills a pooled cell with the slice for one index and hands it the
 * click handler.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LivingRecommendDelegate : IMarqueeDelegate
{
    const int ITEM_PER_CELL = 6;
    int totalCount;
    private List<LivingRecommendData> dataList;
    Action<LivingRecommendData> onItemClick;

    public LivingRecommendDelegate(List<LivingRecommendData> dataList, Action<LivingRecommendData> onItemClick)
    {
        this.dataList = dataList;
        this.onItemClick = onItemClick;
    }

    public MarqueeCellBase GetMarqueeItem(MarqueeGroup group, int index)
    {
        List<LivingRecommendData> dataList = GetSmallVideoList(index);
        LivingRecommendVerticalMarqueeCellItem item = group.GetPrefabInstance(group.marqueeCellPrefab) as LivingRecommendVerticalMarqueeCellItem;
        item.SetData(dataList);
        item.OnItemClick = onItemClick;
        return item;
    }


    /// <summary>
    /// Also stores the count that GetSmallVideoList uses as its bound, so this must run before any
    /// cell is built. A null list gives zero cells, and 13 items give ceil(13 / 6) = 3 cells.
    /// </summary>
    public int GetMarqueeListCount()
    {
        if (dataList == null)
        {
            totalCount = 0;
            return totalCount;
        }
        totalCount = dataList.Count;
        return Mathf.CeilToInt((float)totalCount / ITEM_PER_CELL);
    }

    List<LivingRecommendData> GetSmallVideoList(int index)
    {
        List<LivingRecommendData> list = new List<LivingRecommendData>();
        // Cell 2 of 13 items starts at entry 12 and holds only that entry, because the next index
        // would pass totalCount.
        int listIndex = ITEM_PER_CELL * index;
        for (int i = 0; i < ITEM_PER_CELL; i++)
        {
            if (listIndex + 1 > totalCount)
            {
                break;
            }
            LivingRecommendData data = dataList[listIndex];
            list.Add(data);
            listIndex++;
        }
        return list;
    }
}

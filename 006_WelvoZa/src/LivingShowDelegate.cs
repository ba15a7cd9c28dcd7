/*
 * Feeds a marquee group with show posts in cells of six; LivingShowPostData is an alias of
 * LivingNoticePostData. GetMarqueeListCount caches the post total and returns the rounded-up cell
 * count. GetMarqueeItem then puts one slice of posts per index into a show cell, whose clicks
 * report MgdbIdInfo rather than the post.
 */
using LivingShowPostData = LivingNoticePostData;
using System.Collections.Generic;
using UnityEngine;

public class LivingShowDelegate : IMarqueeDelegate
{
    private int totalCount;
    private const int ITEM_PER_CELL = 6;
    private List<LivingShowPostData> dataList;
    System.Action<MgdbIdInfo> onItemClick;
    public LivingShowDelegate(List<LivingShowPostData> dataList, System.Action<MgdbIdInfo> onItemClick)
    {
        this.dataList = dataList;
        this.onItemClick = onItemClick;
    }
    public MarqueeCellBase GetMarqueeItem(MarqueeGroup group, int index)
    {
        var list = GetSmallVideoList(index);
        LivingShowVerticalMarqueeCell item = group.GetPrefabInstance(group.marqueeCellPrefab) as LivingShowVerticalMarqueeCell;
        item.SetData(list);
        item.OnItemClick = onItemClick;
        return item;
    }
    /// <summary>
    /// A null list yields zero cells, and 7 posts give ceil(7/6) = 2.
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
    /// Stops at the cached total, so the last cell may hold fewer than six posts.
    /// </summary>
    private List<LivingShowPostData> GetSmallVideoList(int index)
    {
        var listData = new List<LivingShowPostData>();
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

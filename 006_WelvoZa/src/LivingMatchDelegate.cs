/*
 * Supplies a marquee with match entries: the number of cells, and for each cell a
 * LivingMatchVerticalMarqueeCell holding up to six entries. GetMarqueeListCount caches totalCount,
 * which the slicing reads. Until GetMarqueeListCount has run, totalCount is 0 and every cell is
 * empty. Each cell's click is wired to the callback given to the constructor.
 */
using System.Collections.Generic;
using UnityEngine;

public class LivingMatchDelegate : IMarqueeDelegate
{
    const int ITEM_PER_CELL = 6;
    int totalCount;

    List<MgdbIdInfo> dataList;

    private System.Action<MgdbIdInfo> onItemClick;

    public LivingMatchDelegate(List<MgdbIdInfo> dataList, System.Action<MgdbIdInfo> onItemClick)
    {
        this.dataList = dataList;
        this.onItemClick = onItemClick;
    }

    #region IMarqueeDelegate implement

    public MarqueeCellBase GetMarqueeItem(MarqueeGroup group, int index)//完成预制
    {
        var list = GetSmallVideoList(index);
        // The cell is built from the group's own prefab, so the group passed in decides the cell
        // type.
        var item = group.GetPrefabInstance(group.marqueeCellPrefab) as LivingMatchVerticalMarqueeCell;//group的marqueeCellPrefab在Page类里设置

        #region -----给LivingMatchVerticalMarqueeCell设置数据-----

        item.SetData(list);                
        item.OnItemClick = onItemClick; 

        #endregion
        return item;
    }

    public int GetMarqueeListCount()
    {
        if (dataList == null)
        {
            totalCount = 0;
            return totalCount;
        }

        totalCount = dataList.Count;
        // For example, 7 entries gives 7 / 6.0 = 1.17, rounded up to 2 cells.
        return Mathf.CeilToInt(totalCount / (ITEM_PER_CELL * 1.0f));
    }

    /// <summary>
    /// For example, with 7 entries, index 1 starts at 6, takes entry 6, and stops because 7 + 1
    /// &gt; 7.
    /// </summary>
    List<MgdbIdInfo> GetSmallVideoList(int index)
    {
        List<MgdbIdInfo> tempList = new List<MgdbIdInfo>();
        int tempIndex = ITEM_PER_CELL * index;
        for (int i = 0; i < ITEM_PER_CELL; i++)
        {
            if (tempIndex + 1 > totalCount)
            {
                break;
            }
            MgdbIdInfo smallVideo = dataList[tempIndex];
            tempList.Add(smallVideo);
            tempIndex++;
        }

        return tempList;
    }
    #endregion
}

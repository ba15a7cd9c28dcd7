/*
 * Fills one marquee cell with recommendation items. SetData empties the tracking list, then
 * instantiates one prefab copy per data entry under the container and routes each item's click
 * back here. A click unmarks every item in the cell before it passes the data to OnItemClick, and
 * LivingRecommendItem then marks itself.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LivingRecommendVerticalMarqueeCellItem : VerticalMarqueeCellBase
{
    public GameObject itemPrefab;
    public Transform itemContainer;
    List<LivingRecommendItem> itemList;

    public Action<LivingRecommendData> OnItemClick { get; set; }
    public void SetData(List<LivingRecommendData> dataList)
    {
        if (itemList == null)
        {
            itemList = new List<LivingRecommendItem>();
        }
        itemList.Clear();

        // An empty list leaves the cell with no tracked items.
        for (int i = 0; i < dataList.Count; i++)
        {
            LivingRecommendData data = dataList[i];
            LivingRecommendItem item = UnityEngine.Object.Instantiate(itemPrefab).GetComponent<LivingRecommendItem>();
            item.transform.SetParent(itemContainer);
            item.SetData(data);
            item.SetOnItemClick(OnItemClickCallback);
            itemList.Add(item);
        }
    }


    void OnItemClickCallback(LivingRecommendData data)
    {
        if(itemList != null && itemList.Count > 0)
        {
            for (int i = 0; i < itemList.Count; i++)
            {
                itemList[i].SetButtonUnSelect();
            }
        }
        OnItemClick?.Invoke(data);
    }
}

/*
 * Fills one marquee cell with explanation items. SetData destroys the items made by its previous
 * call. It then instantiates one prefab copy per data entry, in list order, under the container
 * and routes each item's click to this cell. A click removes the selection mark from every item in
 * the cell, then forwards the data to OnItemClick if one is set.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LivingExplainationVerticalMarqueeCellItem : VerticalMarqueeCellBase
{
    public GameObject itemPrefab;
    public Transform itemContainer;
    List<LivingExplainationItem> itemList;

    public Action<LivingExplanationData> OnItemClick { get; set; }
    public void SetData(List<LivingExplanationData> dataList)
    {
        if (itemList == null)
        {
            itemList = new List<LivingExplainationItem>();
        }
        // Earlier item objects are destroyed before the tracking list is emptied.
        for (int i = 0; i < itemList.Count; i++)
        {
            UnityEngine.Object.Destroy(itemList[i].gameObject);
        }
        itemList.Clear();

        // An empty list leaves the cell with no items.
        for (int i = 0; i < dataList.Count; i++)
        {
            LivingExplanationData data = dataList[i];
            LivingExplainationItem item = UnityEngine.Object.Instantiate(itemPrefab).GetComponent<LivingExplainationItem>();
            item.transform.SetParent(itemContainer);
            item.SetData(data);
            item.SetOnItemClick(OnItemClickCallback);
            itemList.Add(item);
        }
    }


    void OnItemClickCallback(LivingExplanationData data)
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

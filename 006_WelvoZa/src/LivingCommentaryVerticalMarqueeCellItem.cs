/*
 * Builds the column of commentary items for one marquee cell and keeps them in a list. A click in
 * one item can then clear the marks on all of them before the click is passed to OnItemClick.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class LivingCommentaryVerticalMarqueeCellItem : VerticalMarqueeCellBase
{
    public GameObject itemPrefab;
    public Transform itemContainer;
    public Action<LivingCommentaryData> OnItemClick { get; set; }

    private List<LivingCommentaryItem> itemList;

    public void SetData(List<LivingCommentaryData> dataList)
    {
        if (itemList == null)
        {
            itemList = new List<LivingCommentaryItem>();
        }

        itemList.Clear();
        for (int i = 0; i < dataList.Count; i++)
        {
            var data = dataList[i];
            var item = GameObject.Instantiate(itemPrefab).GetComponent<LivingCommentaryItem>();
            item.transform.SetParent(itemContainer);
            item.SetData(data);
            item.SetOnItemClick(OnItemClickCallback);
            itemList.Add(item);
        }
    }

    /// <summary>
    /// Clears every mark in this cell. The clicked item sets its own mark after this returns, so it
    /// ends up the only marked item here.
    /// </summary>
    void OnItemClickCallback(LivingCommentaryData data)
    {
        if (itemList != null && itemList.Count != 0)
        {
            for (int i = 0; i < itemList.Count; i++)
            {
                itemList[i].SetButtonUnSelect();
            }
        }

        OnItemClick?.Invoke(data);
    }
}

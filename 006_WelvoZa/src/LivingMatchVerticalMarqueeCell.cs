/*
 * Lays out the match items for one vertical marquee cell, replacing any items from an earlier
 * SetData. Item clicks are relayed to OnItemClick after the selection marks are cleared.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LivingMatchVerticalMarqueeCell : VerticalMarqueeCellBase
{
    public GameObject itemPrefab;
    public Transform itemContainer;
    public Action<MgdbIdInfo> OnItemClick { get; set; }
    private List<LivingMatchItem> itemList;
    /// <summary>
    /// Builds one item per entry. The item objects of the previous call are destroyed before the
    /// item list is cleared.
    /// </summary>
    public void SetData(List<MgdbIdInfo> dataList)
    {
        if (itemList == null)
        {
            itemList = new List<LivingMatchItem>();
        }

        for (int i = 0; i < itemList.Count; i++)
        {
            GameObject.Destroy(itemList[i].gameObject);
        }
        itemList.Clear();
        for (int i = 0; i < dataList.Count; i++)
        {
            var data = dataList[i];
            var item = GameObject.Instantiate(itemPrefab).GetComponent<LivingMatchItem>();
            // Each new item is parented under itemContainer and wired to OnItemClickCallback.
            item.transform.SetParent(itemContainer);
            item.SetData(data);
            item.SetOnItemClick(OnItemClickCallback);
            itemList.Add(item);
        }
    }

    void OnItemClickCallback(MgdbIdInfo data)
    {
        long currentTime = CommonUtils.GetTimeStampMiliseconds();
        // Marks are cleared only for a match whose start time has passed. Clicking one that starts
        // later, e.g. startTime 5000 with now 4000, keeps the current marks but still forwards the
        // click.
        if (data.startTime <= currentTime && itemList != null && itemList.Count != 0)
        {
            for (int i = 0; i < itemList.Count; i++)
            {
                itemList[i].SetButtonUnSelect();
            }
        }

        OnItemClick?.Invoke(data);
    }
}

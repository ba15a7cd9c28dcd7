/*
 * Builds the show items of one marquee cell from a slice of posts and keeps them in a list. A
 * click can then clear the marks on all of them before OnItemClick receives the looked-up
 * MgdbIdInfo.
 */
using LivingShowPostData = LivingNoticePostData;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LivingShowVerticalMarqueeCell : VerticalMarqueeCellBase
{
    public GameObject itemPrefab;
    public Transform itemContainer;
    public Action<MgdbIdInfo> OnItemClick { get; set; }
    private List<LivingShowItem> itemList;
    public void SetData(List<LivingShowPostData> dataList)
    {
        if (itemList == null)
        {
            itemList = new List<LivingShowItem>();
        }

        itemList.Clear();
        for (int i = 0; i < dataList.Count; i++)
        {
            var data = dataList[i];
            var item = GameObject.Instantiate(itemPrefab).GetComponent<LivingShowItem>();
            item.transform.SetParent(itemContainer);
            item.SetData(data);
            item.SetOnItemClick(OnItemClickCallback);
            itemList.Add(item);
        }
    }

    void OnItemClickCallback(MgdbIdInfo data)
    {
        long currentTime = CommonUtils.GetTimeStampMiliseconds();
        // Marks are cleared only when the show has started by now. For a later start, the click is
        // forwarded and the marks stay.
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

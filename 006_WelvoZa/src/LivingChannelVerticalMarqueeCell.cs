/*
 * A marquee cell creates one channel tile for each entry it receives and passes every tile's
 * click, through OnItemClickCallback, to OnItemClick.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class LivingChannelVerticalMarqueeCell : VerticalMarqueeCellBase
{
    public GameObject itemPrefab;
    public Transform itemContainer;

    public System.Action<TVStationChannelData> OnItemClick { get; set; }

    public virtual void SetData(List<TVStationChannelData> dataList)
    {
        // Every entry gets a new prefab instance parented under itemContainer.
        for (int i = 0; i < dataList.Count; i++)
        {
            var data = dataList[i];
            var item = GameObject.Instantiate(itemPrefab).GetComponent<LivingChannelItem>();
            item.transform.SetParent(itemContainer);
            item.SetData(data);
            item.SetOnItemClick(OnItemClickCallback);
        }
    }

    /// <summary>
    /// Virtual so a derived cell can act on its own tiles before the click is forwarded.
    /// </summary>
    protected virtual void OnItemClickCallback(TVStationChannelData data)
    {
        OnItemClick?.Invoke(data);
    }
}

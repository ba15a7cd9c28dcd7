/*
 * Builds one marquee page of video tiles. SetData instantiates a LocalMovieMarqueeItem per
 * LocalVideo under itemContainer. It wires play and delete clicks to private callbacks that
 * forward them to OnItemClick and OnDeleteClick.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LocalMovieMarqueeCell : MarqueeCellBase
{

    public GameObject itemPrefab;
    public Transform itemContainer;

    public Action<LocalVideo> OnItemClick { get; set; }
    public Action<LocalVideo> OnDeleteClick { get; set; }
   
    /// <summary>
    /// Each call adds new tiles; tiles from earlier calls are not removed.
    /// </summary>
    public void SetData(List<LocalVideo> dataList)
    {
        for (int i = 0; i < dataList.Count; i++)
        {
            LocalVideo data = dataList[i];
            LocalMovieMarqueeItem item = UnityEngine.Object.Instantiate(itemPrefab).GetComponent<LocalMovieMarqueeItem>();
            item.transform.SetParent(itemContainer);
            item.SetData(data);
            item.SetOnItemClick(OnItemClickCallback);
            item.SetDeleteVideoClick(OnDeleteVideoClickCallback);
        }
    }

    private void OnItemClickCallback(LocalVideo data)
    {
        if (OnItemClick != null)
        {
            OnItemClick(data);
        }
    }

    private void OnDeleteVideoClickCallback(LocalVideo data)
    {
        OnDeleteClick?.Invoke(data);
    }
}

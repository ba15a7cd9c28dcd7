/*
 * Builds one row of download entries: SetData creates a series item or a single-video item for
 * each DownLoadVideoItem, parents it under itemContainer, pushes edit and selection state into it
 * and keeps it in downloadMarqueeItems. OnSelectedClick and DownloadTaskComplete are copied into
 * each item when it is built, so they must be set before SetData. OnItemClick and
 * OnSerialItemClick are read only when a click arrives.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DownloadMarqueeCell : MarqueeCellBase
{
    public List<DownLoadVideoItemBase> downloadMarqueeItems = new List<DownLoadVideoItemBase>();

    public GameObject itemPrefab;
    public GameObject SerialItemPrefab;
    public Transform itemContainer;
    public Action<FileDownloadTask> OnItemClick { get; set; }
    public Action<DownLoadVideoItem> OnSerialItemClick { get; set; }
    public Action DownloadTaskComplete { get; set; }

    public Action<bool, DownLoadVideoItem> OnSelectedClick { get; set; }
    public void SetData(List<DownLoadVideoItem> dataList, bool isEditor, bool isAllSelect, List<FileDownloadTask> deleteFileDownloadTasks)
    {
        // Walks the list from the end, and SetParent appends each item as the last child, so the
        // container shows entries in reverse order: [A, B, C] appears as C, B, A.
        for (int i = dataList.Count - 1; i >= 0; i--)
        {
            Debug.LogError($"媒资名称：{dataList[i].Name}，是否是剧集:{dataList[i].IsTV}");
            
            if (dataList[i].IsTV)
            {
                var item = Instantiate(SerialItemPrefab).GetComponent<DownloadSerialVideoMarqueeItem>();
                item.transform.SetParent(itemContainer);
                item.transform.localPosition = Vector3.zero;
                item.transform.localScale = Vector3.one;
                item.SetData(dataList[i]);
                item.SetOnSelectedClick(OnSelectedClick);
                item.SetOnItemClick(SerialItemClickCallback);
                item.ChangeEditoState(isEditor);
                item.ChangeSelectState(isAllSelect, deleteFileDownloadTasks);
                downloadMarqueeItems.Add(item);
            }
            else
            {
                var item = Instantiate(itemPrefab).GetComponent<DownloadMarqueeItem>();
                item.transform.SetParent(itemContainer);
                item.transform.localPosition = Vector3.zero;
                item.transform.localScale = Vector3.one;
                item.SetData(dataList[i]);
                // Only single videos get the completion callback; series items are not given it
                // here.
                item.DownloadTaskComplete = DownloadTaskComplete;
                item.SetOnSelectedClick(OnSelectedClick);
                item.SetOnItemClick(OnItemClickCallback);
                item.ChangeEditoState(isEditor);
                item.ChangeSelectState(isAllSelect, deleteFileDownloadTasks);
                downloadMarqueeItems.Add(item);
            }
        }
    }
    /// <summary>
    /// Reads OnItemClick at click time, so reassigning it later still takes effect for items
    /// already built.
    /// </summary>
    private void OnItemClickCallback(FileDownloadTask data)
    {
        if (OnItemClick != null)
        {
            OnItemClick(data);
        }
    }
    private void SerialItemClickCallback(DownLoadVideoItem item)
    {
        Debug.LogError($"电视剧集被点击！");

        OnSerialItemClick?.Invoke(item);
    }
}

/*
 * Builds one marquee row of episode items from a list of download tasks. Each new item gets this
 * cell's group, click callbacks and edit and selection flags.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DownloadSerialMarqueeCell : VerticalMarqueeCellBase
{
    public List<SerialVideoMarqueeItem> serialVideoMarqueeItems = new List<SerialVideoMarqueeItem>();
    public GameObject itemPrefab;
    public Transform itemContainer;

    public DownLoadVideoItem DownLoadVideoItem;
    public System.Action<FileDownloadTask> OnItemClick { get; set; }
    public System.Action<bool, FileDownloadTask> OnSelectedClick { get; set; }


    /// <summary>
    /// Instantiates one item per task under itemContainer, resetting local position and scale after
    /// parenting so each item sits in the layout at unit size. Items are appended to
    /// serialVideoMarqueeItems, and items from earlier calls are kept.
    /// </summary>
    public void SetData(List<FileDownloadTask> fileDownloadTasks, bool isEditor, bool isAllSelect, List<FileDownloadTask> deleteFileDownloadTasks)
    {
        Debug.LogError($"DownloadSerialMarqueeCell: {fileDownloadTasks.Count}");
        foreach (var data in fileDownloadTasks)
        {
            var item = GameObject.Instantiate(itemPrefab).GetComponent<SerialVideoMarqueeItem>();
            item.transform.SetParent(itemContainer);
            item.transform.localPosition = Vector3.zero;
            item.transform.localScale = Vector3.one;
            item.DownLoadSerialVideoItem = DownLoadVideoItem;
            item.SetData(data);
            item.SetOnSelectedClick(OnSelectedClick);
            item.SetOnItemClick(OnItemClick);
            item.ChangeEditoState(isEditor);
            item.ChangeSelectState(isAllSelect, deleteFileDownloadTasks);
            serialVideoMarqueeItems.Add(item);
        }
    }

}

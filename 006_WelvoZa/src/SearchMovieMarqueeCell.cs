/*
 * Fills a marquee cell with clickable items, one per content entry that has a shortMediaAsset.
 * Items are instantiated from itemPrefab under itemContainer one at a time, with a pause between
 * each so they appear in sequence. Each item's click goes through OnItemClickCallback to the
 * OnItemClick action, which is read at click time, so it may be set after SetData.
 */
using System;
using System.Collections;
using UnityEngine;
using IxbeTiaNet.Log.UITools.Search.GetReqTest;
public class SearchMovieMarqueeCell : MarqueeCellBase
{
    public GameObject itemPrefab;

    public Transform itemContainer;

    public Action<PortalContentInfo> OnItemClick { get; set; }

    /// <summary>
    /// 数据集
    /// </summary>
    /// <param name="dataList"></param>
    public void SetData(System.Collections.Generic.List<PortalContentInfo> dataList)
    {
        if (dataList == null)
        {
            return;
        }

        // The 0.08 s pause is applied per created item; a null list starts nothing.
        StartCoroutine(CloneData(dataList, 0.08f));
    }

    private void OnItemClickCallback(PortalContentInfo data)
    {
        if (OnItemClick != null)
        {
            OnItemClick(data);
        }
    }

    private IEnumerator CloneData(System.Collections.Generic.List<PortalContentInfo> dataList, float time)
    {
        for (int i = 0; i < dataList.Count; i++)
        {
            var data = dataList[i];
            if (data.shortMediaAsset != null)
            {
                SearchMovieMarqueeItem item = Instantiate(itemPrefab).GetComponent<SearchMovieMarqueeItem>();
                item.transform.SetParent(itemContainer);
                item.transform.localPosition = Vector3.zero;
                item.transform.localScale = Vector3.one;
                item.SetData(data);
                item.SetOnItemClick(OnItemClickCallback);
                // The wait sits inside the if, so skipped entries add no delay.
                yield return new WaitForSeconds(time);
            }
        }
    }
}

/*
 * A marquee cell that shows one page of content items. It creates them one at a time with a 0.08
 * second wait between each, instead of creating them all in one frame. itemCount records how far
 * creation has got, so disabling the object stops the coroutines and enabling it resumes from that
 * point. Item clicks are passed on through OnItemClick.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CloudOnSchoolMarqueeCell : MarqueeCellBase
{
    public GameObject itemPrefab;

    public Transform itemContainer;

    public Text PageText;
    private List<ContentData> dataLists = new List<ContentData>();
    private int itemCount = 0;
    private Coroutine cStart;
    private Coroutine cEnable;

    public Action<ContentData> OnItemClick { get; set; }

    /// <summary>
    /// Stops any creation in progress and starts again for the new list; items already under
    /// itemContainer are not removed here.
    /// </summary>
    public void SetData(List<ContentData> dataList)
    {
        if (null != cStart)
        {
            StopCoroutine(cStart);
        }
        if (null != cEnable)
        {
            StopCoroutine(cEnable);
        }
        itemCount = 0;
        dataLists = dataList;
        cStart = StartCoroutine(CloneData(dataList, 0.08f));
    }

    private void OnItemClickCallback(ContentData data)
    {
        if (null != OnItemClick)
        {
            OnItemClick(data);
        }
    }

    /// <summary>
    /// page is zero-based: page 0 with 5 in total shows "1/5".
    /// </summary>
    public void SetPage(int page, int totalpage)
    {
        if (null != PageText)
        {
            this.PageText.text = string.Format("{0}/{1}", page + 1, totalpage);
        }
    }

    /// <summary>
    /// itemCount rises only after the wait, so during a pause it still points at the item just
    /// created.
    /// </summary>
    private IEnumerator CloneData(List<ContentData> dataList, float time)
    {
        while (itemCount < dataList.Count)
        {
            ContentData data = dataList[itemCount];
            MoreMovieMarqueeItem item = Instantiate(itemPrefab).GetComponent<MoreMovieMarqueeItem>();
            item.transform.SetParent(itemContainer);
            item.transform.localPosition = Vector3.zero;
            item.transform.localScale = Vector3.one;
            item.SetData(data);
            item.SetOnItemClick(OnItemClickCallback);
            yield return new WaitForSeconds(time);
            ++itemCount;
        }
    }
    /// <summary>
    /// There is nothing to resume before SetData has run. The increment skips the item already
    /// created when disabling cut its wait short: with 3 items made, itemCount is 2, becomes 3, and
    /// creation goes on with the fourth.
    /// </summary>
    void OnEnable()
    {
        if(null == cStart)
        {
            return;
        }
        ++itemCount;
        if (itemCount >= dataLists.Count)
        {
            return;
        }
        cEnable = StartCoroutine(CloneData(dataLists, 0.08f));
    }
    void OnDisable()
    {
        if (null != cStart)
        {
            StopCoroutine(cStart);
        }
        if (null != cEnable)
        {
            StopCoroutine(cEnable);
        }
    }
}

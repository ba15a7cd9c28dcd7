/*
 * Lays out one scroller cell made of a title label and a fixed list of sub-items, binding a list
 * of data models to them one at a time. SetData stores the title and config, bumps a version
 * counter and starts _SetData on the shared StaticCoroutine runner. _SetData sizes the title,
 * binds and waits on each sub-item, can place it by column, and reports the summed offset, height
 * and title height through the callback. GetOffset, GetHeight and SetOffset share one rule: items
 * split into two columns by index parity, and a Vector2 holds one column total in x and the other
 * in y.
 */
using System.Collections.Generic;
using WelvoZa;
using IxvoRa.Class;
using UnityEngine;
using EnhancedUI.EnhancedScroller;
using System;
using System.Collections;
using UnityEngine.UI;

public class StylesItem : EnhancedScrollerCellView
{
    public LabelTitle1 label;
    public List<StylesSubItem> items;

    private CompConfigBean configBean;
    private ComponentModel _title;
    [HideInInspector]
    public int titleheight;
    /// <summary>
    /// Incremented by every SetData call. A running _SetData checks its captured copy after each
    /// wait and stops if a newer call has started, so a stale pass never writes sizes or invokes
    /// the callback.
    /// </summary>
    private int setDataVersion;


    private void Start()
    {

    }

    private void Update()
    {

    }

    public void SetData(List<ComponentDataModel> data, CompConfigBean _configBean, ComponentModel title, bool needoffset, Action<Vector2, Vector2, int, GameObject> setoffsetCallback, EnhancedScroller scroller)
    {
        _title = title;
        configBean = _configBean;
        setDataVersion++;
        StaticCoroutine.StartCoroutine(_SetData(data, needoffset, setoffsetCallback, scroller));
    }

    IEnumerator _SetData(List<ComponentDataModel> data, bool needOffset, Action<Vector2, Vector2, int, GameObject> setoffsetCallback, EnhancedScroller scroller)
    {
        int version = setDataVersion;
        // Waits for this cell's own object to be active. The check right after drops the pass if
        // SetData was called again during the wait.
        yield return new WaitUntil(() => gameObject.activeSelf);
        if (version != setDataVersion) yield break;
        if (_title != null)
        {
            label.SetData(_title);
            if (label != null)
            {
                label.gameObject.SetActive(true);
                if (label.MainTitle != null)
                {
                    // Measures the main title in a fixed 620x88 box. titleheight becomes 144 when
                    // the callback reports true and 104 otherwise; the outer yield keeps the item
                    // loop waiting until titleheight is known.
                    yield return StaticCoroutine.StartCoroutine(
                    UnityTextHelper.SetTextHeightControl(label.MainTitle, label.MainTitle.text, 60, new Vector2(620, 88),
                        (line) =>
                        {
                            if (version != setDataVersion) return;
                            if (line)
                            {
                                titleheight = 144;
                            }
                            else
                            {
                                titleheight = 104;
                            }
                        })
                    );
                    if (version != setDataVersion) yield break;
                }
            }
            // The secondary button shows only when the label has at least two entries and the
            // second one has an action.
            if (label.labelData != null &&
    label.labelData.Count > 1 &&
    label.labelData[1].action != null)
            {
                if (label.ViceBtn != null)
                {
                    label.ViceBtn.gameObject.SetActive(true);
                }
            }
            else
            {
                if (label.ViceBtn != null)
                {
                    label.ViceBtn.gameObject.SetActive(false);
                }
            }
        }
        else
        {
            if (label != null)
            {
                label.gameObject.SetActive(false);
            }
            titleheight = 0;
        }
        // These are running per-column totals. countOffset is read before the current item's share
        // is added, so each item sits at the sum of the earlier items in its column.
        Vector2 countOffset = Vector2.zero;
        Vector2 countHeight = Vector2.zero;
        for (int i = 0; i < items.Count; i++)
        {
            items[i].gameObject.SetActive(true);
            // When data runs out, the first unused sub-item is hidden but its height is still
            // counted, and the loop ends. Later sub-items are left as they were, and data beyond
            // items.Count is ignored.
            if (i >= data.Count)
            {
                items[i].gameObject.SetActive(false);
                countHeight += GetHeight(i);
                break;
            }
            items[i].SetData(data[i], configBean, scroller);
            // Sub-item binding finishes asynchronously, so the loop goes on only after the
            // sub-item sets isSetTextHight.
            yield return new WaitUntil(() => items[i].isSetTextHight);
            if (version != setDataVersion) yield break;
            if (needOffset)
            {
                SetOffset(items[i], i, countOffset);
            }
            countOffset += GetOffset(i);
            countHeight += GetHeight(i);
        }
        setoffsetCallback?.Invoke(countOffset, countHeight, titleheight, gameObject);
    }

    /// <summary>
    /// Returns what item i adds to the running offset. With exactly two items, i=0 adds its height
    /// to x. For i=1, if both heights are equal and positive it adds the negative height to x, so
    /// 42 then -42 gives (0,0); otherwise it adds its own height to y. For ONE_PLUS_FOUR, item 0
    /// adds nothing, odd indexes feed x and even indexes feed y. TWO_MULTI_FOUR reverses that
    /// parity, and other styles add nothing.
    /// </summary>
    Vector2 GetOffset(int i)
    {
        if (items.Count == 2)
        {
            if (i % 2 == 0)
            {
                return new Vector2(items[0].textheight, 0);
            }
            else
            {
                if (items[0].textheight == items[1].textheight && items[0].textheight > 0)
                {
                    // 两个都需要偏移 
                    return new Vector2(-items[0].textheight, 0);
                }
                else
                {
                    // 有一个不需要偏移
                    return new Vector2(0, items[1].textheight);
                }
            }
        }
        switch (configBean.compStyle)
        {
            case "ONE_PLUS_FOUR":
                if (i == 0)
                {
                    return Vector2.zero;
                }
                if (i % 2 != 0)
                {
                    return new Vector2(items[i].textheight, 0);
                }
                else
                {
                    return new Vector2(0, items[i].textheight);
                }
            case "TWO_MULTI_FOUR":
                if (i % 2 != 0)
                {
                    return new Vector2(0, items[i].textheight);
                }
                else
                {
                    return new Vector2(items[i].textheight, 0);
                }
            default:
                return Vector2.zero;
        }
    }

    /// <summary>
    /// Works like GetOffset, except that with two items the second always counts into y and counts
    /// a fixed 42 when hidden. Heights 42 and 42 give (42,42), and one bound item with height 42
    /// gives (42,42) too.
    /// </summary>
    Vector2 GetHeight(int i)
    {
        if (items.Count == 2)
        {
            if (i % 2 == 0)
            {
                return new Vector2(items[0].textheight, 0);
            }
            else
            {
                if (!items[1].gameObject.activeSelf)
                {
                    return new Vector2(0, 42);
                }
                else
                {
                    return new Vector2(0, items[1].textheight);
                }
            }
        }
        switch (configBean.compStyle)
        {
            case "ONE_PLUS_FOUR":
                if (i == 0)
                {
                    return Vector2.zero;
                }
                if (i % 2 != 0)
                {
                    return new Vector2(items[i].textheight, 0);
                }
                else
                {
                    return new Vector2(0, items[i].textheight);
                }
            case "TWO_MULTI_FOUR":
                if (i % 2 != 0)
                {
                    return new Vector2(0, items[i].textheight);
                }
                else
                {
                    return new Vector2(items[i].textheight, 0);
                }
            default:
                return Vector2.zero;
        }
    }


    /// <summary>
    /// Moves item i to the running total of its column, using the same parity as GetOffset; with
    /// two items nothing moves. Example for ONE_PLUS_FOUR with heights 0,42,0,42: item 3 is placed
    /// at x total 42, which comes from item 1.
    /// </summary>
    void SetOffset(StylesSubItem item, int i, Vector2 offset)
    {
        if (items.Count == 2)
        {
            return;
        }
        switch (configBean.compStyle)
        {
            case "ONE_PLUS_FOUR":
                if (i == 0)
                {
                    return;
                }
                if (i % 2 != 0)
                {
                    item.SetColumnOffset(offset.x);
                }
                else
                {
                    item.SetColumnOffset(offset.y);
                }
                return;
            case "TWO_MULTI_FOUR":
                if (i % 2 == 0)
                {
                    item.SetColumnOffset(offset.x);
                }
                else
                {
                    item.SetColumnOffset(offset.y);
                }
                return;
            default:
                return;
        }
    }

    /// <summary>
    /// Applies one offset pair to every sub-item: even indexes take x and odd indexes take y.
    /// </summary>
    public void SetColumnOffset(Vector2 offset)
    {
        for (int i = 0; i < items.Count; i++)
        {
            if (i % 2 == 0)
            {
                items[i].SetColumnOffset(offset.x);
            }
            else
            {
                items[i].SetColumnOffset(offset.y);
            }
        }
    }
}

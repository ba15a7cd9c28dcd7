/*
 * Builds one vertical page of a paginated component synchronously. Unlike the horizontal cell, it
 * creates and binds every entry through presenter in a single pass, null entries included, then
 * fires the finish callback and starts exposure. Item indices are global, Index * ItemSize + i, so
 * page 1 with ItemSize 5 gives entry 2 the index 7.
 */
using System;
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Collections.Generic;
using IxvoRa.Class;
using CyriNia;
using IxvoRa;
using WelvoZa;
using UnityEngine.Events;

public class VerticalPaginationCompCell : VerticalMarqueeCellBase<IExposableItem, IExposable>
{
    public ICompAdapter presenter;

    public int ItemSize { get; set; }

    public void SetData(IList dataList, OnPageRenderFinished finishCallback = null)
    {
        // Stops any coroutine still running on this cell before it is filled.
        this.StopAllCoroutines();
        itemContainer = this.transform;
        if(dataList == null)
        {
            return;
        }
        int i = 0;
        foreach (var data in dataList)
        {
            int itemIndex = ConvertItemIndex(i);
            // presenter must be assigned before SetData, because it is used here without a null
            // check.
            GameObject go = presenter.CreateItem(this.transform, itemIndex);
            go.transform.SetParent(this.transform);
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            go.transform.localRotation = Quaternion.identity;
            presenter.BindItem(go, data, itemIndex);
            i++;
        }
        if (finishCallback != null)
        {
            finishCallback.Invoke(this, this.Index);
        }
        // 通知内部 Item 开始曝光
        ExposeItems();
    }

    private int ConvertItemIndex(int itemIndex)
    {
        return Index * ItemSize + itemIndex;
    }

    private void OnDestroy()
    {
        presenter = null;
    }
}

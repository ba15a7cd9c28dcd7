/*
 * Builds one horizontal page of a paginated component. SetData makes this object the item
 * container and starts a coroutine that asks the presenter to create and bind an item for each
 * non-null entry, 0.08 s apart. Item indices are global: for example, page 2 with ItemSize 4 gives
 * entry 1 the index 9. After the last entry, the finish callback runs and exposure starts.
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

public class PaginationCompCell : MultiItemMarqueeCell<IExposableItem, IExposable>
{
    public int ItemSize { get; set; }

    public ICompAdapter presenter;

    public void SetData(IList dataList, OnPageRenderFinished finishCallback = null)
    {
        itemContainer = this.transform;
        if (dataList == null)
        {
            return;
        }

        StartCoroutine(CloneData(dataList, 0.08f, finishCallback));
    }

    private IEnumerator CloneData(IList dataList, float time, OnPageRenderFinished finishCallback)
    {
        for (int i = 0; i < dataList.Count; i++)
        {
            // Ends early once OnDestroy has cleared presenter.
            if(presenter == null) yield break;
            object data = dataList[i];
            if (data == null)
            {
                continue;
            }

            // Null entries are skipped but still count, so later entries keep their positions.
            int itemIndex = ConvertItemIndex(i);
            GameObject go = presenter.CreateItem(this.transform, itemIndex);

            go.transform.SetParent(this.transform);
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            go.transform.localRotation = Quaternion.identity;
            presenter.BindItem(go, data, itemIndex);

            yield return new WaitForSeconds(time);
        }

        finishCallback?.Invoke(this, this.Index);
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

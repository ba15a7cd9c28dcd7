/*
 * Shows a list of ContentData in a fixed set of pre-placed CommonMarqueeItem cards rather than
 * creating new items. The inherited SetData stores the list in dataLists, then OnRefreshData binds
 * the cards, and the base OnAfterRefreshData runs afterwards. Binding runs as a coroutine that
 * fills one card every 0.02 s while the object is active in the hierarchy. When the object is
 * inactive, all cards are filled at once instead. The databinding flag and the stored dataList let
 * OnEnable restart a binding that OnDisable cut short.
 */
using System.Collections;
using System.Collections.Generic;
using WelvoZa;
using UnityEngine;
using UnityEngine.UI;

public class CommonComp : CompPresenterMarqueeCell<CommonMarqueeItem, ContentData>
{
    /// <summary>
    /// When set, card 0 is bound like the others but gets no click callback.
    /// </summary>
    [Header("第一项数据为显示背景")] public bool HasBackgroundItem = false;

    public GridLayoutGroup gridLayoutGroup;

    public CommonMarqueeItem[] itemArray;

    /// <summary>
    /// Copied into every card before SetData, where the card's BindView uses it to choose the
    /// simple or the detail layout.
    /// </summary>
    public bool IsSimpleView;
    /// <summary>
    /// The last list passed to OnRefreshData, kept so OnEnable can bind it again.
    /// </summary>
    private List<ContentData> dataList;
    /// <summary>
    /// True from the start of a bind until it completes; if OnDisable stops the coroutine midway it
    /// stays true, which is what OnEnable checks.
    /// </summary>
    private bool databinding = false;
    /// <summary>
    /// Handle of the running bind, so a newer refresh can stop it before both write to the same
    /// cards.
    /// </summary>
    private Coroutine bindCoroutine;

    /// <summary>
    /// Returning true skips the base checks that clear the container and reject inactive objects or
    /// empty lists, so the fixed cards are bound in every case.
    /// </summary>
    protected override bool OnPreRefreshData(List<ContentData> data)
    {
        return true;
    }

    /// <summary>
    /// Hides every card up front; a card reappears only when its SetData activates it.
    /// </summary>
    private void Awake()
    {
        ResetDefaultUI();
    }

    /// <summary>
    /// StartCoroutine needs an object that is active in the hierarchy, so an inactive object falls
    /// back to the synchronous BindData.
    /// </summary>
    protected override void OnRefreshData(List<ContentData> dataList)
    {
        databinding = false;
        this.dataList = dataList;
        if (gameObject.activeInHierarchy)
        {
            if (bindCoroutine != null)
            {
                StopCoroutine(bindCoroutine);
            }

            bindCoroutine = StartCoroutine(BindDataCro(dataList));
        }
        else
        {
            BindData(dataList);
        }
    }

    private void OnItemClickCallback(ExposableItem<ContentData> item, ContentData data)
    {
        OnItemClick?.Invoke(data);
    }

    private IEnumerator BindDataCro(List<ContentData> dataList)
    {
        databinding = true;
        if (dataList != null)
        {
            // Reads dataLists, which SetData has already set. For example, with 3 items and 5
            // cards showCount is 3, so cards 3 and 4 are hidden.
            int showCount = GetDisplayCount();
            for (int i = showCount; i < itemArray.Length; i++)
            {
                itemArray[i].gameObject.SetActive(false);
            }

            // A single WaitForSeconds instance is reused for every step, so the cards appear one
            // by one.
            WaitForSeconds delayTime = new WaitForSeconds(0.02f);
            for (int i = 0; i < showCount; i++)
            {
                if (i >= itemArray.Length)
                {
                    break;
                }

                itemArray[i].isSimpleView = IsSimpleView;
                // The grid cell size becomes the card's fallback width and height, which
                // IsVerticalItem uses while the image rect still has zero size.
                if (gridLayoutGroup != null)
                {
                    itemArray[i].itemWidth = gridLayoutGroup.cellSize.x;
                    itemArray[i].itemHeight = gridLayoutGroup.cellSize.y;
                }

                itemArray[i].SetData(dataList[i]);
                itemArray[i].Index = i;
                // 将 CompData 传给 Item 对象
                itemArray[i].CompData = CompData;
                if (HasBackgroundItem && i == 0)
                {
                    itemArray[i].OnItemClick = null;
                }
                else
                {
                    itemArray[i].OnItemClick = OnItemClickCallback;
                }

                // If OnDisable stops the coroutine here, later cards keep their old data until
                // OnEnable rebinds the list.
                yield return delayTime;
            }

            // 通知内部 Item 开始曝光
            ExposeItems();
        }

        databinding = false;
    }

    /// <summary>
    /// Caps the count at the number of cards, so 8 items with 6 cards gives 6. With no data it
    /// returns the card count, unlike the base, which returns 0.
    /// </summary>
    protected override int GetDisplayCount()
    {
        if (dataLists != null && (dataLists.Count <= itemArray.Length))
        {
            return dataLists.Count;
        }
        else
        {
            return itemArray.Length;
        }
    }


    /// <summary>
    /// Returns null for a null card array or an out-of-range index.
    /// </summary>
    public override CommonMarqueeItem GetItem(int index)
    {
        if (itemArray == null || index < 0 || index >= itemArray.Length)
        {
            return null;
        }

        return itemArray[index];
    }

    /// <summary>
    /// Left empty because BindData and BindDataCro already fill the cards.
    /// </summary>
    protected override void OnBindItem(CommonMarqueeItem item, ContentData data, int index)
    {
        
    }

    /// <summary>
    /// Hands back the existing card for the index instead of instantiating one; recyclers is not
    /// touched.
    /// </summary>
    protected override CommonMarqueeItem OnCreateItem(Transform itemContainer, int index,
        List<Transform> recyclers)
    {
        if (itemArray == null || index < 0 || index >= itemArray.Length)
        {
            return null;
        }

        return itemArray[index];
    }


    /// <summary>
    /// Synchronous version of BindDataCro; it does not call ExposeItems itself and relies on the
    /// base OnAfterRefreshData for that.
    /// </summary>
    private void BindData(List<ContentData> dataList)
    {
        databinding = true;
        if (dataList != null)
        {
            // Like the coroutine path, this sets Index and CompData on the cards.
            int count = dataList.Count > itemArray.Length ? itemArray.Length : dataList.Count;
            for (int i = count; i < itemArray.Length; i++)
            {
                itemArray[i].gameObject.SetActive(false);
            }

            for (int i = 0; i < count; i++)
            {
                itemArray[i].isSimpleView = IsSimpleView;
                if (gridLayoutGroup != null)
                {
                    itemArray[i].itemWidth = gridLayoutGroup.cellSize.x;
                    itemArray[i].itemHeight = gridLayoutGroup.cellSize.y;
                }

                itemArray[i].SetData(dataList[i]);
                itemArray[i].Index = i;
                itemArray[i].CompData = CompData;
                if (HasBackgroundItem && i == 0)
                {
                    itemArray[i].OnItemClick = null;
                }
                else
                {
                    itemArray[i].OnItemClick = OnItemClickCallback;
                }
            }
        }

        databinding = false;
    }

    /// <summary>
    /// base.OnEnable runs first, then an interrupted bind is restarted with the stored list.
    /// </summary>
    protected override void OnEnable()
    {
        base.OnEnable();
        if (databinding && dataList != null)
        {
            OnRefreshData(dataList);
        }
    }

    /// <summary>
    /// Stopping the bind coroutine here leaves databinding true, which signals OnEnable to restart
    /// it.
    /// </summary>
    protected override void OnDisable()
    {
        StopAllCoroutines();
    }

    // 使用简略视图
    public void ShowSimpleView()
    {
        foreach (var item in itemArray)
        {
            item.ShowSimpleView();
        }
    }

    // 使用详情视图
    public void ShowDetailView()
    {
        foreach (var item in itemArray)
        {
            item.ShowDetailView();
        }
    }

    private void ResetDefaultUI()
    {
        foreach (CommonMarqueeItem item in itemArray)
        {
            item.gameObject.SetActive(false);
        }
    }
}

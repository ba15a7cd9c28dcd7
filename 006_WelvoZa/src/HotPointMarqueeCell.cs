/*
 * Shows one hot-recommendation page as a titled group of items, filling one of three item layouts
 * picked by the page's compType. SetData resets all layouts, sizes the title background to the
 * text, binds items up to the layout's length, and starts a poster rotation. The rotation passes
 * from item to item: StartPictureFrom hands NextPicture to the first item from a position whose
 * data is non-null, and that item calls NextPicture with its own index to pass it on. Item clicks
 * are forwarded through OnItemClick.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HotPointMarqueeCell : MarqueeCellBase
{
    public Text title;
    public RectTransform titleBackGround;
    public HotPointMarqueeItem[] itemArray;
    public HotPointMarqueeItem[] itemArray_onePlusOne;
    public HotPointMarqueeItem[] itemArray_FourPlusFour;

    private HotPointMarqueeItem[] currentItem;
    private List<ContentDataBase> currentList;

    public Action<ContentDataBase> OnItemClick { get; set; }

    /// <summary>
    /// All three layouts are reset, not just the chosen one, so no item keeps data from an earlier
    /// page. An unknown compType leaves currentItem as it was.
    /// </summary>
    public void SetData(HotRecommendedPageData data)
    {
        foreach(HotPointMarqueeItem item in itemArray)
        {
            item.SetToDefault();
        }
        foreach(HotPointMarqueeItem item in itemArray_onePlusOne)
        {
            item.SetToDefault();
        }
        foreach (HotPointMarqueeItem item in itemArray_FourPlusFour)
        {
            item.SetToDefault();
        }
        switch (data.compType)
        {
            case "ONE_PLUS_FIVE":
                currentItem = itemArray;
                break;
            case "ONE_PLUS_ONE":
                currentItem = itemArray_onePlusOne;
                break;
            case "FOUR_PLUS_FOUR":
                currentItem = itemArray_FourPlusFour;
                break;
            default:
                break;
        }

        string compTitle = data.name;
        title.text = compTitle;
        RectTransform textTransform =  title.GetComponent<RectTransform>();
        // Forces the layout to rebuild so the text's sizeDelta reflects the new title; the
        // background is then 60 wider, e.g. 240 becomes 300.
        LayoutRebuilder.ForceRebuildLayoutImmediate(textTransform);
        titleBackGround.sizeDelta = new Vector2(textTransform.sizeDelta.x + 60.0f, titleBackGround.sizeDelta.y);

        List<ContentDataBase> list = data.list;
        currentList = list;
        for(int i = 0;i < list.Count; i++)
        {
            // Entries beyond the layout's slot count are not shown: with 4 slots and 6 entries,
            // entries 4 and 5 are skipped and the rotation starts.
            if(i + 1 > currentItem.Length)
            {
                StartPictureFrom(0);
                return;
            }
            else
            {
                ContentDataBase itemData = list[i];
                currentItem[i].SetData(itemData, i);
                currentItem[i].SetOnItemClick(OnItemClickCallback);
            }
        }
        StartPictureFrom(0);
    }

    private void StartPictureFrom(int start)
    {
        // Bounds the search by both the layout and the data. Once no later non-null entry exists,
        // e.g. after the last slot, the loop finds nothing and the rotation stops instead of
        // wrapping.
        int limit = Math.Min(currentItem.Length, currentList.Count);
        for (int j = start; j < limit; j++)
        {
            if (currentList[j] != null)
            {
                currentItem[j].SetPicture(NextPicture);
                return;
            }
        }
    }

    //实现海报轮动效果
    public void NextPicture(int index)
    {
        StartPictureFrom(index + 1);
    }

    private void OnItemClickCallback(ContentDataBase data)
    {
        OnItemClick?.Invoke(data);
    }
}

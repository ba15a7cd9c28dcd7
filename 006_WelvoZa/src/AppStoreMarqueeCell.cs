/*
 * Fills one page of the app store category carousel. SetData clears the reused cell's children and
 * makes one item for each Record. Each item gets its name at once and its icon whenever the
 * picture request answers, and a click goes through OnItemClickCallback to OnItemClick. SetPage
 * writes the page counter, and the caller sets Index.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using cool.jalrenor.vrplayer.Jalrizo.Network.GetReqTest;

/// <summary>
/// 应用市场分类列表的一页：每个应用一个条目（图标与名称），点击条目回调 OnItemClick。
/// </summary>
public class AppStoreMarqueeCell : MarqueeCellBase
{
    public GameObject itemPrefab;

    public Transform itemContainer;

    public Text PageText;

    /// <summary>
    /// 本页在轮播中的序号，回包时用来判断 Cell 是否仍显示同一页
    /// </summary>
    public int Index { get; set; }

    public Action<Record> OnItemClick { get; set; }

    public void SetPage(int page, int totalpage)
    {
        if (null != PageText)
        {
            // page counts from zero and totalpage does not, so page 0 of 5 shows "1/5".
            this.PageText.text = string.Format("{0}/{1}", page + 1, totalpage);
        }
    }

    /// <summary>
    /// 复用的 Cell 先清掉旧条目再按本页数据创建
    /// </summary>
    public void SetData(List<Record> dataList)
    {
        // The old items are removed before the null check, so passing null leaves an empty page.
        UiTools.CleanChild(itemContainer);
        if (dataList == null)
        {
            return;
        }
        for (int i = 0; i < dataList.Count; i++)
        {
            Record data = dataList[i];
            GameObject go = Instantiate(itemPrefab);
            UiTools.InitGameObject(itemContainer.gameObject, go);

            Text nameText = UiTools.GetComponentFromChildren<Text>(go.transform, "Name");
            if (nameText != null)
            {
                nameText.text = data.name;
            }
            RawImage icon = UiTools.GetComponentFromChildren<RawImage>(go.transform, "Icon");
            // The picture arrives later. The icon is captured for this item only, and a null
            // texture or a missing RawImage leaves it unchanged.
            HTTPController.Instance.GetPicture(data.icon, (Texture2D texture) =>
            {
                if (icon != null && texture != null)
                {
                    icon.texture = texture;
                }
            });
            // data is declared inside the loop, so each item's handler keeps its own record rather
            // than the last one.
            OnPointerClickEvent.Get(go).onPointerClick = (GameObject target, ClickType clickType) =>
            {
                OnItemClickCallback(data);
            };
        }
    }

    private void OnItemClickCallback(Record data)
    {
        // With no listener set, a click does nothing.
        if (null != OnItemClick)
        {
            OnItemClick(data);
        }
    }
}

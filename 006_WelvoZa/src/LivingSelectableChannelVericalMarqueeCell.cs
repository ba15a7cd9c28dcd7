/*
 * A channel cell that keeps the selectable tiles it created. When any tile is clicked, every
 * marker is cleared before the click is forwarded, and the clicked tile then re-selects itself, so
 * at most one tile in the cell shows as selected.
 */
using System.Collections.Generic;
using UnityEngine;


public class LivingSelectableChannelVericalMarqueeCell : LivingChannelVerticalMarqueeCell
{
    protected List<LivingSelectableChannelItem> itemList;   //LivingSelectableChannelItem的list对象
    public override void SetData(List<TVStationChannelData> dataList)
    {
        if (itemList == null)
        {
            itemList = new List<LivingSelectableChannelItem>();
        }
        // The list is emptied on every SetData call, so only tiles from the latest call are
        // unselected on a click.
        itemList.Clear();

        for (int i = 0; i < dataList.Count; i++)
        {
            var data = dataList[i];
            var item = GameObject.Instantiate(itemPrefab).GetComponent<LivingSelectableChannelItem>();//LivingSelectableChannelItem类型变量储存根据子类预制的对象
            item.transform.SetParent(itemContainer);    //Viewport/Container
            item.SetData(data);                                                 //父类
            item.SetOnItemClick(OnItemClickCallback);                           //父类LivingChannelVerticalMarqueeCell的OnItemClick?.Invoke(data);
            itemList.Add(item);
        }
    }

    /// <summary>
    /// Runs from inside the clicked tile's OnPointerUp, before that tile sets its own marker.
    /// </summary>
    protected override void OnItemClickCallback(TVStationChannelData data)
    {
        if (itemList != null && itemList.Count != 0)
        {
            for (int i = 0; i < itemList.Count; i++)
            {
                itemList[i].SetButtonUnSelect();
            }
        }
        
        OnItemClick?.Invoke(data);  //实现父类LivingChannelVerticalMarqueeCell的OnItemClick?.Invoke(data);
    }
}

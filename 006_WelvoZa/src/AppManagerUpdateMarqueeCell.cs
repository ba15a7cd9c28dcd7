/*
 * Builds one marquee cell by instantiating itemPrefab once per NewRecoder, placing it under
 * itemContainer, and passing the record to that item's AppManagerUpdateItem.SetData.
 */
using System.Collections.Generic;
using UnityEngine;
using cool.jalrenor.vrplayer.Jalrizo.Network.GetReqTest;

public class AppManagerUpdateMarqueeCell : MarqueeCellBase
{
    public GameObject itemPrefab;
    public Transform itemContainer;

    public void SetData(List<NewRecoder> data)
    {
        for (int i = 0; i < data.Count; i++)
        {
            GameObject item = GameObject.Instantiate<GameObject>(itemPrefab);
            UiTools.InitGameObject(itemContainer.gameObject, item);
            item.GetComponent<AppManagerUpdateItem>().SetData(data[i]);
        }
    }
}

/*
 * Fills one marquee page by creating one itemPrefab under itemContainer for each LocalApp and
 * passing that app to the new item's AppManagerItem.SetData.
 */
using System.Collections.Generic;
using UnityEngine;

public class AppManagerMarqueeCell : MarqueeCellBase
{
    public GameObject itemPrefab;
    public Transform itemContainer;


    public void SetData(List<LocalApp> data)
    {
        for (int i = 0; i < data.Count; i++)
        {
            GameObject go = GameObject.Instantiate(itemPrefab);
            UiTools.InitGameObject(itemContainer.gameObject, go);

            AppManagerItem item = go.GetComponent<AppManagerItem>();
            item.SetData(data[i]);
        }
    }
}

/*
 * Builds one marquee page of app tiles. SetData instantiates one LocalAppMarqueeItem per LocalApp
 * under itemContainer, and SetState switches every tile between normal and delete mode. Clicks
 * from all tiles pass through one private callback into OnItemClick. SetState walks the list that
 * SetData builds, so SetData has to run first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LocalAppMarqueeCell : StatefulMarqueeCellBase
{

    public GameObject itemPrefab;
    public Transform itemContainer;
    private List<LocalAppMarqueeItem> marqueeItemList;
    public Action<LocalApp, bool> OnItemClick { get; set; }

    public void SetData(List<LocalApp> dataList)
    {
        
        if (marqueeItemList == null)
        {
            marqueeItemList = new List<LocalAppMarqueeItem>();
        }
        // Only the tracking list is cleared; tiles created by an earlier call stay under
        // itemContainer.
        marqueeItemList.Clear();
        for (int i = 0; i < dataList.Count; i++)
        {
            LocalApp data = dataList[i];
            LocalAppMarqueeItem item = UnityEngine.Object.Instantiate(itemPrefab).GetComponent<LocalAppMarqueeItem>();
            item.transform.SetParent(itemContainer);
            item.SetData(data);
            item.SetOnItemClick(OnItemClickCallback);
            marqueeItemList.Add(item);
        }
    }

    public override void SetState(int state)
    {
        AppState st = (AppState) state;
        bool isDelete = false;
        // Any state other than the two named ones leaves isDelete false, so the tiles show normal
        // mode.
        switch (st)
        {
            case AppState.normalStete:
                isDelete = false;
                break;
            case AppState.deleteState:
                isDelete = true;
                break;
        }

        for (int i = 0; i < marqueeItemList.Count; i++)
        {
            marqueeItemList[i].SetState(isDelete);
        }
    }

    private void OnItemClickCallback(LocalApp data, bool isDelete)
    {
        if (OnItemClick != null)
        {
            OnItemClick(data, isDelete);
        }
    }
}

/*
 * Instantiates one program row per entry under itemContainer and forwards each row's click to
 * OnItemClick. The rows are not kept in a list, so the cell never touches their state after
 * creating them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LivingProgramNameVerticalMarqueeCell : VerticalMarqueeCellBase
{
    public GameObject itemPrefab;
    public Transform itemContainer;
    public Action<TVStationProgramData> OnItemClick { get; set; }

    public void SetData(List<TVStationProgramData> dataList)
    {
        for (int i = 0; i < dataList.Count; i++)
        {
            var data = dataList[i];
            var item = GameObject.Instantiate(itemPrefab).GetComponent<LivingProgramNameItem>();
            item.transform.SetParent(itemContainer);
            item.SetData(data);
            item.SetOnItemClick(OnItemClickCallback);
        }
    }

    void OnItemClickCallback(TVStationProgramData data)
    {
        OnItemClick?.Invoke(data);
    }
}

/*
 * Shows one page of history entries and offers a button that clears the history. SetData stores
 * the list, builds the items over time with a coroutine, and resolves the window and business
 * once. It also hooks the delete button to a yes/no dialog. On confirm, each entry is deleted and
 * the history then reloads through HistoryVideoState.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using IxvoRa.Class;

public class HistoryMarqueeCell : MarqueeCellBase
{
    public GameObject itemPrefab;
    public Transform itemContainer;


    private HistoryBusiness historyBusiness;
    public Button deleteBtn;
    public HistoryVideoState HistoryVideoState;
    private UserVideoWindow historyWindow;
    private List<HistoryData> datalists;

    public System.Action<HistoryData> OnItemClick { get; set; }


    public void SetData(List<HistoryData> dataList, HistoryVideoState historyVideoState)
    {
        datalists = dataList;
        HistoryVideoState = historyVideoState;

        // Items appear one by one, 0.09 seconds apart, rather than all in one frame.
        StartCoroutine(CloneData(dataList, 0.09f));

        if (historyWindow == null)
        {
            historyWindow = UnityEngine.GameObject.FindObjectOfType<UserVideoWindow>();
        }
        if (historyBusiness == null)
        {
            historyBusiness = Singleton<BusinessManager>.Instance.GetBusiness<HistoryBusiness>(BusinessName.HistoryBusiness);
        }

        // Each SetData call adds another listener to the button.
        deleteBtn.onClick.AddListener(() =>
        {
            Singleton<WindowManager>.Instance.ShowDialogDouble("是否清除所有记录", IsDelete, null, "是", "否");
        });


    }

    private void OnItemClickCallback(HistoryData data)
    {
        if (OnItemClick != null)
        {
            OnItemClick.Invoke(data);
        }
    }

    /// <summary>
    /// Each item forwards clicks to OnItemClickCallback, which calls OnItemClick only when it is
    /// set.
    /// </summary>
    IEnumerator CloneData(List<HistoryData> dataList, float time)
    {
        for (int i = 0; i < dataList.Count; i++)
        {
            HistoryData data = dataList[i];
            var item = GameObject.Instantiate(itemPrefab).GetComponent<HistoryMarqueeItem>();
            item.transform.SetParent(itemContainer);
            item.transform.localPosition = Vector3.zero;
            item.transform.localScale = Vector3.one;
            item.SetData(data);
            item.SetOnItemClick(OnItemClickCallback);
            item.SetHistoryVideoState(HistoryVideoState);
            yield return new WaitForSeconds(time);

        }
    }

    private void IsDelete()
    {
        foreach (var data in datalists)
        {
            historyBusiness.DeleteHistoryData(data.contId.ToString(), data.contName, data.mId.ToString(), "1", null);
        }
        // The bulk call reads the first entry, so datalists must hold at least one element.
        // ReloadHistory runs as its completion callback.
        historyBusiness.DeleteAllHistory(datalists[0]?.contId.ToString(), datalists[0]?.contName, datalists[0]?.mId.ToString(), ReloadHistory);

    }

    void ReloadHistory()
    {
        if (HistoryVideoState != null)
        {
            HistoryVideoState.ReloadHistory();
        }
    }

}

/*
 * Shows TV-station tabs above a vertical marquee of channel tiles, with six channels per marquee
 * cell. SetLivingLiveDataList builds the tab group and selects a default tab. Clicking a tab
 * clears the marquee, records the tab and raises OnTVStationTabClick. SetLivingChannelDataList
 * stores the channel list and registers this page as the marquee delegate, so counts and cells
 * come from GetMarqueeListCount and GetMarqueeItem. Init must run before SetLivingLiveDataList or
 * OnGroupButtonClick, because both read livingBusiness.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using IxvoRa.Class;

public class LivingChangeChannelPage : MonoBehaviour, IMarqueeDelegate
{
    public VerticalMarqueeGroup marqueeGroup;
    public LivingLiveGroup livingLiveGroup;

    public System.Action<TVStationLiveData> OnTVStationTabClick { get; set; }
    public System.Action<TVStationChannelData> OnTvStationItemClick { get; set; }

    List<TVStationChannelData> tvStationChannelData;

    const int ITEM_PER_CELL = 6;
    int totalCount;

    TVStationLiveData currentSelectTabData;

    LivingBusiness livingBusiness;

    /// <summary>
    /// Fetches the business object only on the first call; later calls keep the cached one.
    /// </summary>
    public void Init()
    {
        if (livingBusiness == null)
        {
            livingBusiness = BusinessManager.Instance.GetBusiness<LivingBusiness>(BusinessName.LivingBusiness);
        }
    }

    public void Release()
    {
    }

    public void SetLivingLiveDataList(List<TVStationLiveData> liveDataList)
    {
        livingLiveGroup.ClearGroup();
        livingLiveGroup.InitGroup(liveDataList, OnGroupButtonClick);

        // When a tab name was remembered earlier, the first tab with that exact name is selected
        // and the method returns early.
        if(!string.IsNullOrEmpty(livingBusiness.livingLiveName))
        {
            for (int i = 0; i < liveDataList.Count; i++)
            {
                if(liveDataList[i].name == livingBusiness.livingLiveName)
                {
                    livingLiveGroup.SelectDefaultButton(i);
                    return;
                }
            }
        }

        // Reached when no name is remembered or no tab matches it, so the first tab becomes the
        // default.
        livingLiveGroup.SelectDefaultButton(0);
    }

    public void SetLivingChannelDataList(List<TVStationChannelData> dataList)
    {
        tvStationChannelData = dataList;
        // The delegate is set before the reload so that the reload works on the list just stored.
        marqueeGroup.SetMarqueeDelegate(this);
        marqueeGroup.ReloadMarquee(0);
    }

    #region IMarqueeDelegate implement

    /// <summary>
    /// Each marquee cell gets its own slice of up to six channels, chosen by the cell index.
    /// </summary>
    public MarqueeCellBase GetMarqueeItem(MarqueeGroup group, int index)
    {
        var list = GetSmallVideoList(index);
        var item = group.GetPrefabInstance(marqueeGroup.marqueeCellPrefab) as LivingChannelVerticalMarqueeCell;
        item.SetData(list);
        item.OnItemClick = OnItemClick;
        return item;
    }

    /// <summary>
    /// Also caches totalCount, which GetSmallVideoList relies on, so this must run before any cell
    /// is built. For example, 13 channels gives 13 / 6.0 = 2.17, rounded up to 3 cells; a null list
    /// gives 0.
    /// </summary>
    public int GetMarqueeListCount()
    {
        if (tvStationChannelData == null)
        {
            totalCount = 0;
            return totalCount;
        }

        totalCount = tvStationChannelData.Count;
        return Mathf.CeilToInt(totalCount / (ITEM_PER_CELL * 1.0f));
    }

    /// <summary>
    /// For example, with 13 channels, index 2 starts at 12, adds channel 12, then stops because 13
    /// + 1 &gt; 13.
    /// </summary>
    List<TVStationChannelData> GetSmallVideoList(int index)
    {
        List<TVStationChannelData> tempList = new List<TVStationChannelData>();
        int tempIndex = ITEM_PER_CELL * index;
        for (int i = 0; i < ITEM_PER_CELL; i++)
        {
            // Stops at the end of the list, so the last cell can hold fewer than six channels.
            if (tempIndex + 1 > totalCount)
            {
                break;
            }
            TVStationChannelData data = tvStationChannelData[tempIndex];
            tempList.Add(data);
            tempIndex++;
        }

        return tempList;
    }
    #endregion

    private void OnGroupButtonClick(TVStationLiveData tvStationChannelData)
    {
        var liveBCWindown = Singleton<WindowManager>.Instance.GetWindowFromPageID(PageID.LIVE_BROADCAST) as LiveBroadcastWindow;
        // The chosen tab name is remembered only when it differs and the live broadcast window
        // exists and is active in the hierarchy.
        if(livingBusiness.livingLiveName != tvStationChannelData.name)
        {
            if (liveBCWindown != null && liveBCWindown.gameObject.activeInHierarchy)
            {
                livingBusiness.livingLiveName = tvStationChannelData.name;
            }
        }
        // Old channel cells are cleared before listeners receive the new tab, so stale channels
        // are not left on screen.
        marqueeGroup.ClearMarquee();
        currentSelectTabData = tvStationChannelData;
        OnTVStationTabClick?.Invoke(tvStationChannelData);
    }

    private void OnItemClick(TVStationChannelData tvStationChannelData)
    {
        OnTvStationItemClick?.Invoke(tvStationChannelData);
    }
}

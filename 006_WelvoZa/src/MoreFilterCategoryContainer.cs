/*
 * Builds the category button groups from lists the caller supplies and passes button clicks on to
 * public actions that an owning window handles. Each Set...Data method clears its group, rebuilds
 * it with a private click handler, and then picks a starting button. The channel and rank setters
 * start on the entry whose countNum matches an ID string the caller stored beforehand.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MoreFilterCategoryContainer : MonoBehaviour 
{
    public ChannelCategoryGroup channelCategoryGroup;
    public VideoAreaCategoryGroup videoAreaCategoryGroup;
    public VideoTypeCategoryGroup videoTypeCategoryGroup;
    public VideoYearCategoryGroup videoYearCategoryGroup;
    public MainCategoryGroup LeftCategoryGroup;
    public HeadChooseCategeryGroup headCategoryGroup;
    public RankCategeryGroup rankCategeryGroup;
    public System.Action<MoreWonderfulLevelOnePageData> OnMainCategoryChange { get; set; }
    public System.Action<MoreWonderfulLevelOnePageData> OnLeftCategoryChange { get; set; }
    public System.Action<MoreFilterHeadPageData> OnHeadCategoryChange { get; set; }
    public System.Action<MoreWonderfulLevelOnePageData> OnRankCategoryChange { get; set; }
    /// <summary>
    /// Numeric string matched against countNum when the channel group is rebuilt; null or empty
    /// starts on the first button.
    /// </summary>
    public string channelCategoryID;
    public string rankCategoryID;
    
    public void Init()
    {
    }
    /// <summary>
    /// Set channelCategoryID before calling. For example, "3" selects the first entry with countNum
    /// 3, and if no entry matches, the first button is selected. A non-numeric ID makes int.Parse
    /// throw.
    /// </summary>
    public void SetChannelCategoryData(List<MoreWonderfulLevelOnePageData> dataList)
    {
        channelCategoryGroup.ClearGroup();
        channelCategoryGroup.InitGroup(dataList, OnMainCategoryGroupClick);
        if (!string.IsNullOrEmpty(channelCategoryID)) {
            for (int i = 0; i < dataList.Count; i++) {
                if (dataList[i].countNum == int.Parse(channelCategoryID)) {
                    channelCategoryGroup.SelectDefaultButton(i);
                    return;
                }
            }
        }
        channelCategoryGroup.SelectDefaultButton(0);
    }
    /// <summary>
    /// Always starts on the first entry; no stored ID is consulted.
    /// </summary>
    public void SetLeftCategoryData(List<MoreWonderfulLevelOnePageData> dataList) {
        LeftCategoryGroup.ClearGroup();
        LeftCategoryGroup.InitGroup(dataList, OnLeftCategoryGroupClick);
        LeftCategoryGroup.SelectDefaultButton(0);
    }
    public void SetHeadCategoryData(List<MoreFilterHeadPageData> dataList)
    {
        headCategoryGroup.ClearGroup();
        headCategoryGroup.InitGroup(dataList, OnHeadCategoryGroupClick);
        // Marks the first button through SetFirst, so the group must hold at least one button
        // after InitGroup.
        headCategoryGroup.groupBtns[0].SetFirst();
    }
    /// <summary>
    /// Uses the same matching as SetChannelCategoryData, with rankCategoryID as the stored ID.
    /// </summary>
    public void SetRankCategoryData(List<MoreWonderfulLevelOnePageData> dataList)
    {
        rankCategeryGroup.ClearGroup();
        rankCategeryGroup.InitGroup(dataList, OnRankCategoryGroupClick);
        if (!string.IsNullOrEmpty(rankCategoryID))
        {
            for (int i = 0; i < dataList.Count; i++)
            {
                if (dataList[i].countNum == int.Parse(rankCategoryID))
                {
                    rankCategeryGroup.SelectDefaultButton(i);
                    return;
                }
            }
        }
        rankCategeryGroup.SelectDefaultButton(0);
    }
    
    /// <summary>
    /// Logs the clicked name and raises OnMainCategoryChange only when a handler is attached; the
    /// other click handlers below follow the same pattern.
    /// </summary>
    void OnMainCategoryGroupClick(MoreWonderfulLevelOnePageData data)
    {
        Debug.Log("Main CategoryGroupClick : " + data.name);
        if (OnMainCategoryChange != null)
            OnMainCategoryChange(data);
    }
    void OnLeftCategoryGroupClick(MoreWonderfulLevelOnePageData data) {
        Debug.Log("OnLeftCategoryGroupClick : " + data.name);
        if (OnLeftCategoryChange != null)
            OnLeftCategoryChange(data);
    }
    void OnHeadCategoryGroupClick(MoreFilterHeadPageData data) {
        Debug.Log("OnHeadCategoryGroupClick : " + data.name);
        if (OnHeadCategoryChange != null)
        {
            OnHeadCategoryChange(data);
        }
    }
    void OnRankCategoryGroupClick(MoreWonderfulLevelOnePageData data) {
        Debug.Log("OnRankCategoryGroupClick : " + data.name);
        if (OnRankCategoryChange != null)
            OnRankCategoryChange(data);
    }
}

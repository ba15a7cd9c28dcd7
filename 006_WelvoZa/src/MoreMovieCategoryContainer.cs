/*
 * Drives the category filter panel of the more-movie page. It fills the main and head category
 * button groups from lists its owner passes in, and reselects the previously chosen ids. It also
 * builds a ChannelSearchCondition from the secondary (dimension) and detail (option) groups.
 * Clicks leave through OnMainCategoryChange, OnHeadCategoryChange and OnSearchConditionChange, so
 * the owner fetches data and calls back into the Set methods. Init must run before
 * SetChannelCategoryData or any filter click, because it creates the dictionary and condition
 * object; after Release, Init must run again since the condition is dropped.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using IxvoRa.Class;

public class MoreMovieCategoryContainer : MonoBehaviour {

    public StatisticBusiness statisticBusiness;
    public MainCategoryGroup mainCategoryGroup;
    public HeadCategoryGroup headCategoryGroup;
    public SecondaryCategoryGroup secondCategoryGroup;
    public DetailCategoryGroup detailCategoryGroup;
    public HeadCategoryGroup secondHeadCategoryGroup;

    public Button enterSecondCategoryBtn;
    public Button returnFromSecondCategoryBtn;


    /// <summary>
    /// Id of the main category to reselect when SetMainCategoryData rebuilds the group; it is
    /// written from outside, and a null, empty or absent id falls back to the first entry.
    /// </summary>
    public string mainCategoryID;
    /// <summary>
    /// Same role as mainCategoryID, but for SetHeadCategoryData.
    /// </summary>
    public string headCategoryID;

    /// <summary>
    /// Location of the last clicked head category; the window reads it when it starts playback.
    /// </summary>
    public string Location;

    /// <summary>
    /// Label of the filter dimension currently open in the detail group; OnDynamicGroupBtnClick
    /// switches on it to decide which condition field to write.
    /// </summary>
    private string secondCategory = string.Empty;
    public bool isCategoryInitSuccess;

    private ChannelSearchCondition currentChannelSearchCondition;
    private const string PAY_TYPE = "费用";
    /// <summary>
    /// MEDIA_YEAR holds the same text as ALL, so it serves both as a dimension name and as the
    /// "all" option label that every dimension maps to an empty value.
    /// </summary>
    private const string MEDIA_YEAR = "全部";
    private const string RANK_TYPE = "排行";
    private const string MEDIA_TYPE = "类型";
    private const string MEDIA_AREA = "地区";

    private const string ALL = "全部";

    public Action<MoreWonderfulLevelOnePageData> OnMainCategoryChange { get; set; }
    public Action<MoreWonderfulLevelTwoPageData> OnHeadCategoryChange { get; set; }
    /// <summary>
    /// Each raise passes the same condition instance, which later clicks keep editing in place, so
    /// a listener holding it sees those edits.
    /// </summary>
    public Action<ChannelSearchCondition> OnSearchConditionChange { get; set; }

    /// <summary>
    /// Dimension label to its option labels; filled only by SetChannelCategoryData.
    /// </summary>
    private Dictionary<string, List<string>> channelCategoryDic;
    /// <summary>
    /// Order matters: SetChannelCategoryData pairs indexes 0 to 4 with payType, mediaYear,
    /// rankingType, mediaType and mediaArea.
    /// </summary>
    private List<string> categoryList = new List<string>() { PAY_TYPE, MEDIA_YEAR, RANK_TYPE, MEDIA_TYPE, MEDIA_AREA };
    /// <summary>
    /// Rank label to request code; the all label maps to an empty string, the same value
    /// ClearCondition writes, so a cleared condition shows as "all".
    /// </summary>
    private Dictionary<string, string> rankTypeMap = new Dictionary<string, string>()
    {
        { MEDIA_YEAR, string.Empty },
        { "最热", "0" },
        { "最新", "1" },
        { "好评", "2" },
    };

    /// <summary>
    /// Inverse of rankTypeMap, used to preselect the label for the stored code; a code outside
    /// these four keys throws KeyNotFoundException.
    /// </summary>
    private Dictionary<string, string> rankTypeMapReverse = new Dictionary<string, string>()
    {
        {string.Empty,  MEDIA_YEAR},
        { "0", "最热" },
        { "1", "最新" },
        { "2", "好评" },
    };

    /// <summary>
    /// Pay label to code, e.g. picking 免费 stores payType "1", and mediaPayMapReverse turns "1" back
    /// into 免费 when the dimension is reopened.
    /// </summary>
    private Dictionary<string, string> mediaPayMap = new Dictionary<string, string>()
    {
        {  MEDIA_YEAR, string.Empty },
        { "收费", "0" },
        { "免费", "1" },
    };

    private Dictionary<string, string> mediaPayMapReverse = new Dictionary<string, string>()
    {
        {  string.Empty, MEDIA_YEAR },
        { "0", "收费" },
        { "1", "免费" },
    };


    /// <summary>
    /// Null checks keep an existing dictionary and condition. StatisticBusiness is looked up from
    /// BusinessManager only when no instance was assigned to the public field.
    /// </summary>
    public void Init()
    {
        if (channelCategoryDic == null)
            channelCategoryDic = new Dictionary<string, List<string>>();
        if (currentChannelSearchCondition == null)
            currentChannelSearchCondition = new ChannelSearchCondition();
        if (statisticBusiness == null)
            statisticBusiness= Singleton<BusinessManager>.Instance.GetBusiness<StatisticBusiness>(BusinessName.StatisticBusiness);
        enterSecondCategoryBtn.onClick.AddListener(OnEnterSecondCategoryBtn);
        returnFromSecondCategoryBtn.onClick.AddListener(OnReturnSecondCategoryBtn);
    }
    /// <summary>
    /// Unhooks both buttons and drops the condition; the dictionary and selected ids remain.
    /// </summary>
    public void Release()
    {
        enterSecondCategoryBtn.onClick.RemoveListener(OnEnterSecondCategoryBtn);
        returnFromSecondCategoryBtn.onClick.RemoveListener(OnReturnSecondCategoryBtn);
        currentChannelSearchCondition = null;
    }

    /// <summary>
    /// Rebuilds the main group and selects the entry whose id equals mainCategoryID, else index 0.
    /// Example: ids [0010, 12, 34] with mainCategoryID "34" select index 2; an unknown id selects
    /// 0.
    /// </summary>
    public void SetMainCategoryData(List<MoreWonderfulLevelOnePageData> dataList)
    {
        mainCategoryGroup.ClearGroup();
        mainCategoryGroup.InitGroup(dataList, OnMainCategoryGroupClick);
        if (!string.IsNullOrEmpty(mainCategoryID))
        {
            for (int i = 0;i < dataList.Count;i++)
            {
                if (dataList[i].id == mainCategoryID)
                {
                    mainCategoryGroup.SelectDefaultButton(i);
                    // Returning skips the fallback below, so exactly one default selection is
                    // made.
                    return;
                }
            }
        }
        mainCategoryGroup.SelectDefaultButton(0);
    }

    public void SetHeadCategoryData(List<MoreWonderfulLevelTwoPageData> dataList)
    {
        headCategoryGroup.ClearGroup();
        headCategoryGroup.InitGroup(dataList, OnHeadCategoryGroupClick);
        if (!string.IsNullOrEmpty(headCategoryID))
        {
            for (int i = 0; i < dataList.Count; i++)
            {
                if(dataList[i].id == headCategoryID)
                {
                    headCategoryGroup.SelectDefaultButton(i);
                    return;
                }
            }
        }
        headCategoryGroup.SelectDefaultButton(0);
    }

    /// <summary>
    /// Replaces all five option lists and resets every filter to empty. Clear runs first because
    /// Dictionary.Add throws on a key that already exists.
    /// </summary>
    public void SetChannelCategoryData(ChannelCategoryData channelCategoryData)
    {
        isCategoryInitSuccess = true;
        channelCategoryDic.Clear();
        channelCategoryDic.Add(categoryList[0],channelCategoryData.payType);
        channelCategoryDic.Add(categoryList[1],channelCategoryData.mediaYear);
        channelCategoryDic.Add(categoryList[2],channelCategoryData.rankingType);
        channelCategoryDic.Add(categoryList[3],channelCategoryData.mediaType);
        channelCategoryDic.Add(categoryList[4],channelCategoryData.mediaArea);
        ClearCondition();
    }

    private void OnEnterSecondCategoryBtn()
    {
        ShowSecondCategory();
    }

    private void OnReturnSecondCategoryBtn()
    {
        ShowMainCategory();
    }

    /// <summary>
    /// Leaving the filter view clears every filter and raises OnSearchConditionChange so the owner
    /// reloads without filters.
    /// </summary>
    private void ShowMainCategory()
    {
        mainCategoryGroup.gameObject.SetActive(true);
        secondCategoryGroup.gameObject.SetActive(false);
        ClearCondition();
        if (OnSearchConditionChange != null)
        {
            OnSearchConditionChange(currentChannelSearchCondition);
        }
    }
    /// <summary>
    /// Opening the filter view keeps the current condition, so earlier choices stay selected.
    /// </summary>
    private void ShowSecondCategory()
    {
        mainCategoryGroup.gameObject.SetActive(false);
        secondCategoryGroup.gameObject.SetActive(true);
        secondCategoryGroup.SelectDefaultButton(0);
    }

    private void OnMainCategoryGroupClick(MoreWonderfulLevelOnePageData data)
    {
        Debug.Log("Main CategoryGroupClick : " + data.name);
        if(OnMainCategoryChange != null)
        {
            OnMainCategoryChange(data);
        }
    }

    /// <summary>
    /// The event fires before Location is stored, so a listener reading Location inside the
    /// callback still sees the previous value.
    /// </summary>
    private void OnHeadCategoryGroupClick(MoreWonderfulLevelTwoPageData data)
    {
        if (OnHeadCategoryChange != null)
        {
            OnHeadCategoryChange(data);
        }
        Location = data.location;
    }
    
    /// <summary>
    /// Opens one dimension: stores it, fills the detail group with its options, then preselects the
    /// label that matches the current condition. A label not in channelCategoryDic throws on the
    /// lookup.
    /// </summary>
    private void OnSecondaryCategoryGroupClick(string categoryStr)
    {
        secondCategory = categoryStr;
        List<string> detailList = channelCategoryDic[categoryStr];
        detailCategoryGroup.ClearGroup();
        detailCategoryGroup.InitGroup(detailList, OnDynamicGroupBtnClick);

        switch (secondCategory)
        {
            case PAY_TYPE:
                {
                    string payType = currentChannelSearchCondition.payType;

                    detailCategoryGroup.SoftClick(mediaPayMapReverse[payType]);
                    break;
                }
            case MEDIA_YEAR:
                {
                    string mediaYear = currentChannelSearchCondition.mediaYear;
                    // Empty means no filter and is shown as the all label; any other value is
                    // itself an option label.
                    detailCategoryGroup.SoftClick(mediaYear == string.Empty ? MEDIA_YEAR : mediaYear);

                    break;
                }
            case RANK_TYPE:
                {
                    string rankType = currentChannelSearchCondition.rankingType;
                    detailCategoryGroup.SoftClick(rankTypeMapReverse[rankType]);
                    break;
                }
            case MEDIA_TYPE:
                {
                    string mediaType = currentChannelSearchCondition.mediaType;
                    detailCategoryGroup.SoftClick(mediaType == string.Empty ? MEDIA_YEAR : mediaType);
                    break;
                }
            case MEDIA_AREA:
                {
                    string mediaArea = currentChannelSearchCondition.mediaArea;
                    detailCategoryGroup.SoftClick(mediaArea == string.Empty ? MEDIA_YEAR : mediaArea);
                    break;
                }
        }
    }

    /// <summary>
    /// Writes the picked label into the field of the open dimension, mapping pay and rank labels to
    /// codes and the all label to empty, then raises OnSearchConditionChange. Example: under
    /// RANK_TYPE, picking 最新 sets rankingType to "1".
    /// </summary>
    private void OnDynamicGroupBtnClick(string value)
    {
        switch (secondCategory)
        {
            case PAY_TYPE:
                currentChannelSearchCondition.payType = mediaPayMap[value];
                break;
            case MEDIA_YEAR:
                currentChannelSearchCondition.mediaYear = value == MEDIA_YEAR ? string.Empty : value;
                break;
            case RANK_TYPE:
                currentChannelSearchCondition.rankingType = rankTypeMap[value];
                break;
            case MEDIA_TYPE:
                currentChannelSearchCondition.mediaType = value == MEDIA_YEAR ? string.Empty : value;
                break;
            case MEDIA_AREA:
                currentChannelSearchCondition.mediaArea = value == MEDIA_YEAR ? string.Empty : value;
                break;       
        }
        if (OnSearchConditionChange != null)
        {
            OnSearchConditionChange(currentChannelSearchCondition);
        }
    }

    /// <summary>
    /// Empty strings are the "no filter" value that the reverse maps and all-label checks expect;
    /// pageStart and any other fields are left as they are.
    /// </summary>
    private void ClearCondition()
    {
        currentChannelSearchCondition.payType = string.Empty;
        currentChannelSearchCondition.mediaYear = string.Empty;
        currentChannelSearchCondition.rankingType = string.Empty;
        currentChannelSearchCondition.mediaType = string.Empty;
        currentChannelSearchCondition.mediaArea = string.Empty;
    }
}

/*
 * Holds the category filter UI for a cloud movie page. It has a main category row, a head category
 * row under it, and a second panel where the user picks one of five filter kinds and then a value
 * for that kind. Main and head clicks are only forwarded through OnMainCategoryChange and
 * OnHeadCategoryChange; the owner fetches data and passes the lists back through
 * SetMainCategoryData and SetHeadCategoryData. Filter picks are written into one shared
 * ChannelSearchCondition, which is sent out through OnSearchConditionChange after each change.
 * Init must run before SetChannelCategoryData, because that method uses the dictionary and
 * condition Init creates.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using IxvoRa.Class;

public class CloudMovieCategoryContainer : MonoBehaviour
{
    /// <summary>
    /// These strings are the filter-kind keys, the secondary button labels and the
    /// channelCategoryDic keys. ALL and MEDIA_YEAR hold the same text, so the year kind is matched
    /// by the ALL cases in the switches below. ALL also serves as the "no filter" value label in
    /// the detail rows.
    /// </summary>
    private const string PAY_TYPE = "费用";
    private const string MEDIA_YEAR = "全部";
    private const string RANK_TYPE = "排行";
    private const string MEDIA_TYPE = "类型";
    private const string MEDIA_AREA = "地区";
    private const string ALL = "全部";

    /// <summary>
    /// Init fills this from BusinessManager when it is left null.
    /// </summary>
    public StatisticBusiness statisticBusiness;
    public MainCategoryGroup mainCategoryGroup;
    public HeadCategoryGroup headCategoryGroup;
    public SecondaryCategoryGroup secondCategoryGroup;
    public DetailCategoryGroup detailCategoryGroup;
    public HeadCategoryGroup secondHeadCategoryGroup;
    public Button enterSecondCategoryBtn;
    public Button returnFromSecondCategoryBtn;

    /// <summary>
    /// These are the ids to reselect when the rows are rebuilt; when an id is empty or not in the
    /// new list, the first button is selected.
    /// </summary>
    public string mainCategoryID;
    public string headCategoryID;
    /// <summary>
    /// Holds the location of the last clicked head category; the window passes it along when it
    /// starts playback.
    /// </summary>
    public string Location;

    /// <summary>
    /// Set once channel category data has arrived and never reset in this class.
    /// </summary>
    public bool isCategoryInitSuccess = false;

    /// <summary>
    /// The filter kind last picked in the secondary group; OnDynamicGroupBtnClick uses it to choose
    /// which condition field receives a value. While it is still empty, no case matches and only
    /// the event fires.
    /// </summary>
    private string secondCategory;
    private ChannelSearchCondition currentChannelSearchCondition;
    /// <summary>
    /// Maps each filter kind to its value labels; SetChannelCategoryData fills it.
    /// </summary>
    private Dictionary<string, List<string>> channelCategoryDic;
    private List<string> categoryList;
    /// <summary>
    /// Label-to-code maps and their reverses: the condition stores codes while the buttons show
    /// labels. ALL maps to an empty code, and an empty code means no filter.
    /// </summary>
    private Dictionary<string, string> rankTypeMap;
    private Dictionary<string, string> rankTypeMapReverse;
    private Dictionary<string, string> mediaPayMap;
    private Dictionary<string, string> mediaPayMapReverse;

    public Action<MoreWonderfulLevelOnePageData> OnMainCategoryChange { get; set; }
    public Action<MoreWonderfulLevelTwoPageData> OnHeadCategoryChange { get; set; }
    public Action<ChannelSearchCondition> OnSearchConditionChange { get; set; }

    public CloudMovieCategoryContainer()
    {
        secondCategory = string.Empty;
        // SetChannelCategoryData depends on this order: positions 0 to 4 pair with payType,
        // mediaYear, rankingType, mediaType and mediaArea.
        categoryList = new List<string>()
        {
            PAY_TYPE,
            ALL,
            RANK_TYPE,
            MEDIA_TYPE,
            MEDIA_AREA
        };
        rankTypeMap = new Dictionary<string, string>()
        {
            { ALL, string.Empty },
            { "最热", "0" },
            { "最新", "1" },
            { "好评", "2" }
        };
        rankTypeMapReverse = new Dictionary<string, string>()
        {
            { string.Empty, ALL },
            { "0", "最热" },
            { "1", "最新" },
            { "2", "好评" }
        };
        mediaPayMap = new Dictionary<string, string>()
        {
            { ALL, string.Empty },
            { "收费", "0" },
            { "免费", "1" }
        };
        mediaPayMapReverse = new Dictionary<string, string>()
        {
            { string.Empty, ALL },
            { "0", "收费" },
            { "1", "免费" }
        };
    }

    /// <summary>
    /// Each null guard keeps an existing object, so a second Init after Release only recreates the
    /// condition. The listeners are added on every call, so each Init needs a matching Release, or
    /// one click would run a handler twice.
    /// </summary>
    public void Init()
    {
        if (null == channelCategoryDic)
        {
            channelCategoryDic = new Dictionary<string, List<string>>();
        }
        if (null == currentChannelSearchCondition)
        {
            currentChannelSearchCondition = new ChannelSearchCondition();
        }
        if (null == statisticBusiness)
        {
            statisticBusiness = Singleton<BusinessManager>.Instance.GetBusiness<StatisticBusiness>(
                BusinessName.StatisticBusiness);
        }
        enterSecondCategoryBtn.onClick.AddListener(OnEnterSecondCategoryBtn);
        returnFromSecondCategoryBtn.onClick.AddListener(OnReturnSecondCategoryBtn);
    }

    public void Release()
    {
        enterSecondCategoryBtn.onClick.RemoveListener(OnEnterSecondCategoryBtn);
        returnFromSecondCategoryBtn.onClick.RemoveListener(OnReturnSecondCategoryBtn);
        // Dropping the condition makes the next Init start from a new, empty one.
        currentChannelSearchCondition = null;
    }

    /// <summary>
    /// Rebuilds the main row and selects the button whose id equals mainCategoryID, otherwise index
    /// 0. Example: with ids [a, b, c] and mainCategoryID b, index 1 is selected; with an id not in
    /// the list, index 0 is selected.
    /// </summary>
    public void SetMainCategoryData(List<MoreWonderfulLevelOnePageData> dataList)
    {
        mainCategoryGroup.ClearGroup();
        mainCategoryGroup.InitGroup(dataList, OnMainCategoryGroupClick);
        if (!string.IsNullOrEmpty(mainCategoryID))
        {
            for (int i = 0; i < dataList.Count; ++i)
            {
                if (dataList[i].id == mainCategoryID)
                {
                    mainCategoryGroup.SelectDefaultButton(i);
                    return;
                }
            }
        }
        // Reached when no id is stored or the stored id is no longer present; no check for an
        // empty list is made here.
        mainCategoryGroup.SelectDefaultButton(0);
    }

    /// <summary>
    /// Works the same way as SetMainCategoryData, using headCategoryID.
    /// </summary>
    public void SetHeadCategoryData(List<MoreWonderfulLevelTwoPageData> dataList)
    {
        headCategoryGroup.ClearGroup();
        headCategoryGroup.InitGroup(dataList, OnHeadCategoryGroupClick);
        if (!string.IsNullOrEmpty(headCategoryID))
        {
            for(int i = 0;i < dataList.Count; ++i)
            {
                if (dataList[i].id == headCategoryID)
                {
                    headCategoryGroup.SelectDefaultButton(i);
                    return;
                }
            }
        }
        headCategoryGroup.SelectDefaultButton(0);
    }

    /// <summary>
    /// Replaces all five value lists and resets every filter to none. Clear must come first,
    /// because Dictionary.Add throws on a key that is already present, so a second call would fail
    /// without it.
    /// </summary>
    public void SetChannelCategoryData(ChannelCategoryData channelCategoryData)
    {
        isCategoryInitSuccess = true;
        channelCategoryDic.Clear();
        channelCategoryDic.Add(categoryList[0], channelCategoryData.payType);
        channelCategoryDic.Add(categoryList[1], channelCategoryData.mediaYear);
        channelCategoryDic.Add(categoryList[2], channelCategoryData.rankingType);
        channelCategoryDic.Add(categoryList[3], channelCategoryData.mediaType);
        channelCategoryDic.Add(categoryList[4], channelCategoryData.mediaArea);
        ClearCondition();
    }

    void OnEnterSecondCategoryBtn()
    {
        ShowSecondCategory();
    }

    void OnReturnSecondCategoryBtn()
    {
        ShowMainCategory();
    }

    /// <summary>
    /// Going back to the main row clears every filter and reports the empty condition, so listeners
    /// reload unfiltered data.
    /// </summary>
    void ShowMainCategory()
    {
        mainCategoryGroup.gameObject.SetActive(true);
        secondCategoryGroup.gameObject.SetActive(false);
        ClearCondition();
        if (null != OnSearchConditionChange)
        {
            OnSearchConditionChange(currentChannelSearchCondition);
        }
    }

    /// <summary>
    /// Only switches panels and selects the first filter kind; the condition is left unchanged.
    /// </summary>
    void ShowSecondCategory()
    {
        mainCategoryGroup.gameObject.SetActive(false);
        secondCategoryGroup.gameObject.SetActive(true);
        secondCategoryGroup.SelectDefaultButton(0);
    }

    void OnMainCategoryGroupClick(MoreWonderfulLevelOnePageData data)
    {
        Debug.Log("Main CategoryGroupClick : " + data.name);
        if (null != OnMainCategoryChange)
        {
            OnMainCategoryChange(data);
        }
    }

    void OnHeadCategoryGroupClick(MoreWonderfulLevelTwoPageData data)
    {
        if (null != OnHeadCategoryChange)
        {
            OnHeadCategoryChange(data);
        }
        Location = data.location;
    }

    /// <summary>
    /// Fills the detail row with the value labels of the chosen kind, then highlights the value
    /// currently in the condition by turning stored codes back into labels. Example: payType "1"
    /// shows the label that mediaPayMapReverse pairs with "1", and an empty mediaType shows ALL.
    /// categoryStr must be a key of channelCategoryDic, or the lookup throws.
    /// </summary>
    void OnSecondaryCategoryGroupClick(string categoryStr)
    {
        secondCategory = categoryStr;
        var strList = channelCategoryDic[categoryStr];
        detailCategoryGroup.ClearGroup();
        detailCategoryGroup.InitGroup(strList, OnDynamicGroupBtnClick);
        switch (secondCategory)
        {
            case PAY_TYPE:
                string payType = currentChannelSearchCondition.payType;
                detailCategoryGroup.SoftClick(mediaPayMapReverse[payType]);
                break;
            // This is the year kind; years store the label itself, with empty shown as ALL.
            case ALL:
                string mediaYear = currentChannelSearchCondition.mediaYear;
                detailCategoryGroup.SoftClick((mediaYear == string.Empty) ? ALL : mediaYear);
                break;
            case RANK_TYPE:
                string rankingType = currentChannelSearchCondition.rankingType;
                detailCategoryGroup.SoftClick(rankTypeMapReverse[rankingType]);
                break;
            case MEDIA_TYPE:
                string mediaType = currentChannelSearchCondition.mediaType;
                detailCategoryGroup.SoftClick((mediaType == string.Empty) ? ALL : mediaType);
                break;
            case MEDIA_AREA:
                string mediaArea = currentChannelSearchCondition.mediaArea;
                detailCategoryGroup.SoftClick((mediaArea == string.Empty) ? ALL : mediaArea);
                break;
        }
    }

    /// <summary>
    /// Writes the picked label into the field chosen by secondCategory. Pay and rank store a code,
    /// and the value must be a key of their map or the lookup throws. Year, type and area store the
    /// label itself, with ALL turned into empty. Example: a rank label that rankTypeMap maps to "1"
    /// sets rankingType to "1". The same condition object is then sent out, so receivers hold a
    /// reference to it rather than a snapshot.
    /// </summary>
    void OnDynamicGroupBtnClick(string value)
    {
        switch(secondCategory)
        {
            case PAY_TYPE:
                currentChannelSearchCondition.payType = mediaPayMap[value];
                break;
            case ALL:
                currentChannelSearchCondition.mediaYear = (value == ALL) ? string.Empty : value;
                break;
            case RANK_TYPE:
                currentChannelSearchCondition.rankingType = rankTypeMap[value];
                break;
            case MEDIA_TYPE:
                currentChannelSearchCondition.mediaType = (value == ALL) ? string.Empty : value;
                break;
            case MEDIA_AREA:
                currentChannelSearchCondition.mediaArea = (value == ALL) ? string.Empty : value;
                break;
        }
        if (null != OnSearchConditionChange)
        {
            OnSearchConditionChange(currentChannelSearchCondition);
        }
    }

    /// <summary>
    /// An empty string in every field means no filter; pageStart is not touched here.
    /// </summary>
    void ClearCondition()
    {
        currentChannelSearchCondition.payType = string.Empty;
        currentChannelSearchCondition.mediaYear = string.Empty;
        currentChannelSearchCondition.rankingType = string.Empty;
        currentChannelSearchCondition.mediaType = string.Empty;
        currentChannelSearchCondition.mediaArea = string.Empty;
    }
}

/*
 * Hosts a TV channel's program schedule as a vertical marquee that this page feeds itself,
 * fourteen programs per cell. Init must run first: it fetches the living business and builds the
 * date tabs, whose clicks clear the marquee and go to OnProgramDateTabClick. A day's list arrives
 * in SetProgramData, which stores it, records it on the business and reloads the marquee. Row
 * clicks travel from the cell back out through OnProgramItemClick.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using IxvoRa.Class;
public class LivingProgramPage : MonoBehaviour, IMarqueeDelegate
{
    private const int ITEM_PER_CELL = 14;
    public VerticalMarqueeGroup marqueeGroup; // 세로로 재생되는 경로
    public LivingProgramDateGroup livingProgramDateGroup;
    public Action<TVStationProgramData> OnProgramItemClick { get; set; }
    public Action<TVStationProgramDateData> OnProgramDateTabClick { get; set; }

    private LivingBusiness livingBusiness;
    public void Init()
    {
        if (livingBusiness == null)
        {
            livingBusiness = Singleton<BusinessManager>.Instance.GetBusiness<LivingBusiness>(BusinessName.LivingBusiness);
        }

        menuIdOptionGroups = new List<TVStationProgramDateData>();
        // Eight tabs, from six days ago through tomorrow, each set to midnight so only the date
        // counts.
        for (int i = -6; i <= 1; i++)
        {
            DateTime dateTime = DateTime.Now.AddDays(i);
            DateTime itemDatetime = new DateTime(dateTime.Year, dateTime.Month, dateTime.Day, 0, 0, 0);

            TVStationProgramDateData tvStationProgramDateData = new TVStationProgramDateData();
            tvStationProgramDateData.dateTime = itemDatetime;
            menuIdOptionGroups.Add(tvStationProgramDateData);
        }
        livingProgramDateGroup.Init(menuIdOptionGroups, OnGroupButtonClick);
    }

    public void Release()
    {

    }

    /// <summary>
    /// 日期页签，Init 时生成
    /// </summary>
    private List<TVStationProgramDateData> menuIdOptionGroups;

    /// <summary>
    /// 显示节目单(只在播放电视台频道时显示)
    /// </summary>
    public void OpenLivingProgramPage()
    {
        // For any other source, or no current video, the page keeps its current visibility.
        var currentVideo = VideoSourceAdapter.currentVideo;
        if (currentVideo != null && (currentVideo.sourceEnum == PlaySourceEnum.TVChannelLive ||
                                     currentVideo.sourceEnum == PlaySourceEnum.TVChannelNormal))
        {
            gameObject.SetActive(true);
        }
    }

    public void CloseLivingProgramPage()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// 日期页签中与 dateTime 同一天的下标；不在页签中时为 -1
    /// </summary>
    public int GetHightDateIndex(DateTime dateTime)
    {
        if (menuIdOptionGroups == null)
        {
            return -1;
        }
        // Matches on the date part only, so a date outside the eight tabs gives -1.
        return menuIdOptionGroups.FindIndex(item => item.dateTime.Date == dateTime.Date);
    }

    /// <summary>
    /// 获取某一天的节目单并显示
    /// </summary>
    public void GetProgramListData(DateTime dateTime)
    {
        livingBusiness.GetProgramListData(SetProgramData, dateTime);
    }

    /// <summary>
    /// 获取今天的节目单并显示，回调正在直播的节目；没有正在直播的节目或请求失败时回调 failed
    /// </summary>
    public void GetLiveProgram(Action<TVStationProgramData> success, Action<string> failed)
    {
        // The list is displayed before the search, so today's schedule shows whether or not a live
        // program is found. The failed callback is also handed to the request itself.
        livingBusiness.GetProgramListData(dataList =>
        {
            SetProgramData(dataList);
            var living = dataList.Find(item => livingBusiness.CheckIsLiving(item.startTime, item.endTime));
            if (living != null)
            {
                success?.Invoke(living);
            }
            else
            {
                failed?.Invoke("no living program");
            }
        }, DateTime.Now, failed);
    }

    List<TVStationProgramData> tvStationProgramData;
    public void SetProgramData(List<TVStationProgramData> dataList)
    {
        this.tvStationProgramData = dataList;
        // all counts the programs before the first one airing now. If none is airing, it ends as
        // the full count.
        int all = 0;
        for (int i = 0; i < tvStationProgramData.Count; i++)
        {
            TVStationProgramData item = tvStationProgramData[i];
            long currentTimeStamp = CommonUtils.GetTimeStampMiliseconds();

            if (currentTimeStamp >= item.startTime && currentTimeStamp <= item.endTime)
            {
                break;
            }

            all++;
        }
        livingBusiness.LastGetProgramListData = dataList;
        int totalCell = Mathf.CeilToInt(all / (float)ITEM_PER_CELL);
        var antena = dataList.Find(item => livingBusiness.CheckIsLiving(item.startTime, item.endTime));
        
      
        
        // Registers this page as the marquee source before reloading.
        marqueeGroup.SetMarqueeDelegate(this);
        if (antena != null)
        {
            Debug.Log("DBG isLiving " + (all / ITEM_PER_CELL) + " count" + this.tvStationProgramData.Count);
            // Integer division picks the cell holding the live entry: with 20 earlier programs, 20
            // / 14 = 1, the cell covering entries 14 to 27.
            marqueeGroup.ReloadMarquee(all / ITEM_PER_CELL);
        }
        else
        {
            Debug.Log("DBG isLiving false ");
            // Without a live program, the marquee reloads at cell 0.
            marqueeGroup.ReloadMarquee(0);
           
        }
    }

    #region MarqueeGroupDelegate

    public MarqueeCellBase GetMarqueeItem(MarqueeGroup group, int index)
    {
        var list = GetSmallVideoList(index);
        // The prefab comes from this page's marqueeGroup field, not from the group argument.
        LivingProgramNameVerticalMarqueeCell item = group.GetPrefabInstance(marqueeGroup.marqueeCellPrefab) as LivingProgramNameVerticalMarqueeCell;
        item.SetData(list);
        item.OnItemClick = OnItemClick;
        return item;
    }
    private int totalCount;
    public int GetMarqueeListCount()
    {
        if (tvStationProgramData == null)
        {
            totalCount = 0;
            return totalCount;
        }

        totalCount = tvStationProgramData.Count;
        return Mathf.CeilToInt(totalCount / (float)ITEM_PER_CELL);
    }

    /// <summary>
    /// Uses the totalCount cached by GetMarqueeListCount. With 30 programs, index 2 yields entries
    /// 28 and 29.
    /// </summary>
    private List<TVStationProgramData> GetSmallVideoList(int index)
    {
        var listData = new List<TVStationProgramData>();
        var globalItemIndex = ITEM_PER_CELL * index;
        for (int j = 0; j < ITEM_PER_CELL; j++)
        {
            if (globalItemIndex + 1 > totalCount)
            {
                break;
            }

            var itemData = tvStationProgramData[globalItemIndex];
            listData.Add(itemData);
            globalItemIndex++;
        }

        return listData;
    }
    #endregion


    void OnItemClick(TVStationProgramData tvStationProgramData)
    {
        OnProgramItemClick?.Invoke(tvStationProgramData);
    }

    void OnGroupButtonClick(TVStationProgramDateData tvStationProgramDateData)
    {
        // The old day's rows are cleared before the tab click is passed on.
        marqueeGroup.ClearMarquee();
        OnProgramDateTabClick?.Invoke(tvStationProgramDateData);
    }
}

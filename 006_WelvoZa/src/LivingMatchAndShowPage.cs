/*
 * A page with two tabs, match and live show, each with its own vertical marquee. A tab click shows
 * that tab's marquee, hides the other, records the tab name, raises OnMatchAndShowTabClick and
 * clears the live-show marquee. Each data setter accepts data only while its own tab is current.
 * It wraps the list in a new delegate object, assigns it to that tab's marquee and reloads. Item
 * clicks from both delegates go to OnLiveShowItemClick.
 */
using LivingShowPostData = LivingNoticePostData;
using System;
using System.Collections.Generic;
using UnityEngine;

public class LivingMatchAndShowPage : MonoBehaviour
{
    public const string MATCH_TAB = "直击赛场";
    public const string LIVE_SHOW_TAB = "LIVE现场";

    const int ITEM_PER_CELL = 6;

    public LivingMatchAndShowGroup livingMatchAndShowGroup;

    public VerticalMarqueeGroup matchMarqueeGroup;
    public VerticalMarqueeGroup liveShowMarqueeGroup;

    /// <summary>
    /// Holds the delegate made by the latest data setter.
    /// </summary>
    IMarqueeDelegate currentMarqueeDelegate;
    /// <summary>
    /// Name of the last tab clicked. It stays null until the first tab click, so both data setters
    /// reject data before then.
    /// </summary>
    string currentSelectTabData;

    public System.Action<MgdbIdInfo> OnMatchItemClick { get; set; }
    public System.Action<MgdbIdInfo> OnLiveShowItemClick { get; set; }
    public Action<string> OnMatchAndShowTabClick { get; set; }

    List<string> tabDataList = new List<string>()
    {
        MATCH_TAB,
        LIVE_SHOW_TAB
    };

    public void Init()
    {
        livingMatchAndShowGroup.Init(tabDataList, OnLivingMatchAndShowTabClick);
    }

    public void Release()
    {
    }

    public void SelectDefault()
    {
        livingMatchAndShowGroup.SelectDefaultButton(0);
    }

    public void SetMatchDataList(List<MgdbIdInfo> dataList)
    {
        Debug.Log("LQRRR SetMatchDataList");
        // Data that arrives for the other tab is logged and dropped.
        if (currentSelectTabData != MATCH_TAB) //保证当前切换到赛事列表面板 ， 否则报错
        {
            Debug.LogError("Error currentSelectTabData is " + currentSelectTabData);
            return;
        }
        currentMarqueeDelegate = new LivingMatchDelegate(dataList, OnLivingMatchAndShowItemClick); //使用父类接口实例化子类 
        matchMarqueeGroup.SetMarqueeDelegate(currentMarqueeDelegate);                         //给group设置sroll渲染代理
        matchMarqueeGroup.ReloadMarquee(0);                                                     //Group的父类MarqueeGroup执行渲染
    }

    public void SetLivieShowDataList(List<LivingShowPostData> dataList)
    {
        // Same guard as for matches, but it logs through Debug.Log instead of LogError.
        if (currentSelectTabData != LIVE_SHOW_TAB)
        {
            Debug.Log("Error currentSelectTabData is " + currentSelectTabData);
            return;
        }
        currentMarqueeDelegate = new LivingShowDelegate(dataList, OnLivingMatchAndShowItemClick);
        liveShowMarqueeGroup.SetMarqueeDelegate(currentMarqueeDelegate);
        liveShowMarqueeGroup.ReloadMarquee(0);
    }

    /// <summary>
    /// Clicks from both the match list and the show list are raised through OnLiveShowItemClick.
    /// </summary>
    private void OnLivingMatchAndShowItemClick(MgdbIdInfo mgdbIdInfo)
    {
        OnLiveShowItemClick?.Invoke(mgdbIdInfo);
    }

    private void OnLivingMatchAndShowTabClick(string tabName)
    {
        // An unrecognised tab name changes neither marquee but is still recorded and forwarded.
        switch (tabName)
        {
            case MATCH_TAB:
                matchMarqueeGroup.gameObject.SetActive(true);
                liveShowMarqueeGroup.gameObject.SetActive(false);
                break;
            case LIVE_SHOW_TAB:
                matchMarqueeGroup.gameObject.SetActive(false);
                liveShowMarqueeGroup.gameObject.SetActive(true);
                break;
        }
        currentSelectTabData = tabName;
        OnMatchAndShowTabClick?.Invoke(tabName);
        // Runs whichever tab was clicked, and it clears only the live-show marquee.
        liveShowMarqueeGroup.ClearMarquee();
    }
}

/*
 * Loads and caches navigation data and serves home page requests from it. GetNavigationBarData
 * fetches the navigation page, then its first component's data, converts that into
 * NavigationBarItem entries and keeps them in one shared model. GetHomePageId, GetHomePageIndex
 * and GetHomePageTitle read that model. GetHomePageData fetches a page and its first group's data,
 * then merges them.
 */
using System;
using System.Collections.Generic;
using LorroLin;
using IxvoRa.Class;
using WelvoZa;
using UnityEngine;
using IxvoRa.Method;

public class HomeWindowBusinessManger : Singleton<HomeWindowBusinessManger>
{

    /// <summary>
    /// Kept and reused across requests; the same instance is passed to every success callback.
    /// </summary>
    private NavigationBarDataModel navigationBarDataModel = new NavigationBarDataModel();

    /// <summary>
    /// Every request in this class goes through this handler, which HomeWindow may replace.
    /// </summary>
    public MGPVRLegoApiHandler legoApiHander = new MGPVRLegoApiHandler();

    /// <summary>
    /// Builds each D from one ComponentDataModel, so D needs a public constructor taking that type.
    /// A null info or null data gives an empty list; never null.
    /// </summary>
    public static List<D> Convert<D>(ComponentModel info)
    {
        if (info == null || info.data == null)
        {
            return new List<D>(0);
        }
        List<D> list = new List<D>(info.data.Count);
        foreach (ComponentDataModel subscriptComponentDataModel in info.data)
        {
            list.Add((D)Activator.CreateInstance(typeof(D), subscriptComponentDataModel));
        }
        return list;
    }

    public void GetNavigationBarData(Action<NavigationBarDataModel> success)
    {
            MGPLogger.LogInfo("HomeBusiness GetNavigationBarData request" );
            // Cleared first, so lookups return null, 0 or empty until the new data arrives.
            navigationBarDataModel.comp = null;
            navigationBarDataModel.data = null;
            legoApiHander.getLegoDataWithPageId(GlobalConstant.PageID_CarboardNavigation, delegate (PageModel pageData)
            {
                // Any empty level stops here, and success is not called.
                if (pageData == null || pageData.groups == null || pageData.groups.Count == 0 ||
                pageData.groups[0].components == null || pageData.groups[0].components.Count == 0)
                {
                    return;
                }

                ComponentModel comp = pageData.groups[0].components[0];
                
                navigationBarDataModel.comp = comp;
                // Second request, using the page, group and component ids of the first component.
                legoApiHander.GetCompData(pageData.id, pageData.groups[0].id, comp.id, delegate (ComponentModel movieDetailInfo)
                {
                    List<NavigationBarItem> itemList = Convert<NavigationBarItem>(movieDetailInfo);
                    if (itemList != null)
                    {
                        navigationBarDataModel.data = itemList;
                        success(navigationBarDataModel);
                    }
                });
            });
    }

    public string GetHomePageId(int index)
    {
        // Returns null when no data is loaded or the index is past the end.
        if (navigationBarDataModel != null && navigationBarDataModel.data != null && index < navigationBarDataModel.data.Count)
        {
            return navigationBarDataModel.data[index].pageId;
        }
        return null;
    }

    public int GetHomePageIndex(string pageId)
    {
        if (navigationBarDataModel != null && navigationBarDataModel.data != null)
        {
            // Returns -1 when no item has this page id.
            return navigationBarDataModel.data.FindIndex((NavigationBarItem item) =>
            {
                return item.pageId == pageId;
            });
        }
        // Without data, 0 is returned rather than -1.
        return 0;
    }

    public string GetHomePageTitle(int pageIndex)
    {
        if (navigationBarDataModel != null && navigationBarDataModel.data != null && pageIndex < navigationBarDataModel.data.Count)
        {
            return navigationBarDataModel.data[pageIndex].name;
        }
        // Returns an empty string when the title is unavailable.
        return "";
    }


    /// <summary>
    /// Returns the handler's Coroutine, or null for an empty page id. OnSuccess is only called when
    /// both the page and its first group's data arrive; otherwise it is never called.
    /// </summary>
    public Coroutine GetHomePageData(string pageId, Action<PageModel> OnSuccess)
    {
        if (VerificationUtils.IsNullOrEmpty(pageId))
        {
            MGPLogger.LogError("HomeBusiness GetHomePageData pageId is null" );
            return null;
        }

        MGPLogger.LogInfo("HomeBusiness GetHomePageData pageId: " + pageId);
        MGPLogger.LogInfo("HomeBusiness GetHomePageData request " + pageId);
        // Start time in milliseconds, used for the cost logged on success.
        long startTime = System.DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;
        return legoApiHander.getLegoDataWithPageId(pageId, delegate (PageModel pageData)
        {
            if (pageData == null || pageData.groups == null || pageData.groups.Count == 0)
            {
                return;
            }
            GroupModel group = pageData.groups[0];
            legoApiHander.getGroupData(pageData.id, group.id, groupData =>
            {
                if (groupData != null)
                {
                    //merge groupData
                    MergeGroupData(group, groupData);
                    MGPLogger.LogInfo("HomeBusiness GetHomePageData  cost: " + (System.DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond - startTime));
                    OnSuccess(pageData);
                }
            });
        });
    }

    /// <summary>
    /// Copies component data into the page's groups, matched by component id (the parsed page has
    /// dropped the components this version does not show); components without a match are left as
    /// they are.
    /// </summary>
    private void MergeGroupData(GroupModel group, GroupModel groupData)
    {
        for (int i = 0; i < group.components.Count; i++)
        {
            // Components with a null id never match; the first match wins.
            ComponentModel source = groupData.components.Find(c => c.id != null && c.id == group.components[i].id);
            if (source != null)
            {
                if (source.data != null)
                {
                    //replace with real data
                    List<ComponentDataModel> listGroup = new List<ComponentDataModel>();
                    foreach (ComponentDataModel cdm in source.data)
                    {
                        listGroup.Add(cdm);
                    }
                    group.components[i].data = listGroup;
                }
            }
        }
    }
}

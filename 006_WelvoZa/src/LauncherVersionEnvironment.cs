/*
 * Launcher-build counterpart of AppVersionEnvironment. It sets the same hot-recommended navigation
 * id, but switches the bottom menu to the launcher items and pages and shows the launcher top bar
 * with search on. The top bar stays visible and the exit button hidden on every page. The splash
 * step calls its callback at once, and the two user-video hooks do nothing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LauncherVersionEnvironment : IVersionEnvironment
{
    /// <summary>
    /// Unlike the app profile, no exit actions are set, so LormeroInputManager keeps whatever
    /// ExitAction it already has.
    /// </summary>
    public LauncherVersionEnvironment()
    {
        SetPageID();
    }

    public void SetPageID()
    {
        HTTPController.HotRecommendedNavID = "bd552b5776fd424387d318472611e4e2";
    }

    public void SetConfigID()
    {
        GlobalConstant.SOURCE_ID = "YOUR_SOURCE_ID";
        GlobalConstant.APP_ID = "YOUR_APP_ID";
        GlobalConstant.APP_KEY = "YOUR_APP_KEY";
        GlobalConstant.CLIEND_ID = "YOUR_CLIENT_ID";
        GlobalConstant.CHANNEL = "0147";
    }

    public void SetDownMenuData()
    {
        DownMenuGroup downMenuGroup = SingletonMono<LormeroWindowsController>.Instance.downMenuGroup;
        // The reverse of the app profile: app items are hidden and launcher items shown, then the
        // launcher items become the group's active item set.
        foreach (DownMenuItem downmenu in downMenuGroup.appMenuItem)
        {
            downmenu.gameObject.SetActive(false);
        }
        foreach (DownMenuItem downmenu in downMenuGroup.launcherMenuItem)
        {
            downmenu.gameObject.SetActive(true);
        }
        DownMenuItem[] downMenulist = downMenuGroup.launcherMenuItem;
        downMenuGroup.SetDownMenuItem(downMenulist);
        // Compared with the app build, APP_STORE takes the place of CLOUDONSCHOOL, and UserVideo
        // comes before CLOUD_MOVICE.
        List<PageID> downMenuList = new List<PageID>();
        downMenuList.Add(PageID.HOT_POINT);
        downMenuList.Add(PageID.MORE_MOVIE);
        downMenuList.Add(PageID.LIVE_BROADCAST);
        downMenuList.Add(PageID.APP_STORE);
        downMenuList.Add(PageID.UserVideo);
        downMenuList.Add(PageID.CLOUD_MOVICE);
        downMenuGroup.Init(downMenuList, SingletonMono<LormeroWindowsController>.Instance.OnGroupButtonClick);
    }

    public void SetTopMenuData()
    {

        SingletonMono<LormeroWindowsController>.Instance.topBarBehaviour.AppTop.SetActive(false);
        SingletonMono<LormeroWindowsController>.Instance.topBarBehaviour.LauncherTop.SetActive(true);
        SingletonMono<LormeroWindowsController>.Instance.EnableSearch = true;
        SingletonMono<LormeroWindowsController>.Instance.topBarBehaviour.Init();
    }

    public List<UserVideoType> GetUserVideoHeadTypeList()
    {
        // The launcher offers downloaded, local and other-device videos, where the app build
        // offers only downloaded ones.
        List<UserVideoType> typeList = new List<UserVideoType>()
        {
            UserVideoType.DownLoadVideo ,
            UserVideoType.LocalVideo,
            UserVideoType.OtherDeviceVideo
        };

        return typeList;
    }

    public void IsShowTopMenuBar(PageID pageId)
    {

        // The page id is ignored, so the top bar shows on every page.
        SingletonMono<LormeroWindowsController>.Instance.topBarBehaviour.gameObject.SetActive(true);
    }

    public void IsShowSetExit(PageID pageID)
    {
        // Unlike the app profile, this leaves the exit-tip timer and the back-key stack alone and
        // only hides the button.
        SingletonMono<LormeroWindowsController>.Instance.ExitBtn.gameObject.SetActive(false);
    }

    public void ShowSplashImage(Action onSplashComplete)
    {
        // No splash is shown and the main canvas is not touched; the callback, if any, runs at
        // once.
        if (onSplashComplete != null) {
            onSplashComplete();
        }
    }

    public void ReturnPageAdd(List<PageID> returnablePage)
    {
        returnablePage.Add(PageID.THEATRE);
        returnablePage.Add(PageID.SEARCH);
        returnablePage.Add(PageID.LOGIN);
        returnablePage.Add(PageID.APP_MANAGER);
        returnablePage.Add(PageID.APPOINTMENT);
        // APP_Details takes the place of the app profile's UserVideo among the returnable pages.
        returnablePage.Add(PageID.APP_Details);
        returnablePage.Add(PageID.MOREFILTER);
        returnablePage.Add(PageID.PAYMENT);
    }

    public void RegistUserVideoReturn()
    {

    }

    public void ShowUserVideoWindow(GameObject gameObject)
    {

    }
}

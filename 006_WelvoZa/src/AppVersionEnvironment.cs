/*
 * Sets up the UI for the app build of the version profile. On construction it sets the
 * hot-recommended navigation id and installs the two-step exit handlers in LormeroInputManager.
 * The other methods switch the bottom menu to the app items and pages and show the app top bar
 * with search off. They also decide, page by page, whether the top bar and exit button show, list
 * the pages that can be returned from, and run the splash screen. The bottom menu, top bar and
 * exit button all live on the shared LormeroWindowsController singleton, so each of these methods
 * changes shared UI state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AppVersionEnvironment : IVersionEnvironment
{
    public AppVersionEnvironment()
    {
        SetPageID();
        SetExitActoin();
    }

    public void SetPageID()
    {
        // Only the page id is set in the constructor; SetConfigID is not called from it.
        HTTPController.HotRecommendedNavID = "bd552b5776fd424387d318472611e4e2";
    }

    public void SetConfigID()
    {
        // Overwrites shared GlobalConstant values, so whichever profile calls SetConfigID last
        // decides them.
        GlobalConstant.SOURCE_ID = "YOUR_SOURCE_ID";
        GlobalConstant.APP_ID = "YOUR_APP_ID";
        GlobalConstant.APP_KEY = "YOUR_APP_KEY";
        GlobalConstant.CLIEND_ID = "YOUR_CLIENT_ID";
        GlobalConstant.CHANNEL = "0147";
    }

    public void SetDownMenuData()
    {
        DownMenuGroup downMenuGroup = SingletonMono<LormeroWindowsController>.Instance.downMenuGroup;
        // The launcher items are hidden and the app items shown; the app items then become the
        // group's active item set before Init runs.
        foreach (DownMenuItem downmenu in downMenuGroup.launcherMenuItem)
        {
            downmenu.gameObject.SetActive(false);
        }
        foreach (DownMenuItem downmenu in downMenuGroup.appMenuItem)
        {
            downmenu.gameObject.SetActive(true);
        }
        DownMenuItem[] downMenulist = downMenuGroup.appMenuItem;
        downMenuGroup.SetDownMenuItem(downMenulist);

        // These six pages, in this order, are handed to Init together with the controller's click
        // handler.
        List<PageID> downMenuList = new List<PageID>();
        downMenuList.Add(PageID.HOT_POINT);
        downMenuList.Add(PageID.MORE_MOVIE);
        downMenuList.Add(PageID.LIVE_BROADCAST);
        downMenuList.Add(PageID.CLOUD_MOVICE);
        downMenuList.Add(PageID.CLOUDONSCHOOL);
        downMenuList.Add(PageID.UserVideo);

        downMenuGroup.Init(downMenuList, SingletonMono<LormeroWindowsController>.Instance.OnGroupButtonClick);
    }

    public void SetTopMenuData()
    {
        SingletonMono<LormeroWindowsController>.Instance.topBarBehaviour.AppTop.SetActive(true);
        SingletonMono<LormeroWindowsController>.Instance.topBarBehaviour.LauncherTop.SetActive(false);
        // Search is turned off in the app build, while the launcher profile turns it on.
        SingletonMono<LormeroWindowsController>.Instance.EnableSearch = false;
        SingletonMono<LormeroWindowsController>.Instance.topBarBehaviour.Init();
    }

    public List<UserVideoType> GetUserVideoHeadTypeList()
    {
        // The app build offers only downloaded videos as a user-video header type.
        List<UserVideoType> typeList = new List<UserVideoType>()
        {
            UserVideoType.DownLoadVideo
        };

        return typeList;
    }

    public void IsShowTopMenuBar(PageID pageId)
    {
        // The five main pages show the top bar; every other page, such as MORE_MOVIE or UserVideo,
        // hides it.
        switch (pageId)
        {
            case PageID.HOT_POINT:
            case PageID.LIVE_BROADCAST:
            case PageID.MOREFILTER:
            case PageID.CLOUDONSCHOOL:
            case PageID.CLOUD_MOVICE:
                SingletonMono<LormeroWindowsController>.Instance.topBarBehaviour.gameObject.SetActive(true);
                break;
            default:
                SingletonMono<LormeroWindowsController>.Instance.topBarBehaviour.gameObject.SetActive(false);
                break;
        }
    }

    /// <summary>
    /// Entries are appended to the caller's list, not replacing it, so calling this twice on one
    /// list adds each page twice.
    /// </summary>
    public void ReturnPageAdd(List<PageID> returnablePage)
    {
        returnablePage.Add(PageID.THEATRE);
        returnablePage.Add(PageID.SEARCH);
        returnablePage.Add(PageID.LOGIN);
        returnablePage.Add(PageID.APP_MANAGER);
        returnablePage.Add(PageID.APPOINTMENT);
        returnablePage.Add(PageID.UserVideo);
        returnablePage.Add(PageID.MOREFILTER);
        returnablePage.Add(PageID.PAYMENT);
    }

    public void IsShowSetExit(PageID pageID)
    {
        // The exit-tip timer is stopped on every call, before the page is checked.
        SingletonMono<LormeroInputManager>.Instance.StopCheckTimer();
        switch (pageID)
        {
            case PageID.HOT_POINT:
            case PageID.LIVE_BROADCAST:
            case PageID.MOREFILTER:
            case PageID.CLOUDONSCHOOL:
            case PageID.CLOUD_MOVICE:
                SingletonMono<LormeroWindowsController>.Instance.ExitBtn.gameObject.SetActive(true);
                break;
            default:
                // Any page outside the five main ones clears every registered back-key entry
                // before the exit button is hidden.
                SingletonMono<LormeroInputManager>.Instance.backKeyItemStack.Clear();
                SingletonMono<LormeroWindowsController>.Instance.ExitBtn.gameObject.SetActive(false);
                break;
        }
    }

    public void SetExitActoin()
    {
        // LormeroInputManager calls ExitTip first and Exit to finish the activity.
        SingletonMono<LormeroInputManager>.Instance.ExitAction = this.Exit;
        SingletonMono<LormeroInputManager>.Instance.ExitTipAction = this.ExitTip;
    }

    public void ShowSplashImage(Action onSplashComplete)
    {
        var uiCanvas = SingletonMono<LormeroWindowsController>.Instance;

        Canvas canvas = null;
        canvas = uiCanvas.GetComponent<Canvas>();
        // The main canvas stays hidden while the splash prefab from Resources is on screen; the
        // lambda captures this Canvas so the same one is turned back on later.
        canvas.enabled = false;
        UnityEngine.Object.Instantiate(Resources.Load("UI/Splash/UICanvasSlash"));
        // When the splash is destroyed, this runs the optional completion action, shows the main
        // canvas again and selects the first bottom-menu button.
        Splash.Slash.Instance.OnDostroy = () =>
        {
            if (onSplashComplete != null) {
                onSplashComplete();
            }
            canvas.enabled = true;
            uiCanvas.downMenuGroup.SelectDefaultButton(0);
        };
    }

    private void ExitTip()
    {
        // The first back press at the top level shows a toast asking the user to press again to
        // exit, then starts LormeroInputManager's exit-tip check timer.
        WindowManager.Instance.ShowToast("再按一次退出APP", 2);
        SingletonMono<LormeroInputManager>.Instance.CheckExitTipTimer();
    }

    private void Exit()
    {
        // Ends the app through the Android connection's UnityFinish call.
        LANMETO.SystemEvents.AndroidConnection.UnityFinish();
    }

    public void RegistUserVideoReturn()
    {
        SingletonMono<LormeroWindowsController>.Instance.downMenuGroup.HideAllHighLight();
        SingletonMono<LormeroInputManager>.Instance.RegistBackKey(BackKeyCode.Back, () =>
        {
            WindowManager.Instance.ShowPage(PageID.HOT_POINT);
            SingletonMono<LormeroWindowsController>.Instance.downMenuContainer.SetActive(true);
            SingletonMono<LormeroWindowsController>.Instance.downMenuGroup.SelectDefaultButton(0);
        });
    }

    public void ShowUserVideoWindow(GameObject gameObject)
    {
        // Shows the given window and hides the bottom menu container; the Back handler from
        // RegistUserVideoReturn shows the container again.
        gameObject.SetActive(true);
        SingletonMono<LormeroWindowsController>.Instance.downMenuContainer.SetActive(false);

    }
}

/*
 * Builds and runs a navigation menu for either the splash screen or the channel screen, chosen by
 * CurrentNaviType. Buttons are filled either from server lists through InitUIData or from fixed
 * local data through GetraldavioNavigationData. Each fill sets itemCount, which every animation
 * loop and OnDestroy use as the number of live buttons. NavigationEnterAnimation slides the
 * buttons to x 0 one after another, the exit methods slide them to x 425, and all three share the
 * single sequence field. A click logs an analytics event, then routes by page ID to search,
 * channel list, VR mode, user center, login, the main scene or the guide.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class RaldavioButtonPanel : MonoBehaviour
{
    public RaldaVioManager raldavioManager;
    public RaldavioNavigationType CurrentNaviType;

    public List<RaldavioButtonItem> ButtonPrefabList;

    /// <summary>
    /// Number of buttons in use, set by the last data fill; loops over ButtonPrefabList stop here
    /// rather than at the list's length, so unused prefabs are never animated or toggled.
    /// </summary>
    private int itemCount;
    /// <summary>
    /// The one current tween sequence; each animation method completes it before replacing it, so
    /// two sequences never move the buttons at once.
    /// </summary>
    public Sequence sequence;

    public GameObject GuideUIObj;

    public GameObject JumpChanelWindow;

    public GameObject RaldavioBtnPanel;

    /// <summary>
    /// Invoked near the end of ClosePanelAndResetAnimation, after the manager is reset and before
    /// the quick exit.
    /// </summary>
    public Action ReformOpenMoveOrClick;

    //小匠图标获取数据
    public void GetraldavioNavigationData()
    {
        SetLocalMenuData();
    }


    //小匠导航菜单--------------------------------------------------
    //拿到服务端数据
    public void InitUIData(List<WelvoZa.TopBarButtonModel> SplashButtonList, List<WelvoZa.BottomBarButtonModel> ChanelButtonList)
    {
        Debug.Log("zz InitUIData 222222222222");
        // Only the list matching CurrentNaviType is read. Any other navigation type leaves
        // itemCount and the buttons unchanged.
        switch (CurrentNaviType)
        {
            case RaldavioNavigationType.SplashNavi:
                InitSplashButtonData(SplashButtonList);
                break;
            case RaldavioNavigationType.ChanelNavi:
                InitChanelButtonData(ChanelButtonList);
                break;
            default:
                break;
        }
    }

    //拿到顶部数据过初始化顶部按钮
    private void InitSplashButtonData(List<WelvoZa.TopBarButtonModel> SplashButtonList)
    {
        Debug.Log("zz come in InitSplashButtonData");
        itemCount = SplashButtonList.Count;
        // An empty server list falls back to the three local splash buttons.
        if (itemCount == 0)
        {
            SetSplashData();
        }
        else
        {
            // Server items map to prefabs by index, so ButtonPrefabList must hold at least
            // itemCount entries.
            for (int i = 0; i < itemCount; i++)
            {
                // Top bar items pass an empty fifth argument, while the bottom bar passes
                // displayCondition there, which NavigationEnterAnimation reads to hide buttons.
                ButtonPrefabList[i].SetData(SplashButtonList[i].displayText, SplashButtonList[i].lightIconImg, SplashButtonList[i].action.Params.pageID, SplashButtonList[i].lightDefaultColor, "");
                ButtonPrefabList[i].OnClickEvent += OnBtnClick;
            }
        }
    }

    //拿到底部数据过初始化底部按钮
    private void InitChanelButtonData(List<WelvoZa.BottomBarButtonModel> ChanelButtonList)
    {
        itemCount = ChanelButtonList.Count;
        // An empty server list falls back to the five local channel buttons.
        if (itemCount == 0)
        {
            SetChanelData();
        }
        else
        {
            for (int i = 0; i < itemCount; i++)
            {
                ButtonPrefabList[i].SetData(ChanelButtonList[i].displayText, ChanelButtonList[i].lightDefaultImg, ChanelButtonList[i].action.Params.pageID, ChanelButtonList[i].lightDefaultTextColor, ChanelButtonList[i].displayCondition);
                ButtonPrefabList[i].OnClickEvent += OnBtnClick;
            }
        }
    }


    //出场动画
    public void NavigationEnterAnimation()
    {
        RaldavioBtnPanel.SetActive(true);
        //从右到左依次滑出
        if (sequence != null && !sequence.IsComplete())
        {
            sequence.Complete();
            sequence = null;
        }

        sequence = DOTween.Sequence();
        // Tweens are appended, so buttons move one after another: with three items they take 0.25,
        // 0.40 and 0.55 seconds, 1.2 seconds in all.
        for (int i = 0; i < itemCount; i++)
        {
            var t = 0.25f + (i * 0.15f);
            // When the user is logged in, buttons whose displayCondition is "1" are hidden; the
            // local login button is given "1" as its fifth SetData argument. Hidden buttons still
            // get their tween, so later buttons keep their timing.
            if (AccountManager.Instance.IsLogin && ButtonPrefabList[i].displayCondition == "1")
            {
                ButtonPrefabList[i].gameObject.SetActive(false);
            }
            else
            {
                ButtonPrefabList[i].gameObject.SetActive(true);
            }
            // Each button moves its anchored x to 0 from wherever it sits; the exit methods park
            // it at 425.
            sequence.Append(((RectTransform)ButtonPrefabList[i].transform).DOAnchorPosX(0, t).SetEase(Ease.InOutQuad));
        }
    }

    //退场动画
    public void NavigationExitAnimation()
    {
        if (sequence != null && !sequence.IsComplete())
        {
            sequence.Complete();
            sequence = null;
        }

        //从左到右依次滑入
        sequence = DOTween.Sequence();
        for (int i = 0; i < itemCount; i++)
        {
            // The first button's tween has zero length, so it jumps to 425; later ones take 0.1,
            // 0.2 seconds and so on, each after the last.
            var t = i * 0.1f;
            sequence.Append(((RectTransform)ButtonPrefabList[i].transform).DOAnchorPosX(425, t).SetEase(Ease.InOutQuad));
        }
    }

    //退场，快速
    private void NagationExitQuickly()
    {
        if (sequence != null && !sequence.IsComplete())
        {
            sequence.Complete();
            sequence = null;
        }

        //从左到右依次滑入
        sequence = DOTween.Sequence();
        // Every tween lasts 0.01 seconds, but each button is deactivated right away, so the
        // buttons vanish before the slide runs.
        for (int i = 0; i < itemCount; i++)
        {
            var t = 0.01f;
            sequence.Append(((RectTransform)ButtonPrefabList[i].transform).DOAnchorPosX(425, t).SetEase(Ease.InOutQuad));
            ButtonPrefabList[i].gameObject.SetActive(false);
        }
    }



    //小工菜单栏点击事件
    private void OnBtnClick(string pageid, string btnName)
    {
        // The analytics event is sent before routing, so it is recorded even for page IDs that
        // match no case.
        ksLogRaldavioItemClickeEvent(btnName);

        Debug.Log("zz come in btnclick"+pageid);
        // Old and new page IDs share a case, so server and local data reach the same handler; an
        // unknown ID does nothing beyond the log.
        switch (pageid)
        {
            case "3380569ec1f840f9a95f29400187da80":  //搜索
            case "7e3b2547d7294124bfd421233005a127":///新版搜索
                OnSearch();
                break;
            case "pindaoliebiao"://频道列表
                OnChanelList();
                break;
            case "0ec4fa2b3b994dcaa75aec51d4056fc6"://眼镜模式
            case "f7da019866e2425fad583fb7aad212dc":///新版眼镜模式
                OnEnterVRModel();
                break;
            case "4c4d284bf291436090c466caf7e35d65"://我的
            case "9f15b50a0ffe4b4a95f13218f4866d69":///新版我的模式
                OnPersonCenter();
                break;
            case "login":///新版登录
                OnLogin();
                break;
            case "bef37b5a29b940ab8a7d950110aec1ad"://VR频道页
            case "3cf803f5122a4c22b9947c5b32103e4d"://新版VR频道页
                OnChanelWindow();
                break;
            case "caozuojiaoxue"://操作教学
                OnGuideOperation();
                break;
        }
    }

    //开启搜索页面
    private void OnSearch()/////搜索
    {
        // Save is invoked with true before the panel closes; the null-conditional skips it when no
        // handler is set.
        IxvoRa.Class.Singleton<ChanelWindowBusinessManager>.Instance.Save?.Invoke(true);
        ClosePanelAndResetAnimation();
        IxvoRa.Class.Singleton<WindowManager>.Instance.ShowPage(PageID.SearchWindow, null, null);
    }

    private void OnChanelList()/////频道列表
    {
        IxvoRa.Class.Singleton<ChanelWindowBusinessManager>.Instance.Save?.Invoke(true);
        ClosePanelAndResetAnimation();
        // JumpChanelWindow is optional; without it this choice only closes the menu.
        if (JumpChanelWindow != null)
        {
            JumpChanelWindow.SetActive(true);
        }
    }

    //开启VR眼镜模式
    private void OnEnterVRModel()
    {
        ///开场白
        if (CurrentNaviType == RaldavioNavigationType.SplashNavi)
        {
            //如果没登录，先登录
            if (!AccountManager.Instance.IsLogin)
            {
                //停止视频播放（包括声音）
                MediaPlayerManager.Instance.Pause();
                // On the splash menu a logged-out user is sent to login with playback paused and
                // autoplay off; the menu itself stays open on this path.
                MediaPlayerManager.Instance.SetShouldAutoplay(false);
                MGVRRouter.PushToLogin();
                return;
            }

            // Once logged in, the VRmodeOpen flag is stored in PlayerPrefs before the main scene
            // is loaded through OnChanelWindow.
            PlayerPrefs.SetInt("VRmodeOpen", 1);
            OnChanelWindow();
        }
        else if (CurrentNaviType == RaldavioNavigationType.ChanelNavi)
        {
            // On the channel menu the panel is closed first, so it is gone whether the user goes
            // to login or into VR mode.
            ClosePanelAndResetAnimation();
            if (!AccountManager.Instance.IsLogin)
            {
                MGVRRouter.PushToLogin();
                return;
            }

            // Switches the scene mode, turns on VR mode in portrait, then shows the home window.
            MainScenceModeManager.Instance.SwitchMode(true);
            MGCardBoardNative.ChangeToVRMode(ScreenOrientation.Portrait);

            IxvoRa.Class.Singleton<WindowManager>.Instance.ShowPage(PageID.HomeWindow);
        }
    }


    private void OnPersonCenter()
    {
        IxvoRa.Class.Singleton<ChanelWindowBusinessManager>.Instance.Save?.Invoke(true);
        ClosePanelAndResetAnimation();
        IxvoRa.Class.Singleton<WindowManager>.Instance.ShowPage(PageID.UserCenterWindow);
    }

    private void OnLogin()
    {
        IxvoRa.Class.Singleton<ChanelWindowBusinessManager>.Instance.Save?.Invoke(true);
        ClosePanelAndResetAnimation();
        MGVRRouter.PushToLogin();
    }
    //进入频道页窗口
    private void OnChanelWindow()
    {
        IxvoRa.Class.SingletonSuperMono<AudioManager>.Instance.StopPlay();
        // Audio is stopped first; the main scene replaces the current one in single mode and the
        // callback only logs success.
        IxvoRa.Class.SingletonSuperMono<ISceneManager>.Instance.LoadScene(SceneName.MainScene, LoadModel.single, () =>
        {
            LorroLin.MGPLogger.LogInfo("先导页切换主页场景成功");
        });
    }

    //开始操作教学
    private void OnGuideOperation()
    {
        // Sets the guideRotate animator parameter, hides the buttons and the talk dialog, then
        // shows the guide UI if assigned; unlike ClosePanelAndResetAnimation it leaves the
        // manager's position and click flag alone.
        raldavioManager.SetAnimatorBool(raldavioParam.guideRotate.ToString(),1);
        CloseBtnPanel();
        this.raldavioManager.talkDialogAnimation.CloseRaldaVioTalkDialog();
        if (GuideUIObj != null)
        {
            GuideUIObj.SetActive(true);
        }
    }


    //拿本地数据
    private void SetLocalMenuData()
    {
        // Any navigation type other than SplashNavi uses the channel data.
        if (CurrentNaviType == RaldavioNavigationType.SplashNavi)
        {
            SetSplashData();
        }
        else
        {
            SetChanelData();
        }
    }
    //拿本地开场菜单数据
    private void SetSplashData()
    {
        // itemCount must match the three buttons filled below, since the animation loops and
        // OnDestroy rely on it.
        itemCount = 3;
        ButtonPrefabList[0].SetData("VR频道页", "", "bef37b5a29b940ab8a7d950110aec1ad", "", "");
        ButtonPrefabList[0].OnClickEvent += OnBtnClick;
        
        ButtonPrefabList[1].SetData("操作教学", "", "caozuojiaoxue", "", "");
        ButtonPrefabList[1].OnClickEvent += OnBtnClick;

        ButtonPrefabList[2].SetData("眼镜模式", "", "0ec4fa2b3b994dcaa75aec51d4056fc6", "", "");
        ButtonPrefabList[2].OnClickEvent += OnBtnClick;
    }
    //拿本地底部菜单数据
    private void SetChanelData()
    {
        // Five buttons follow; the fifth is the login entry and the only one given "1" as its
        // display condition.
        itemCount = 5;
        ButtonPrefabList[0].SetData("搜索", "", "3380569ec1f840f9a95f29400187da80", "", "");
        ButtonPrefabList[0].OnClickEvent += OnBtnClick;
        
        ButtonPrefabList[1].SetData("频道列表", "", "pindaoliebiao", "", "");
        ButtonPrefabList[1].OnClickEvent += OnBtnClick;

        ButtonPrefabList[2].SetData("眼镜模式", "", "0ec4fa2b3b994dcaa75aec51d4056fc6", "", "");
        ButtonPrefabList[2].OnClickEvent += OnBtnClick;

        ButtonPrefabList[3].SetData("我的", "", "4c4d284bf291436090c466caf7e35d65", "", "");
        ButtonPrefabList[3].OnClickEvent += OnBtnClick;
        
        ButtonPrefabList[4].SetData("注册/登录", "", "login", "", "1");
        ButtonPrefabList[4].OnClickEvent += OnBtnClick;
    }


    private void CloseBtnPanel()
    {
        RaldavioBtnPanel.SetActive(false);
    }

    //关闭菜单并动画回到刚出来的位置
    public void ClosePanelAndResetAnimation()
    {
        // Order: hide the buttons, reset the manager's position and let it be clicked again, stop
        // audio, close the talk dialog, notify ReformOpenMoveOrClick, then park the buttons at x
        // 425 with the quick exit.
        CloseBtnPanel();
        raldavioManager.SetRaldavioPosDefault();
        raldavioManager.raldavioCanClick = true;
        IxvoRa.Class.SingletonSuperMono<AudioManager>.Instance?.StopPlay();
        this.raldavioManager.talkDialogAnimation.CloseRaldaVioTalkDialog();
        this.ReformOpenMoveOrClick?.Invoke();
        
        NagationExitQuickly();
    }

    private void OnDestroy()
    {
        // Unsubscribes the first itemCount buttons, then zeroes itemCount.
        for (int i = 0; i < itemCount; i++)
        {
            ButtonPrefabList[i].OnClickEvent -= OnBtnClick;
        }

        itemCount = 0;
    }

    private void ksLogRaldavioItemClickeEvent(string  btnName)
    {
        // Stays empty for a navigation type other than the two handled; a null or empty button
        // name is sent as an empty string.
        string location ="";
        switch (CurrentNaviType)
        {
            case RaldavioNavigationType.SplashNavi:
                location = GlobalConstant.PageID_Pilot;
                break;
            case RaldavioNavigationType.ChanelNavi:
                location = GlobalConstant.PageID_Navigation;
                break;
            default:
                break;
        }
        
        //埋点
        SolvaLin.BraraTix.SendCustomEvent(new SolvaLin.RaldavioMenuItemClickEvent()
        { 
            @params = new SolvaLin.RaldavioMenuItemClickEvent.EventParams()
            {
                location = location,
                buttonName = string.IsNullOrEmpty(btnName) ? "" :btnName
            }
        });
    }
}

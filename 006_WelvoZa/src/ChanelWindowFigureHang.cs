/*
 * Drives a pop-out menu of five buttons that appears when the raldavio manager starts its jump-out
 * and retracts when it starts heading back. Awake records each button's resting anchored position.
 * Opening shows the panel and, 0.6 s later, slides the buttons to x = 0 with staggered durations.
 * The back event tweens the buttons to the recorded spots and hides the panel. Each button handler
 * first runs CllosePanelAndResetAnimation, which hides the panel at once, returns the character to
 * its default state and snaps the buttons home, and then goes to its destination.
 */
using System;
using DG.Tweening;
using IxvoRa.Class;
using Newtonsoft.Json;
using Newtonsoft;
using UnityEngine.UI;
using UnityEngine;

public class ChanelWindowFigureHang : MonoBehaviour
{
    /// <summary>
    /// Source of the jump-out and back events and of the character state that closing resets; it
    /// must be assigned before Awake runs.
    /// </summary>
    public RaldaVioManager raldavioManger;
    
    public Button SearchWindowBtn;
    public Button UserWindowBtn;
    public Button LoginWindowBtn;
    public Button ChanelWindowButton;
    public Button ChangeVrButton;
    public GameObject VirtualCharacterClikePanel;
    public GameObject JumpChanelWindow;

    public AnimationCurve curve;
    
    /// <summary>
    /// Resting positions captured in Awake; ResetBtnPosition and CllosePanelAndResetAnimation both
    /// return the buttons to these, so they must be read before any tween moves the buttons.
    /// </summary>
    private Vector2 SearchWindowPos;
    private Vector2 UserWindowPos;
    private Vector2 LoginWindowPos;
    private Vector2 ChanelWindowPos;
    private Vector2 ChangeVrPos;

    /// <summary>
    /// Invoked at the end of CllosePanelAndResetAnimation, after the buttons are back at their
    /// resting positions; skipped when nothing is subscribed.
    /// </summary>
    public Action ReformOpenMoveOrClick;
    private void Awake()
    {
        SearchWindowPos = SearchWindowBtn.GetComponent<RectTransform>().anchoredPosition;
        UserWindowPos = UserWindowBtn.GetComponent<RectTransform>().anchoredPosition;
        LoginWindowPos = LoginWindowBtn.GetComponent<RectTransform>().anchoredPosition;
        ChanelWindowPos = ChanelWindowButton.GetComponent<RectTransform>().anchoredPosition;
        ChangeVrPos = ChangeVrButton.GetComponent<RectTransform>().anchoredPosition;

        // The jump-out start opens the menu and the back start retracts it.
        raldavioManger.raldavioJumpoutStartAction += OpenVirtualCharacterPanel;
        raldavioManger.raldavioBackStartAction += ResetBtnPosition;
        
        SearchWindowBtn.onClick.AddListener(SearchWindow);
        LoginWindowBtn.onClick.AddListener(Login);
        UserWindowBtn.onClick.AddListener(userCenter);
        ChanelWindowButton.onClick.AddListener(ChanelWindow);
        ChangeVrButton.onClick.AddListener(ChangeVr);
    }

    private void OpenVirtualCharacterPanel()
    {
        // The login entry is hidden for a signed-in account; BtnMoveAnimation later checks
        // activeSelf, so a hidden login button is neither slid in nor made clickable.
        if (SingletonSuperMono<AccountManager>.Instance.IsLogin)
        {
            LoginWindowBtn.gameObject.SetActive(false);
        }
        else
        {
            LoginWindowBtn.gameObject.SetActive(true);
        }
        VirtualCharacterClikePanel.SetActive(true);
        // Invoke looks the method up by name, so renaming BtnMoveAnimation breaks this without a
        // compile error. The 0.6 s delay lets the panel appear before the buttons start moving.
        Invoke("BtnMoveAnimation",0.6f);
    }

    public void CloseVirtualCharacterPanel()
    {
        VirtualCharacterClikePanel.SetActive(false);
    }
    
    public void Login()
    {
        // The page handlers ask the channel window business manager to save with true before
        // leaving; ChangeVr does not.
        ChanelWindowBusinessManager.Instance.Save?.Invoke(true);
        CllosePanelAndResetAnimation();

        MGVRRouter.PushToLogin();
        
    }

    public void userCenter()
    {
        ChanelWindowBusinessManager.Instance.Save?.Invoke(true);
        CllosePanelAndResetAnimation();
        WindowManager.Instance.ShowPage(PageID.UserCenterWindow);
    }

    public void SearchWindow()
    {
        ChanelWindowBusinessManager.Instance.Save?.Invoke(true);
        CllosePanelAndResetAnimation();
        WindowManager.Instance.ShowPage(PageID.SearchWindow);
    }
    
    public void ChanelWindow()
    {
        ChanelWindowBusinessManager.Instance.Save?.Invoke(true);
        CllosePanelAndResetAnimation();
        JumpChanelWindow.SetActive(true);
    }
    
    public void ChangeVr()
    {
       
        // Without a login, switching to VR is replaced by sending the user to the login route.
        CllosePanelAndResetAnimation();
        if (!SingletonSuperMono<AccountManager>.Instance.IsLogin)
        {
            MGVRRouter.PushToLogin();
        }
        else
        {
            // Switches the scene mode, moves the native cardboard view to portrait VR, and then
            // shows the home page.
            SingletonSuperMono<MainScenceModeManager>.Instance.SwitchMode(true);
            MGCardBoardNative.ChangeToVRMode(ScreenOrientation.Portrait);
            WindowManager.Instance.ShowPage(PageID.HomeWindow);
        }
    }

    /// <summary>
    /// Durations grow by 0.05 s per button, from 0.4 s for search to 0.6 s for login, so the
    /// buttons arrive one after another along the same curve. The buttons become clickable as soon
    /// as the tweens start, not when they finish.
    /// </summary>
    private void BtnMoveAnimation()
    {
        SearchWindowBtn.GetComponent<RectTransform>().DOAnchorPosX(0, 0.4f).SetEase(curve);
        ChanelWindowButton.GetComponent<RectTransform>().DOAnchorPosX(0, 0.45f).SetEase(curve);
        ChangeVrButton.GetComponent<RectTransform>().DOAnchorPosX(0, 0.5f).SetEase(curve);
        UserWindowBtn.GetComponent<RectTransform>().DOAnchorPosX(0, 0.55f).SetEase(curve);
        if (LoginWindowBtn.gameObject.activeSelf)
        {
            LoginWindowBtn.GetComponent<RectTransform>().DOAnchorPosX(0, 0.6f).SetEase(curve);
            LoginWindowBtn.interactable = true;
        }
        ChangeVrButton.interactable = true;
        SearchWindowBtn.interactable = true;
        UserWindowBtn.interactable = true;
        ChanelWindowButton.interactable = true;
    }

    private void ResetBtnPosition()
    {
        // Clicks are blocked first so no handler runs while the buttons retract.
        SearchWindowBtn.interactable = false;
        UserWindowBtn.interactable = false;
        LoginWindowBtn.interactable = false;
        ChangeVrButton.interactable = false;
        ChanelWindowButton.interactable = false;
        // Only the search tween closes the panel on completion; all five tweens share the 0.4 s
        // duration, so they finish together.
        SearchWindowBtn.GetComponent<RectTransform>().DOAnchorPos(SearchWindowPos, 0.4f).OnComplete(()=>
        {
            CloseVirtualCharacterPanel();
        });
        UserWindowBtn.GetComponent<RectTransform>().DOAnchorPos(UserWindowPos, 0.4f);
        ChanelWindowButton.GetComponent<RectTransform>().DOAnchorPos(ChanelWindowPos, 0.4f);
        LoginWindowBtn.GetComponent<RectTransform>().DOAnchorPos(LoginWindowPos, 0.4f);
        ChangeVrButton.GetComponent<RectTransform>().DOAnchorPos(ChangeVrPos, 0.4f);
    }

    /// <summary>
    /// Immediate close used by the click handlers. Unlike ResetBtnPosition it does not animate. It
    /// hides the panel, resets the character to its default position and makes it clickable again,
    /// stops audio, closes the talk dialog, and then snaps each button to its cached resting
    /// position.
    /// </summary>
    public void CllosePanelAndResetAnimation()
    {
        CloseVirtualCharacterPanel();
        raldavioManger.SetRaldavioPosDefault();
        raldavioManger.raldavioCanClick = true;
        SingletonSuperMono<AudioManager>.Instance.StopPlay();
        raldavioManger.talkDialogAnimation.CloseRaldaVioTalkDialog();
        SearchWindowBtn.GetComponent<RectTransform>().anchoredPosition = SearchWindowPos;
        UserWindowBtn.GetComponent<RectTransform>().anchoredPosition = UserWindowPos;
        ChanelWindowButton.GetComponent<RectTransform>().anchoredPosition = ChanelWindowPos;
        LoginWindowBtn.GetComponent<RectTransform>().anchoredPosition = LoginWindowPos;
        ChangeVrButton.GetComponent<RectTransform>().anchoredPosition = ChangeVrPos;
        if (ReformOpenMoveOrClick != null)
        {
            ReformOpenMoveOrClick();
        }
        
    }

    private void OnDestroy()
    {
        // Unsubscribes from the manager's events so they no longer call into this destroyed
        // object.
        raldavioManger.raldavioJumpoutStartAction -= OpenVirtualCharacterPanel;
        raldavioManger.raldavioBackStartAction -= ResetBtnPosition;
        SearchWindowBtn.onClick.RemoveListener(SearchWindow);
        LoginWindowBtn.onClick.RemoveListener(Login);
        UserWindowBtn.onClick.RemoveListener(userCenter);
        ChangeVrButton.onClick.RemoveListener(ChangeVr);
    }
}

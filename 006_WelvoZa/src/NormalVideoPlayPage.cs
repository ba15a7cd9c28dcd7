/*
 * Base play page for ordinary videos. It keeps the control menu's time labels and progress slider
 * in step with the media player, toggles overlays with the main menu, and handles trial playback.
 * Init wires the trial-over panel's membership and purchase actions to VideoWindowManager, and
 * Release unhooks them. OnPlayTimeChange runs on each time update and pauses a trial video once it
 * reaches its allowed length. RefreshUIState rebuilds the controls from the player's actual state,
 * including the watch-end menu after a finished video.
 */
using IxvoRa.Class;
using LorroLin;
using WelvoZa;
using System;
using UnityEngine;
using UnityEngine.UI;
using IxvoRa.Method;
using SolvaLin;

/// <summary>
/// 普通视频播放界面 和游戏播放界面
/// </summary>
public class NormalVideoPlayPage : AbstractVideoPlayPage
{
    public GameObject mantleUp;
    public GameObject mantleDown;
    public GameObject IdleImage;
    public TryWatchOver tryWatchOver;
    public BaseWatchEndMenu WatchEndMenu;



    public override void Init()
    {
        base.Init();
        WatchEndMenu.Init();
        // The watch-end menu starts hidden; RefreshUIState shows it when playback ends.
        WatchEndMenu.gameObject.SetActive(false);
        tryWatchOver.OpenMembershipAction += VideoWindowManager.Instance.OnVipButtonClick;
        tryWatchOver.PurchaseAction += VideoWindowManager.Instance.IOSPay;
        
    }

    public override void Release()
    {
        base.Release();
        WatchEndMenu.Release();
        // If the manager singleton is already gone, there is nothing left to unsubscribe from.
        if (VideoWindowManager.Instance == null)
            return;
        if (tryWatchOver.OpenMembershipAction != null)
            tryWatchOver.OpenMembershipAction -= VideoWindowManager.Instance.OnVipButtonClick;
        if (tryWatchOver.PurchaseAction != null)
            tryWatchOver.PurchaseAction -= VideoWindowManager.Instance.IOSPay;
    }

    public override void RefreshVideoUrlInfoData(WelvoZa.VideoPlayUrlModel urlInfo)
    {
        base.RefreshVideoUrlInfoData(urlInfo);
        // The content duration is scaled by 1000 for both the stored total and the label, so a
        // duration of 90 becomes 90000.
        int duration = urlInfo.Content.Duration.ToInt() * 1000;
        controlMenu.totalTimeValue = duration;
        controlMenu.TotalTime.text = Helper.SwitchTime(duration);
        // For trial videos the trial panel receives the URL model; otherwise it is hidden.
        if (VideoWindowManager.Instance.isTrialVideo())
        {
            tryWatchOver.SetPlayUrlModel(urlInfo);
        }
        else
        {
            tryWatchOver.hideTryWatcgOver();
        }
        
    }

    public override void ShowMainMenu()
    {
        base.ShowMainMenu();
        // Both menu toggles clear the menu stack first. The hint group stays on in both cases;
        // only position control and hold hints follow the menu.
        ClearStack();
        mantleUp.SetActive(true);
        mantleDown.SetActive(true);
        controlMenu.gameObject.SetActive(true);
        HintManager.INSTANCE.SetHintGroupState(true);
        HintManager.INSTANCE.SetHintPositionControl(true);
        HintManager.INSTANCE.OnShowHoldHints(true);
    }

    public override void HideMainMenu()
    {
        base.HideMainMenu();
        ClearStack();
        mantleUp.SetActive(false);
        mantleDown.SetActive(false);
        controlMenu.gameObject.SetActive(false);
        HintManager.INSTANCE.SetHintGroupState(true);
        HintManager.INSTANCE.SetHintPositionControl(false);
        HintManager.INSTANCE.OnShowHoldHints(false);
    }




    public override void OnPlayTimeChange(float playTime, float totalTime)
    {

        // Nothing updates while stopped, so a finished video keeps the full slider and total time
        // set in RefreshUIState.
        if (MediaPlayerManager.Instance.GetPlayState() == (int)MediaPlayerPlayState.Stopped)
            return;

        controlMenu.playTimeValue = playTime;
        controlMenu.PlayTime.text = Helper.SwitchTime(controlMenu.playTimeValue);

        // The total label is rewritten only when the value changes.
        if (controlMenu.totalTimeValue != totalTime)
        {
            controlMenu.totalTimeValue = totalTime;
            controlMenu.TotalTime.text = Helper.SwitchTime(totalTime);
        }
        // The slider is left alone while the user holds it, and a zero total is skipped to avoid
        // dividing by zero. For example, 30000 of 120000 sets 0.25.
        if (!controlMenu.slider.IsPointDownEnter)
        {
            if (totalTime > 0)
                controlMenu.slider.value = playTime / totalTime;
        }
        var _playUrlModel = VideoWindowManager.Instance.VideoUrlInfo;
        if (_playUrlModel != null)
        {
            // TrySeeDuration is scaled by 1000 like the total duration, so a value of 360 ends the
            // trial once playTime reaches 360000.
            int _trialDuration = Convert.ToInt32(_playUrlModel.UrlInfo.TrySeeDuration) * 1000;
            if (VideoWindowManager.Instance.isTrialVideo() && _trialDuration > 0 && playTime >= _trialDuration)
            {
                // The reached time is stored in needSeekTime. Then the UI and the current hint are
                // hidden, the trial-over panel is shown and playback is paused.
                VideoWindowManager.Instance.needSeekTime = playTime;
                VideoWindowManager.Instance.ChangeVideoUIState(VideoUIStateEnum.hide);
                VideoWindowManager.Instance.CurrentUIManager.HideCurrentHint();
                tryWatchOver.ShowTryWatchOver();
                MediaPlayerManager.Instance.Pause();
            }
        }
    }

    public void OnCardBoardButtonClick()
    {
        // Only logged-in users can enter VR mode; everyone else is sent to login.
        if (SingletonSuperMono<AccountManager>.Instance.IsLogin)
        {
                SingletonSuperMono<MainScenceModeManager>.Instance.MovieEnter = true;
                /// 这里防止VIP类横竖屏不同屏时无法直接切换，暂时取消强制全景
                if (this.GetType() == typeof(VideoPlayPageHorizontal))
                {
                    // The exact runtime type decides the orientation: landscape for
                    // VideoPlayPageHorizontal, portrait for any other page, including a further
                    // subclass of it.
                    MGCardBoardNative.ChangeToVRMode(ScreenOrientation.LandscapeLeft);
                }
                else
                {
                    MGCardBoardNative.ChangeToVRMode(ScreenOrientation.Portrait);
                }
                VideoWindowManager.Instance.ChangeUIMode(true);
        }
        else
        {
            PushToLogin();
        }
    }
    private void ksLogRateChangeEvent(string rateType)
    {
        // Analytics event carrying the current page ID, the content ID and the chosen rate type.
        VideoRateChangeEvent rateChangeEvent = new VideoRateChangeEvent()
        {
            @params = new VideoRateChangeEvent.EventParams
            {
                location = VideoSourceAdapter.currentVideo.CurrentPlayerPageID(),
                programId = VideoSourceAdapter.currentVideo.contId,
                extra = new VideoRateChangeEvent.EventParams.EventExtra { rateType = rateType }
            }
        };
        BraraTix.SendCustomEvent(rateChangeEvent);
    }

    public override void RefreshUIState()
    {
        // Reads the time and state directly from the player rather than from the values cached in
        // the control menu.
        ShowVideoPrepareImage(VideoWindowManager.Instance.SettingController.IsShowVideoPrepareImage);
        float playTime = MediaPlayerManager.Instance.mediaPlayer.GetCurrentTime();
        float totalTime = MediaPlayerManager.Instance.mediaPlayer.GetTotalTime();
        MediaPlayerPlayState m_playState = (MediaPlayerPlayState)MediaPlayerManager.Instance.GetPlayState();
        MGPLogger.LogInfo($"RefreshUIState play state: {m_playState}");
        switch (m_playState)
        {
            case MediaPlayerPlayState.Playing:
                {
                    controlMenu.ShowPauseButton();
                    OnPlayTimeChange(playTime, totalTime);
                }
                break;
            case MediaPlayerPlayState.Paused:
                {
                    controlMenu.ShowPlayButton();
                    OnPlayTimeChange(playTime, totalTime);
                }
                break;
            case MediaPlayerPlayState.Stopped:
                {
                    // A stop that is not a finished playback leaves the controls unchanged.
                    if (MediaPlayerManager.Instance.IsPlayEnd())
                    {
                        MGPLogger.LogInfo($"RefreshUIState play state:  IsPlayEnd ");
                        // Shows the bar as complete and copies the total label into the
                        // current-time label.
                        controlMenu.slider.value = 1;
                        controlMenu.PlayTime.text = controlMenu.TotalTime.text;
                        // The watch-end menu appears only if it reports IsPlayPause, has a detail
                        // model, and the manager's inPlayendShowWatch is set. It is shown before
                        // SetData fills it, and then the UI state becomes playEnd.
                        if (WatchEndMenu.IsPlayPause() )
                        {
                            if(WatchEndMenu?.detailModel != null && VideoWindowManager.Instance.inPlayendShowWatch)
                            {
                                MGPLogger.LogInfo($"RefreshUIState play state:  need show watchendmenu ");

                                WatchEndMenu.Show();
                                WatchEndMenu.SetData();
                                VideoWindowManager.Instance.ChangeVideoUIState(VideoUIStateEnum.playEnd);
                            }
                            
                        }
                    }
                }
                break;
        }
        // The lock button mirrors the gyro lock in every play state.
        lockViewButton.ChangeSelectState(CameraController.LockGyroControl);
    }
}

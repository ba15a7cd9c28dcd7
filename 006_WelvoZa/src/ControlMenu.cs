/*
 * Playback control bar that keeps the play, pause and replay buttons mutually exclusive, shows the
 * like count and state, and turns progress-slider drags into seeks. SliderTimeMove callbacks are
 * routed to the drag methods, which set IsStartDrag and forward to the public Action hooks. The
 * slider's end callback runs OnSeekCallBack, which clears dragging, restarts a completed video and
 * then seeks. Update finishes a drag itself when the drag's end never arrives. Init and Release
 * attach and detach the four slider callbacks.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using IxvoRa.Class;
using WelvoZa;
using SolvaLin;
using LorroLin;
using IXTALORLogger = LorroLin.MGPLogger;

public class ControlMenu : BaseMenu
{
    /// <summary>
    /// 播放视频按钮
    /// </summary>
    public Button Play_Button;

    /// <summary>
    /// 暂停视频按钮
    /// </summary>
    public Button Pause_Button;

    /// <summary>
    /// 重播视频按钮
    /// </summary>
    public Button Replay_Button;

    /// <summary>
    /// 选集按钮
    /// </summary>
    public Button Select_Button;

    /// <summary>
    /// 清晰度按钮
    /// </summary>
    public Button Resolution_Button;

    /// <summary>
    /// 点赞
    /// </summary>
    public IconItem LikeItem;

    /// <summary>
    /// Optional hooks for the owner; each is invoked with the null-conditional, so leaving any of
    /// them unset is allowed.
    /// </summary>
    public Action OnSliderStartDragAction;

    public Action OnSliderDragAction;

    public Action OnSliderEndDragAction;

    public Action<float> OnSeekEndAction;

    /// <summary>
    /// 锁屏状态的屏蔽ui，，屏蔽掉输入事件，在控制器上的返回按键需要处理事件
    /// </summary>
    public GameObject LockMaskUI;

    /// <summary>
    /// 已播放时间
    /// </summary>
    public Text PlayTime;

    /// <summary>
    /// 结束时间
    /// </summary>
    public Text TotalTime;

    /// <summary>
    /// 头显进度条
    /// </summary>
    public SliderTimeMove slider;

    /// <summary>
    /// 点赞数
    /// </summary>
    public Text LikeNum;

    /// <summary>
    /// 清晰度
    /// </summary>
    public Text ResulotionText;

    public GameObject SliderTime;
    public Text SliderTimeText;

    public float playTimeValue, totalTimeValue;

    public int likeCount;

    /// <summary>
    /// True from drag start until the drag ends or a seek runs; Update only acts while it is set.
    /// </summary>
    private bool IsStartDrag;

    /// <summary>
    /// Seconds accumulated with no touch on screen during a drag. Any touch resets it, and so does
    /// a forced seek. OnSeekCallBack's parameter of the same name hides this field inside that
    /// method.
    /// </summary>
    private float time;

    public override void Init()
    {
        LikeItem.IsChangeFont = false;
        LikeItem.ChangeSelectState(false);
        LikeNum.text = "";

        slider.OnSliderBeginDrag = OnSliderStartDrag;
        slider.OnSliderDrag = OnSliderDrag;
        slider.OnSliderEndDrag = OnSliderEndDrag;
        slider.SliderEndAction = OnSeekCallBack;
    }
    public override void Release()
    {
        slider.OnSliderBeginDrag = null;
        slider.OnSliderDrag = null;
        slider.OnSliderEndDrag = null;
        slider.SliderEndAction = null;
    }

    /// <summary>
    /// Handles a drag that ends without the end callback: once no finger has been down for at least
    /// one second of frame time, it ends the drag and seeks to the slider's value. Example: at 60
    /// frames per second, about 60 touchless frames pass before the check succeeds.
    /// </summary>
    private void Update()
    {
        if (IsStartDrag)
        {
            if (Input.touchCount == 0)
            {
                if (time >= 1)
                {
                    OnSliderEndDrag();
                    OnSeekCallBack(slider.value);
                    time = 0;
                }
                else
                {
                    time += Time.deltaTime;
                }
            }
            else
            {
                time = 0;
            }
        }
    }

    private void GetLikeCount()
    {
        VideoWindowManager.Instance.GetGiveLikeCount(SetLikeNumber);
    }

    /// <summary>
    /// Negative counts are ignored and leave the previous text. Examples: 1500 shows 999+, 0 shows
    /// nothing, and 42 shows 42.
    /// </summary>
    public void SetLikeNumber(int number)
    {
        if (number >= 0)
        {
            likeCount = number;

            if (likeCount > 999)
            {
                LikeNum.text = "999+";
            }
            else if (likeCount == 0)
            {
                LikeNum.text = "";
            }
            else
            {
                LikeNum.text = likeCount.ToString();
            }

            LikeNum.fontStyle = FontStyle.Bold;
        }
        
    }

    private void GetLikeState()
    {
        // Users who are not logged in skip the request, so the icon keeps the state RefreshInfo
        // set from SettingController.
        if (SingletonSuperMono<AccountManager>.Instance.IsLogin)
        {
            VideoWindowManager.Instance.CheckGiveLikeState((has) =>
            {
                VideoWindowManager.Instance.SettingController.IsLiked = has;
                LikeItem.ChangeSelectState(has);
            });
        }
    }

    /// <summary>
    /// 刷新信息
    /// </summary>
    public void RefreshInfo(VideoDetailModel videoContent)
    {
        // The episode button is shown only when the content has a non-empty episode list; the
        // button itself may be unassigned.
        if (videoContent.VideoContontDatasInData != null && videoContent.VideoContontDatasInData.Count > 0)
        {
            Select_Button?.gameObject.SetActive(true);
        }
        else
        {
            Select_Button?.gameObject.SetActive(false);
        }

        // The saved like state is shown first. GetLikeCount and GetLikeState then request fresh
        // values, whose callbacks overwrite the text and the icon.
        LikeItem.ChangeSelectState(VideoWindowManager.Instance.SettingController.IsLiked);

        GetLikeCount();
        GetLikeState();
    }

    /// <summary>
    /// Each of these three methods leaves exactly one of play, pause and replay visible.
    /// </summary>
    public void ShowPlayButton()
    {
        Play_Button.gameObject.SetActive(true);
        Pause_Button.gameObject.SetActive(false);
        Replay_Button.gameObject.SetActive(false);
    }

    public void ShowPauseButton()
    {
        Play_Button.gameObject.SetActive(false);
        Pause_Button.gameObject.SetActive(true);
        Replay_Button.gameObject.SetActive(false);
    }

    public void ShowRePlayButton()
    {
        Play_Button.gameObject.SetActive(false);
        Pause_Button.gameObject.SetActive(false);
        Replay_Button.gameObject.SetActive(true);
    }

    /// <summary>
    /// 设置当前清晰度
    /// </summary>
    public void SetResolution(string resolution)
    {
        ResulotionText.text = resolution;
    }

    /// <summary>
    /// 拖动进度条开始
    /// </summary>
    public void OnSliderStartDrag()
    {
        IsStartDrag = true;
        OnSliderStartDragAction?.Invoke();
        
    }

    /// <summary>
    /// 拖动进度条
    /// </summary>
    public void OnSliderDrag()
    {
        OnSliderDragAction?.Invoke();
    }

    /// <summary>
    /// 拖动进度条结束
    /// </summary>
    public void OnSliderEndDrag()
    {
        IsStartDrag = false;
        OnSliderEndDragAction?.Invoke();
    }

    private void OnSeekCallBack(float time)
    {
        /*不管什么状态都设置为false else可能抬起手指的时候IsStartDrag 还是true*/
        IsStartDrag = false;
        SliderTime.SetActive(false);
        //结束拖动后返回障碍物后面
        HintManager.INSTANCE.transform.SetAsLastSibling();
        IXTALORLogger.LogInfo("mediaPlayer current state: " + MediaPlayerManager.Instance.mediaPlayer.GetPlayState());
        // A completed video is restarted and the pause button shown before the seek is issued.
        if (MediaPlayerManager.Instance.GetPlayState() == (int) MediaPlayerPlayState.Completed)
        {
            MediaPlayerManager.Instance.mediaPlayer.RePlay();
            VideoWindowManager.Instance.CurrentUIManager.ShowPauseButton();
        }

        // Listeners of OnSeekEndAction run before MediaPlayerManager.Seek is called.
        OnSeekEndAction?.Invoke(time);
        MediaPlayerManager.Instance.Seek(time);
    }

    public void OnPlayerStateChangeCallback(int index)
    {
        // The index argument is ignored and the state is read back from the player. States other
        // than Playing and Paused leave the buttons as they are.
        MediaPlayerPlayState state = (MediaPlayerPlayState) MediaPlayerManager.Instance.GetPlayState();
        IXTALORLogger.LogInfo("OnPlayerStateChangeCallback play state: " + state);
        switch (state)
        {
            case MediaPlayerPlayState.Playing:
                ShowPauseButton();
                break;

            case MediaPlayerPlayState.Paused:
                ShowPlayButton();
                break;
        }
    }
}

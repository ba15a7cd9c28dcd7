/*
 * Turns slider drags on the splash control bar into seeks. Init points the slider's begin, drag,
 * end and end-value callbacks here, and Release clears them. Starting a drag sets IsStartDrag;
 * Update then counts time with no touches, and after one second ends the drag and seeks to the
 * slider value, while any touch resets the count. OnSeekCallBack hides the drag time display,
 * replays a player in the Unknown state, seeks, and triggers the cell-view play action, so
 * splashManager must already be set.
 */
using System;
using UnityEngine;
using DG.Tweening;
using WelvoZa;
using UnityEngine.UI;
using LorroLin;
using IXTALORLogger = LorroLin.MGPLogger;

/// <summary>
/// splash场景播放播放按钮控制菜单
/// </summary>
public class SplashControlMenu : BaseMenu
{
    #region 进度条
    public Text StartTime;
    public Text TotalTime;
    public SliderTimeMove ControlSlider;
    public Action OnSliderStartDragAction;
    public Action OnSliderDragAction;
    public Action OnSliderEndDragAction;
    public GameObject SliderTime;
    public Text SliderTimeText;
    public float playTimeValue;
    public float totalTimeValue;
    #endregion

    internal SplashMovieLogicManager splashManager;
    private bool IsStartDrag = false;//开始拖动之后才开始计时，计时1秒无触摸拉回进度
    /// <summary>
    /// Seconds without a touch since the drag began; reset to 0 by any touch or once it reaches 1.
    /// </summary>
    private float time;

    public override void Init()
    {
        ControlSlider.OnSliderBeginDrag = OnSliderStartDrag;
        ControlSlider.OnSliderDrag = OnSliderDrag;
        ControlSlider.OnSliderEndDrag = OnSliderEndDrag;
        ControlSlider.SliderEndAction = OnSeekCallBack;
    }

    /// <summary>
    /// Example: at 60 fps, about 60 touchless frames pass before the drag is ended and the seek
    /// applied.
    /// </summary>
    private void Update()
    {
        if (IsStartDrag)
        {
            if (Input.touchCount == 0)
            {
                if (time >= 1f)
                {
                    OnSliderEndDrag();
                    OnSeekCallBack(ControlSlider.value);
                    time = 0;
                }
                else
                {
                    time = time + Time.deltaTime;
                }
            }
            else
            {
                time = 0;
            }
        }
    }

    private void OnSeekCallBack(float time)
    {
        //进度条滑动需要在拖动完毕松手后，平滑的显示时间进度
        IsStartDrag = false;
        SliderTime.SetActive(false);
        IXTALORLogger.LogInfo("mediaPlayer current state: " + MediaPlayerManager.Instance.mediaPlayer.GetPlayState());
        if (MediaPlayerManager.Instance.GetPlayState() == (int)MediaPlayerPlayState.Unknown)
        {
            MediaPlayerManager.Instance.mediaPlayer.RePlay();
        }
        MediaPlayerManager.Instance.Seek(time);
        splashManager.cellview.OnPlayButtonClick();
    }
    public void OnSliderStartDrag()
    {
        IsStartDrag = true;
        OnSliderStartDragAction?.Invoke();
    }

    public void OnSliderDrag()
    {
        OnSliderDragAction?.Invoke();
    }

    public void OnSliderEndDrag()
    {
        IsStartDrag = false;
        OnSliderEndDragAction?.Invoke();
    }

    public override void Release()
    {
        ControlSlider.OnSliderBeginDrag = null;
        ControlSlider.OnSliderDrag = null;
        ControlSlider.OnSliderEndDrag = null;
        ControlSlider.SliderEndAction = null;
    }

}

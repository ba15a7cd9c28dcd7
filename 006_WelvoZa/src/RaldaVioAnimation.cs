/*
 * Drives a sprite-frame animation of a clickable figure that alternates between a forward pass and
 * a reverse pass on each click of the Button on the same object. Each pass fires its start
 * callback, shows a talk dialog and runs PlayRaldaVioAnimation, which steps through the sprites
 * and then calls PlayEndReSetProperty. The playDirection field acts as the busy flag: PositivePlay
 * and ReversePlayback both return at once until the running pass sets it back to None.
 * ResetRaldaVioAnimation forces the closed state on frame 0 without waiting for a pass to end.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using IxvoRa.Class;
using UnityEngine;
using UnityEngine.UI;

public class RaldaVioAnimation : MonoBehaviour
{
    private Button          PlayBtn;
    public RaldaVioTalkDialogTalkAnimation RaldaVioTalkDialogTalkAnimation;
    /// <summary>
    /// Its raycastTarget goes on when a forward pass starts and off only when a reverse pass ends
    /// or on reset, so it catches UI raycasts for the whole time the figure is open.
    /// </summary>
    public Image maskImg;

    /// <summary>
    /// Called through OpenButtonPanel, 0.4 s after a forward pass starts.
    /// </summary>
    public Action OpentButtonPanelAction;
    
    public Action StartPositivePlayAction;

    public Action EndPositivePlayAction;
    
    public Action  EndReversePlayAction;
    
    public Action  StartReversePlayAction;
    
    /// <summary>
    /// 当前的
    /// </summary>
    private PlayDirection playDirection;

    /// <summary>
    /// 吉祥物图片
    /// </summary>
    private Image  RaldaVioImage;

    /// <summary>
    /// 素材图片
    /// </summary>
    public List<Sprite> sprites;

    /// <summary>
    /// 当前素材下标
    /// </summary>
    private int IndexSpeite = 0;

    /// <summary>
    /// 总播放时长
    /// </summary>
    private float Totaltime = 1.16f;

    /// <summary>
    /// 当前时间
    /// </summary>
    private float CurrentTime;

    /// <summary>
    /// 是否可被点击   动画播放时不能被点击
    /// </summary>
    public bool CanInput = true;

    /// <summary>
    /// 是否做了正向播放  反向播放时依赖
    /// </summary>
    private bool PositivePlayed;

    /// <summary>
    /// Applied in Awake as the minimum pixel alpha for a click to hit the figure's Image; pixels
    /// with lower alpha do not take clicks.
    /// </summary>
    private float alpaThreshold = 0.01f;


    /// <summary>
    /// Text for the dialog opened by a forward pass; CloseTalkContent is the text for the reverse
    /// pass.
    /// </summary>
    public string OpenTalkContent;
    
    public string CloseTalkContent;
    
    void Awake()
    {
        // Both a Button and an Image must be on this same GameObject; every frame is written into
        // that Image.
        PlayBtn = this.GetComponent<Button>();
        PlayBtn.onClick.AddListener(PlayButtonFunction);
        RaldaVioImage = this.GetComponent<Image>();

        RaldaVioImage.alphaHitTestMinimumThreshold = alpaThreshold;
    }

    public void PositivePlay()
    {
        // Drops the call while a pass is still running; only PlayEndReSetProperty and
        // ResetRaldaVioAnimation set None again.
        if (playDirection != PlayDirection.None) return;

        if (StartPositivePlayAction != null)
        {
            StartPositivePlayAction();
        }

        // CanInput stays false and the mask stays on until a reverse pass ends; PositivePlayed
        // makes the next click choose the reverse pass.
        maskImg.raycastTarget = true;
        PositivePlayed = true;
        CanInput = false;
        IndexSpeite = 0;
        playDirection = PlayDirection.PositivePlay;

        RaldaVioImage.sprite = sprites[0];
        RaldaVioTalkDialogTalkAnimation.DelayOpenRaldaVioTalkDialog(OpenTalkContent,0.4f,0.28f,0.4f,0.6f);
        // The button panel callback is delayed 0.4 s by Invoke, while the frame coroutine starts
        // at once.
        Invoke("OpenButtonPanel",0.4f);
        StartCoroutine("PlayRaldaVioAnimation");
    }

    private void OpenButtonPanel()
    {
        if (OpentButtonPanelAction != null)
        {
            OpentButtonPanelAction();
        }
    }

    public void ReversePlayback()
    {
        if (playDirection != PlayDirection.None) return;

        if (StartReversePlayAction != null)
        {
            StartReversePlayAction();
        }

        // Cleared first, so the click after this pass runs a forward pass again.
        PositivePlayed = false;
        // Reverse starts on frame 29, the same index forward play is clamped to, so sprites needs
        // at least 30 entries.
        IndexSpeite = 29;
        playDirection = PlayDirection.ReversePlay;
        RaldaVioImage.sprite = sprites[29];
        RaldaVioTalkDialogTalkAnimation.OpenRaldaVioTalkDialog(CloseTalkContent,0.5f);

        // Frames wait 0.4 s while the close dialog shows; playDirection is already ReversePlay, so
        // clicks in that gap are dropped by the guard.
        Invoke("CloseRaldaVio", 0.4f);
    }

    private void CloseRaldaVio()
    {
        StartCoroutine("PlayRaldaVioAnimation");
    }

    private void DelayReversePlayback()
    {
        StartCoroutine("PlayRaldaVioAnimation");
    }

    /// <summary>
    /// 播放动画
    /// </summary>
    /// <returns></returns>
    public IEnumerator PlayRaldaVioAnimation()
    {
        // Steps every 0.04 s for 1.16 s, which is 29 steps: forward goes from frame 0 to 29, and
        // reverse from 29 back to 0. Float rounding can add a step, so the index is kept
        // within either end.
        while (CurrentTime < Totaltime)
        {
            yield return new WaitForSeconds(0.04f);
            CurrentTime += 0.04f;

            switch (playDirection)
            {
                case PlayDirection.PositivePlay:
                    IndexSpeite++;
                    break;
                case PlayDirection.ReversePlay:
                    IndexSpeite--;
                    break;
            }

            IndexSpeite = Mathf.Clamp(IndexSpeite, 0, 29);
            RaldaVioImage.sprite = sprites[IndexSpeite];
        }

        // Reached once the summed time reaches Totaltime; CurrentTime is zeroed there, so the next
        // pass times from zero.
        PlayEndReSetProperty();
    }

    /// <summary>
    /// 重置属性
    /// </summary>
    public void PlayEndReSetProperty()
    {
        // The end of a forward pass only fires its callback; mask, dialog and CanInput keep their
        // open state until a reverse pass ends.
        if (playDirection == PlayDirection.PositivePlay)
        {
            if (EndPositivePlayAction != null)
            {
                EndPositivePlayAction();
            }
        }
        else if (playDirection == PlayDirection.ReversePlay)
        {
            if (EndReversePlayAction != null)
            {
                EndReversePlayAction();
            }

            maskImg.raycastTarget = false;
            RaldaVioTalkDialogTalkAnimation.CloseRaldaVioTalkDialog();
            CanInput = true;
        }

        // IndexSpeite goes to 0 even after a forward pass, but the Image keeps showing the last
        // frame because it is not touched here.
        IndexSpeite = 0;
        CurrentTime = 0f;
        playDirection = PlayDirection.None;
    }


    /// <summary>
    /// 重置动画
    /// </summary>
    public void ResetRaldaVioAnimation()
    {
        // Runs straight away, whatever pass is in progress, and puts the mask, input, direction
        // and frame back to the closed state.
        maskImg.raycastTarget = false;
        CanInput = true;
        PositivePlayed = false;
        IndexSpeite = 0;
        CurrentTime = 0f;
        playDirection = PlayDirection.None;
        RaldaVioImage.sprite = sprites[0];
        RaldaVioTalkDialogTalkAnimation.CloseRaldaVioTalkDialog();
    }

    private void PlayButtonFunction()
    {
        // PositivePlayed, not playDirection, picks the pass; a click during a running pass reaches
        // the chosen method and is dropped by its guard.
        if (this.PositivePlayed)
        {
            ReversePlayback();
        }
        else
        {
            PositivePlay();
        }
    }

    private void OnDestroy()
    {
        // Removes the listener that Awake added.
        PlayBtn.onClick.RemoveListener(PlayButtonFunction);
    }
}

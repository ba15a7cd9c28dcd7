/*
 * Holds the playback control bar widgets and offers setters for play/pause visibility, the
 * resolution label, the mute icon and the 2D-only buttons. Whenever the menu is enabled or the
 * control mode changes, it starts a coroutine. That coroutine waits one frame, forces the button
 * row layout to rebuild, then widens the upper and lower backgrounds to the row's width.
 */
using IxvoRa.Class;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CardBoardControlMenu : BaseMenu
{
    public Sprite NormalVoiceSprite;
    public Sprite MuteSprite;

    public Button BackButton;
    public Button PlayButton;
    public Button PauseButton;
    public ControlButtonItem VoiceButton;
    public ControlButtonItem RateButton;
    public ControlButtonItem BrightnessButton;

    public Button LockButton;
    public ControlButtonItem ScreenButton;

    public Text RateText;
    public Image VoiceIcon;

    public Text CurrentTime;
    public Text TotalTime;

    public SliderTimeMove progress;//滑动条

    public float playTimeValue;//播放的时间，按分钟算
    public float totalTimeValue;//视频播放总时长

    public RectTransform UpBg;
    public RectTransform DownBg;

    public RectTransform ButtonsParent;

    public Button LockViewButton;
    public GameObject LockMaskUIUp;
    public GameObject LockMaskUIDown;

    public void ShowPlay()
    {
        // Both buttons must be assigned; otherwise neither one's visibility changes.
        if (PauseButton != null && PlayButton != null)
        {
            PauseButton?.gameObject.SetActive(false);
            PlayButton?.gameObject.SetActive(true);
        }
    }

    public void ShowPause()
    {
        if (PauseButton != null && PlayButton != null)
        {
            PauseButton.gameObject.SetActive(true);
            PlayButton.gameObject.SetActive(false);
        }
    }

    public void SetRateText(ResolutionType type)
    {
        RateText.text = Helper.GetResolutionShortName(type);
    }

    public void SetVoiceIcon(bool isMute)
    {
        VoiceIcon.sprite = isMute ? MuteSprite : NormalVoiceSprite;
    }

    public override void Init()
    {

    }

    private void OnEnable()
    {
        StaticCoroutine.StartCoroutine(SetBgSize());
    }

    public void SetControlMode(bool isTwoDVideo)
    {
        // The lock and screen buttons appear only for 2D video.
        LockButton.gameObject.SetActive(isTwoDVideo);
        ScreenButton.gameObject.SetActive(isTwoDVideo);
        StaticCoroutine.StartCoroutine(SetBgSize());
    }

    IEnumerator SetBgSize()
    {
        // Waiting one frame lets buttons just activated or deactivated settle into the layout
        // before it is measured.
        yield return 0;
        LayoutRebuilder.ForceRebuildLayoutImmediate(ButtonsParent);
        // A width of zero leaves the backgrounds unchanged. Only the width is copied, and each
        // background keeps its own height.
        if (ButtonsParent != null && ButtonsParent.sizeDelta.x != 0)
        {
            Vector2 v = new Vector2(ButtonsParent.sizeDelta.x, UpBg.sizeDelta.y);
            UpBg.sizeDelta = v;
            Vector2 v1 = new Vector2(ButtonsParent.sizeDelta.x, DownBg.sizeDelta.y);
            DownBg.sizeDelta = v1;
        }
    }
    public override void Release()
    {

    }
}

/*
 * Drives three groups of selectable setting buttons: picture mode, loop behaviour and playback
 * speed. Init numbers each item by its list position to give it an enum value. It then adds a
 * click listener that, for an item not yet selected, applies the setting to MediaPlayerManager,
 * saves it in VideoWindowManager's SettingController and moves the highlight. Refresh works the
 * other way round, reading SettingController and re-highlighting the matching items. Release
 * clears the code-added listeners on every button.
 */
using System.Collections.Generic;
using IxvoRa.Class;
using UnityEngine;

public class BaseVideoSetMenu : BaseMenu
{
    /// <summary>
    /// 画面设置
    /// </summary>
    public List<PictureSetItem> PictureSetItems;

    /// <summary>
    /// 循环方式
    /// </summary>
    public List<VideoPlayTypeSelectItem> PlayTypeItems;

    /// <summary>
    /// 播放倍速
    /// </summary>
    public List<VideoPlaySpeedItem> PlaySpeedItems;

    /// <summary>
    /// Currently highlighted item of each group; the click handlers compare against these to ignore
    /// taps on the already selected item.
    /// </summary>
    private PictureSetItem CurPictureSetItem;
    private VideoPlayTypeSelectItem CurVideoPlayTypeItem;
    private VideoPlaySpeedItem CurVideoPlaySpeedItem;

    public override void Init()
    {
        // Defaults before any Refresh are the first picture item, the first play-type item and the
        // second speed item. Each list needs enough entries for these indexes or Init throws.
        CurPictureSetItem = PictureSetItems[0];
        CurVideoPlayTypeItem = PlayTypeItems[0];
        CurVideoPlaySpeedItem = PlaySpeedItems[1];

        for (int i = 0; i < PictureSetItems.Count; i++)
        {
            var item = PictureSetItems[i];
            // The enum value comes from the list position, so the inspector order must match the
            // VideoPictureSet order; the same holds for the other two lists.
            item.Value = (VideoPictureSet)i;
            // item is declared inside the loop, so each lambda captures its own item rather than
            // the last one.
            item.button.onClick.AddListener(() =>
            {
                if (item != CurPictureSetItem)
                {
                    // The play mode is applied to the player first. Normal mode also relocates the
                    // camera and posts rotation message 3; every other mode posts 0. Both messages
                    // are posted immediately.
                    PlayModeEnum curPlayMode = SwtichPlayMode(item.Value);
                    MediaPlayerManager.Instance.SetPlayMode(curPlayMode);
                    if (curPlayMode == PlayModeEnum.Normal)
                    {
                        VideoWindowManager.Instance.CameraController.Relocation();
                        SingletonSuperMono<NotificationCenter>.Instance.PostNotification(
                            new ChangeScreenRotationMessage(3), PostMessageType.Immediate);
                    }
                    else
                    {
                        SingletonSuperMono<NotificationCenter>.Instance.PostNotification(
                            new ChangeScreenRotationMessage(0), PostMessageType.Immediate);
                    }

                    // The setting is stored and the camera rebuilt for the new mode before the
                    // highlight moves from the old item to the clicked one.
                    VideoWindowManager.Instance.SettingController.CurPictureSet = item.Value;
                    VideoWindowManager.Instance.InitCamera(curPlayMode);

                    CurPictureSetItem.ChangeSelectState(false);
                    CurPictureSetItem = item;
                    CurPictureSetItem.ChangeSelectState(true);
                }
            });
        }

        for (int i = 0; i < PlayTypeItems.Count; i++)
        {
            var item = PlayTypeItems[i];
            item.Value = (VideoPlayType)i;
            item.button.onClick.AddListener(() =>
            {
                if (item != CurVideoPlayTypeItem)
                {
                    CurVideoPlayTypeItem.ChangeSelectState(false);
                    CurVideoPlayTypeItem = item;
                    CurVideoPlayTypeItem.ChangeSelectState(true);
                    // Only SingleCycle turns looping on. AutoContinue and PauseOnStop both turn it
                    // off and differ only in the saved play type.
                    switch (item.Value)
                    {
                        case VideoPlayType.AutoContinue:
                            MediaPlayerManager.Instance.SetLoop(false);
                            break;
                        case VideoPlayType.SingleCycle:
                            MediaPlayerManager.Instance.SetLoop(true);
                            break;
                        case VideoPlayType.PauseOnStop:
                            MediaPlayerManager.Instance.SetLoop(false);
                            break;
                    }

                    VideoWindowManager.Instance.SettingController.CurVideoPlayType = item.Value;
                }
            });
        }

        for (int i = 0; i < PlaySpeedItems.Count; i++)
        {
            var item = PlaySpeedItems[i];
            item.Value = (VideoPlaySpeed)i;
            // The rate is computed once per item here and captured by that item's listener. A
            // value outside the four listed cases keeps the default of 1.
            var speed = 1f;
            switch (item.Value)
            {
                case VideoPlaySpeed.Half:
                    speed = 0.5f;
                    break;
                case VideoPlaySpeed.One:
                    speed = 1f;
                    break;
                case VideoPlaySpeed.OneAndHalf:
                    speed = 1.5f;
                    break;
                case VideoPlaySpeed.Two:
                    speed = 2f;
                    break;
            }

            item.button.onClick.AddListener(() =>
            {
                if (item != CurVideoPlaySpeedItem)
                {
                    CurVideoPlaySpeedItem.ChangeSelectState(false);
                    CurVideoPlaySpeedItem = item;
                    CurVideoPlaySpeedItem.ChangeSelectState(true);
                    MediaPlayerManager.Instance.SetPlaybackRate(speed);

                    VideoWindowManager.Instance.SettingController.CurVideoPlaySpeed = item.Value;
                }
            });
        }
    }

    /// <summary>
    /// After Release, Init must run again before the buttons react. Running Init twice without a
    /// Release in between stacks duplicate listeners.
    /// </summary>
    public override void Release()
    {
        for (int i = 0; i < PictureSetItems.Count; i++)
        {
            PictureSetItems[i].button.onClick.RemoveAllListeners();
        }

        for (int i = 0; i < PlayTypeItems.Count; i++)
        {
            PlayTypeItems[i].button.onClick.RemoveAllListeners();
        }

        for (int i = 0; i < PlaySpeedItems.Count; i++)
        {
            PlaySpeedItems[i].button.onClick.RemoveAllListeners();
        }
    }

    /// <summary>
    /// 刷新信息
    /// </summary>
    public virtual void Refresh()
    {
        // At most one item per group can match, since values come from distinct list positions. If
        // none matches, every item is unhighlighted and the Cur field keeps its old item.
        for (int i = 0; i < PictureSetItems.Count; i++)
        {
            if (PictureSetItems[i].Value == VideoWindowManager.Instance.SettingController.CurPictureSet)
            {
                CurPictureSetItem = PictureSetItems[i];
                CurPictureSetItem.ChangeSelectState(true);
            }
            else
            {
                PictureSetItems[i].ChangeSelectState(false);
            }
        }

        for (int i = 0; i < PlayTypeItems.Count; i++)
        {
            if (PlayTypeItems[i].Value == VideoWindowManager.Instance.SettingController.CurVideoPlayType)
            {
                CurVideoPlayTypeItem = PlayTypeItems[i];
                CurVideoPlayTypeItem.ChangeSelectState(true);
            }
            else
            {
                PlayTypeItems[i].ChangeSelectState(false);
            }
        }

        for (int i = 0; i < PlaySpeedItems.Count; i++)
        {
            if (PlaySpeedItems[i].Value == VideoWindowManager.Instance.SettingController.CurVideoPlaySpeed)
            {
                CurVideoPlaySpeedItem = PlaySpeedItems[i];
                CurVideoPlaySpeedItem.ChangeSelectState(true);
            }
            else
            {
                PlaySpeedItems[i].ChangeSelectState(false);
            }
        }
    }
    /// <summary>
    /// 画面模式转排片视频类型
    /// </summary>
    public PlayModeEnum SwtichPlayMode(VideoPictureSet set)
    {
        // Auto takes the current video's own play mode, and any value not listed here returns
        // Normal. Example: HalfView maps to HalfPanorama.
        PlayModeEnum playMode = PlayModeEnum.Normal;
        switch (set)
        {
            case VideoPictureSet.Auto:
                playMode = VideoSourceAdapter.currentVideo.playModeEnum;
                break;
            case VideoPictureSet.OverallView:
                playMode = PlayModeEnum.Panorama;
                break;
            case VideoPictureSet.HalfView:
                playMode = PlayModeEnum.HalfPanorama;
                break;
            case VideoPictureSet.normal:
                playMode = PlayModeEnum.Normal;
                break;
        }

        return playMode;
    }
}

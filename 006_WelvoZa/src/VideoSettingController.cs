/*
 * Holds the current playback settings and converts between their representations. The settings
 * cover picture set, play mode, stereo layout, speed, and flags such as IsLiked and IsCollected.
 * GetPlayType derives a SeriesPlayData.PlayType from a play URL's content metadata, and
 * SetPlayModeType splits such a PlayType into CurPlayModeEnum and CurPlayTypeEnum.
 * GetCurrentPlayMode and GetCurrentPlaySpeed turn the picture and speed choices into values for
 * playback.
 */
using PlayType = SeriesPlayData.PlayType;
using WelvoZa;
using UnityEngine;
using UnityEngine.UI;

public class VideoSettingController
{
    public VideoPictureSet CurPictureSet;

    public PlayModeEnum CurPlayModeEnum { get; set; }
    public PlayTypeEnum CurPlayTypeEnum { get; set; }

    public VideoPlayType CurVideoPlayType;

    /// <summary>
    /// Defaults to One, which GetCurrentPlaySpeed maps to 1.0.
    /// </summary>
    public VideoPlaySpeed CurVideoPlaySpeed = VideoPlaySpeed.One;

    public bool IsLiked { get; set; }

    /// <summary>
    /// Set to true by the vertical page's favourite button at the same time AddUserFavorites is
    /// called.
    /// </summary>
    public bool IsCollected { get; set; }

    public bool IsShowDirectionIcon { get; set; }

    public bool IsShowVideoPrepareImage { get; set; }

    public bool EnterVrMode { get; set; }

    /// <summary>
    /// Any value outside the four listed cases falls back to the initial multiplier of 1.
    /// </summary>
    public float GetCurrentPlaySpeed()
    {
        float speed = 1;
        switch (CurVideoPlaySpeed)
        {
            case VideoPlaySpeed.Half:
                speed = 0.5f;
                break;
            case VideoPlaySpeed.One:
                speed = 1;
                break;
            case VideoPlaySpeed.OneAndHalf:
                speed = 1.5f;
                break;
            case VideoPlaySpeed.Two:
                speed = 2;
                break;
            default:
                break;
        }

        return speed;
    }

    /// <summary>
    /// Auto defers to the playing video's own playModeEnum, so VideoSourceAdapter.currentVideo must
    /// be set in that case. The fixed choices override it, and unlisted values yield Normal.
    /// </summary>
    public PlayModeEnum GetCurrentPlayMode()
    {
        var mode = PlayModeEnum.Normal;
        switch (CurPictureSet)
        {
            case VideoPictureSet.Auto:
                mode = VideoSourceAdapter.currentVideo.playModeEnum;
                break;
            case VideoPictureSet.OverallView:
                mode = PlayModeEnum.Panorama;
                break;
            case VideoPictureSet.HalfView:
                mode = PlayModeEnum.HalfPanorama;
                break;
            case VideoPictureSet.normal:
                mode = PlayModeEnum.Normal;
                break;
            default:
                break;
        }
        return mode;
    }

    /// <summary>
    /// Each PlayType fixes the projection mode and the stereo layout together; for example,
    /// _HalfPanoTopBottom gives HalfPanorama with ThreeD_TopBottom. An unlisted value leaves both
    /// properties as they were.
    /// </summary>
    public void SetPlayModeType(PlayType type)
    {
        switch (type)
        {
            case PlayType._2D:
                CurPlayModeEnum = PlayModeEnum.Normal;
                CurPlayTypeEnum = PlayTypeEnum.TwoD;
                break;
            case PlayType._3DLeftRight:
                CurPlayModeEnum = PlayModeEnum.Normal;
                CurPlayTypeEnum = PlayTypeEnum.ThreeD_LeftRight;
                break;
            case PlayType._3DTopBottom:
                CurPlayModeEnum = PlayModeEnum.Normal;
                CurPlayTypeEnum = PlayTypeEnum.ThreeD_TopBottom;
                break;

            case PlayType._Pano:
                CurPlayModeEnum = PlayModeEnum.Panorama;
                CurPlayTypeEnum = PlayTypeEnum.TwoD;
                break;
            case PlayType._PanoLeftRight:
                CurPlayModeEnum = PlayModeEnum.Panorama;
                CurPlayTypeEnum = PlayTypeEnum.ThreeD_LeftRight;
                break;
            case PlayType._PanoTopBottom:
                CurPlayModeEnum = PlayModeEnum.Panorama;
                CurPlayTypeEnum = PlayTypeEnum.ThreeD_TopBottom;
                break;

            case PlayType._HalfPano:
                CurPlayModeEnum = PlayModeEnum.HalfPanorama;
                CurPlayTypeEnum = PlayTypeEnum.TwoD;
                break;
            case PlayType._HalfPanoLeftRight:
                CurPlayModeEnum = PlayModeEnum.HalfPanorama;
                CurPlayTypeEnum = PlayTypeEnum.ThreeD_LeftRight;
                break;
            case PlayType._HalfPanoTopBottom:
                CurPlayModeEnum = PlayModeEnum.HalfPanorama;
                CurPlayTypeEnum = PlayTypeEnum.ThreeD_TopBottom;
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// A non-null VrContentType selects among the panoramic types; otherwise only the flat 3D types
    /// are possible. Anything unmatched stays _2D.
    /// </summary>
    public PlayType GetPlayType(VideoPlayUrlModel VideoUrlInfo)
    {
        var type = PlayType._2D;
        var content = VideoUrlInfo.Content;
        if (content.VrContentType != null)
        {
            // Dimension null or "2" picks a mono panorama: ViewDegree "2" gives _HalfPano, and any
            // other value, null included, gives _Pano.
            if (content.Dimension == null || content.Dimension == "2")
            {
                if (content.ViewDegree == "2")
                {
                    type = PlayType._HalfPano;
                }
                else
                {
                    type = PlayType._Pano;
                }
            }
            else
            {
                // Stereo panoramas start as _PanoLeftRight, which survives when FormatOf3D or
                // ViewDegree matches neither "1" nor "2". For example, FormatOf3D "2" with
                // ViewDegree "3" still returns _PanoLeftRight, while "2" with "2" gives
                // _HalfPanoTopBottom.
                type = PlayType._PanoLeftRight;
                if (content.FormatOf3D == "1")
                {
                    if (content.ViewDegree == "1")
                    {
                        type = PlayType._PanoLeftRight;
                    }
                    else if (content.ViewDegree == "2")
                    {
                        type = PlayType._HalfPanoLeftRight;
                    }
                }
                else if (VideoUrlInfo.Content.FormatOf3D == "2")
                {
                    if (content.ViewDegree == "1")
                    {
                        type = PlayType._PanoTopBottom;
                    }
                    else if (content.ViewDegree == "2")
                    {
                        type = PlayType._HalfPanoTopBottom;
                    }
                }
            }
        }
        else if (content.Dimension != null && content.Dimension != "2")
        {
            // Reached only without VrContentType and with Dimension set to something other than
            // "2". A FormatOf3D other than "1" or "2" leaves the result at _2D.
            if (content.FormatOf3D == "1")
            {
                type = PlayType._3DLeftRight;
            }
            else if (content.FormatOf3D == "2")
            {
                type = PlayType._3DTopBottom;
            }
        }
        return type;
    }
}

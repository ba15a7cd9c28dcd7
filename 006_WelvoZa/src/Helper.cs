using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Small helpers of the player and list pages: time texts, resolution names, picture fitting,
/// child recycling, screen shape. The rest of the helpers stand in UiTools and CommonUtils.
/// </summary>
public static class Helper
{
    /// <summary>
    /// Scale of the cinema screen in the headset view, chosen in the screen size menu.
    /// </summary>
    public static Vector3 CardboardTVSize = Vector3.one;

    /// <summary>
    /// Play time as "HH:mm:ss"; 90000 ms gives "00:01:30". Negative times count as 0.
    /// </summary>
    /// <param name="milliseconds">time in milliseconds</param>
    public static string SwitchTime(float milliseconds)
    {
        long totalSeconds = milliseconds > 0 ? (long)(milliseconds / 1000f) : 0;
        long hours = totalSeconds / 3600;
        long minutes = totalSeconds % 3600 / 60;
        long seconds = totalSeconds % 60;
        return string.Format("{0:D2}:{1:D2}:{2:D2}", hours, minutes, seconds);
    }

    /// <summary>
    /// Name of a resolution as the rate list shows it.
    /// </summary>
    public static string GetResolutionName(ResolutionType type)
    {
        switch (type)
        {
            case ResolutionType.Fluent:
                return "标清";
            case ResolutionType.Standard:
                return "高清";
            case ResolutionType.High:
                return "720P";
            case ResolutionType.SuperHigh:
                return "1080P";
            case ResolutionType._2K:
                return "2K";
            case ResolutionType._4K:
                return "4K";
            case ResolutionType.HDR:
                return "原画50帧HDR";
            case ResolutionType._4KTV:
                return "真4K投电视专享";
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// Short name of a resolution for the small rate button.
    /// </summary>
    public static string GetResolutionShortName(ResolutionType type)
    {
        switch (type)
        {
            case ResolutionType.HDR:
                return "HDR";
            case ResolutionType._4KTV:
                return "4K";
            default:
                return GetResolutionName(type);
        }
    }

    /// <summary>
    /// Whether the screen is longer than 16:9 (a full screen phone with a notch area).
    /// </summary>
    public static bool IsFullScreen()
    {
        float longSide = Mathf.Max(Screen.width, Screen.height);
        float shortSide = Mathf.Min(Screen.width, Screen.height);
        if (shortSide <= 0)
        {
            return false;
        }
        return longSide / shortSide > 16f / 9f + 0.01f;
    }

    /// <summary>
    /// Whether a millisecond timestamp lies in the future (the term has not run out).
    /// </summary>
    public static bool JudgeDateTime(long endTime)
    {
        return endTime > CommonUtils.GetTimeStampMiliseconds();
    }

    /// <summary>
    /// A local date as a millisecond timestamp.
    /// </summary>
    public static long DateToTicks(DateTime dateTime)
    {
        return (long)(dateTime.ToUniversalTime() - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds;
    }

    /// <summary>
    /// Shows the texture filling the RawImage: the texture is cut at its centre to the image's
    /// shape. With setTexture the texture is put on the image too.
    /// </summary>
    public static void SetImageUV(Texture texture, RawImage rawImage, bool setTexture = false)
    {
        if (texture == null || rawImage == null)
        {
            return;
        }
        if (setTexture)
        {
            rawImage.texture = texture;
        }
        Rect rect = rawImage.rectTransform.rect;
        rawImage.uvRect = CenterCrop(texture.width, texture.height, rect.width, rect.height);
    }

    /// <summary>
    /// Shows the square centre of the texture on the RawImage. With setTexture the texture is put
    /// on the image too.
    /// </summary>
    public static void SetSquareTextureSize(Texture texture, RawImage rawImage, bool setTexture = false)
    {
        if (texture == null || rawImage == null)
        {
            return;
        }
        if (setTexture)
        {
            rawImage.texture = texture;
        }
        rawImage.uvRect = CenterCrop(texture.width, texture.height, 1f, 1f);
    }

    // The uv part of a texture that has the target's shape and lies at the texture's centre.
    private static Rect CenterCrop(float textureWidth, float textureHeight, float targetWidth, float targetHeight)
    {
        if (textureWidth <= 0 || textureHeight <= 0 || targetWidth <= 0 || targetHeight <= 0)
        {
            return new Rect(0f, 0f, 1f, 1f);
        }
        float textureAspect = textureWidth / textureHeight;
        float targetAspect = targetWidth / targetHeight;
        if (textureAspect > targetAspect)
        {
            float w = targetAspect / textureAspect;
            return new Rect((1f - w) / 2f, 0f, w, 1f);
        }
        float h = textureAspect / targetAspect;
        return new Rect(0f, (1f - h) / 2f, 1f, h);
    }

    /// <summary>
    /// Detaches every child of parent and hands them back for reuse.
    /// </summary>
    public static List<Transform> RemoveChildren(Transform parent)
    {
        List<Transform> recycled = new List<Transform>();
        RemoveChildren(parent, recycled);
        return recycled;
    }

    /// <summary>
    /// Detaches every child of parent into recyclers (hidden), for reuse.
    /// </summary>
    public static void RemoveChildren(Transform parent, List<Transform> recyclers)
    {
        if (parent == null)
        {
            return;
        }
        while (parent.childCount > 0)
        {
            Transform child = parent.GetChild(0);
            child.gameObject.SetActive(false);
            child.SetParent(null, false);
            recyclers?.Add(child);
        }
    }

    /// <summary>
    /// Destroys the recycled children that were not reused, and empties the list.
    /// </summary>
    public static void UIDestroy(List<Transform> recycled)
    {
        if (recycled == null)
        {
            return;
        }
        foreach (Transform t in recycled)
        {
            UiTools.UIDestroy(t);
        }
        recycled.Clear();
    }
}

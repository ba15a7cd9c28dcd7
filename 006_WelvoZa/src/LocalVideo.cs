/*
 * One local video record with a display name, title and path. The parameterless constructor leaves
 * all three null so LitJson can fill the fields.
 */
using System;
using UnityEngine;

[Serializable]
public class LocalVideo
{
    public string displayName;
    public string title;
    public string videoPath;

    public LocalVideo(string displayName, string title, string videoPath)
    {
        this.displayName = displayName;
        this.title = title;
        this.videoPath = videoPath;
    }

    public LocalVideo()
    {
        this.videoPath = this.title = this.displayName = null;
    }
}

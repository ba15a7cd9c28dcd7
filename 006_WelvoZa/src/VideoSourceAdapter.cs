using System;

/// <summary>
/// Keeps the video chosen for the player: Create() starts a VideoSource, its Save() stores it here
/// as currentVideo, which the player and its pages read.
/// </summary>
public static class VideoSourceAdapter
{
    public static VideoSource currentVideo;

    /// <summary>
    /// The splash page's video list (a List of ComponentDataModel) when the splash plays videos.
    /// </summary>
    public static object splashVideos;

    public static VideoSource Create()
    {
        return new VideoSource();
    }

    public static VideoSource GetCurrentVideo()
    {
        return currentVideo;
    }

    /// <summary>
    /// Stores the source as the current video; each saved source starts a new play session.
    /// </summary>
    public static void SaveVideoSource(VideoSource source)
    {
        if (source == null)
        {
            return;
        }
        source.PlaySession = Guid.NewGuid().ToString("N");
        currentVideo = source;
    }
}

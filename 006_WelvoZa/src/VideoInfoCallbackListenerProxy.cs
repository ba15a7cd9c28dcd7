/*
 * Relays video information from Java: OnVideoInfoCallback hands its data string to the stored
 * delegate when one was given.
 */
using System;
using UnityEngine;

//Java is called to C#
public class VideoInfoCallbackListenerProxy : AndroidJavaProxy
{

    private Action<string> onVideoInfoCallback;
    public VideoInfoCallbackListenerProxy(Action<string> onVideoInfoCallback) : base("com.zalrero.miguutils.VideoInfoCallbackListener")
    {
        this.onVideoInfoCallback = onVideoInfoCallback;
    }
    public void OnVideoInfoCallback(string data)
    {
        if (onVideoInfoCallback != null)
        {
            onVideoInfoCallback(data);
        }
    }
}

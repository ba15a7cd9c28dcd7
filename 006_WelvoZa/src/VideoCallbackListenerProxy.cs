/*
 * Bridges callbacks from the Java listener interface named in the base constructor into C#
 * delegates. When Java calls an interface method, AndroidJavaProxy invokes the private method of
 * the same name here. That method forwards its arguments to the matching public Action field if
 * one is assigned. A callback whose field is unassigned does nothing. Subscribers set the fields
 * after construction, and the int pairs of OnError and OnInfo are passed through unchanged.
 */
using UnityEngine;
using System;

public class VideoCallbackListenerProxy : AndroidJavaProxy
{
    public Action onPrepared;
    public Action onCompletion;
    public Action onPreCompletion;
    public Action<int> onBufferingUpdate;
    public Action<int> onPlayPercent;
    public Action onSeekComplete;
    public Action<int, int> onError;
    public Action<int, int> onInfo;
    public Action<string> handleSQMEvent;
    public VideoCallbackListenerProxy() : base("com.migu.migumediaplayer.MGVideoCallbackListener"){}

    void OnPrepared()
    {
        if (onPrepared != null)
        {
            onPrepared();
        }   
    }

    void OnCompletion()
    {
        if (onCompletion != null)
        {
            onCompletion();
        }
    }

    void OnPreCompletion()
    {
        if (onPreCompletion != null)
        {
            onPreCompletion();
        }
    }

    void OnBufferingUpdate(int i)
    {
        if (onBufferingUpdate != null)
        {
            onBufferingUpdate(i);
        }
    }

    void OnPlayPercent(int i)
    {
        if (onPlayPercent != null)
        {
            onPlayPercent(i);
        }
    }

    void OnSeekComplete()
    {
        if (onSeekComplete != null)
        {
            onSeekComplete();
        }
    }

    void OnError(int i, int i1)
    {
        if (onError != null)
        {
            onError(i, i1);
        }
    }

    void OnInfo(int i, int i1)
    {
        if (onInfo != null)
        {
            onInfo(i, i1);
        }
    }

    void HandleSQMEvent(string str){
        if(handleSQMEvent != null){
            handleSQMEvent(str);
        }
    }
}

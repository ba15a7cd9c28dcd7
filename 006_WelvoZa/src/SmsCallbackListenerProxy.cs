using System;
using UnityEngine;

/// <summary>
/// Message sending callback java->c#
/// </summary>
public class SmsCallbackListenerProxy : AndroidJavaProxy
{
    private Action<string> callback;
    /// <summary>
    /// The base name must match the Java SmsCallbackListener interface, or the SMS send result is
    /// never delivered here.
    /// </summary>
    public SmsCallbackListenerProxy(Action<string> callback) : base("com.zalrero.migulogin.SmsCallbackListener")
    {
        this.callback = callback;
    }

    /// <summary>
    /// Message sending callback java->c#
    /// </summary>
    /// <param name="result">短信发送结果</param>
    public void OnSmsCallback(string result)
    {
        if (callback != null)
        {
            callback(result);
        }
    }
}

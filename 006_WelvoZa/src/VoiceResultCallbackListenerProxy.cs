/*
 * Relays voice search results from Java: OnGetVoiceResult forwards the success flag, the end flag,
 * the result text and the message to the constructor's delegate, and skips the call when that
 * delegate is null.
 */
using System;
using UnityEngine;


//Java回调C#语音搜索回调
public class VoiceResultCallbackListenerProxy : AndroidJavaProxy
{
    private Action<bool, bool, string, string> onVoiceResultCallback;

    public VoiceResultCallbackListenerProxy(Action<bool, bool, string, string> callback) : base("com.zalrero.lormeroVoice.VoiceResultCallbackListener")
    {
        onVoiceResultCallback = callback;

    }
    public void OnGetVoiceResult(bool isSuccess, bool isOver, string result, string message)
    {

        if (onVoiceResultCallback != null)
        {
            onVoiceResultCallback(isSuccess, isOver, result, message);
        }

    }
}

/*
 * Connects the Java voice recognizer to Unity. Init creates a callback proxy, initialises the Java
 * object with the current activity, registers the proxy with it, and subscribes to
 * "ON_GET_VOICE_RESULT". Results from Java go to OnVoiceResultCallback, which posts them as queued
 * VoiceResultMessage objects instead of calling subscribers directly. The message center later
 * delivers them to OnReceiveVoiceResultMessage, which passes them on to every callback added with
 * RegistVoiceMessage.
 */
using System;
using UnityEngine;
using IxvoRa.Class;
using DispatchMessageType = IxvoRa.Class.PostMessageType;

public class VoiceManager : SingletonMono<VoiceManager>
{

    /// <summary>
    /// Static, so the proxy object given to Java stays referenced from the C# side.
    /// </summary>
    static VoiceResultCallbackListenerProxy voiceResultCallbackListenerProxy;

    Action<bool, bool, string, string> OnGetVoiceMessage;

    public void Init()
    {
        voiceResultCallbackListenerProxy = new VoiceResultCallbackListenerProxy(OnVoiceResultCallback);
        Singleton<JavaObjectContainer>.Instance.LormeroVoice.Call("Init", Singleton<JavaObjectContainer>.Instance.CurrentActivity);
        Singleton<JavaObjectContainer>.Instance.LormeroVoice.Call("SetVoiceResultCallbackListener",voiceResultCallbackListenerProxy);
        SingletonMono<MessageCenter>.Instance.RegistMessage("ON_GET_VOICE_RESULT", OnReceiveVoiceResultMessage);
    }

    /// <summary>
    /// Only removes the message subscription. The Java listener and the registered callbacks stay
    /// in place.
    /// </summary>
    public void Release()
    {
        SingletonMono<MessageCenter>.Instance.UnRegistMessage("ON_GET_VOICE_RESULT", OnReceiveVoiceResultMessage);
    }

    public void StartRecord()
    {
        Singleton<JavaObjectContainer>.Instance.LormeroVoice.Call("StartRecord", Singleton<JavaObjectContainer>.Instance.CurrentActivity);
    }

    public void StopRecord()
    {
        Singleton<JavaObjectContainer>.Instance.LormeroVoice.Call("StopRecord");
    }

    //注册语音识别结果的回调
    public void RegistVoiceMessage(Action<bool,bool,string,string> onVoiceMessageCallback)
    {
        OnGetVoiceMessage += onVoiceMessageCallback;
    }

    public void UnRegistVoiceMessage(Action<bool,bool,string,string> onVoiceMessageCallback)
    {
        OnGetVoiceMessage -= onVoiceMessageCallback;
    }

    private void OnVoiceResultCallback(bool isSuccess, bool isOver, string callback, string message)
    {
        SingletonMono<MessageCenter>.Instance.DispatchMessage(new VoiceResultMessage(isSuccess, isOver, callback, message),
            DispatchMessageType.Queued);

    }

    /// <summary>
    /// Checks the message name before the as-cast and passes the fields on in the order isSuccess,
    /// isOver, result, message.
    /// </summary>
    private void OnReceiveVoiceResultMessage(AbstractMessage message)
    {
        if (message.messageName == "ON_GET_VOICE_RESULT")
        {
            VoiceResultMessage content = message as VoiceResultMessage;

            if (OnGetVoiceMessage != null)
            {
                OnGetVoiceMessage(content.isSuccess, content.isOver, content.result, content.message);
            }
        }
    }
}

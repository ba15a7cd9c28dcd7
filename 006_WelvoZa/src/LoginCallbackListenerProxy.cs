using System;
using UnityEngine;

/// <summary>
/// Login result 登陆结果
/// Java 通知 C# 函数
/// </summary>
public class LoginCallbackListenerProxy : AndroidJavaProxy
{
    private Action<string> callback;
    /// <summary>
    /// The base name must match the Java LoginCallbackListener interface, or the login result is
    /// never delivered here.
    /// </summary>
    public LoginCallbackListenerProxy(Action<string> callback) : base("com.zalrero.migulogin.LoginCallbackListener")
    {
        this.callback = callback;
    }

    /// <summary>
    /// Login result 登陆结果
    /// </summary>
    /// <param name="result">登陆结果</param>
    public void OnLoginCallback(string result)
    {
        if (callback != null)
        {
            callback(result);
        }
    }
}

/*
 * Java code calls OnAndroidCallBack with a type code and some text, and this proxy passes both to
 * the delegate given at construction, if there is one.
 */
using UnityEngine;
using System;

public class AndroidCallBack : AndroidJavaProxy
{
    private Action<int, string> callback;

    public AndroidCallBack(Action<int, string> callback) : base("com.mgpvr.migulogin.AndroidCallBack") 
    {
        this.callback = callback;
    }

    public void OnAndroidCallBack(int type,string content)
    {
        if (this.callback != null)
        {
            this.callback(type, content);
        }
    }
}

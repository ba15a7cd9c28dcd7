/*
 * Java code calls OnShareCallback with a success flag and a platform type, both passed as strings,
 * and this proxy forwards them to the supplied delegate when one is set.
 */
using UnityEngine;
using System;
public class ShareResultListener : AndroidJavaProxy
{
    private Action<string, string> callback;

    public ShareResultListener(Action<string, string> callback) : base("com.mgpvr.migulogin.ShareResultListener")
    {
        this.callback = callback;
    }

    public void OnShareCallback(string isSuccess, string platformType)
    {
        if (callback != null)
        {
            callback(isSuccess, platformType);
        }
    }

}

/*
 * Java code calls OnLoginCallback with a result text and a user info JSON string, and this proxy
 * passes both to the supplied delegate when one is set.
 */
using UnityEngine;
using System;
public class LoginSuccessListener : AndroidJavaProxy
{
    private Action<string, string> callback;

    public LoginSuccessListener(Action<string, string> callback) : base("com.mgpvr.migulogin.LoginSuccessListener")
    {
        this.callback = callback;
    }

    public void OnLoginCallback(string result,string userInfoJsonString)
    {
        if (callback!=null)
        {
            callback(result, userInfoJsonString);
        }
    }

}

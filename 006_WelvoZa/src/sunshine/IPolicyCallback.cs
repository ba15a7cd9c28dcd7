/*
 * Receives the Java policy query result and routes it onto the context captured by
 * SunshineSDK.requestPolicy. Because IPolicyCallback is an AndroidJavaProxy, Java calls onResult
 * by name with four arguments. Result code 2 goes straight to the app's callback; any other code
 * treats the message as a policy code for SunshineSDK.jumpToCanvas, which shows a popup.
 * requestPolicy must have run first, since it sets the context and callback used here, and each
 * step logs its own exceptions instead of throwing into Java.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Picker;
using Object = System.Object;

namespace sunshine
{
	public class IPolicyCallback: AndroidJavaProxy
  {
    /// <summary>
    /// Binds the proxy to the Java callback interface named here; requestPolicy creates the
    /// instance and hands it to the Java query.
    /// </summary>
    internal IPolicyCallback() : base(new AndroidJavaClass("com.migu.sdk.api.CallBack$IPolicyCallback"))
    {

    }

    public void onResult(int resultCode, String statusCode, String message,Boolean redFlagOpen)
    {
      Debug.Log("resultCode="+ resultCode + ",statusCode="+statusCode+ ",message="+ message);
      try
      {
        if (resultCode == 2)
        {
          // Only resultCode, statusCode and message are passed on by ThreadCallAppBack;
          // redFlagOpen is stored but not forwarded.
          PolicyCallBackBean mPolicyCallBackBean = new PolicyCallBackBean();
          mPolicyCallBackBean.resultCode = resultCode;
          mPolicyCallBackBean.statusCode = statusCode;
          mPolicyCallBackBean.message = message;
          mPolicyCallBackBean.redFlagOpen = redFlagOpen;
          // Send blocks until the delegate has run on the captured context, so the bean is
          // consumed before onResult returns to Java.
          SunshineSDK.SDK.mSynchronizationContext.Send(ThreadCallAppBack, mPolicyCallBackBean);
        }
        else
        {
          SunshineSDK.SDK.mSynchronizationContext.Send(ThreadCallBack, message);
        }

      }
      catch (Exception e)
      {
        Debug.Log("IPolicyCallback Exception=" + e.Message);
      }
    }


    public void ThreadCallBack(Object state)
    {
      try
      {
        // state is the message string passed by onResult; jumpToCanvas chooses the popup from it.
        SunshineSDK.SDK.jumpToCanvas((String)state);
      }
      catch (Exception e)
      {
        Debug.Log("ThreadCallBack Exception=" + e.Message);
      }
    }



    public void ThreadCallAppBack(Object state)
    {
      try
      {
        PolicyCallBackBean mPolicyCallBackBean = (PolicyCallBackBean)state;
        SunshineSDK.SDK.payAppCallback.onResult(mPolicyCallBackBean.resultCode, mPolicyCallBackBean.statusCode, mPolicyCallBackBean.message);
      }
      catch (Exception e)
      {
        Debug.Log("ThreadCallAppBack Exception=" + e.Message);
      }
    }
  }
}

/*
 * Holds the state for a policy request and turns its result into a popup. A caller first runs
 * requestPolicy, which stores the app callback, parent object, SDK type and synchronization
 * context on the shared singleton and starts the Java query with an IPolicyCallback proxy. When
 * Java answers, the proxy either calls the app callback directly or calls jumpToCanvas.
 * jumpToCanvas picks a prefab from the SDK type and policy code, parents it under FatherObject and
 * calls initCache on its PolicyBaseScript. Codes without a prefab go back to the app as result
 * code 2 with status CT1001.
 */
using System;
using System.Threading;

using UnityEngine;
using UnityEngine.UI;
using Picker;

namespace sunshine
{
  public class SunshineSDK
  {
    public void Update()
    {
    }
    public const String SDK_UNITY_VERSION = "tel-5.8.6";
    /// <summary>
    /// Set by the field initializer, so it records whichever thread first reads SDK and builds the
    /// singleton.
    /// </summary>
    public int mainThreadId = Thread.CurrentThread.ManagedThreadId;
    private static SunshineSDK sdk;
    public static SunshineSDK SDK
    {
      get
      {
        // Created lazily on first access; IPolicyCallback and jumpToCanvas read the fields that
        // requestPolicy stores on this one instance.
        if (sdk == null)
        {
          sdk = new SunshineSDK();
        }
        return sdk;
      }
    }

    public String payPrice ;
    /// <summary>
    /// 底栏弹出框
    /// </summary>
    public static UnityEngine.GameObject Messagebox;
    /// <summary>
    /// 底栏弹出框父挂载
    /// </summary>
    public static UnityEngine.GameObject FatherObject;

    public AndroidJavaObject payContext;

    public String payCpparam;

    public String payReservedParam;

    /// <summary>
    /// Receives both direct code-2 results from Java and unmatched policy codes from jumpToCanvas.
    /// </summary>
    public AppSunshineCallback payAppCallback;

    public SynchronizationContext mSynchronizationContext;

    /// <summary>
    /// A value of 1 selects the PrefabTel popups in jumpToCanvas; any other value selects PrefabVR.
    /// </summary>
    public int mSdkType;
    public void requestPolicy(
      AndroidJavaObject context, AndroidJavaObject commonInfo, 
      AndroidJavaObject payInfos, String cpparam, String reservedParam, AppSunshineCallback appCallback, 
      UnityEngine.GameObject mFatherObj,int sdkType)
    {
      Debug.Log("SDK_UNITY_VERSION=" + SunshineSDK.SDK_UNITY_VERSION);
      Debug.Log("mainThreadId="+ mainThreadId);
      try
      {
        // Captured on the calling thread so IPolicyCallback can Send results back to it; with no
        // current context, a plain SynchronizationContext runs Send on the caller's thread.
        this.mSynchronizationContext = SynchronizationContext.Current;
        if (this.mSynchronizationContext == null)
        {
          this.mSynchronizationContext = new SynchronizationContext();
        }
        this.payContext = context;
        FatherObject = mFatherObj;
        // If commonInfo is null or getPrice fails, the catch below skips the query entirely and no
        // callback ever arrives.
        this.payPrice = commonInfo.Call<String>("getPrice");
        this.payCpparam = cpparam;
        this.payReservedParam = reservedParam;
        this.payAppCallback = appCallback;
        this.mSdkType = sdkType;
        Debug.Log("S111 requestPolicy payPrice=" + this.payPrice);

        // The proxy must exist before the static call so Java has an object to answer through; the
        // result arrives later in IPolicyCallback.onResult.
        IPolicyCallback policyCallback = new IPolicyCallback();
        AndroidJavaClass clsSunshine = new AndroidJavaClass("com.migu.sdk.api.MiguSdk");
        clsSunshine.CallStatic("queryPolicyForVR", context, commonInfo, payInfos, policyCallback);
      }
      catch (Exception e)
      {
        Debug.Log("requestPolicy Exception=" + e.Message);
      }

    }

    /// <summary>
    /// Last policy code received; each jumpToCanvas call overwrites it.
    /// </summary>
    public String policy;
    public void jumpToCanvas(String message)
    {
      Debug.Log("jumpToCanvas=" + message);
      try
      {
        this.policy = message;
        // Codes 8 and 6 share one prefab. For example, sdkType 1 with message "6" loads
        // Prefab/PrefabTel/TelPolicy8, and sdkType 0 with "6" loads Prefab/PrefabVR/Policy8.
        if (1 == this.mSdkType)
        {
          // Putting the literal first means a null message matches no branch and falls through to
          // the app callback.
          if ("1".Equals(this.policy))
          {
            // Instantiated at the parent's world position and rotation; SetParent keeps that world
            // pose by default, so Tel popups are not re-centred.
            SunshineSDK.Messagebox = (GameObject)GameObject.Instantiate(Resources.Load("Prefab/PrefabTel/TelPolicy1"), FatherObject.transform.position, FatherObject.transform.rotation);
            if (SunshineSDK.Messagebox == null)
            {
              Debug.Log("Messagebox null");
            }

            SunshineSDK.Messagebox.transform.SetParent(FatherObject.transform);
            SunshineSDK.Messagebox.SetActive(true);
            // initCache runs after SetActive, on the newly activated instance, so the prefab must
            // carry a PolicyBaseScript.
            SunshineSDK.Messagebox.GetComponent<PolicyBaseScript>().initCache();
          }
          else if ("2".Equals(this.policy))
          {
            SunshineSDK.Messagebox = (GameObject)GameObject.Instantiate(Resources.Load("Prefab/PrefabTel/TelPolicy2"), FatherObject.transform.position, FatherObject.transform.rotation);
            if (SunshineSDK.Messagebox == null)
            {
              Debug.Log("Messagebox null");
            }

            SunshineSDK.Messagebox.transform.SetParent(FatherObject.transform);
            SunshineSDK.Messagebox.SetActive(true);
            SunshineSDK.Messagebox.GetComponent<PolicyBaseScript>().initCache();
          }
          else if ("8".Equals(this.policy) || "6".Equals(this.policy))
          {

            SunshineSDK.Messagebox = (GameObject)GameObject.Instantiate(Resources.Load("Prefab/PrefabTel/TelPolicy8"), FatherObject.transform.position, FatherObject.transform.rotation);
            if (SunshineSDK.Messagebox == null)
            {
              Debug.Log("Messagebox null");
            }

            SunshineSDK.Messagebox.transform.SetParent(FatherObject.transform);
            SunshineSDK.Messagebox.SetActive(true);
            SunshineSDK.Messagebox.GetComponent<PolicyBaseScript>().initCache();
          }
          else
          {
            // Any other code reaches the app as result code 2 with status CT1001 and the code as
            // the message, the same shape as a direct code-2 result.
            payAppCallback.onResult(2, "CT1001", this.policy);
          }
        }
        else
        {
          if ("1".Equals(this.policy))
          {
            SunshineSDK.Messagebox = (GameObject)GameObject.Instantiate(Resources.Load("Prefab/PrefabVR/Policy1"), FatherObject.transform.position, FatherObject.transform.rotation);
            if (SunshineSDK.Messagebox == null)
            {
              Debug.Log("Messagebox null");
            }

            SunshineSDK.Messagebox.transform.SetParent(FatherObject.transform);
            // Unlike the Tel branch, VR popups are moved to the parent's local origin at unit
            // scale after parenting, replacing the world pose kept by SetParent.
            SunshineSDK.Messagebox.transform.localPosition = Vector3.zero;
            SunshineSDK.Messagebox.transform.localScale = Vector3.one;
            SunshineSDK.Messagebox.SetActive(true);
            SunshineSDK.Messagebox.GetComponent<PolicyBaseScript>().initCache();
          }
          else if ("2".Equals(this.policy))
          {
            SunshineSDK.Messagebox = (GameObject)GameObject.Instantiate(Resources.Load("Prefab/PrefabVR/Policy2"), FatherObject.transform.position, FatherObject.transform.rotation);
            if (SunshineSDK.Messagebox == null)
            {
              Debug.Log("Messagebox null");
            }

            SunshineSDK.Messagebox.transform.SetParent(FatherObject.transform);
            SunshineSDK.Messagebox.transform.localPosition = Vector3.zero;
            SunshineSDK.Messagebox.transform.localScale = Vector3.one;
            SunshineSDK.Messagebox.SetActive(true);
            SunshineSDK.Messagebox.GetComponent<PolicyBaseScript>().initCache();
          }
          else if ("8".Equals(this.policy) || "6".Equals(this.policy))
          {

            SunshineSDK.Messagebox = (GameObject)GameObject.Instantiate(Resources.Load("Prefab/PrefabVR/Policy8"), FatherObject.transform.position, FatherObject.transform.rotation);
            if (SunshineSDK.Messagebox == null)
            {
              Debug.Log("Messagebox null");
            }

            SunshineSDK.Messagebox.transform.SetParent(FatherObject.transform);
            SunshineSDK.Messagebox.transform.localPosition = Vector3.zero;
            SunshineSDK.Messagebox.transform.localScale = Vector3.one;
            SunshineSDK.Messagebox.SetActive(true);
            SunshineSDK.Messagebox.GetComponent<PolicyBaseScript>().initCache();
          }
          else
          {
            // Same fallback as the Tel branch for codes with no VR prefab.
            payAppCallback.onResult(2, "CT1001", this.policy);
          }
        }

      }
      catch (Exception e)
      {
        // Exceptions are logged and not passed back to IPolicyCallback, so a failed prefab load or
        // an unset FatherObject shows no popup.
        Debug.Log("jumpToCanvas Exception=" + e.Message);
      }
    }
  }
}

/*
 * Holds lazily created handles to the app's Java classes and objects on Android, so each one is
 * looked up once and then reused through its property. Each getter builds its handle on first read
 * and caches it in the matching field. Handles taken from a static field or getInstance refer to
 * an object that already exists on the Java side, while those built with new AndroidJavaObject
 * create a fresh Java instance. OpenNewActivity uses the cached current activity to start another
 * activity with string extras.
 */
using UnityEngine;
using IxvoRa.Class;

public class JavaObjectContainer : Singleton<JavaObjectContainer> {
	private AndroidJavaObject currentActivity;
	private AndroidJavaObject loginObject;
	private AndroidJavaObject lormeRoApplicationObj;
	private AndroidJavaClass loginClass;
	private AndroidJavaObject encryptObject;
	private AndroidJavaClass rsaClass;
	private AndroidJavaClass commonUtils;
	private AndroidJavaClass broadcastRegisterManager;
	private AndroidJavaClass mp4Downloader;
	private AndroidJavaClass statistic;
	private AndroidJavaClass mgPlayer;
	private AndroidJavaObject lormeroVoice;
	private AndroidJavaObject drmBroadCast;
	private AndroidJavaClass androidUiLogin;





	public AndroidJavaObject CurrentActivity
	{
		get
		{
			// The activity is read once from UnityPlayer's static currentActivity and then reused
			// for every later call.
			if(currentActivity == null)
			{
				AndroidJavaClass _jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				currentActivity = _jc.GetStatic<AndroidJavaObject>("currentActivity");
			}
			return currentActivity;
		}
	}
	public AndroidJavaObject LoginObject
	{
		get
		{
			if(loginObject == null)
			{
				// Runs the Java class's no-argument constructor, so this container owns its own
				// instance.
				loginObject = new AndroidJavaObject("com.zalrero.migulogin.LormeroLogin");
			}
			return loginObject;
		}
	}
	public AndroidJavaObject LormeRoApplicationObj
	{
		get
		{
			if(lormeRoApplicationObj == null)
			{
				AndroidJavaClass _jc = new AndroidJavaClass("com.zalrero.migulogin.LormeRoApplication");
				// Reads a static field, so this is the Java side's existing application object.
				lormeRoApplicationObj = _jc.GetStatic<AndroidJavaObject>("lormeRoApplication");
			}
			return lormeRoApplicationObj;
		}
	}
	public AndroidJavaClass LoginClass
	{
		get
		{
			if(loginClass == null)
			{
				// Same Java class as LoginObject, held as a class handle for static calls.
				loginClass = new AndroidJavaClass("com.zalrero.migulogin.LormeroLogin");
			}
			return loginClass;
		}
	}
	public AndroidJavaObject EncryptObject
	{
		get
		{
			if(encryptObject == null)
			{
				// A new Java instance, created on first use.
				encryptObject = new AndroidJavaObject("com.zalrero.jalreliaencrypt.JalreLiaEncrypt");
			}
			return encryptObject;
		}
	}
	public AndroidJavaClass RSAClass
	{
		get
		{
			if(rsaClass == null)
			{
				rsaClass = new AndroidJavaClass("com.zalrero.migulogin.RSA");
			}
			return rsaClass;
		}
	}
	public AndroidJavaClass CommonUtils
	{
		get
		{
			if(commonUtils == null)
			{
				commonUtils = new AndroidJavaClass("com.zalrero.miguutils.CommonUtils");
			}
			return commonUtils;
		}
	}
	public AndroidJavaClass BroadcastRegisterManager
	{
		get
		{
			if(broadcastRegisterManager == null)
			{
				broadcastRegisterManager = new AndroidJavaClass("com.zalrero.migureceiver.BroadcastRegisterManager");
			}
			return broadcastRegisterManager;
		}
	}
	public AndroidJavaClass Mp4Downloader
	{
		get
		{
			if(mp4Downloader == null)
			{
				mp4Downloader = new AndroidJavaClass("com.zalrero.miguutils.Mp4Downloader");
			}
			return mp4Downloader;
		}
	}
	public AndroidJavaClass Statistic
	{
		get
		{
			if(statistic == null)
			{
				statistic = new AndroidJavaClass("com.zalrero.lormeroStatistics.Statistics");
			}
			return statistic;
		}
	}
	public AndroidJavaClass MGPlayer
	{
		get
		{
			if(mgPlayer == null)
			{
				mgPlayer = new AndroidJavaClass("com.lormero.migumediaplayer.MGPlayer");
			}
			return mgPlayer;
		}
	}


	public AndroidJavaObject LormeroVoice
	{
		get
		{
			if(lormeroVoice==null)
			{
				AndroidJavaClass _jc = new AndroidJavaClass("com.zalrero.lormeroVoice.LormeroVoice");
				// Obtained through the class's static getInstance, so it is the instance the Java
				// side shares.
				lormeroVoice = _jc.CallStatic<AndroidJavaObject>("getInstance");
			}
			return lormeroVoice;
		}
	}

	public AndroidJavaObject DrmBroadCast
	{
		get
		{
			if (drmBroadCast == null)
			{
				// Constructed here, so this is a separate receiver instance owned by the
				// container.
				drmBroadCast = new AndroidJavaObject("com.zalrero.lormeroDrmBroadcastReceiver.DRMBroadcastReceiver");
			}
			return drmBroadCast;
		}
	}
	public AndroidJavaClass AndroidUiLogin
	{
		get
		{
			if(androidUiLogin==null)
			{
				androidUiLogin = new AndroidJavaClass("com.zalrero.miguloginui.common.LormeroLoginSpUtils");
			}
			return androidUiLogin;
		}
	}

	/// <summary>
	/// Second group of cached class handles, each filled on first read by its property below.
	/// </summary>
	private AndroidJavaClass lormeroLanmetoUnityHelper;
	private AndroidJavaClass lormeroBrightnessUtil;
	private AndroidJavaClass lormeroDeviceUtil;
	private AndroidJavaClass lormeroStatusBarUtils;
	private AndroidJavaClass payments;

	public AndroidJavaClass LormeroLanmetoUnityHelper
	{
		get
		{
			if(lormeroLanmetoUnityHelper == null)
			{
				lormeroLanmetoUnityHelper = new AndroidJavaClass("com.mgpvr.miguloginui.common.LormeroLanmetoUnityHelper");
			}
			return lormeroLanmetoUnityHelper;
		}
	}
	public AndroidJavaClass LormeroBrightnessUtil
	{
		get
		{
			if(lormeroBrightnessUtil == null)
			{
				lormeroBrightnessUtil = new AndroidJavaClass("com.mgpvr.miguloginui.common.LormeroBrightnessUtil");
			}
			return lormeroBrightnessUtil;
		}
	}
	public AndroidJavaClass LormeroDeviceUtil
	{
		get
		{
			if(lormeroDeviceUtil == null)
			{
				lormeroDeviceUtil = new AndroidJavaClass("com.mgpvr.miguloginui.common.LormeroDeviceUtil");
			}
			return lormeroDeviceUtil;
		}
	}
	public AndroidJavaClass LormeroStatusBarUtils
	{
		get
		{
			if(lormeroStatusBarUtils == null)
			{
				lormeroStatusBarUtils = new AndroidJavaClass("com.mgpvr.miguloginui.common.LormeroStatusBarUtils");
			}
			return lormeroStatusBarUtils;
		}
	}
	public AndroidJavaClass Payments
	{
		get
		{
			if(payments == null)
			{
				payments = new AndroidJavaClass("com.mgpvr.payments.Payments");
			}
			return payments;
		}
	}

	/// <summary>
	/// Starts the named activity of the app, each entry of extras passed as a string extra.
	/// </summary>
	public void OpenNewActivity(string className, System.Collections.Generic.Dictionary<string, object> extras)
	{
		AndroidJavaObject intent = new AndroidJavaObject("android.content.Intent");
		// The Context overload of setClassName resolves the class inside this app's package; the
		// returned Intent is ignored.
		intent.Call<AndroidJavaObject>("setClassName", CurrentActivity, className);
		if (extras != null)
		{
			foreach (var pair in extras)
			{
				// Each value is sent as a string through ToString, and a null value is passed as
				// null.
				intent.Call<AndroidJavaObject>("putExtra", pair.Key, pair.Value == null ? null : pair.Value.ToString());
			}
		}
		// Starts the activity from the cached current activity.
		CurrentActivity.Call("startActivity", intent);
	}

}

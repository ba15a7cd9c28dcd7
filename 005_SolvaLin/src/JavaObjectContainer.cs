/*
 * Creates the JNI handles the C# side uses to reach Android Java code, and caches each one. Every
 * property checks its backing field, builds the handle on first read and returns the same handle
 * afterwards. As a result, each Java constructor, static-field read or getInstance call runs once
 * per container instance, unless it returned null. AndroidJavaClass properties give access to
 * static members of a Java class. AndroidJavaObject properties wrap a Java instance that is either
 * newly constructed or read from a static field or factory method.
 */
using IxvoRa.Class;
using UnityEngine;

namespace SolvaLin
{
    public class JavaObjectContainer : Singleton<JavaObjectContainer>
    {
        // ReSharper disable InconsistentNaming
        AndroidJavaObject _currentActivity;
        /// <summary>
        /// Each backing field is filled by its property on first read and never cleared here.
        /// </summary>
        AndroidJavaObject _loginObject;
        AndroidJavaObject _lormeRoApplicationObj;
        AndroidJavaClass _loginClass;
        AndroidJavaObject _encryptObject;
        AndroidJavaClass _RSAClass;
        AndroidJavaClass _commonUtils;
        AndroidJavaClass _broadcastRegisterManager;
        AndroidJavaClass _mp4Downloader;
        AndroidJavaClass _statistic;
        AndroidJavaClass _mgPlayer;
        AndroidJavaObject _lormeroVoice;
        AndroidJavaObject _drmBroadCast;
        AndroidJavaClass _androidUiLogin;
        AndroidJavaClass _lormeroLanmetoUnityHelper;
        AndroidJavaClass _aliypayHelper;

        /// <summary>
        /// Reads UnityPlayer's static currentActivity field. If that read returns null, nothing is
        /// cached and the lookup runs again on the next read.
        /// </summary>
        public AndroidJavaObject CurrentActivity
        {
            get
            {
                if (_currentActivity == null)
                {
                    // The class handle is local and only used for this single static-field read.
                    var currentPlayerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                    _currentActivity = currentPlayerClass.GetStatic<AndroidJavaObject>("currentActivity");
                }
                return _currentActivity;
            }
        }

        /// <summary>
        /// Creates a new Java login object with its no-argument constructor. LoginClass wraps the
        /// same Java class for static calls.
        /// </summary>
        public AndroidJavaObject LoginObject
        {
            get
            {
                if (_loginObject == null)
                {
                    _loginObject = new AndroidJavaObject("com.mgpvr.migulogin.LormeroLogin");
                }
                return _loginObject;
            }
        }

        /// <summary>
        /// Takes the object stored in a static field of the application Java class instead of
        /// constructing one.
        /// </summary>
        public AndroidJavaObject LormeRoApplicationObj
        {
            get
            {
                if (_lormeRoApplicationObj == null)
                {
                    var applicationClass = new AndroidJavaClass("com.mgpvr.migulogin.LormeRoApplication");
                    _lormeRoApplicationObj = applicationClass.GetStatic<AndroidJavaObject>("lormeRoApplication");
                }
                return _lormeRoApplicationObj;
            }
        }

        /// <summary>
        /// Same Java class name as LoginObject, but only for static members.
        /// </summary>
        public AndroidJavaClass LoginClass
        {
            get
            {
                if (_loginClass == null)
                {
                    _loginClass = new AndroidJavaClass("com.mgpvr.migulogin.LormeroLogin");
                }
                return _loginClass;
            }
        }

        /// <summary>
        /// Created with the Java no-argument constructor on first read.
        /// </summary>
        public AndroidJavaObject EncryptObject
        {
            get
            {
                if (_encryptObject == null)
                {
                    _encryptObject = new AndroidJavaObject("com.mgpvr.jalreliaencrypt.JalreLiaEncrypt");
                }
                return _encryptObject;
            }
        }

        /// <summary>
        /// Static-only handle; no Java instance is created.
        /// </summary>
        public AndroidJavaClass RSAClass
        {
            get
            {
                if (_RSAClass == null)
                {
                    _RSAClass = new AndroidJavaClass("com.mgpvr.migulogin.RSA");
                }
                return _RSAClass;
            }
        }

        /// <summary>
        /// Static-only handle to a Java utility class.
        /// </summary>
        public AndroidJavaClass CommonUtils
        {
            get
            {
                if (_commonUtils == null)
                {
                    _commonUtils = new AndroidJavaClass("com.mgpvr.miguutils.CommonUtils");
                }
                return _commonUtils;
            }
        }

        /// <summary>
        /// Static-only handle; nothing is registered just by reading it.
        /// </summary>
        public AndroidJavaClass BroadcastRegisterManager
        {
            get
            {
                if (_broadcastRegisterManager == null)
                {
                    _broadcastRegisterManager = new AndroidJavaClass("com.mgpvr.migureceiver.BroadcastRegisterManager");
                }
                return _broadcastRegisterManager;
            }
        }

        /// <summary>
        /// Static-only handle to the Java downloader class.
        /// </summary>
        public AndroidJavaClass Mp4Downloader
        {
            get
            {
                if (_mp4Downloader == null)
                {
                    _mp4Downloader = new AndroidJavaClass("com.mgpvr.miguutils.Mp4Downloader");
                }
                return _mp4Downloader;
            }
        }

        /// <summary>
        /// Static handle that StatisticAdapterForAndroid uses for every report: logQualityEvent,
        /// logCustomEvent, logUserLogin, logUserLogout and logCM.
        /// </summary>
        public AndroidJavaClass Statistic
        {
            get
            {
                if (_statistic == null)
                {
                    _statistic = new AndroidJavaClass("com.mgpvr.lormeroStatistics.Statistics");
                }
                return _statistic;
            }
        }

        /// <summary>
        /// Static-only handle to the Java player class.
        /// </summary>
        public AndroidJavaClass MGPlayer
        {
            get
            {
                if (_mgPlayer == null)
                {
                    _mgPlayer = new AndroidJavaClass("com.lormero.migumediaplayer.MGPlayer");
                }
                return _mgPlayer;
            }
        }

        /// <summary>
        /// Comes from the Java class's static getInstance, so it shares the Java-side instance
        /// rather than creating another.
        /// </summary>
        public AndroidJavaObject LormeroVoice
        {
            get
            {
                if (_lormeroVoice == null)
                {
                    var voiceClass = new AndroidJavaClass("com.mgpvr.lormeroVoice.LormeroVoice");
                    _lormeroVoice = voiceClass.CallStatic<AndroidJavaObject>("getInstance");
                }
                return _lormeroVoice;
            }
        }

        /// <summary>
        /// Only constructs the Java receiver object; nothing here registers it.
        /// </summary>
        public AndroidJavaObject DrmBroadCast
        {
            get
            {
                if (_drmBroadCast == null)
                {
                    _drmBroadCast = new AndroidJavaObject("com.mgpvr.lormeroDrmBroadcastReceiver.DRMBroadcastReceiver");
                }
                return _drmBroadCast;
            }
        }

        /// <summary>
        /// Static-only handle to a Java login UI helper class.
        /// </summary>
        public AndroidJavaClass AndroidUiLogin
        {
            get
            {
                if (_androidUiLogin == null)
                {
                    _androidUiLogin = new AndroidJavaClass("com.mgpvr.miguloginui.common.LormeroLoginSpUtils");
                }
                return _androidUiLogin;
            }
        }

        /// <summary>
        /// Static-only handle to a Java helper class.
        /// </summary>
        public AndroidJavaClass LormeroLanmetoUnityHelper
        {
            get
            {
                if (_lormeroLanmetoUnityHelper == null)
                {
                    _lormeroLanmetoUnityHelper = new AndroidJavaClass("com.mgpvr.miguloginui.common.LormeroLanmetoUnityHelper");
                }
                return _lormeroLanmetoUnityHelper;
            }
        }

        /// <summary>
        /// Static-only handle to the Java payment class.
        /// </summary>
        public AndroidJavaClass AliypayHelper
        {
            get
            {
                if (_aliypayHelper == null)
                {
                    _aliypayHelper = new AndroidJavaClass("com.mgpvr.alipay.Alipay");
                }
                return _aliypayHelper;
            }
        }
    }
}

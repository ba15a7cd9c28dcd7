/*
 * Starts the app's global services in two stages. Awake enables logging, creates the input
 * singletons and Loom, and keeps this object across scene loads. Start initializes the SDK and
 * window manager and subscribes ReadyInit to the splash animation's LogoDone event. After the
 * splash, Init fills the request data setting from build constants, enables crash reporting,
 * creates the remaining managers, handles a pending deep link and fetches search package ids with
 * retries. ReadyInit then observes toast notifications.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ZalteRia;
using IxvoRa.Method;
using LorroLin;
using IxvoRa.Class;
using WelvoZa;
using CyriNia;
using IxvoRa.Json;
using MGPLogLevel = LorroLin.IXTALORLogLevel;
using MGPLogHeaderLevel = LorroLin.IXTALORLogHeaderLevel;

public class ApplicationInit : MonoBehaviour
{
    /// <summary>
    /// When null, Start wires nothing to LogoDone, and no other code in this class calls ReadyInit,
    /// so Init never runs from this class.
    /// </summary>
    public SplashAnimation sa;
    public static bool isPlayedSplash;

    public static Transform UIroot
    {
        get
        {
            // GameObject.Find searches active objects by name on every access; with no active
            // UICanvas it returns null and reading transform throws.
            return GameObject.Find("UICanvas").transform;
        }
    }

    public static Transform DialogRoot
    {
        get
        {
            return GameObject.Find("DialogCanvas").transform;
        }
    }

    private void Awake()
    {
        // Awake runs before any Start, so logging and the input singletons exist before Start and
        // the splash callback.
        InitRequired();
    }

    void Start()
    {
        if (sa) // Running with the logo sequence (LogoControl prefab)
            sa.LogoDone += ReadyInit;
        ZalteRia.Info.InitSDK(APPType.VRMarket, MGVRRouter.GetCurrentVREnviroment());
        Singleton<WindowManager>.Instance.Init(UIroot);
    }

    //启动生命周期：闪屏结束前，初始化必须组件；闪屏后（闪屏开始前数据，闪屏开始后处理）
    private void ReadyInit()
    {
        // Second startup stage: Init completes before the toast observer is registered and before
        // the user guide check runs.
        Init();
        SingletonSuperMono<NotificationCenter>.Instance.AddObsever("pop_toast_tips", PopToastTips);
        SingletonSuperMono<UserGuideManager>.Instance.CanOpenGuideOperation();
    }

    private void InitRequired()
    {
        Debug.unityLogger.logEnabled = true;
        MGPLogger.SetLogLevel(MGPLogLevel.Debug);
        MGPLogger.SetLogHeaderLevel(MGPLogHeaderLevel.Debug);
        MGVRRouter.SetLogEnable(true);
        MGVRRouter.SetAnalyticLogEnable(true);
        SingletonSuperMono<InputAdaptor>.Create();
        SingletonSuperMono<InputManager>.Create();
        Loom.Initialize();
        // Keeps this object, and with it the LogoDone and toast subscriptions, alive across scene
        // loads.
        DontDestroyOnLoad(gameObject);
        MGPLogger.LogInfo("Appliaction init required components");
    }

    private void Init()
    {
        // Runs first, so the request data setting holds the build constants before the routers and
        // managers below start.
        InitRequestDll();
        // Debug mode and automatic reports limited to exceptions are configured before the
        // exception handler is enabled.
        BuglyAgent.ConfigDebugMode(true);
        BuglyAgent.ConfigAutoReportLogLevel(LogSeverity.LogException);

        // 初始化Bugly
        BuglyAgent.EnableExceptionHandler();

        MGPLogger.LogInfo("Appliaction init started!");
        SingletonSuperMono<ISceneManager>.Create();
        CyriNia.Info.enableLog(false);
        SingletonSuperMono<DialogManager>.Instance.Init(DialogRoot);
        SingletonSuperMono<TipsTexture>.Instance.ReadyGetSubscriptsData(null);
        SingletonSuperMono<ScreenChangeManager>.Create();
        SingletonSuperMono<SQLManager>.Create();
        SingletonSuperMono<SQLManager>.Instance.InitSQL();
        SingletonSuperMono<AccountManager>.Create();
        Singleton<MGVRRouter>.Instance.RegisterInit();
        InitDeeplinkAction();
        SingletonSuperMono<ShareManager>.Create();
        SDKEnvironment.Instance.Init();
        Singleton<BusinessManager>.Instance.Init();
        Singleton<RouteAction>.Instance.Init();
        // Starts the asynchronous package id fetch; with 3, up to four requests are made before it
        // gives up.
        GetSearchPkglds(3);
        MGPLogger.LogInfo("Appliaction init finished!");
    }

    private void InitRequestDll()
    {
        ZalteRia.Info.InitSDK(APPType.VRMarket, MGVRRouter.GetCurrentVREnviroment());
        // Each line fetches CurrentDataSetting() again and copies one GlobalConstant value onto
        // it; APP_VERSION_CODE becomes a string by concatenation with an empty string.
        Singleton<ClassFactory>.Instance.dataSetting.CurrentDataSetting().APP_ID = GlobalConstant.APP_ID;
        Singleton<ClassFactory>.Instance.dataSetting.CurrentDataSetting().APP_NAME = GlobalConstant.APP_NAME;
        Singleton<ClassFactory>.Instance.dataSetting.CurrentDataSetting().TerminalId = GlobalConstant.TerminalId;
        Singleton<ClassFactory>.Instance.dataSetting.CurrentDataSetting().CHANNEL = GlobalConstant.CHANNEL;
        Singleton<ClassFactory>.Instance.dataSetting.CurrentDataSetting().SDKCEId = GlobalConstant.SDKCEId;
        Singleton<ClassFactory>.Instance.dataSetting.CurrentDataSetting().CLIEND_ID = GlobalConstant.CLIEND_ID;
        Singleton<ClassFactory>.Instance.dataSetting.CurrentDataSetting().APP_VERSION_CODE = GlobalConstant.APP_VERSION_CODE + "";
        Singleton<ClassFactory>.Instance.dataSetting.CurrentDataSetting().APP_VERSION = GlobalConstant.APP_VERSION;
        Singleton<ClassFactory>.Instance.dataSetting.CurrentDataSetting().X_UP_CLIENT_CHANNEL_ID = GlobalConstant.X_UP_CLIENT_CHANNEL_ID;
        Singleton<ClassFactory>.Instance.dataSetting.CurrentDataSetting().UIC_PLATFORM = "0024";
        Singleton<ClassFactory>.Instance.dataSetting.CurrentDataSetting().PACKID = GlobalConstant.PACKID;
        Singleton<ClassFactory>.Instance.dataSetting.CurrentDataSetting().PACKIDS_SINGLEORDER = GlobalConstant.PACKIDS_SINGLEORDER;
        Singleton<ClassFactory>.Instance.dataSetting.CurrentDataSetting().GoodsType = GlobalConstant.GoodsType;
        Singleton<ClassFactory>.Instance.dataSetting.CurrentDataSetting().FinishOrderUri = "mgpvr4phone://mgpvr4phone_aliypay";
    }
    
    /// <summary>
    /// 弹出Toast
    /// </summary>
    /// <param name="message"></param>
    private void PopToastTips(AbstractNotificationMessage message)
    {
        // Acts only on messages named pop_toast_tips, then reads the text and display time from
        // the PopToastTipsMessage cast.
        if (message.messageName == "pop_toast_tips")
        {
            PopToastTipsMessage popTips = message as PopToastTipsMessage;
            Toast.Instance.ShowToast(popTips.text, popTips.time);
        }
    }

    /// <summary>
    /// 通知跳转桌面播放记录
    /// </summary>
    /// <param name="info"></param>
    private void VideoHistorySkip(string info)
    {
        // CurrTime must be integer text: int.Parse throws on null or non-numeric values, so a
        // malformed record stops before Save.
        VideoHistoryInfo videoHistory = Singleton<JsonObjectSerializer>.Instance.Deserialize<VideoHistoryInfo>(info);
        VideoSourceAdapter.Create()
        .SetAssetId(videoHistory.MId)
        .SetContId(videoHistory.ContId)
        .SetName(videoHistory.ContName)
        .SetSeekTime(int.Parse(videoHistory.CurrTime))
        .Save();
    }

    /// <summary>
    /// 跳转视频收藏
    /// </summary>
    /// <param name="info"></param>
    private void VideoFavoritesSkip(string info)
    {
        VideoSourceAdapter.Create().SetContId(info).Save();
    }

    private void OnDestroy()
    {
        SingletonSuperMono<NotificationCenter>.Instance?.RemoveObsever("pop_toast_tips", PopToastTips);
        if (sa)
            sa.LogoDone -= ReadyInit;
    }

    private void OnApplicationQuit()
    {
        Singleton<MGVRRouter>.Instance.OnApplicationQuit();
    }
    
    public void GetSearchPkglds(int retryCount)
    {
        // 获取搜索业务模型包
        MobileRequest.GetSearchPkglds((model)=> 
        {
            // A null model leaves PACKID and LeGaoPackid untouched; an empty list sets both to
            // empty strings.
            if (model != null)
            {
                List<string> ids = new List < string > ();
                List<string> leGaoIds = new List<string>();

                foreach (ProductPackageModel proPackageModel in model)
                {
                    ids.Add(proPackageModel.productId);
                  
                    if (!string.IsNullOrEmpty(proPackageModel.markWord))
                    {
                        // Loading tips are keyed by product id and are added only for products
                        // with a non-empty mark word.
                        GlobalConstant.Loadingtips.Add(proPackageModel.productId, proPackageModel.markWord);
                    }

                    // Only an exact "1" marks a product; null or any other text leaves it out of
                    // LeGaoPackid.
                    if (proPackageModel.leGao !=null && proPackageModel.leGao.Equals("1"))
                    {
                        leGaoIds.Add(proPackageModel.productId);
                    }
                }
                
                // Example: products A (leGao "1") and B (leGao "0") give PACKID "A,B" and
                // LeGaoPackid "A".
                GlobalConstant.PACKID = string.Join(",", ids.ToArray());
                GlobalConstant.LeGaoPackid = string.Join(",", leGaoIds.ToArray());
            }
        }, (error)=> 
        {
            // Example: starting at 3, failures retry with 2, 1 and 0; a failure at 0 gives -1 and
            // logs the error, so four requests are made in all.
            int replyCount = --retryCount;
            if (replyCount >= 0)
            {
                GetSearchPkglds(replyCount);
            }
            else
            {
                MGPLogger.LogError("Failed to get search package ids!");
            }
        });
    }

    private void InitDeeplinkAction()
    {
        // Returns early when no deep link is stored; otherwise the link is handled and then
        // removed through the router.
        string deepLinkUrl = MGVRRouter.getDeepLinkUrl();
        if (string.IsNullOrEmpty(deepLinkUrl))
        {
            return;
        }
        MGVRDeepLinkHandler.handleDeepLinkURL(deepLinkUrl);
        MGVRRouter.removeDeepLinkUrl();
    }

    private void OnApplicationFocus(bool focus)
    {
    }
}

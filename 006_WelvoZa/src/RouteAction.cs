/*
 * Routes a tapped content item to the screen or player that should open it. RouteAction.Jump asks
 * each registered IJumpAction in turn whether it accepts the item and hands the item to the first
 * one that does. Each handler opens a window, starts an Android app, or fills VideoSourceAdapter
 * for the play window. Player handlers often pass that setup as a "Loaded_Callback" in a Bundle.
 * Live match and live show items go through SubscribePendant, which fetches the program through
 * SubscribeWindowBusinessManager and LivingBusiness. It then either plays the program or opens the
 * subscribe page, depending on the program's start time.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using WelvoZa;
using WelvoZa.NetWork;
using IxvoRa.Class;
using IxvoRa.Method;

using UnityEngine.Networking;
using LANMETO.Engine;

using LitJson;
using static UnityEngine.UI.Image;
using UnityEngine.UI;
using Newtonsoft.Json;

public class RouteAction : Singleton<RouteAction>
{
    /// <summary>
    /// Order is priority: Jump stops at the first handler whose CanJump is true. So an item with
    /// videoType "VOD" and ContentType "1" goes to JumpToNormalPlayPage, because it is listed
    /// before JumpToHuawei8KPlayPage.
    /// </summary>
    private readonly List<IJumpAction> actionList = new List<IJumpAction>();

    /// <summary>
    /// Must run before Jump, or the list is empty and every jump logs a failure. Clearing first
    /// means calling it again does not register handlers twice.
    /// </summary>
    public void Init()
    {
        actionList.Clear();
        actionList.Add(new JumpToHotLivePage());
        actionList.Add(new JumpToTVStationPlayPage());
        actionList.Add(new JumpToMatchListPlayPage());
        actionList.Add(new JumpToLiveShowPlayPage());
        actionList.Add(new JumpToNormalPlayPage());
        actionList.Add(new JumpToSearchPage());
        actionList.Add(new JumpToMoreFilterPage());
        actionList.Add(new JumpToAppStorePage());
        actionList.Add(new JumpToAboutUsPage());
        actionList.Add(new JumpToHuawei8KPlayPage());
        actionList.Add(new JumpToCDN8KPlayPage());
        actionList.Add(new JumpToLormeroGamePage());
        actionList.Add(new JumpToSky8KPlayPage());
        actionList.Add(new JumpToStaticUrlPlayPage());
        actionList.Add(new JumpToOwnAppStorePage());
        actionList.Add(new JumpToVivePortPage());
        actionList.Add(new JumpToCommonSecondLevelPage());
        actionList.Add(new JumpToH5());
    }
    /// <summary>
    /// Null data or a null action is rejected before any handler runs, because every CanJump reads
    /// data.action.
    /// </summary>
    public void Jump(ContentData data)
    {
        if (data == null || data.action == null)
        {
            LorroLin.MGPLogger.LogError("RouteAction Jump data or action is null !");
            return;
        }

        for (int i = 0; i < actionList.Count; i++)
        {

            // The logged name is the handler's type name from the default ToString. The return
            // after the first match means at most one handler runs per call.
            if (actionList[i].CanJump(data))
            {
                LorroLin.MGPLogger.LogInfo("RouteAction action: " + actionList[i].ToString());
                actionList[i].Jump(data);
                return;
            }
        }

        // Reached when no handler accepted the item, including when Init was never called.
        LorroLin.MGPLogger.LogError("RouteAction Jump fail! ");
    }

    /// <summary>
    /// 截取url参数部分;
    /// </summary>
    private static string TruncateUrlPage(string strURL)
    {
        string strAllParam = null;
        string[] arrTemp = null;
        // The whole URL is lowercased, so both keys and values returned by urlSplit are lowercase.
        // This is why JumpToH5 looks up "pageid".
        strURL = strURL.Trim().ToLower();
        arrTemp = strURL.Split('?');
        // Without a '?' there is only one piece, and the method returns null.
        if (strURL.Length > 1 && arrTemp.Length > 1)
        {
            for (int i = 1; i < arrTemp.Length; i++)
            {
                strAllParam = arrTemp[i];
            }
        }

        return strAllParam;
    }

    /// <summary>
    /// 分割一个完整的URL地址;
    /// </summary>
    public static Dictionary<string, string> urlSplit(string URL)
    {
        // An empty dictionary is returned, never null, when the URL has no query part.
        Dictionary<string, string> list = new Dictionary<string, string>();
        string[] arryURL = null;
        string strAllparam = TruncateUrlPage(URL);
        if (strAllparam == null)
        {
            return list;
        }
        //每个参数分割;
        arryURL = strAllparam.Split('&');
        foreach (string strSplit in arryURL)
        {
            string[] splitParam = null;
            splitParam = strSplit.Split('=');
            // Only the first two '='-separated pieces are used, so "a=b=c" stores a as "b". "=x"
            // stores the empty key with value "x".
            if (splitParam.Length > 1)
            {
                // A repeated key keeps its last value, so a query such as "a=1&a=2" stores a as
                // "2".
                list[splitParam[0]] = splitParam[1];
            }
            else
            {
                // Empty segments, such as those from "a=1&&b=2" or a trailing '&', are skipped; a
                // bare name like "flag" is stored with value "".
                if (splitParam[0] != "")
                {
                    list[splitParam[0]] = "";
                }
            }
        }

        return list;

    }

    /// <summary>
    /// Matches items whose pageID equals the hot-word search page id and opens the search window.
    /// </summary>
    public class JumpToSearchPage : IJumpAction
    {
        public bool CanJump(ContentData data)
        {
            return GlobalConstant.PageID_Search_Hotword.Equals(data.action.@params.pageID);
        }

        public void Jump(ContentData data)
        {
            // The emptiness check repeats CanJump's match, so it only guards against a changed
            // pageID.
            if (!String.IsNullOrEmpty(data.action.@params.pageID))
            {
                Singleton<WindowManager>.Instance.ShowPage(PageID.SearchWindow);
            }
        }
    }

    /// <summary>
    /// Same pattern as JumpToSearchPage, but for the more-filter page id and window.
    /// </summary>
    public class JumpToMoreFilterPage : IJumpAction
    {
        public bool CanJump(ContentData data)
        {
            return GlobalConstant.PageID_MoreFilter.Equals(data.action.@params.pageID);
        }

        public void Jump(ContentData data)
        {
            if (!String.IsNullOrEmpty(data.action.@params.pageID))
            {
                Singleton<WindowManager>.Instance.ShowPage(PageID.MoreFilterWindow);
            }
        }
    }

    /// <summary>
    /// CanJump always returns false, so RouteAction never selects this handler.
    /// </summary>
    public class JumpToAppStorePage : IJumpAction
    {
        public bool CanJump(ContentData data)
        {
            return false;
        }

        public void Jump(ContentData data)
        {
        }
    }

    /// <summary>
    /// CanJump always returns false, so this handler is never chosen either.
    /// </summary>
    public class JumpToAboutUsPage : IJumpAction
    {
        public bool CanJump(ContentData data)
        {
            return false;
        }

        public void Jump(ContentData data)
        {
        }
    }

    /// <summary>
    /// Fallback for any item with a non-null pageID. It sits after every pageID, videoType and
    /// ContentType handler, so only items none of them claimed reach it; JumpToH5 after it only
    /// sees items with a null pageID.
    /// </summary>
    public class JumpToCommonSecondLevelPage : IJumpAction
    {
        public bool CanJump(ContentData data)
        {
            return data.action != null && data.action.@params.pageID != null;
        }

        public void Jump(ContentData data)
        {
            LorroLin.MGPLogger.LogInfo("跳转：跳转到通用二级页");
            // VR
            if (LanmetoManager.SDK.IsVRMode)
            {
                Singleton<WindowManager>.Instance.ShowPage(PageID.ALL_VIDEO);
                // The window is fetched after ShowPage. If the lookup or cast yields null, the
                // page stays open without SetData.
                AllVideoWindow win = Singleton<WindowManager>.Instance.GetWindowFromPageID(PageID.ALL_VIDEO) as AllVideoWindow;
                if (win != null)
                {
                    win.SetData(data.action.@params.pageID, data.name);
                }
            }
            else
            // 2D
            {
                // When a topic window is already on top of the stack, a topic opened from it goes
                // to SpecialSubjectWindow rather than reopening SpecialWindow. This lets one topic
                // be nested inside another.
                if (Singleton<WindowManager>.Instance.windowStack.Peek() != PageID.SpecialWindow && Singleton<WindowManager>.Instance.windowStack.Peek() != PageID.SpecialSubjectWindow)
                {
                    Singleton<WindowManager>.Instance.ShowPage(PageID.SpecialWindow);
                    // The SpecialWindow page is cast to SpecialSubjectWindow; a failed cast leaves
                    // win null and SetData is skipped.
                    SpecialSubjectWindow win = Singleton<WindowManager>.Instance.GetWindowFromPageID(PageID.SpecialWindow) as SpecialSubjectWindow;
                    if (win != null)
                    {
                        win.SetData(data.action.@params.pageID, data.name);
                    }
                }
                else // 专题嵌套专题
                {
                    Singleton<WindowManager>.Instance.ShowPage(PageID.SpecialSubjectWindow);
                    SpecialSubjectWindow win = Singleton<WindowManager>.Instance.GetWindowFromPageID(PageID.SpecialSubjectWindow) as SpecialSubjectWindow;
                    if (win != null)
                    {
                        win.SetData(data.action.@params.pageID, data.name);
                    }
                }
            }
        }
    }


    /// <summary>
    /// Matches when pageID equals GlobalConstant.LivingID and opens the live broadcast list without
    /// passing any data.
    /// </summary>
    public class JumpToHotLivePage : IJumpAction
    {
        public bool CanJump(ContentData data)
        {
            return GlobalConstant.LivingID == data.action.@params.pageID;
        }

        public void Jump(ContentData data)
        {
            LorroLin.MGPLogger.LogInfo("跳转：跳转到热门直播页");
            Singleton<WindowManager>.Instance.ShowPage(PageID.LIVE_BROADCAST);
        }
    }

    public class JumpToTVStationPlayPage : IJumpAction
    {
        public bool CanJump(ContentData data)
        {
            // 两种情况： 电视台直播 或者电视台直播节目预约回看
            return "LIVE" == data.videoType;
        }

        public void Jump(ContentData data)
        {
            //打开直播播放页；
            LorroLin.MGPLogger.LogInfo("跳转：跳转到开路直播(电视台)详情页");
            // _action is the item's own ActionModel, so the extra entries written below stay on
            // data.action after the jump.
            ActionModel _action = data.action;
            if (_action.@params != null)
            {
                // A missing extra dictionary is created. Existing startTime and endTime keys are
                // overwritten, and missing ones are added, so both always hold this item's values.
                if (_action.@params.extra == null)
                {
                    _action.@params.extra = new Dictionary<string, System.Object>();
                }
                if (_action.@params.extra.ContainsKey("startTime"))
                {
                    _action.@params.extra["startTime"] = data.startTime;
                }
                else
                {
                    _action.@params.extra.Add("startTime", data.startTime);
                }

                if (_action.@params.extra.ContainsKey("endTime"))
                {
                    _action.@params.extra["endTime"] = data.endTime;
                }
                else
                {
                    _action.@params.extra.Add("endTime", data.endTime);
                }
            }
            // The source setup runs later as the play window's "Loaded_Callback", so
            // isTVStationLivingPrograme checks the clock when the window calls it.
            Action act = () =>
            {
                VideoSourceAdapter.Create()
                .SetContId(_action.@params.contentID)
                .SetAssetId(_action.@params.contentID)
                .SetDataAction(_action)
                .SetStartTime(isTVStationLivingPrograme(data) ? CommonUtils.GetTimeStampMiliseconds() : long.Parse(data.startTime))
                .SetSourceEnum(isTVStationLivingPrograme(data) ? PlaySourceEnum.LiveTVStation : PlaySourceEnum.LiveTVp2p)
                .Save();
            };
            Bundle _para = new Bundle();
            _para.Put<Action>("Loaded_Callback", act);
            Singleton<WindowManager>.Instance.ShowPage(PageID.VideoPlayWindow, _para, new FadeInAnim(), new FadeOutAnim());
        }
        bool isTVStationLivingPrograme(ContentData data)
        {
            // Defaults to live, so an empty endTime or one that fails to parse is treated as still
            // on air.
            bool isLivingPrograme = true;
            //回看 另外判断endtime 是否小于NOW
            if (!String.IsNullOrEmpty(data.endTime))
            {
                try
                {
                    // endTime is read as local time in the "yyyyMMddHHmm" layout. Subtracting the
                    // local-time Unix epoch gives seconds since the epoch, which are compared
                    // against CommonUtils.GetTimeStampSeconds().
                    TimeSpan timeSpan = DateTime.ParseExact(data.endTime, "yyyyMMddHHmm", System.Globalization.CultureInfo.CurrentCulture) - TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1, 0, 0, 0, 0));
                    long endtime = Convert.ToInt64(timeSpan.TotalSeconds);
                    long Now = CommonUtils.GetTimeStampSeconds();
                    // Only a strictly passed end counts as finished. When Now equals endtime, the
                    // program is still treated as live.
                    if (Now > endtime)
                    {
                        isLivingPrograme = false;
                    }
                    LorroLin.MGPLogger.LogInfo("isTVStationLivingPrograme end " + endtime.ToString() + " now " + Now.ToString());
                }
                catch (Exception)
                {
                }
            }
            return isLivingPrograme;
        }
    }

    /// <summary>
    /// Matches when pageID equals the match broadcast id. The program is resolved through
    /// SubscribePendant, and DoplayVideo then gets the resulting model.
    /// </summary>
    public class JumpToMatchListPlayPage : IJumpAction
    {
        public bool CanJump(ContentData data)
        {
            return GlobalConstant.MATCH_LIVEBROADCAST_ID == data.action.@params.pageID;
        }

        public void Jump(ContentData data)
        {
            LorroLin.MGPLogger.LogInfo("跳转：跳转到赛事直播播放详情页");
            SubscribePendant skit = new SubscribePendant();

            skit.LiveJump(data, DoplayVideo);
        }

        void DoplayVideo(PendantProgramModel programModel)
        {
            Action act = () =>
            {
                PlaySourceEnum sourceEnum = PlaySourceEnum.Live;
                VideoSourceAdapter.Create()
                    .SetStartTime(programModel == null ? 0 : programModel.startTime)
                    .SetEndTime(programModel == null ? 0 : programModel.endTime)
                    .SetContId(programModel?.pId)
                    .SetMgdbId(programModel.mgdbId)
                    .SetSourceEnum(sourceEnum)
                    .Save();

            };
            Bundle _para = new Bundle();
            _para.Put<Action>("Loaded_Callback", act);
            _para.Put<PendantProgramModel>("LIVE_MATCH_INFO_KEY", programModel);

            Singleton<WindowManager>.Instance.ShowPage(PageID.VideoPlayWindow, _para, new FadeInAnim(), new FadeOutAnim());
        }
    }

    /// <summary>
    /// Like JumpToMatchListPlayPage, but for the live show id, and also passes an asset id and a
    /// name to the player.
    /// </summary>
    public class JumpToLiveShowPlayPage : IJumpAction
    {
        public bool CanJump(ContentData data)
        {
            return GlobalConstant.LIVE_SHOW_BROADCAST_ID == data.action.@params.pageID;
        }

        public void Jump(ContentData data)
        {
            LorroLin.MGPLogger.LogInfo("跳转：跳转到live秀直播详情页");
            SubscribePendant skit = new SubscribePendant();

            skit.LiveJump(data, DoplayVideo);
        }

        void DoplayVideo(PendantProgramModel programModel)
        {
            Action act = () =>
            {
                PlaySourceEnum sourceEnum = PlaySourceEnum.Live;
                VideoSourceAdapter.Create()
                    .SetStartTime(programModel == null ? 0 : programModel.startTime)
                    .SetEndTime(programModel == null ? 0 : programModel.endTime)
                    .SetContId(programModel?.pId)
                    .SetAssetId((Singleton<SubscribeWindowBusinessManager>.Instance.CurSubscribeItem.assetID == null) ? "" : Singleton<SubscribeWindowBusinessManager>.Instance.CurSubscribeItem.assetID) // 滤镜
                    .SetName((Singleton<SubscribeWindowBusinessManager>.Instance.CurSubscribeItem.name == null) ? "" : Singleton<SubscribeWindowBusinessManager>.Instance.CurSubscribeItem.name) // 片名
                    .SetMgdbId(programModel.mgdbId)
                    .SetSourceEnum(sourceEnum)
                    .Save();

            };
            Bundle _para = new Bundle();
            _para.Put<Action>("Loaded_Callback", act);
            _para.Put<PendantProgramModel>("LIVE_MATCH_INFO_KEY", programModel);

            Singleton<WindowManager>.Instance.ShowPage(PageID.VideoPlayWindow, _para, new FadeInAnim(), new FadeOutAnim());
        }
    }

    /// <summary>
    /// Video-on-demand handler, placed before every ContentType handler and the second-level
    /// fallback in Init.
    /// </summary>
    public class JumpToNormalPlayPage : IJumpAction
    {
        public bool CanJump(ContentData data)
        {
            // Any one condition is enough: detail page type 1, the VOD detail page id, or
            // videoType "VOD" or "GKE".
            if ((data.action.@params != null && data.action.@params.detailPageType == 1) || GlobalConstant.VOD_DETAIL_PAGE_ID == data.action.@params.pageID || "VOD" == data.videoType || "GKE" == data.videoType)
            {
                return true;
            }
            return false;
        }

        public void Jump(ContentData data)
        {
            if (data == null)
            {
                LorroLin.MGPLogger.LogError("StartPlay: contentdate is null");
                return;
            }
            // Without a network connection, nothing opens and nothing is logged.
            if (!SingletonSuperMono<NetWorkManager>.Instance.IsNetConnect)
            {
                return;
            }

            // 二级菜单有GKE
            LorroLin.MGPLogger.LogInfo("跳转：跳转到 点播 播放页");
            // The content id, asset id and name come straight from the item. They are saved as a
            // Movie source once the play window calls "Loaded_Callback".
            Action act = () =>
            {
                PlaySourceEnum sourceEnum = PlaySourceEnum.Movie;

                VideoSourceAdapter.Create()
                      .SetContId(data.pID)
                      .SetAssetId(data.assetID) // 滤镜
                      .SetName(data.name) // 片名
                      .SetSourceEnum(sourceEnum)
                      .Save();

            };
            Bundle _para = new Bundle();
            _para.Put<Action>("Loaded_Callback", act);

            Singleton<WindowManager>.Instance.ShowPage(PageID.VideoPlayWindow, _para, new FadeInAnim(), new FadeOutAnim());
        }
    }

    /// <summary>
    /// ContentType "1" opens an external Android app through the Java helper's StartApp, with
    /// extraUrl and the current activity as arguments.
    /// </summary>
    public class JumpToHuawei8KPlayPage : IJumpAction
    {
        public bool CanJump(ContentData data)
        {
            return "1" == data.ContentType;
        }

        public void Jump(ContentData data)
        {
            LorroLin.MGPLogger.LogError("跳转：华为8K节目详情页");
            try
            {
                AndroidJavaClass javaClass = JavaObjectContainer.Instance.CommonUtils;
                AndroidJavaObject currentActivity = JavaObjectContainer.Instance.CurrentActivity;
                javaClass.CallStatic("StartApp", data.extraUrl, currentActivity);
                LorroLin.MGPLogger.LogInfo("StartApp");
            }
            catch (Exception e)
            {
                // A failing Java call is logged with its stack trace and not rethrown, so routing
                // still counts the item as handled.
                LorroLin.MGPLogger.LogError(e.StackTrace);
            }
        }
    }
    /// <summary>
    /// ContentType "2" plays extraUrl as 8K panorama, left-right 3D, with seek time -1.
    /// </summary>
    public class JumpToCDN8KPlayPage : IJumpAction
    {
        public bool CanJump(ContentData data)
        {
            return "2" == data.ContentType;
        }

        public void Jump(ContentData data)
        {
            LorroLin.MGPLogger.LogError("跳转：CDN测试节目详情页");
            if (data == null)
            {
                LorroLin.MGPLogger.LogError("StartPlay: contentdate is null");
                return;
            }
            if (!SingletonSuperMono<NetWorkManager>.Instance.IsNetConnect)
            {
                return;
            }
            // Unlike the callback-based handlers, the source is saved before ShowPage and the
            // window gets no Bundle.
            VideoSourceAdapter.Create()
                .SetName(data.name)
                .SetMode(PlayModeEnum._8K_Panorama)
                .SetPlayType(PlayTypeEnum.ThreeD_LeftRight)
                .SetSourceEnum(PlaySourceEnum._8K)
                .SetSeekTime(-1)
                .SetUrl(data.extraUrl)
                .Save();
            Singleton<WindowManager>.Instance.ShowPage(PageID.VideoPlayWindow);
        }
    }
    /// <summary>
    /// ContentType "3" is claimed here, but Jump takes no action. Because RouteAction stops at the
    /// first match, such items open nothing.
    /// </summary>
    public class JumpToLormeroGamePage : AppStoreAction, IJumpAction
    {
        public bool CanJump(ContentData data)
        {
            return "3" == data.ContentType;
        }

        public void Jump(ContentData data)
        {
        }
    }
    /// <summary>
    /// ContentType "4" is claimed and, as above, Jump takes no action.
    /// </summary>
    public class JumpToSky8KPlayPage : IJumpAction
    {
        public bool CanJump(ContentData data)
        {
            return "4" == data.ContentType;
        }

        public void Jump(ContentData data)
        {
        }
    }
    /// <summary>
    /// ContentType "10" plays extraUrl as a Local source in normal 2D mode, with seek time -1. The
    /// source is saved before the window opens.
    /// </summary>
    public class JumpToStaticUrlPlayPage : IJumpAction
    {
        public bool CanJump(ContentData data)
        {
            return "10" == data.ContentType;
        }

        public void Jump(ContentData data)
        {
            LorroLin.MGPLogger.LogError("跳转：固定地址节目详情页");
            if (data == null)
            {
                LorroLin.MGPLogger.LogError("StartPlayStaticUrl: contentdate is null");
                return;
            }
            if (!SingletonSuperMono<NetWorkManager>.Instance.IsNetConnect)
            {
                return;
            }
            int seekTime = -1;
            PlayModeEnum mode = PlayModeEnum.Normal;
            PlayTypeEnum playType = PlayTypeEnum.TwoD;
            VideoSourceAdapter.Create()
                .SetSourceEnum(PlaySourceEnum.Local)
                .SetUrl(data.extraUrl)
                .SetSeekTime(seekTime)
                .SetMode(mode)
                .SetPlayType(playType)
                .Save();
            Singleton<WindowManager>.Instance.ShowPage(PageID.VideoPlayWindow);
        }
    }
    /// <summary>
    /// ContentType "11" is claimed with an empty Jump.
    /// </summary>
    public class JumpToOwnAppStorePage : AppStoreAction, IJumpAction
    {
        public bool CanJump(ContentData data)
        {
            return "11" == data.ContentType;
        }

        public void Jump(ContentData data)
        {
        }

    }
    /// <summary>
    /// ContentType "12" is claimed with an empty Jump.
    /// </summary>
    public class JumpToVivePortPage : AppStoreAction, IJumpAction
    {
        public bool CanJump(ContentData data)
        {
            return "12" == data.ContentType;
        }

        public void Jump(ContentData data)
        {
        }
    }

    public class AppStoreAction
    {
        /// <summary>
        /// Starts another Android app through the same Java StartApp call as
        /// JumpToHuawei8KPlayPage. Failures are logged, not thrown.
        /// </summary>
        protected void OpenAppWithPackageId(string packageId)
        {
            try
            {
                AndroidJavaClass javaClass = JavaObjectContainer.Instance.CommonUtils;
                AndroidJavaObject currentActivity = JavaObjectContainer.Instance.CurrentActivity;
                javaClass.CallStatic("StartApp", packageId, currentActivity);
            }
            catch (Exception e)
            {
                LorroLin.MGPLogger.LogError(e.StackTrace);
            }
        }
        protected void PushOwnAppStore(string appId)
        {
        }

        void GetAppMessageHandler(JsonData jsonData)
        {
            // Logs the whole JSON reply as text.
            LorroLin.MGPLogger.LogInfo("AppStoreGetAppVersionInfo:" + jsonData.ToString());
        }
    }
    public class JumpToH5 : IJumpAction
    {
        public bool CanJump(ContentData data)
        {
            // The empty check comes first, so a null action type makes CanJump false instead of
            // throwing.
            return !string.IsNullOrEmpty(data.action.type) && (data.action.type.Equals("JUMP_H5_BY_WEB_VIEW") || data.action.type.Equals("JUMP_H5_BY_OS_BROWSER"));
        }

        public void Jump(ContentData data)
        {
            LorroLin.MGPLogger.LogError("跳转：H5跳转");

            if (data.action.type.Equals("JUMP_H5_BY_WEB_VIEW"))
            {
                // Keys and values are lowercase, because TruncateUrlPage lowercases the URL.
                Dictionary<string, string> dirUrlParm = urlSplit(data.action.@params.url);
                // Share data is fetched only when the URL has a non-empty pageid parameter.
                // Otherwise the page opens directly with the item's own fields.
                if (dirUrlParm != null && dirUrlParm.ContainsKey("pageid") && !string.IsNullOrEmpty(dirUrlParm["pageid"]))
                {
                    // The window opens only after the request's success or error callback runs.
                    // Every branch fills the static fields of ChanelWindowH5ContentSupportWindow
                    // before ShowPage.
                    MobileRequest.GetH5SharePageData(dirUrlParm["pageid"], (H5ShareModel h5ShareModel) =>
                    {
                        // A null share model falls back to the same item fields used when the
                        // request fails.
                        if (h5ShareModel != null)
                        {
                            ChanelWindowH5ContentSupportWindow.Name = h5ShareModel.shareMainTitle;
                            ChanelWindowH5ContentSupportWindow.Url = h5ShareModel.shareUrl;
                            ChanelWindowH5ContentSupportWindow.Detail = h5ShareModel.shareSubTitle;
                            ChanelWindowH5ContentSupportWindow.shareImageUrl = h5ShareModel.shareIcon;
                            Singleton<WindowManager>.Instance.ShowPage(PageID.H5ContentSupportWindow);
                        }
                        else
                        {
                            ChanelWindowH5ContentSupportWindow.Name = data.name;
                            ChanelWindowH5ContentSupportWindow.Url = data.action.@params.url;
                            ChanelWindowH5ContentSupportWindow.Detail = data.detail;
                            ChanelWindowH5ContentSupportWindow.shareImageUrl = data.pics?.highResolutionH;
                            Singleton<WindowManager>.Instance.ShowPage(PageID.H5ContentSupportWindow);
                        }
                    }, (ZalteRia.RestException error) =>
                    {
                        // An error response also falls back to the item's own name, URL, detail
                        // and picture.
                        LorroLin.MGPLogger.LogError("CheckUserFavoritesRequest error: " + error);
                        ChanelWindowH5ContentSupportWindow.Name = data.name;
                        ChanelWindowH5ContentSupportWindow.Url = data.action.@params.url;
                        ChanelWindowH5ContentSupportWindow.Detail = data.detail;
                        ChanelWindowH5ContentSupportWindow.shareImageUrl = data.pics?.highResolutionH;
                        Singleton<WindowManager>.Instance.ShowPage(PageID.H5ContentSupportWindow);
                    }
                    );
                }
                else
                {
                    ChanelWindowH5ContentSupportWindow.Name = data.name;
                    ChanelWindowH5ContentSupportWindow.Url = data.action.@params.url;
                    ChanelWindowH5ContentSupportWindow.Detail = data.detail;
                    ChanelWindowH5ContentSupportWindow.shareImageUrl = data.pics?.highResolutionH;
                    Singleton<WindowManager>.Instance.ShowPage(PageID.H5ContentSupportWindow);
                }
            }
            else if (data.action.type.Equals("JUMP_H5_BY_OS_BROWSER"))
            {
                // The URL is also stored in ChanelWindowH5ContentSupportWindow.Url before the
                // system browser opens it.
                Application.OpenURL(ChanelWindowH5ContentSupportWindow.Url = data.action.@params.url);
            }
        }
    }

    /// <summary>
    /// Resolves a live item to a PendantProgramModel. It then either plays it through the callback
    /// passed to LiveJump or opens the subscribe page for a program that has not started yet.
    /// </summary>
    public class SubscribePendant
    {
        /// <summary>
        /// Kept between LiveJump and the asynchronous program-id callback, so each instance serves
        /// one jump.
        /// </summary>
        Action<PendantProgramModel> _playaction;

        public void LiveJump(ContentData data, Action<PendantProgramModel> playaction = null)
        {
            // A Newtonsoft JSON round trip converts the ContentData into a separate
            // ComponentDataModel. Changes to CurSubscribeItem therefore do not touch the original
            // item.
            ComponentDataModel _comp = JsonConvert.DeserializeObject<ComponentDataModel>(JsonConvert.SerializeObject(data));
            Singleton<SubscribeWindowBusinessManager>.Instance.CurSubscribeItem = _comp;
            _playaction = playaction;
            // Only "JUMP_INNER_NEW_PAGE" actions go further. For any other type, only
            // CurSubscribeItem and _playaction are set.
            if (_comp.action.type.Equals("JUMP_INNER_NEW_PAGE"))
            {
                if (Singleton<SubscribeWindowBusinessManager>.Instance.CurSubscribeItem != null && Singleton<SubscribeWindowBusinessManager>.Instance.CurSubscribeItem.pID != null)
                {
                    // The handler is attached before ReadyGetProgramId, so it is in place whenever
                    // the event is raised.
                    Singleton<SubscribeWindowBusinessManager>.Instance.GetSubscribePid += GetSubscribePidCallBack;
                    Singleton<SubscribeWindowBusinessManager>.Instance.ReadyGetProgramId(Singleton<SubscribeWindowBusinessManager>.Instance.CurSubscribeItem.pID);
                }
                else
                {
                    // Without a pID, the program is found through the "mgdbID" entry in the
                    // action's extra.
                    DoplayVideo(data);
                }
            }
        }

        public void GetSubscribePidCallBack(PendantProgramModel programModel)
        {
            // Detaching first makes this a one-shot handler, so a later program-id result does not
            // reach this instance again.
            Singleton<SubscribeWindowBusinessManager>.Instance.GetSubscribePid -= GetSubscribePidCallBack;
            if (programModel != null)
            {
                // A program with no pId shows a "server busy" toast and does not play.
                if (string.IsNullOrEmpty(programModel.pId))
                {
                    LorroLin.MGPLogger.LogInfo("直播缺少ContentID 禁止访问");
                    MGVRRouter.ShowToast("服务器繁忙，请稍后再试", 2);
                    return;
                }

                // A start time at or before now in milliseconds means the program has started, so
                // it plays. For example, a start 5000 ms in the future gives a positive difference
                // and goes to the subscribe branch.
                if (programModel.startTime - CommonUtils.GetTimeStampMiliseconds() <= 0L)
                {
                    ToDoPlay(programModel, _playaction);
                }
                else
                {
                    LorroLin.MGPLogger.LogInfo("跳转：跳转到 预约 详情页");
                    // vr
                    if (!LANMETO.Engine.LanmetoManager.SDK.IsVRMode)
                    {
                        Bundle _bundle = new Bundle();
                        _bundle.Put<PendantProgramModel>("LIVE_MATCH_INFO_KEY", programModel);
                        Singleton<WindowManager>.Instance.ShowPage(PageID.SubscribeWindow, _bundle);
                    }
                    else
                    {
                        ToDoPlay(programModel, _playaction);
                    }


                }
            }
            else
            {
                LorroLin.MGPLogger.LogInfo("获取节目ID失败");
            }
        }

        /// <summary>
        /// 点击进入直播并且跳转播放详情页
        /// </summary>
        /// <param name="data"></param>
        public void DoplayVideo(ContentData data)
        {
            ActionModel _action = data.action;
            LivingBusiness livingBusiness = Singleton<BusinessManager>.Instance.GetBusiness<LivingBusiness>(BusinessName.LivingBusiness);
            // Nothing happens when extra is missing, has no "mgdbID" key, or holds a value that is
            // not a non-empty string.
            if (_action.@params.extra != null && _action.@params.extra.ContainsKey("mgdbID"))
            {
                string mgdbId = _action.@params.extra["mgdbID"] as string;
                if (!VerificationUtils.IsNullOrEmpty(mgdbId))
                {
                    // The lookup is asynchronous. A null result stops here, and otherwise the
                    // program becomes CurSubscribeProgram before it is played.
                    livingBusiness.GetMgdbIdInfoData(mgdbId, (mgdb_data) =>
                    {
                        if (mgdb_data == null)
                        {
                            return;
                        }
                        Singleton<SubscribeWindowBusinessManager>.Instance.CurSubscribeProgram = mgdb_data;
                        ToDoPlay(mgdb_data, _playaction);
                    });
                }
            }
        }

        /// <summary>
        /// Passes programModel to the play callback; with no callback, the program is resolved but
        /// nothing plays.
        /// </summary>
        public void ToDoPlay(PendantProgramModel programModel, Action<PendantProgramModel> action = null)
        {
            if (action != null)
            {
                action(programModel);
            }
        }
    }

    /// <summary>
    /// CanJump decides whether a handler accepts an item. RouteAction.Jump calls Jump on the same
    /// item only after CanJump has returned true.
    /// </summary>
    public interface IJumpAction
    {
        bool CanJump(ContentData data);
        void Jump(ContentData data);
    }
}

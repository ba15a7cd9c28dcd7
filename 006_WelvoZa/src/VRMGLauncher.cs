/*
 * Handles deep-link URLs that carry a JSON action after an '=' sign. A JUMP_VIDEO_PLAY action
 * fetches program data by mgdbId or content ID, then routes to the video play window. From the
 * launch scene the request is stored in static fields and the main scene is loaded, so
 * DeepLinkRouterMovieScene can replay it later. Otherwise the open player is reloaded or a new
 * player page is shown. A JUMP_CHANNEL_PAGE action returns to the channel page, and both actions
 * run through Loom.QueueOnMainThread.
 */
using System;
using UnityEngine;
using UnityEngine.Networking;
using IxvoRa.Class;
using LorroLin;
using WelvoZa;

/// <summary>
/// JsonUtility needs [Serializable] to fill this class; the @ prefix is not part of the field name,
/// so the JSON key is "params".
/// </summary>
[Serializable]
public class MGVRDeepLinkAction
{
    public string type;
    public MGVRDeepLinkParam @params;
}

[Serializable]
public class MGVRDeepLinkParam {
    public string contentId;
    public string mgdbId;
}

public class MGVRDeepLinkHandler {

     private static string MGPVRDeepLinkType_OpenApp = "OPEN_APP";
     private static string MGPVRDeepLinkType_JumpVideoPlay = "JUMP_VIDEO_PLAY";
     private static string MGPVRDeeplinkType_JumpChannelPage = "JUMP_CHANNEL_PAGE";
     /// <summary>
     /// Written only when a play link arrives during the launch scene, and read back by
     /// DeepLinkRouterMovieScene.
     /// </summary>
     private static MGVRDeepLinkAction deepLinkAction;
     private static VideoDetailModel videoDetailModel;
     private static PendantProgramModel pendantProgramModel;

     public static void handleDeepLinkURL(string deepLinkUrl)
     {
         string decodeUrl = UnityWebRequest.UnEscapeURL(deepLinkUrl);
         if( decodeUrl.StartsWith("mgpvr4phone://mgpvr4phone")){
             // Only the text between the first and second '=' is parsed as JSON; URLs without the
             // prefix or without any '=' are ignored.
             string[] action = decodeUrl.Split('=');
             if(action.Length <= 1) return;
             MGVRDeepLinkAction deeplinkAction = JsonUtility.FromJson<MGVRDeepLinkAction>(action[1]);
             // Any other type, including OPEN_APP, does nothing here.
             if (deeplinkAction.type == MGPVRDeepLinkType_JumpVideoPlay)
             {
                Loom.QueueOnMainThread<MGVRDeepLinkAction>(handleRoutePlayPageInMainThread,deeplinkAction);
             }else if (deeplinkAction.type == MGPVRDeeplinkType_JumpChannelPage) {
                Loom.QueueOnMainThread(OnJumpToChannlePageAction);
             }
         }
     }
    /// <summary>
    /// Does nothing unless at least one ID is present. A non-blank mgdbId takes precedence and is
    /// resolved as a pendant program; otherwise the content ID fetches video detail. Routing
    /// happens inside the request callback.
    /// </summary>
    private static void handleRoutePlayPageInMainThread(MGVRDeepLinkAction deepLinkAction) {
        if (!string.IsNullOrEmpty(deepLinkAction.@params.contentId) || !string.IsNullOrEmpty(deepLinkAction.@params.mgdbId)) {

            if (!string.IsNullOrWhiteSpace(deepLinkAction.@params.mgdbId))
            {
                MobileRequest.GetProgramByPendantId(deepLinkAction.@params.mgdbId, (model) =>
                {
                    routerPlayVideoPage(deepLinkAction, null, model);
                });
            } else
            {
                MobileRequest.GetVideoDetailData(deepLinkAction.@params.contentId, (model) =>
                {
                    routerPlayVideoPage(deepLinkAction, model);
                });
            }
        }
    }

    /// <summary>
    /// A pendant model fills the source from its pId, title, mgdbId and times and sets no source
    /// type. Otherwise ProgramType "8", "9" or "12" means Live with no asset ID. Every other value,
    /// "7" included, maps VideoProgramV2Type TV to TV (also setting MId to EpsID), Movie to Movie
    /// and Live to Live, and keeps Movie for anything else. These cases also set the asset ID, so
    /// "7" with TV yields TV with an MId and asset ID.
    /// </summary>
    private static void setCurrentVideoSource(string contentId, VideoDetailModel videoModel, PendantProgramModel mgbModel = null)
    {
        if (mgbModel != null)
        {
            VideoSourceAdapter.Create()
                .SetContId(mgbModel.pId)
                .SetName(mgbModel.title)
                .SetAssetId(mgbModel.mgdbId)
                .SetStartTime(mgbModel.startTime)
                .SetEndTime(mgbModel.endTime)
                .Save();
        }
        else
        {

        VideoSource videoSource = VideoSourceAdapter.Create();
        var sourceEnum = PlaySourceEnum.Movie;

        switch (videoModel.ProgramType)
        {
            case "7":
                switch (videoModel?.VideoProgramV2Type)
                {
                    case VideoProgramType.TV:
                        sourceEnum = PlaySourceEnum.TV;
                        videoSource.SetMId(videoModel.EpsID);
                        break;
                    case VideoProgramType.Movie:
                        sourceEnum = PlaySourceEnum.Movie;
                        break;
                    case VideoProgramType.Live:
                        sourceEnum = PlaySourceEnum.Live;
                        break;
                    default:
                        break;
                }
                videoSource.SetAssetId(videoModel?.AssetID);
                break;
            case "8":
            case "9":
            case "12":
                sourceEnum = PlaySourceEnum.Live;
                break;
            default:
                switch (videoModel?.VideoProgramV2Type)
                {
                    case VideoProgramType.TV:
                        sourceEnum = PlaySourceEnum.TV;
                        videoSource.SetMId(videoModel.EpsID);
                        break;
                    case VideoProgramType.Movie:
                        sourceEnum = PlaySourceEnum.Movie;
                        break;
                    case VideoProgramType.Live:
                        sourceEnum = PlaySourceEnum.Live;
                        break;
                    default:
                        break;
                }
                videoSource.SetAssetId(videoModel?.AssetID);
                break;
        }

            // Optional values are set only when present, so null is never passed to these setters.
            if (videoModel?.EpsAssetID != null)
            {
                videoSource.SetEpsAssetID(videoModel.EpsAssetID);
            }

            if (videoModel?.VideoType != null)
            {
                videoSource.SetContentType(videoModel?.VideoType);
            }

            videoSource
            .SetContId(contentId)
            .SetName(videoModel.Name)
            .SetSourceEnum(sourceEnum)
            .Save();
        }
    }

    /// <summary>
    /// Branches on where the app is. In the launch scene it stops audio, marks the channel window
    /// as entered by deep link, stores the arguments and loads the main scene. With the player on
    /// top it swaps the source and reloads. Otherwise it opens the player with a Loaded_Callback
    /// that sets the source once the page has loaded.
    /// </summary>
    private static void routerPlayVideoPage(MGVRDeepLinkAction deeplinkAction,
        VideoDetailModel videoModel, PendantProgramModel mgbModel = null) {
        if (SingletonSuperMono<ISceneManager>.Instance.CurrentSceneName == SceneName.LaunchScene) {
            SingletonSuperMono<AudioManager>.Instance.StopPlay();
            //打开app后进入播放页，退出播放页直接进入频道页
            Singleton<ChanelWindowBusinessManager>.Instance.isDeepLinkEnter = true;

            // The arguments are kept in static fields for DeepLinkRouterMovieScene to use after
            // the main scene is loaded.
            deepLinkAction = deeplinkAction;
            videoDetailModel = videoModel;
            pendantProgramModel = mgbModel;
            SingletonSuperMono<ISceneManager>.Instance.LoadScene(SceneName.MainScene, LoadModel.single);
        }
        else
        {
            if (Singleton<WindowManager>.Instance.windowStack.Peek() == PageID.VideoPlayWindow)
            {
                setCurrentVideoSource(deeplinkAction.@params.contentId, videoModel, mgbModel);
                // The new source is saved before the open player is asked to reload.
                VideoWindowManager.Instance.ReloadPlaySource();
            }
            else
            {

                Action LoadCallback = delegate ()
                {
                    setCurrentVideoSource(deeplinkAction.@params.contentId, videoModel, mgbModel);
                };

                Bundle bundle = new Bundle();
                bundle.Put<System.Action>("Loaded_Callback", LoadCallback);
                Singleton<WindowManager>.Instance.ShowPage(PageID.VideoPlayWindow, bundle, new FadeInAnim(), new FadeOutAnim());
            }
        }
    }

    /// <summary>
    /// Must run only after routerPlayVideoPage has stored a play request from the launch scene,
    /// since deepLinkAction is dereferenced without a null check; the stored values are not cleared
    /// here.
    /// </summary>
    public static void DeepLinkRouterMovieScene()
    {
         Action LoadCallback = delegate ()
                {
                    setCurrentVideoSource(deepLinkAction.@params.contentId, videoDetailModel, pendantProgramModel);
                };

                Bundle bundle = new Bundle();
                bundle.Put<System.Action>("Loaded_Callback", LoadCallback);
                Singleton<WindowManager>.Instance.ShowPage(PageID.VideoPlayWindow, bundle, new FadeInAnim(), new FadeOutAnim());
    }

        //当前 App 处在正在播放界面且跳转到频道页app 处在任何其他界面且跳转到频道页
    private static void OnJumpToChannlePageAction() {
        // From the launch scene it only loads the main scene; with the player on top it backs out
        // of the player; from any other window it clears the stack down to the channel window and
        // shows it.
        if (SingletonSuperMono<ISceneManager>.Instance.CurrentSceneName == SceneName.LaunchScene)
        {
            SingletonSuperMono<ISceneManager>.Instance.LoadScene(SceneName.MainScene, LoadModel.single);
        }
        else
        {
            if (Singleton<WindowManager>.Instance.windowStack.Peek() == PageID.VideoPlayWindow)
            {
                VideoWindowManager.Instance.Back();
            }
            else
            {
                Singleton<WindowManager>.Instance.ClearWindowToChanel();
                Singleton<WindowManager>.Instance.ShowPage(PageID.ChanelWindow);
            }
        }
    }
}

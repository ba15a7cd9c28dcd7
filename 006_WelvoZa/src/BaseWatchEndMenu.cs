/*
 * Base end-of-playback menu. Init wires the replay and like buttons, and Release removes the same
 * handlers. SetData and ResetTitle are empty virtual hooks for subclasses. Like and favorite state
 * come from VideoWindowManager callbacks and are shown through the IconItem labels and selection
 * state. A like click sends GiveLike or CancelLike for the current video, and the reply also syncs
 * the like icon and counter of the current live or normal play page. IsPlayPause decides whether
 * playback stops at the end.
 */
using System.Collections.Generic;
using WelvoZa;
using ZalteRia;
using IxvoRa.Class;
using DG.Tweening;
using LorroLin;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class BaseWatchEndMenu : BaseMenu
{
    public List<PortalContentVOModel> MovieRecommend = new List<PortalContentVOModel>();
    public bool hasRecommend = true;

    public Button ReWatchBtn;
    public Button ShareBtn;
    public IconItem LikeBtn;
    public IconItem CollectionBtn;
    public Button CloseShareButton;

    public RawImage poster;
    public Texture2D siteMap;

    public VideoDetailModel detailModel;
    
    /// <summary>
    /// When true, a like reply updates the LivePlayPage control menu; when false, it updates the
    /// NormalVideoPlayPage one.
    /// </summary>
    public bool isLiveBack;

    private SplashMovieLogicManager _splashMovieLogic; //末尾广告逻辑
    public override void Init() 
    {
        ButtonAddListener();
    }

    /// <summary>
    /// 检查用户是否收藏点赞
    /// </summary>
    protected void CheckUserFavoritesAndLike()
    {
        // Both queries run only for a logged-in user; otherwise the buttons keep their current
        // labels. The two replies update different buttons, so the order in which they arrive does
        // not matter.
        if (SingletonSuperMono<AccountManager>.Instance.IsLogin)
        {
            VideoWindowManager.Instance.CheckUserFavorites((hasFavorite) =>
            {
                // The favorite result is also written to the shared SettingController, not only to
                // this button.
                VideoWindowManager.Instance.SettingController.IsCollected = hasFavorite;
                CollectionBtn.Name.text = hasFavorite ? "已收藏" : "收藏";
                CollectionBtn.ChangeSelectState(hasFavorite);
            });

            VideoWindowManager.Instance.CheckGiveLikeState((islike =>
            {
                LikeBtn.Name.text = islike ? "已点赞" : "点赞";
                LikeBtn.ChangeSelectState(islike);
            }));
        }
    }

    //添加按钮回调
    private void ButtonAddListener()
    {
        // Release removes these same method groups. Removal works because delegates for the same
        // method on the same instance compare equal.
        ReWatchBtn.onClick.AddListener(ReWatchOnclick);
        LikeBtn.button.onClick.AddListener(LikeBtnOnclick);
    }

    private void ButtonRemoveListener()
    {
        ReWatchBtn.onClick.RemoveListener(ReWatchOnclick);
        LikeBtn.button.onClick.RemoveListener(LikeBtnOnclick);
    }

    public override void Release() 
    {
        ButtonRemoveListener();
      
    }


    /// <summary>
    /// 更新视频数据
    /// </summary>
    public virtual void SetData()
    {
      
    }

    public virtual void ResetTitle()
    {
       
    }

    /// <summary>
    /// 观看当前视频
    /// </summary>
    void ReWatchOnclick()
    {
        // Hides this menu and clears inPlayendShowWatch before replaying. The title reset at the
        // end is a virtual hook that does nothing in this class.
        gameObject.SetActive(false);
        //影片结尾界面已经显示了我们的视频结束讲片片尾
        VideoWindowManager.Instance.inPlayendShowWatch = false;
        VideoWindowManager.Instance.ReplayAction();
        VideoWindowManager.Instance.ChangeVideoUIState(VideoUIStateEnum.hide);
        //重置掉标题
        ResetTitle();
    }

    /// <summary>
    /// 点赞视频
    /// </summary>
    void LikeBtnOnclick()
    {
        if (SingletonSuperMono<AccountManager>.Instance.IsLogin)
        {
            // A missing current video or contId ends the click silently: no request is sent and
            // the button is unchanged.
            if (VideoSourceAdapter.currentVideo == null || VideoSourceAdapter.currentVideo.contId == null)
            {
                return;
            }  
          
            // The as casts give null for whichever page type is not current, so at most one of
            // page and livePage is usable. Unity's bool check below also treats a destroyed page
            // as false.
            NormalVideoPlayPage page = VideoWindowManager.Instance.CurrentUIManager.CurrentPage as NormalVideoPlayPage;
            LivePlayPage livePage = VideoWindowManager.Instance.CurrentUIManager.CurrentPage as LivePlayPage;
            if (LikeBtn.IsSelected)
            {
                // Example: startTime 0 gives vipLike 4, and any other startTime gives 5. The value
                // is passed as the last argument of the request.
                int vipLike = VideoSourceAdapter.currentVideo.startTime == 0
                    ? 4
                    : 5;
                //取消点赞
                MobileRequest.CancelLike(VideoSourceAdapter.currentVideo.contId, isSuccess =>
                {
                    if (isLiveBack)
                    {
                        if (livePage)
                        {
                            livePage.controlMenu.LikeItem.ChangeSelectState(false);
                            // The counter is kept on the client: it is decremented and redisplayed
                            // without reading a count back from the server.
                            livePage.controlMenu.likeCount--;
                            livePage.controlMenu.SetLikeNumber(livePage.controlMenu.likeCount);
                        }
                    }
                    else
                    {
                        if (page)
                        {
                            page.controlMenu.LikeItem.ChangeSelectState(false);
                            page.controlMenu.likeCount--;
                            page.controlMenu.SetLikeNumber(page.controlMenu.likeCount);
                        }
                    }
                    LikeBtn.Name.text = "点赞";
                    // This runs for any reply; isSuccess only reaches the log. Since the button
                    // was selected, flipping IsSelected leaves it unselected, which matches the
                    // new label.
                    LikeBtn.ChangeSelectState(!LikeBtn.IsSelected);
                    MGPLogger.LogInfo("CancelLike " + (isSuccess ? "success" : "failed") + VideoSourceAdapter.currentVideo.contId);
                }, null, null,vipLike);
               
            }
            else
            {
                int vipLike = VideoSourceAdapter.currentVideo.startTime == 0
                    ? 4
                    : 5;
                //点赞
                MobileRequest.GiveLike(VideoSourceAdapter.currentVideo.contId, isSuccess =>
                {
                    if (isLiveBack)
                    {
                        if (livePage)
                        {
                            livePage.controlMenu.LikeItem.ChangeSelectState(true);
                            livePage.controlMenu.likeCount++;
                            livePage.controlMenu.SetLikeNumber(livePage.controlMenu.likeCount);
                        }
                    }
                    else
                    {
                        if (page)
                        {
                            page.controlMenu.LikeItem.ChangeSelectState(true);
                            page.controlMenu.likeCount++;
                            page.controlMenu.SetLikeNumber(page.controlMenu.likeCount);
                        }
                    }
                    LikeBtn.Name.text = "已点赞";
                    LikeBtn.ChangeSelectState(!LikeBtn.IsSelected);
                    MGPLogger.LogInfo("GiveLike : " + (isSuccess ? "success" : "failed") + VideoSourceAdapter.currentVideo.contId);
                }, null, null,vipLike);
              
            }
        }
        else
        {
            PushToLogin();
        }
    }
    
    /// <summary>
    /// Returns true when playback should stop at the end instead of continuing. With several
    /// episodes it stops under PauseOnStop, or on the last episode unless the play type is
    /// SingleCycle; with one episode it stops unless SingleCycle. Example: TotalCount 3, index 3
    /// and a non-SingleCycle type give true.
    /// </summary>
    public bool IsPlayPause()
    {
        var data = VideoWindowManager.Instance.VideoContent;
        if (data == null)
        {
            return false;
        }
        
        if (data.TotalCount > 1)
        {
            //暂停时不继续播放
            if (VideoWindowManager.Instance.SettingController.CurVideoPlayType == VideoPlayType.PauseOnStop)
            {
                return true;
            }

            //最后一遍不需要继续播放(单集播放时结束后继续播放后面相关推荐或者下个视频)
            if (data.VideoContontPlayingData.index == data.TotalCount &&
                VideoWindowManager.Instance.SettingController.CurVideoPlayType !=
                VideoPlayType.SingleCycle)
            {
                return true;
            }
        }
        else //若为单集视频则不需要继续播放
        {
            if (VideoWindowManager.Instance.SettingController.CurVideoPlayType !=
                VideoPlayType.SingleCycle)
            {
                return true;
            }
        }
        return false;
    }

    protected void PushToLogin()
    {
        // The observer is added before the login view opens, so the return notification is not
        // missed; LoginCallback removes it again.
        SingletonSuperMono<NotificationCenter>.Instance.AddObsever("native_view_return", LoginCallback);
        MGVRRouter.PushToLogin();
    }

    void LoginCallback(AbstractNotificationMessage abstractMessage)
    {
        // Only the matching message name unregisters, so each registration made by PushToLogin is
        // removed once the login view returns.
        if (abstractMessage.messageName == "native_view_return")
        {
            SingletonSuperMono<NotificationCenter>.Instance.RemoveObsever("native_view_return", LoginCallback);
        }
    }
}

/*
 * End-of-playback menu for the cardboard view. Init hides it, wires the return, replay, like and
 * favorite buttons, and loads the user's like and favorite state. SetData then reads detailModel,
 * MovieRecommend and hasRecommendData to lay out the two halves, show the current poster, fill the
 * recommendation cards and switch the player UI to its play-end state. Like clicks update the icon
 * at once and send GiveLike or CancelLike. Favorite clicks add at once but remove only after a
 * successful reply.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using WelvoZa;
using ZalteRia;
using IxvoRa.Class;
using LorroLin;

public class WatchEndMenuCardbrod : BaseMenu
{
    public Button returnBtn;
    public Button ReStartBtn;
    public IconItem LikeBtn;
    public IconItem CollectionBtn;

    public RawImage currentVideoImg;

    public GameObject helfDown;
    public GameObject helfTop;
    /// <summary>
    /// SetData fills recommendBtns[i] for each MovieRecommend entry, so this list needs at least as
    /// many cards as there are recommendations.
    /// </summary>
    public List<RecommendCardboradItem> recommendBtns = new List<RecommendCardboradItem>();

    public List<PortalContentVOModel> MovieRecommend = new List<PortalContentVOModel>();
    /// <summary>
    /// In SetData, this decides whether the lower half is shown and whether the cards are filled.
    /// </summary>
    public bool hasRecommendData = true;

    /// <summary>
    /// This is not set in the inspector. SetData reads its H5pics, so it must be assigned before
    /// SetData runs.
    /// </summary>
    [HideInInspector] public VideoDetailModel detailModel;


    public override void Init()
    {
        // The menu starts hidden. Like and favorite state are fetched once here, not again each
        // time the menu is shown.
        gameObject.SetActive(false);
        ButtonAddClickEvent();
        MGPLogger.LogInfo("WatchEndMenuCardbrod Init");
        CheckUserFavorites();
    }

    /// <summary>
    /// 退出视频结束页
    /// </summary>
    private void ReturnButtonClick()
    {
        VideoWindowManager.Instance.Back();
    }

    /// <summary>
    /// 重新开始播放
    /// </summary>
    private void RestartClick()
    {
        gameObject.SetActive(false);
        VideoWindowManager.Instance.ReplayAction();
    }

    /// <summary>
    /// 点赞视频
    /// </summary>
    private void LikeBtnClick()
    {
        if (SingletonSuperMono<AccountManager>.Instance.IsLogin)
        {
            if (VideoSourceAdapter.currentVideo == null || VideoSourceAdapter.currentVideo.contId == null)
            {
                return;
            }
            if (LikeBtn.IsSelected)
            {
                // Example: startTime 0 sends vipLike 4, and any other value sends 5.
                int vipLike = VideoSourceAdapter.currentVideo.startTime == 0 ? 4 : 5;
                //取消点赞
                MobileRequest.CancelLike(VideoSourceAdapter.currentVideo.contId, isSuccess =>
                {
                    MGPLogger.LogInfo("CancelLike " + (isSuccess ? "success" : "failed") + VideoSourceAdapter.currentVideo.contId);
                }, null, null,vipLike);
                MGPLogger.LogInfo("------like------ Watchend - cancelLike");
                // The label changes right away without waiting for the reply, which is only
                // logged.
                LikeBtn.Name.text = "点赞";
            }
            else
            {
                int vipLike = VideoSourceAdapter.currentVideo.startTime == 0 ? 4 : 5;
                //点赞
                MobileRequest.GiveLike(VideoSourceAdapter.currentVideo.contId, isSuccess =>
                {
                    MGPLogger.LogInfo("GiveLike : " + (isSuccess ? "success" : "failed") +
                                      VideoSourceAdapter.currentVideo.contId);
                }, null, null,vipLike);
                MGPLogger.LogInfo("------like------ Watchend - giveLike");
                LikeBtn.Name.text = "已点赞";
            }

            // Shared by both branches: flipping IsSelected makes the selection match the label
            // just set.
            LikeBtn.ChangeSelectState(!LikeBtn.IsSelected);
        }
        else
        {
            PushToLogin();
        }
    }

    //检查用户收藏状态
    private void CheckUserFavorites()
    {
        if (SingletonSuperMono<AccountManager>.Instance.IsLogin)
        {
            VideoWindowManager.Instance.CheckUserFavorites((hasFavorite) =>
            {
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

    /// <summary>
    /// 收藏
    /// </summary>
    private void CollectionBtnClick() {
        if (!SingletonSuperMono<AccountManager>.Instance.IsLogin)
        {
            PushToLogin();
            return;
        }

        if (!CollectionBtn.IsSelected)
        {
            CollectionBtn.ChangeSelectState(true);
            CollectionBtn.Name.text = "已收藏";

            // Adding updates the button and shows the toast immediately; the result of
            // AddUserFavorites is not awaited here.
            VideoWindowManager.Instance.AddUserFavorites(1);
            Toast.Instance.ShowToast("收藏成功", 2);
        }
        else
        {
            string targetId = "";
            if (detailModel != null)
            {
                // A null list makes the lifted comparison false, so the assetId branch is taken.
                // One or more entries use the episode EpsAssetID instead.
                if (detailModel.VideoContontDatasInData?.Count >= 1)
                {
                    targetId = VideoSourceAdapter.currentVideo.EpsAssetID;
                }
                else
                {
                    targetId = VideoSourceAdapter.currentVideo.assetId;
                }
            }
            else
            {
                targetId = VideoSourceAdapter.currentVideo.assetId;
            }

            int vipLike = 1;
            // Example: a Live program sends 6; any other type, or no detailModel, sends 1.
            if (detailModel != null && detailModel.VideoProgramV2Type == VideoProgramType.Live)
            {
                vipLike = 6;
            }
            MobileRequest.DeleteFavoriteByAssetID(targetId, vipLike, sucess =>
                {
                    MGPLogger.LogInfo("取消收藏:" + sucess);
                    // Unlike adding, removal changes the button only after a successful reply. A
                    // false reply or an error leaves it selected and shows a failure toast.
                    if (sucess)
                    {
                        CollectionBtn.ChangeSelectState(false);
                        CollectionBtn.Name.text = "收藏";
                        Toast.Instance.ShowToast("取消收藏", 2);
                    }
                    else
                    {
                        Toast.Instance.ShowToast("取消收藏失败", 2);
                    }
                },
                res => 
                {
                    MGPLogger.LogError("取消收藏 Failed :" + res?.Message);
                    Toast.Instance.ShowToast("取消收藏失败", 2);
                });
        } 
    }

    public override void Release()
    {
        // Each card unbinds its click and drops its poster before this menu's own buttons are
        // unwired.
        foreach (var item in recommendBtns)
        {
            item.OnRelesase();
        }
   
        ButtonRemoveClickEvent();
    }

    public void SetData()
    {
        SetPostionByRecommendData(hasRecommendData);
        RequestCenter.GetTexture(detailModel.H5pics.lowResolutionH, (tex) => { currentVideoImg.texture = tex; }, null,
            true);
        if (hasRecommendData)
        {
            // Cards beyond MovieRecommend.Count keep whatever they showed before.
            for (int i = 0; i < MovieRecommend.Count; i++)
            {
                recommendBtns[i].SetData(MovieRecommend[i]);
            }
        }

        // After the data is filled, the end-screen flag is set and the player UI moves to the
        // playEnd state.
        VideoWindowManager.Instance.inPlayendShowWatch = true;
        VideoWindowManager.Instance.ChangeVideoUIState(VideoUIStateEnum.playEnd);
    }

    private void SetPostionByRecommendData(bool hasdata)
    {
        helfDown.SetActive(hasdata);
        // Example: with recommendations, the top half sits at (0, 0). Without them, the lower half
        // is hidden and the top half moves to (0, -163).
        helfTop.transform.GetComponent<RectTransform>().localPosition = hasdata ? Vector2.zero : new Vector2(0f, -163f);
    }

    private void ButtonAddClickEvent()
    {
        returnBtn.onClick.AddListener(ReturnButtonClick);
        ReStartBtn.onClick.AddListener(RestartClick);
        LikeBtn.button.onClick.AddListener(LikeBtnClick);
        CollectionBtn.button.onClick.AddListener(CollectionBtnClick);
    }

    private void ButtonRemoveClickEvent()
    {
        returnBtn.onClick.RemoveListener(ReturnButtonClick);
        ReStartBtn.onClick.RemoveListener(RestartClick);
        LikeBtn.button.onClick.RemoveListener(LikeBtnClick);
        CollectionBtn.button.onClick.RemoveListener(CollectionBtnClick);
    }

    protected void PushToLogin()
    {
        // Same one-shot pattern as the like flow: the observer is registered before login opens
        // and removed by LoginCallback when the return message arrives.
        SingletonSuperMono<NotificationCenter>.Instance.AddObsever("native_view_return", LoginCallback);
        MGVRRouter.PushToLogin();
    }

    void LoginCallback(AbstractNotificationMessage abstractMessage)
    {
        if (abstractMessage.messageName == "native_view_return")
        {
            SingletonSuperMono<NotificationCenter>.Instance.RemoveObsever("native_view_return", LoginCallback);
        }
    }
}

/*
 * Drives the landscape end-of-playback screen, using the video or live parent page chosen by
 * isLiveBack. Init finds that page, takes its title bar and control menu, and hooks up the
 * scroller and buttons. SetData then lays out the recommendation list, reduces the title bar,
 * loads the poster, and restores the share menu from a flag on VideoWindowManager. The scroller
 * pulls cells from MovieRecommend through the delegate methods. Init must run before SetData and
 * the share handlers, since they use the page found there; Release removes what Init added.
 */
using VideoPlayTitleHorizontal = LivePlayTitleHorizontal;
using EnhancedUI.EnhancedScroller;
using WelvoZa;
using IxvoRa.Class;
using LorroLin;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Vector2 = UnityEngine.Vector2;
using System;

public class WatchEndMenuHorizontal : BaseWatchEndMenu, IEnhancedScrollerDelegate
{
    public EnhancedScrollerCellView RecommenderItem;
    public EnhancedScroller enhancedScroller;
    /// <summary>
    /// Title bar of the on-demand page; through the alias above it has the same
    /// LivePlayTitleHorizontal type as the live field, so both branches call identical members.
    /// </summary>
    private VideoPlayTitleHorizontal videoPlayTitleHorizontal;

    public LivePlayTitleHorizontal LivePlayTitleHorizontal;
    public GameObject recommendObj;
    public GameObject topHelfObj;
    private ControlMenu controlMenu;

    private VideoPlayPageHorizontal page;
    private LivePlayPageHorizontal livepage;
    public int onePageItemNumber = 6;

    /// <summary>
    /// Takes a pooled cell for the RecommenderItem prefab and fills it with the entry at dataIndex;
    /// the cast assumes the prefab carries a RecommenderItemHorizontal component.
    /// </summary>
    public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
    {
        RecommenderItemHorizontal cellView = scroller.GetCellView(RecommenderItem) as RecommenderItemHorizontal;

        cellView.SetData(MovieRecommend[dataIndex]);

        return cellView;
    }

    public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
    {
         // Every cell gets the same fixed size of 238, whatever its data.
         return 238;
    }

    public int GetNumberOfCells(EnhancedScroller scroller)
    {
        // The list length sets the cell count, so MovieRecommend must be filled before ReloadData
        // runs in SetData.
        return MovieRecommend.Count;
    }

    /// <summary>
    /// Hooked to cellViewWillRecycle in Init: before a cell is reused for other data it releases
    /// what it loaded, and cells of another type are skipped by the null check.
    /// </summary>
    private void CellViewWillRecycle(EnhancedScrollerCellView cellView)
    {
        RecommenderItemHorizontal item = cellView as RecommenderItemHorizontal;
        if (item)
            item.RelessSource();
    }

    public override void Init()
    {
        base.Init();
        enhancedScroller.Delegate = this;
        // isLiveBack picks which parent page type to look for; if none is found, the title bar and
        // control menu stay null.
        if (isLiveBack)
        {
            livepage = GetComponentInParent<LivePlayPageHorizontal>();

           
            if (livepage != null)
            {
                LivePlayTitleHorizontal = livepage.videoPlayTitle;
                controlMenu = livepage.controlMenu;
            }

        }
        else
        {
            page = GetComponentInParent<VideoPlayPageHorizontal>();

            if (page != null)
            {
                videoPlayTitleHorizontal = page.videoPlayTitle;
                controlMenu = page.controlMenu;
            }
        }
        // Each subscription here has a matching removal in Release, so Init and Release have to be
        // paired to avoid handlers running twice.
        enhancedScroller.cellViewWillRecycle += CellViewWillRecycle;
        CollectionBtn.button.onClick.AddListener(ClickCollectionBtn);
        ShareBtn.onClick.AddListener(ShowMask);
        // The close button starts hidden and appears only while the share menu is open.
        CloseShareButton.gameObject.SetActive(false);
        CloseShareButton.onClick.AddListener(OnShareHideClick);
    }

    /// <summary>
    /// Opens the parent page's share menu with the close button and records the open state on
    /// VideoWindowManager so SetData can restore it.
    /// </summary>
    private void ShowMask()
    {
        if (isLiveBack)
        {
            livepage.shareMenu.gameObject.SetActive(true);

        }

        else
        {
            page.shareMenu.gameObject.SetActive(true);
        }

        CloseShareButton.gameObject.SetActive(true);
        VideoWindowManager.Instance.watchEndShowShareMenu = true;
    }

    /// <summary>
    /// Reverse of ShowMask: hides the share menu if shown, hides the close button and clears the
    /// shared flag.
    /// </summary>
    private void OnShareHideClick()
    {
        if (isLiveBack)
        {
            if (livepage.shareMenu.gameObject.activeInHierarchy)
            {
                livepage.shareMenu.gameObject.SetActive(false);
            }
        } else
        {
            if (page.shareMenu.gameObject.activeInHierarchy)
            {
                page.shareMenu.gameObject.SetActive(false);
            }
        }

        CloseShareButton.gameObject.SetActive(false);
        VideoWindowManager.Instance.watchEndShowShareMenu = false;
    }

    /// <summary>
    /// Logged-out users are sent to login; otherwise the button toggles between adding and removing
    /// the current asset from favorites.
    /// </summary>
    private void ClickCollectionBtn()
    {
        if (!SingletonSuperMono<AccountManager>.Instance.IsLogin)
        {
            PushToLogin();
            return;
        }

        // Adding updates the button at once, before any result comes back, while removal below
        // waits for the server reply before changing the button.
        if (!CollectionBtn.IsSelected)
        {
            CollectionBtn.ChangeSelectState(true);
            CollectionBtn.Name.text = "已收藏";
            VideoWindowManager.Instance.AddUserFavorites(1);
            Toast.Instance.ShowToast("收藏成功");
        }
        else
        {
            string assetId = "";
            if (detailModel != null)
            {
                // Episode content present means the current episode's asset id is used; a null
                // list makes the lifted comparison null >= 1 false, so null and empty lists both
                // fall back to assetId.
                if (detailModel.VideoContontDatasInData?.Count >= 1)
                {
                    assetId = VideoSourceAdapter.currentVideo.EpsAssetID;
                }
                else
                {
                    assetId = VideoSourceAdapter.currentVideo.assetId;
                }

            }
            else
            {
                assetId = VideoSourceAdapter.currentVideo.assetId;
            }
            // The request's asset type is 1 unless the detail marks the program as live, then 6.
            int assetType = 1;
            if (detailModel != null && detailModel.VideoProgramV2Type==VideoProgramType.Live)
            {
                assetType = 6;
            }
            MobileRequest.DeleteFavoriteByAssetID(assetId, assetType, sucess =>
            {
                MGPLogger.LogInfo("取消收藏:" + sucess);
                if (sucess)
                {
                    CollectionBtn.ChangeSelectState(false);
                    CollectionBtn.Name.text = "收藏";
                    Toast.Instance.ShowToast("取消收藏");
                }
                else
                {
                    Toast.Instance.ShowToast("取消收藏失败");
                }
            }, res =>
            {
                // A failed request takes this path and leaves the button selected.
                MGPLogger.LogInfo("取消收藏error：" + res?.Message);
                Toast.Instance.ShowToast("取消收藏失败");
            });
        }
    }

    /// <summary>
    /// Layout comes first, and the list is reloaded only when there are recommendations; then come
    /// title, poster and favorite state. The share menu and close button follow the shared flag, so
    /// a share menu left open stays open.
    /// </summary>
    public override void SetData()
    {
        SetStateByRecommendData(hasRecommend);
        if (hasRecommend && enhancedScroller != null)
        {
            enhancedScroller.ReloadData();
        }

        SetTitleAndImage();
        CheckUserFavoritesAndLike();
        if(isLiveBack) {
            livepage.shareMenu.gameObject.SetActive(VideoWindowManager.Instance.watchEndShowShareMenu);
        } else {
            page.shareMenu.gameObject.SetActive(VideoWindowManager.Instance.watchEndShowShareMenu);
        }
        CloseShareButton.gameObject.SetActive(VideoWindowManager.Instance.watchEndShowShareMenu);
        // Marks on the manager that the end screen is showing.
        VideoWindowManager.Instance.inPlayendShowWatch = true;
    }

    /// <summary>
    /// Restores the settings, share and cardboard buttons that SetTitleAndImage hid on the title
    /// bar.
    /// </summary>
    public override void ResetTitle()
    {
        base.ResetTitle();
        if (isLiveBack)
        {
            if (LivePlayTitleHorizontal != null)
            {
                LivePlayTitleHorizontal.Set_Button.gameObject.SetActive(true);
                LivePlayTitleHorizontal.Share_Button.gameObject.SetActive(true);
                LivePlayTitleHorizontal.Cardboard_Button.gameObject.SetActive(true);
            }
        }
        else
        {
            if (videoPlayTitleHorizontal != null)
            {
                videoPlayTitleHorizontal.Set_Button.gameObject.SetActive(true);
                videoPlayTitleHorizontal.Share_Button.gameObject.SetActive(true);
                videoPlayTitleHorizontal.Cardboard_Button.gameObject.SetActive(true);
            }
        }
    }

    private void SetTitleAndImage()
    {
        // Playback controls are hidden while the end screen shows; the title bar stays visible but
        // without its settings, share and cardboard buttons.
        controlMenu.gameObject.SetActive(false);
        if (isLiveBack)
        {
            if (LivePlayTitleHorizontal != null)
            {

                LivePlayTitleHorizontal.gameObject.SetActive(true);
                LivePlayTitleHorizontal.Set_Button.gameObject.SetActive(false);
                LivePlayTitleHorizontal.Share_Button.gameObject.SetActive(false);
                LivePlayTitleHorizontal.Cardboard_Button.gameObject.SetActive(false);
            }

        }
        else
        {
            if (videoPlayTitleHorizontal != null)
            {

                videoPlayTitleHorizontal.gameObject.SetActive(true);
                videoPlayTitleHorizontal.Set_Button.gameObject.SetActive(false);
                videoPlayTitleHorizontal.Share_Button.gameObject.SetActive(false);
                videoPlayTitleHorizontal.Cardboard_Button.gameObject.SetActive(false);
            }
        }
        // siteMap is shown as a placeholder until the low-resolution poster texture arrives in the
        // callback.
        poster.texture = siteMap;
        RequestCenter.GetTexture(detailModel.H5pics.lowResolutionH, (tex) =>
        {
            poster.texture = tex;
        });
    }

    /// <summary>
    /// Tears down in reverse of Init and SetData: removes the recycle hook and button listeners,
    /// hides the close button, restores the title buttons and drops the poster before unloading
    /// unused assets.
    /// </summary>
    public override void Release()
    {
        base.Release();
        if (enhancedScroller)
        {
            if (enhancedScroller.cellViewWillRecycle != null)
                enhancedScroller.cellViewWillRecycle -= CellViewWillRecycle;
        }
        CollectionBtn.button.onClick.RemoveListener(ClickCollectionBtn);
        ShareBtn.onClick.RemoveListener(ShowMask);
        CloseShareButton.gameObject.SetActive(false);
        CloseShareButton.onClick.RemoveListener(OnShareHideClick);

        ResetTitle();
        poster.texture = null;
        // Clearing poster.texture first leaves the loaded texture unreferenced, so
        // UnloadUnusedAssets can free it.
        Resources.UnloadUnusedAssets();
    }

    private void OnReturnBtnClick()
    {
    }

    /// <summary>
    /// Runs the same cleanup when the object is destroyed, so listeners and textures are released
    /// even without an explicit Release call.
    /// </summary>
    private void OnDestroy()
    {
        Release();
        poster.texture = null;
        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// Without recommendations the list is hidden and the top half moves to (0, -140); with them it
    /// sits at (0, 0).
    /// </summary>
    private void SetStateByRecommendData(bool hasRecommend)
    {
        recommendObj.SetActive(hasRecommend);
        topHelfObj.transform.GetComponent<RectTransform>().localPosition = hasRecommend ? Vector2.zero : new Vector2(0, -140);
    }
}

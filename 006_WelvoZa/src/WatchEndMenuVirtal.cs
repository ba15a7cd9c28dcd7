/*
 * Drives the portrait end-of-playback screen like the landscape one, but owns its ShareMenu
 * instead of using the parent page's. Init finds the enclosing video or live page by isLiveBack,
 * takes its title bar and control menu, hooks up the scroller and buttons, and initialises
 * ShareMenu. SetData then lays out the list, reduces the title bar, loads the poster and restores
 * the share state from VideoWindowManager. Cells come from MovieRecommend through the scroller
 * delegate methods. Release removes the four hooks Init added and hides the title bar again.
 */
using EnhancedUI.EnhancedScroller;
using WelvoZa;
using IxvoRa.Class;
using LorroLin;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Vector2 = UnityEngine.Vector2;
using System;

public class WatchEndMenuVirtal : BaseWatchEndMenu, IEnhancedScrollerDelegate
{
    public EnhancedScrollerCellView recommendItem;
    public EnhancedScroller scroller;
    private VideoPlayTitleVertical PlayTitleVertical;
    private LivePlayTitleVertical LivePlayTitleVertical;
    public GameObject helfTop;
    public GameObject helfDown;
    private ControlMenu controlMenu;
    public int OnePageItemNumber = 1;
    private VideoPlayPageVertical page;
    private LivePlayPageVertical LivePlayPage;
    
    /// <summary>
    /// Share panel owned by this menu; Init initialises it once, and ShowMask, OnShareHideClick and
    /// SetData only show or hide it.
    /// </summary>
    public BaseShareMenu ShareMenu;

    /// <summary>
    /// Fills a pooled recommendItem cell with the entry at dataIndex; the cast assumes the prefab
    /// holds a RecommendItemVirtal.
    /// </summary>
    public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
    {
        RecommendItemVirtal cellView = scroller.GetCellView(recommendItem) as RecommendItemVirtal;

        cellView.SetData(MovieRecommend[dataIndex]);

        return cellView;
    }

    public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
    {
        // Every cell gets the fixed size 134.
        return 134;
    }

    public int GetNumberOfCells(EnhancedScroller scroller)
    {
        // Cell count follows MovieRecommend at the moment the scroller asks for it.
        return MovieRecommend.Count;
    }

    /// <summary>
    /// Runs before a cell is reused so it can release what it loaded; other cell types are ignored
    /// by the null check.
    /// </summary>
    private void CellViewWillRecycle(EnhancedScrollerCellView cellView)
    {
        RecommendItemVirtal item = cellView as RecommendItemVirtal;
        if (item)
            item.RelessSource();
    }

    public override void Init()
    {
        base.Init();
        scroller.Delegate = this;

        // The live or on-demand parent is looked up by isLiveBack; if it is missing, the title bar
        // and control menu stay null and SetTitleAndImage skips them.
        if (isLiveBack)
        {
            LivePlayPage = GetComponentInParent<LivePlayPageVertical>();

            if (LivePlayPage != null)
            {
                LivePlayTitleVertical = LivePlayPage.videoPlayTitle;
                controlMenu = LivePlayPage.controlMenu;
            }
        }
        else
        {
            page = GetComponentInParent<VideoPlayPageVertical>();

            if (page != null)
            {
                PlayTitleVertical = page.videoPlayTitle;
                controlMenu = page.controlMenu;
            }
        }

        // Each hook added here is removed again in Release.
        scroller.cellViewWillRecycle += CellViewWillRecycle;
        CollectionBtn.button.onClick.AddListener(ClickCollectionBtn);
        ShareBtn.onClick.AddListener(ShowMask);
        CloseShareButton.gameObject.SetActive(false);
        CloseShareButton.onClick.AddListener(OnShareHideClick);

        ShareMenu.Init();
    }

    /// <summary>
    /// Shows the share panel with its close button and stores the open state so SetData can bring
    /// it back.
    /// </summary>
    private void ShowMask()
    {
        CloseShareButton.gameObject.SetActive(true);
        ShareMenu.gameObject.SetActive(true);
        VideoWindowManager.Instance.watchEndShowShareMenu = true;
    }

    /// <summary>
    /// Restores the settings and cardboard buttons hidden by SetTitleAndImage; no share button is
    /// toggled on this portrait title bar.
    /// </summary>
    public override void ResetTitle()
    {
        base.ResetTitle();
        if (isLiveBack)
        {
            if (LivePlayTitleVertical != null)
            {
                LivePlayTitleVertical.Set_Button.gameObject.SetActive(true);
                LivePlayTitleVertical.Cardboard_Button.gameObject.SetActive(true);
            }
        }
        else
        {
            if (PlayTitleVertical != null)
            {
                PlayTitleVertical.Set_Button.gameObject.SetActive(true);
                PlayTitleVertical.Cardboard_Button.gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Hides the share panel and its close button and clears the shared open flag.
    /// </summary>
    private void OnShareHideClick()
    {
        if (ShareMenu.gameObject.activeInHierarchy)
        {
            ShareMenu.gameObject.SetActive(false);
        }
        CloseShareButton.gameObject.SetActive(false);
        VideoWindowManager.Instance.watchEndShowShareMenu = false;
    }

    /// <summary>
    /// Unlike ResetTitle, this also hides the title bar itself while restoring its buttons, so the
    /// bar is off but complete for the next showing.
    /// </summary>
    public override void Release()
    {
        base.Release();
        if (scroller)
        {
            if (scroller.cellViewWillRecycle != null)
                scroller.cellViewWillRecycle -= CellViewWillRecycle;
        }
        CollectionBtn.button.onClick.RemoveListener(ClickCollectionBtn);
        ShareBtn.onClick.RemoveListener(ShowMask);
        CloseShareButton.gameObject.SetActive(false);
        CloseShareButton.onClick.RemoveListener(OnShareHideClick);
        if (isLiveBack)
        {
            if (LivePlayTitleVertical != null)
            {
                LivePlayTitleVertical.gameObject.SetActive(false);
                LivePlayTitleVertical.Set_Button.gameObject.SetActive(true);
                LivePlayTitleVertical.Cardboard_Button.gameObject.SetActive(true);
            }
        }
        else
        {
            if (PlayTitleVertical != null)
            {
                PlayTitleVertical.gameObject.SetActive(false);
                PlayTitleVertical.Set_Button.gameObject.SetActive(true);
                PlayTitleVertical.Cardboard_Button.gameObject.SetActive(true);
            }
        }

        // Dropping the poster reference before UnloadUnusedAssets lets the loaded texture be
        // freed.
        poster.texture = null;
        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// Layout comes first; RefreshActiveCellViews then updates the cells already on screen with
    /// current data. Title, poster and favorite state follow, and the share panel follows the
    /// shared flag, so a panel left open stays open.
    /// </summary>
    public override void SetData()
    {
        SetPostionByRecommendData(hasRecommend);
        if (hasRecommend && scroller != null)
        {
            scroller.RefreshActiveCellViews();
        }
        SetTitleAndImage();
        CheckUserFavoritesAndLike();
        ShareMenu.gameObject.SetActive(VideoWindowManager.Instance.watchEndShowShareMenu);
        CloseShareButton.gameObject.SetActive(VideoWindowManager.Instance.watchEndShowShareMenu);
        VideoWindowManager.Instance.inPlayendShowWatch = true;
    }

    /// <summary>
    /// The control menu is hidden only when the title bar was found; the bar is then shown without
    /// its settings and cardboard buttons.
    /// </summary>
    private void SetTitleAndImage()
    {
        if (isLiveBack)
        {
            if (LivePlayTitleVertical != null)
            {
                controlMenu.gameObject.SetActive(false);
                LivePlayTitleVertical.gameObject.SetActive(true);
                LivePlayTitleVertical.Set_Button.gameObject.SetActive(false);
                LivePlayTitleVertical.Cardboard_Button.gameObject.SetActive(false);
            }
        }
        else
        {
            if (PlayTitleVertical != null)
            {
                controlMenu.gameObject.SetActive(false);
                PlayTitleVertical.gameObject.SetActive(true);
                PlayTitleVertical.Set_Button.gameObject.SetActive(false);
                PlayTitleVertical.Cardboard_Button.gameObject.SetActive(false);
            }
        }
        // siteMap stays as a placeholder until the low-resolution poster arrives in the callback.
        poster.texture = siteMap;
        RequestCenter.GetTexture(detailModel.H5pics.lowResolutionH, (tex) =>
        {
            poster.texture = tex;
        });
    }

    /// <summary>
    /// Logged-out users go to login. Otherwise the button adds the asset at once, or asks the
    /// server to remove it and changes the button only on success.
    /// </summary>
    private void ClickCollectionBtn()
    {
        if (!SingletonSuperMono<AccountManager>.Instance.IsLogin)
        {
            PushToLogin();
            return;
        }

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
                // Episode content present means the current episode's asset id is used; a null or
                // empty list falls back to assetId because null >= 1 is false.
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
            // Asset type is 1, or 6 when the detail marks the program as live.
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
                // A failed request keeps the button selected and only logs and reports the error.
                MGPLogger.LogError("取消收藏Failed :" + res?.Message);
                Toast.Instance.ShowToast("取消收藏失败");
            });
        }
    }

    private void OnReturnBtnClick()
    {
    }

    /// <summary>
    /// Runs the same cleanup on destruction, so listeners and textures are released even without an
    /// explicit Release.
    /// </summary>
    private void OnDestroy()
    {
        Release();
        poster.texture = null;
        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// With data, the lower half and scroller show and the top half sits at (0, 0); without, both
    /// are hidden and the top half drops to (0, -343).
    /// </summary>
    private void SetPostionByRecommendData(bool hasdata)
    {
        helfDown.SetActive(hasdata);
        scroller.gameObject.SetActive(hasdata);
        helfTop.transform.GetComponent<RectTransform>().localPosition = hasdata ? Vector2.zero : new Vector2(0, -343);
    }
}

/*
 * Drives an inline autoplay video preview for one home-page content item, using the shared
 * MediaPlayerManager as the player. When enabled it subscribes to the player's prepared and
 * finished events, then either fetches play URL data for the item's pID or, if a model is already
 * cached, fills the labels, registers the video source and starts playback. Once the player
 * reports it is prepared, a coroutine swaps the static item view for the video surface by copying
 * the player plane's material. Finished playback is restarted, and disabling or destroying the
 * object stops the player and removes the event handlers. Failures hand control back to the owning
 * HomeCompVideoItem.
 */
using System;
using System.Collections;
using WelvoZa;
using ZalteRia;
using IxvoRa.Class;
using LorroLin;
using UnityEngine;
using UnityEngine.UI;
using IXTALORLogger = LorroLin.MGPLogger;

public class HomeCompVideoController : MonoBehaviour
{
    public Text videoName;
    public Text mediaInfo;
    public RawImage tipImg;
    public RawImage videoScreen;
    public GameObject maskObj;
    public GameObject maskBG;
    public Image playButton;
    public Sprite defaulIcon;
    public Sprite grayIcon;

    /// <summary>
    /// Cached play URL response; once it holds Content, later enables skip the network request and
    /// go straight to InitPlayer.
    /// </summary>
    private VideoPlayUrlModel videoModel;
    /// <summary>
    /// Owning item; receives failure, click and mute queries, and is hidden once video frames are
    /// ready.
    /// </summary>
    private HomeCompVideoItem compCell;

    [SerializeField]
    private ContentData ContentData;

    private void OnEnable()
    {
        // Subscribing here and unsubscribing in OnDisable keeps one handler per enable, because
        // the manager instance outlives this component.
        MediaPlayerManager.Instance.OnPreparedToPlayDidChange += PreparedPlaySetMaterial;
        MediaPlayerManager.Instance.OnPlaybackDidFinish += OnPlayEnd;

        if (videoModel == null || videoModel?.Content == null)
        {
            RequestPlayUrlData();
            return;
        }

        // With the item cell already inactive, the mask covers the screen until the prepared-event
        // coroutine hides it again.
        if (compCell && !compCell.gameObject.activeSelf)
        {
            maskObj?.SetActive(true);
        }

        InitPlayer();
    }

    /// <summary>
    /// Must run before this object is enabled, since OnEnable reads ContentData.pID to request the
    /// play URL.
    /// </summary>
    public void SetContentData(HomeCompVideoItem compCell, ContentData contentData)
    {
        this.compCell = compCell;
        this.ContentData = contentData;
    }

    public void SetActive(bool _show = true)
    {
        gameObject.SetActive(_show);
    }

    private void RequestPlayUrlData()
    {
        // A null ContentData or an empty pID sends no request, so the preview stays blank without
        // calling HandleException.
        string pID = ContentData?.pID;
        if (!string.IsNullOrEmpty(pID))
        {
            RequestCenter.GetPlayUrlData(pID, GetVideoPlayUrlModeSuccess, GetVideoPlayUrlFail, null);
        }
    }

    private void GetVideoPlayUrlModeSuccess(VideoPlayUrlModel model, VideoPlayUrlResponseType type, string str)
    {
        IXTALORLogger.LogInfo("Comp起播页获取起播信息【成功】-->contId:{0}  contName:{1}", model?.Content?.ContId, model?.Content?.ContName);
        if (model != null && model.UrlInfo != null)
        {
            videoModel = model;
            // The reply may arrive after the object was disabled; the model is still cached so the
            // next OnEnable plays it without a new request.
            if (isActiveAndEnabled)
            {
                InitPlayer();
            }
            return;
        }

        IXTALORLogger.LogError("Comp起播页获取起播信息 成功-->【model==null】");
        HandleException();
    }

    private void GetVideoPlayUrlFail(RestException exception)
    {
        IXTALORLogger.LogError("Comp起播页获取起播信息 Fail-->" + exception);
        HandleException();
    }

    /// <summary>
    /// Hides this preview, and the item falls back to its normal detail view, which also calls
    /// SetActive(false) here.
    /// </summary>
    private void HandleException()
    {
        SetActive(false);
        compCell?.HandleException();
    }

    /// <summary>
    /// Labels first, then the source must be saved before PlayVideo asks the manager to analyse and
    /// rebuild its mesh.
    /// </summary>
    public void InitPlayer()
    {
        SetProgramInfo();
        SetVideoSource();
        PlayVideo();
    }

    private void PlayVideo()
    {
        MediaPlayerManager.Instance.AnalizeVideo();
        MediaPlayerManager.Instance.ResetPlayerMesh();
        ksLogJumpDetailPageEvent();
        IXTALORLogger.LogInfo("MediaPlayerManager AnalizeVideo");
    }

    private void SetVideoSource()
    {
        if (!string.IsNullOrEmpty(videoModel?.UrlInfo?.Url))
        {
            string url = videoModel.UrlInfo.Url;
            videoModel.UrlInfo.Url = url;
            IXTALORLogger.LogInfo(string.Format("<color=red>@mgplayer:  {0} </color>", url));
        }

        if (videoModel != null && videoModel.Content != null)
        {
            // Duration must be a numeric string, because float.Parse throws on anything else
            // before Save is reached.
            VideoSourceAdapter.Create()
                .SetContId(videoModel.Content.ContId)
                .SetAssetId(videoModel.Content.AssetId)
                .SetName(videoModel.Content.ContName)
                .SetSourceEnum(PlaySourceEnum.Movie)
                .SetUrlInfos(videoModel.UrlInfos)
                .SetM3U8Info(Singleton<GetPackageMasterM3u8Info>.Instance.GettPackageMasterM3u8Info(videoModel.UrlInfos))
                .SetUrl(videoModel.UrlInfo.Url)
                .SetDuration(float.Parse(videoModel.Content.Duration))
                .SetMediaSize(videoModel.UrlInfo.MediaSize)
                .Save();
        }
    }

    private void SetVolume()
    {
        // Without an owning cell the value is false, so the preview plays at volume 1.
        bool mute = compCell != null ? compCell.IsPlayMute() : false;
        IXTALORLogger.LogInfo("Comp起播页 静音播放?=" + mute.ToString());
        // The player is shared, so an unmuted preview sets full volume again after a muted one.
        MediaPlayerManager.Instance.SetPlaybackVolume(mute ? 0f : 1f);
    }

    private void PreparedPlaySetMaterial(int i)
    {
        SetVolume();
        // The int argument from the event is ignored; the visual swap waits 1.5 seconds after
        // preparation.
        StartCoroutine(PreparedPlaySetMaterial(1.5f));
    }

    private IEnumerator PreparedPlaySetMaterial(float timer = 1f)
    {
        yield return new WaitForSeconds(timer);
        compCell?.SetActive(false);
        maskObj?.SetActive(false);
        videoScreen.gameObject.SetActive(true);
        maskBG.gameObject.SetActive(true);
        // Waits one frame after the screen objects are activated, then reads the player plane's
        // shared material so the RawImage shows the same video output.
        yield return 1;
        videoScreen.material = MediaPlayerManager.Instance?.planeCenter?.GetComponent<Renderer>().sharedMaterial;
        IXTALORLogger.LogInfo("Comp起播页 PreparedPlaySetMaterial end");
    }

    /// <summary>
    /// Stops the player, and if it then reports state 0 the next frame restarts it, so the preview
    /// loops.
    /// </summary>
    private void OnPlayEnd(int i, string str)
    {
        IXTALORLogger.LogInfo("Comp起播页 OnPlayEnd: " + ContentData?.name);
        MediaPlayerManager.Instance?.Stop();
        if (MediaPlayerManager.Instance?.GetPlayState() == 0)
        {
            StartCoroutine(Replay());
        }
    }

    private IEnumerator Replay()
    {
        yield return 1;
        MediaPlayerManager.Instance?.mediaPlayer?.RePlay();
    }

    private void OnDisable()
    {
        videoScreen.gameObject.SetActive(false);
        maskBG.gameObject.SetActive(false);
        MediaPlayerManager.Instance?.Stop();
        MediaPlayerManager.Instance.ClearMediaMeshTexture();
        MediaPlayerManager.Instance.OnPreparedToPlayDidChange -= PreparedPlaySetMaterial;
        MediaPlayerManager.Instance.OnPlaybackDidFinish -= OnPlayEnd;
        tipImg.texture = null;
        videoScreen.texture = null;
        // Texture references were cleared just above, so UnloadUnusedAssets can free the preview
        // and tip textures.
        Resources.UnloadUnusedAssets();
        GC.Collect();
    }

    /// <summary>
    /// Same teardown as OnDisable but without unloading assets or forcing a collection.
    /// </summary>
    private void OnDestroy()
    {
        videoScreen.gameObject.SetActive(false);
        maskBG.gameObject.SetActive(false);
        MediaPlayerManager.Instance?.Stop();
        MediaPlayerManager.Instance.ClearMediaMeshTexture();
        MediaPlayerManager.Instance.OnPreparedToPlayDidChange -= PreparedPlaySetMaterial;
        MediaPlayerManager.Instance.OnPlaybackDidFinish -= OnPlayEnd;
    }

    private void SetProgramInfo()
    {
        if (ContentData != null)
        {
            videoName.text = ContentData.name;
            SetMediaInfoImg();
            SetTipCode();
        }
    }

    /// <summary>
    /// The label is cleared and shown up front, then filled either asynchronously for series types
    /// or synchronously from the score.
    /// </summary>
    private void SetMediaInfoImg()
    {
        if (ContentData == null)
        {
            return;
        }

        if (mediaInfo != null)
        {
            mediaInfo.text = string.Empty;
            mediaInfo.gameObject.SetActive(true);
            IXTALORLogger.LogInfo("pID:{0} programTypeV2:{1} contName:{2}", ContentData.pID, ContentData.programTypeV2, ContentData.name);

            if (ContentData.programTypeV2.Equals("TV_PLAY") || ContentData.programTypeV2.Equals("VARIETY_SHOW"))
            {
                // The callback checks activeSelf because the detail request can return after the
                // preview is hidden. UpdateEP text wins; otherwise a nonzero EpsCount such as 24
                // fills the episode-count format; otherwise the label stays empty.
                MobileRequest.GetVideoDetailData(ContentData.pID, (VideoDetailModel model) =>
                {
                    if (gameObject.activeSelf)
                    {
                        if (!string.IsNullOrEmpty(model?.UpdateEP))
                        {
                            mediaInfo.text = string.Format("<color=#C6C6C6>{0}</color>", model.UpdateEP);
                            return;
                        }

                        if (model != null && model.EpsCount != 0L)
                        {
                            mediaInfo.text = string.Format("<color=#C6C6C6>全{0}集</color>", model.EpsCount);
                        }
                    }
                }, (RestException error) =>
                {
                    // On request failure the label is hidden, even though it was made visible
                    // above.
                    mediaInfo.gameObject.SetActive(false);
                    IXTALORLogger.LogError("CompAutoPlay GetVideoDetailData Fail-->" + error);
                }, null);
                return;
            }

            // For other program types, a score such as "8.5" is shown in red with a suffix; an
            // empty score leaves the label blank.
            if (!string.IsNullOrEmpty(ContentData.score))
            {
                mediaInfo.text = string.Format("<color=#EB5C5C>{0}分</color>", ContentData.score);
            }
        }
    }

    private void SetTipCode()
    {
        if (ContentData == null)
        {
            return;
        }

        IXTALORLogger.LogInfo("Comp起播页contId:{0} contName:{2} tipCode:{1}", ContentData.pID, ContentData.tip_code, ContentData.name);

        if (tipImg != null && ContentData.tip_code != null)
        {
            // Hidden until a texture arrives, so an unknown tip_code or a failed download shows no
            // badge.
            tipImg.gameObject.SetActive(false);
            if (TipsTexture.subscriptsDic != null
                && TipsTexture.subscriptsDic.ContainsKey(ContentData.tip_code)
                && !string.IsNullOrEmpty(TipsTexture.subscriptsDic[ContentData.tip_code].setA_url))
            {
                RequestCenter.GetTexture(TipsTexture.subscriptsDic[ContentData.tip_code].setA_url, (Texture2D texture) =>
                {
                    if (texture != null && tipImg != null && gameObject.activeSelf)
                    {
                        tipImg.gameObject.SetActive(true);
                        tipImg.texture = texture;
                        RectTransform rect = tipImg.GetComponent<RectTransform>();
                        // Keeps the designed height and scales width by the texture's aspect: a
                        // 64x32 texture in a 20-high rect gives width 40.
                        float aspect = (float)texture.width / (float)texture.height;
                        float height = rect.sizeDelta.y;
                        float width = height * aspect;
                        tipImg.GetComponent<RectTransform>().sizeDelta = new Vector2(width, height);
                    }
                }, null, true);
            }
        }
    }

    /// <summary>
    /// Routes clicks on the video surface through the item's own click path, so both open the same
    /// target.
    /// </summary>
    public void OnPointClick()
    {
        IXTALORLogger.LogInfo("Comp起播页 OnPointClick");
        compCell?.OnVideoClick();
    }

    /// <summary>
    /// Hover swaps to the gray play icon; OnPointExit restores the default one.
    /// </summary>
    public void OnPointEnter()
    {
        if (playButton != null)
        {
            playButton.sprite = grayIcon;
        }
    }

    public void OnPointExit()
    {
        if (playButton != null)
        {
            playButton.sprite = defaulIcon;
        }
    }

    private void ksLogJumpDetailPageEvent()
    {
    }
}

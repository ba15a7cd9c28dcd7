/*
 * Row cell for one purchased program in a recycled scroller list. SetData binds a row: it shows
 * the picture, name, expiry text and overdue marker, starts an asynchronous mgdb lookup, and
 * rewires the click handlers. A click fetches video detail through GetVideoContentInfo and builds
 * a VideoSource whose source type depends on programType, mgdbId and the detail's program type.
 * SetToPlay then opens the play window with a deferred save callback. The fields currentData,
 * PendantProgram and VideoContent carry state between these asynchronous steps.
 */
using System;
using DG.Tweening;
using EnhancedUI.EnhancedScroller;
using WelvoZa;
using IxvoRa.Class;
using LorroLin;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A cell view for a purchased program in the purchase history list.
/// </summary>
public class PurchasedProgramItem : EnhancedScrollerCellView
{
    [SerializeField] public RawImage videoPictureImage;
    [SerializeField] public GameObject nullImage;
    [SerializeField] public Text videoNameTxt;
    [SerializeField] public Text endTimeTxt;
    [SerializeField] public GameObject OverdueImg;
    [SerializeField] public Button playBtn;

    /// <summary>
    /// The row currently bound. Asynchronous callbacks compare against it by reference to drop
    /// results that belong to an earlier binding of this recycled cell.
    /// </summary>
    private PurchasedProgramModel currentData;
    /// <summary>
    /// Fetched once on first need and reused across rebinds.
    /// </summary>
    private LivingBusiness liveBusiness;
    /// <summary>
    /// Filled by the mgdb lookup in SetData. It is read by the click flow for contId, start and end
    /// times.
    /// </summary>
    private PendantProgramModel PendantProgram;

    /// <summary>
    /// Set by GetVideoContentInfo just before its success callback runs, so the click handler reads
    /// the detail of the latest request.
    /// </summary>
    private VideoDetailModel VideoContent;

    /// <summary>
    /// Initializes the cell with its data and readies it to be displayed.
    /// </summary>
    /// <param name="Data">The data the cell will display.</param>
    public void SetData(PurchasedProgramModel Data)
    {
        // The cell is recycled by the scroller, so every field below is overwritten for the new
        // row; the mgdb lookup runs asynchronously and PendantProgram stays empty until this row's
        // lookup returns.
        currentData = Data;
        // Cleared so that a click before this row's lookup returns cannot use the previous row's
        // program. With an mgdbId set, the live branch of the click handler returns while this is
        // null.
        PendantProgram = null;

        if (!string.IsNullOrEmpty(currentData.mgdbId))
        {
            if (liveBusiness == null)
            {
                liveBusiness = Singleton<BusinessManager>.Instance.GetBusiness<LivingBusiness>(BusinessName.LivingBusiness);
            }
            liveBusiness.GetMgdbIdInfoData(currentData.mgdbId, (PendantProgramModel mgdb_data) =>
            {
                // A late reply for a row that has since been replaced by a newer SetData is
                // ignored.
                if (!ReferenceEquals(currentData, Data))
                    return;
                PendantProgram = mgdb_data;
                // Falls back to the row's programId so the later SetContId call receives a value.
                if (string.IsNullOrEmpty(PendantProgram.pId))
                {
                    PendantProgram.pId = currentData.programId;
                }
            });
        }

        // Hidden until the name layout coroutine reports back. If programName is empty, no
        // coroutine runs and the end time stays hidden.
        endTimeTxt.gameObject.SetActive(false);

        if (Data.pictureURL != null && !string.IsNullOrEmpty(Data.pictureURL.hignResolutionJpg))
        {
            nullImage.gameObject.SetActive(false);
            // Loaded asynchronously. The callback checks that the image still exists before
            // assigning the texture.
            RequestCenter.GetTexture(Data.pictureURL.hignResolutionJpg, (Texture2D texture) =>
            {
                if (videoPictureImage != null)
                {
                    videoPictureImage.texture = texture;
                }
            });
        }
        else
        {
            nullImage.gameObject.SetActive(true);
        }

        var programName = Data.programName;
        if (!string.IsNullOrEmpty(programName))
        {
            videoNameTxt.text = programName;
            // Lays the name out at size 40 in a 434 by 77 box. When the callback reports true, the
            // name sits at y 0; otherwise it is shifted down to y -20.
            StaticCoroutine.StartCoroutine(UnityTextHelper.SetTextHeightControl(videoNameTxt, programName, 40, new Vector2(434, 77), (line) =>
            {
                if (line)
                {
                    videoNameTxt.rectTransform.anchoredPosition = new Vector3(25, 0, 0);
                }
                else
                {
                    videoNameTxt.rectTransform.anchoredPosition = new Vector3(25, -20, 0);
                }
                endTimeTxt.gameObject.SetActive(true);
            }));
        }

        // The expiry text is the same on both branches; only the overdue marker differs. Example:
        // an end time of yesterday shows the marker. An unparseable value is shown raw, and the
        // marker keeps its state from the previous binding.
        if (DateTime.TryParse(Data.authDate.endTime, out DateTime dateTime))
        {
            if (dateTime > DateTime.Now)
            {
                endTimeTxt.text = $"时效至:   {dateTime.ToString("yyyy-MM-dd HH:mm:ss")}";
                OverdueImg.SetActive(false);
            }
            else
            {
                endTimeTxt.text = $"时效至:   {dateTime.ToString("yyyy-MM-dd HH:mm:ss")}";
                OverdueImg.SetActive(true);
            }
        }
        else
        {
            endTimeTxt.text = $"时效至:   {Data.authDate.endTime}";
        }

        // Removing before adding keeps a recycled cell from stacking one extra handler per rebind.
        // All three targets trigger the same click handler.
        playBtn.onClick.RemoveListener(OnPurchaseItemClick);
        videoNameTxt.GetComponent<Button>().onClick.RemoveListener(OnPurchaseItemClick);
        endTimeTxt.GetComponent<Button>().onClick.RemoveListener(OnPurchaseItemClick);
        playBtn.onClick.AddListener(OnPurchaseItemClick);
        videoNameTxt.GetComponent<Button>().onClick.AddListener(OnPurchaseItemClick);
        endTimeTxt.GetComponent<Button>().onClick.AddListener(OnPurchaseItemClick);

        // Resets the cell's local position.
        GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
    }


    void OnPurchaseItemClick()
    {
        // Does nothing without a programId. Otherwise it fetches fresh detail on every click, and
        // no playback starts if that request fails.
        if(currentData!=null && !string.IsNullOrEmpty(currentData.programId))
        {
            GetVideoContentInfo(currentData.programId, delegate
            {
                VideoSource videoSource = VideoSourceAdapter.Create();
                PlaySourceEnum videoSourceEnum = PlaySourceEnum.Movie;
                var assetId = VideoContent?.AssetID;
                // contId is the programId when there is no mgdbId, and otherwise the looked-up
                // pId, which SetData backfills from programId when empty.
                videoSource.SetEpsAssetID(VideoContent?.EpsAssetID).SetContentType(VideoContent?.VideoType).SetMgdbId(string.IsNullOrEmpty(currentData.mgdbId) ? "" : currentData.mgdbId).SetContId(string.IsNullOrEmpty(currentData.mgdbId) ? currentData.programId : PendantProgram?.pId);
                switch (currentData.programType)
                {
                    case (long)VideoType.BasketballCombat:
                    case (long)VideoType.MovieClip:
                    case (long)VideoType.LivingStreamStyle:
                        // For these types, a row without mgdbId plays as Living with programId as
                        // the asset. A row with mgdbId plays as Movie with the detail's AssetID.
                        videoSourceEnum = string.IsNullOrEmpty(currentData.mgdbId) ? PlaySourceEnum.Living : PlaySourceEnum.Movie;
                        assetId = string.IsNullOrEmpty(currentData.mgdbId) ? currentData.programId : VideoContent?.AssetID;
                        if (string.IsNullOrEmpty(currentData.mgdbId))
                        {
                            Action action = () =>
                            {
                                videoSource.SetAssetId(assetId).SetName(currentData.programName).SetSourceEnum(videoSourceEnum).Save();
                            };
                            SetToPlay(videoSource, new Bundle(), action);
                        }
                        else
                        {
                            // With an mgdbId set, the click is ignored until the mgdb lookup has
                            // filled PendantProgram, because its start and end times are needed.
                            if (PendantProgram == null)
                                return;
                            Action action = () =>
                            {
                                videoSource.SetStartTime(PendantProgram.startTime).SetEndTime(PendantProgram.endTime).SetAssetId(assetId).SetName(currentData.programName).SetSourceEnum(videoSourceEnum).Save();
                            };
                            SetToPlay(videoSource, new Bundle(), action);
                        }
                        break;
                    case (long)VideoType.Movie:
                    case (long)VideoType.MovieClip2D_3D:
                    default:
                        {
                            // Other types are chosen by the detail's program type. TV also sets
                            // MId from EpsID, and Live follows the same mgdbId rule as above. Any
                            // other value keeps Movie and the detail's AssetID.
                            switch (VideoContent?.VideoProgramV2Type)
                            {
                                case VideoProgramType.TV:
                                    videoSourceEnum = PlaySourceEnum.TV;
                                    videoSource.SetMId(VideoContent.EpsID);
                                    break;
                                case VideoProgramType.Movie:
                                    videoSourceEnum = PlaySourceEnum.Movie;
                                    break;
                                case VideoProgramType.Live:
                                    videoSourceEnum = string.IsNullOrEmpty(currentData.mgdbId) ? PlaySourceEnum.Living : PlaySourceEnum.Movie;
                                    assetId = string.IsNullOrEmpty(currentData.mgdbId) ? currentData.programId : VideoContent?.AssetID;
                                    break;
                                default:
                                    break;
                            }
                            // Asset, name and source type are applied and saved only when the play
                            // window runs this action.
                            Action action = () =>
                            {
                                videoSource.SetAssetId(assetId).SetName(currentData.programName).SetSourceEnum(videoSourceEnum).Save();
                            };
                            SetToPlay(videoSource, new Bundle(), action);//后续方法也需要传初始化好的videoSource，借此解决代码看起来很多重复部分
                        }
                        break;
                }
            });
        }
    }

    /// <summary>
    /// Stores the callback under "Loaded_Callback" and opens the play page with fade animations. If
    /// the current dialog is the instantiated purchase history dialog, the method also hides it and
    /// requests content data for contId, with GetVideoPlayUrl as the continuation.
    /// </summary>
    void SetToPlay(VideoSource videoSource, Bundle args, Action loaded)
    {
        args.Put("Loaded_Callback", loaded);
        Singleton<WindowManager>.Instance.ShowPage(PageID.VideoPlayWindow, args, new FadeInAnim(), new FadeOutAnim());
        if (SingletonSuperMono<DialogManager>.Instance?.currentDialog?.name == "purchaseHistoryDialog(Clone)")
        {
            SingletonSuperMono<DialogManager>.Instance.HideDialog();
            VideoWindowManager.Instance.GetVideoContentData(videoSource.contId, VideoWindowManager.Instance.GetVideoPlayUrl);
        }
    }
    void GetVideoContentInfo(string contentID, Action onSuccess)
    {
        // On error the failure is only logged and onSuccess is never called.
        MobileRequest.GetVideoDetailData(contentID, (VideoDetailModel model) =>
        {
            VideoContent = model;
            onSuccess?.Invoke();
        }, (error) =>
        {
            MGPLogger.LogError(error);
        });
    }
}

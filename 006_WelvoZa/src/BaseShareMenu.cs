/*
 * Turns a share-button tap into a ShareManager call plus a statistics event. Each platform handler
 * assembles the title, detail, link and cover image at click time, passes them to the matching
 * ShareManager method, then sends a ShareClickEvent carrying that platform's SharePathEnum. The
 * copy-link handler passes only the link and shows a toast. For VOD and LiveBackWatch sources, the
 * title, detail and cover prefer the non-empty fields of VideoWindowManager's currentMgdbIdInfo
 * and fall back to VideoContent otherwise. Init attaches the handlers and Release detaches the
 * same ones, so the two are meant to be called in pairs.
 */
using IxvoRa.Class;
using LorroLin;
using SolvaLin;
using IXTALORLogger = LorroLin.MGPLogger;
using IXTALORStatistics = SolvaLin.BraraTix;
using UnityEngine;
using UnityEngine.UI;

public class BaseShareMenu : BaseMenu
{
    /// <summary>
    /// 微信好友
    /// </summary>
    public Button WechatFriend_Button;

    //朋友圈
    public Button WechatPengyouquan_Button;

    //微博
    public Button WeiBo_Button;

    //QQ
    public Button QQ_Button;

    //QQ空间
    public Button Qzone_Button;

    //复制地址
    public Button CopyUrl_Button;
    /// <summary>
    /// Base of every share link. GetShareLinkUrl appends contId, mgdbId and type directly after it,
    /// so it has to end with the query separator.
    /// </summary>
    public const string shareVideoUrl = "http://m.videoshare.example/mgs/promotion/subject/vrLdPage/prd/index.html?";

    /// <summary>
    /// Reads VideoWindowManager's current content on every access, so the share builders use
    /// whatever video is loaded at click time.
    /// </summary>
    public WelvoZa.VideoDetailModel CurrentVideodata
    {
        get { return VideoWindowManager.Instance.VideoContent; }
    }
    /// <summary>
    /// Example: a VOD video named A whose currentMgdbIdInfo.shareTitle is B shares B. If shareTitle
    /// is null or empty, or the source is any other type, it shares A.
    /// </summary>
    private string MGPVRShareTitle()
    {
        string title = VideoWindowManager.Instance.VideoContent.Name;
        if (VideoSourceAdapter.currentVideo.sourceEnum == PlaySourceEnum.VOD ||
                VideoSourceAdapter.currentVideo.sourceEnum == PlaySourceEnum.LiveBackWatch)
        {
            if (VideoWindowManager.Instance.currentMgdbIdInfo != null &&
                !string.IsNullOrEmpty(VideoWindowManager.Instance.currentMgdbIdInfo.shareTitle))
            {
                return VideoWindowManager.Instance.currentMgdbIdInfo.shareTitle;
            }
            return title;
        }
        else
        {
            return title;
        }
    }

    /// <summary>
    /// Follows the same rule as the title: the viceTitle from currentMgdbIdInfo wins only for VOD
    /// or LiveBackWatch and only when it is non-empty; otherwise VideoContent.Detail is used.
    /// </summary>
    private string MGPVRShareDetail()
    {
        string viceTitle = VideoWindowManager.Instance.VideoContent.Detail;
        if (VideoSourceAdapter.currentVideo.sourceEnum == PlaySourceEnum.VOD ||
            VideoSourceAdapter.currentVideo.sourceEnum == PlaySourceEnum.LiveBackWatch)
        {
            if (VideoWindowManager.Instance.currentMgdbIdInfo != null &&
                !string.IsNullOrEmpty(VideoWindowManager.Instance.currentMgdbIdInfo.viceTitle))
            {
                return VideoWindowManager.Instance.currentMgdbIdInfo.viceTitle;
            }
            return viceTitle;
        }
        else
        {
            return viceTitle;
        }
    }

    private string MGPVRShareCoverImg()
    {
        // The low-resolution picture is chosen whenever it is non-null, even if it is empty, and
        // the high-resolution one otherwise. If Pics is null, both branches give null.
        string coverImg = CurrentVideodata.Pics?.lowResolutionV != null
            ? CurrentVideodata.Pics?.lowResolutionV
            : CurrentVideodata.Pics?.highResolutionV;
        if (VideoSourceAdapter.currentVideo.sourceEnum == PlaySourceEnum.VOD ||
            VideoSourceAdapter.currentVideo.sourceEnum == PlaySourceEnum.LiveBackWatch)
        {
            // Unlike the picture fallback above, this override is skipped when coverImg is empty,
            // not just when it is null.
            if (VideoWindowManager.Instance.currentMgdbIdInfo != null &&
                !string.IsNullOrEmpty(VideoWindowManager.Instance.currentMgdbIdInfo.coverImg))
            {
                return VideoWindowManager.Instance.currentMgdbIdInfo.coverImg;
            }
            return coverImg;
        }
        else
        {
            return coverImg;
        }
    }

    /// <summary>
    /// 分享到微信好友
    /// </summary>
    public void OnWechatFriendButtonClick()
    {        

        // The builders run before the share call and the event is sent after it.
        SingletonSuperMono<ShareManager>.Instance.OnWechatFavouriteShare(MGPVRShareTitle(), 
            MGPVRShareDetail(), GetShareLinkUrl(), true, MGPVRShareCoverImg());
        ksLogShareEvent(SharePathEnum.WECHAT_FRIEND);
    }

    /// <summary>
    /// 分享到朋友圈
    /// </summary>
    public void OnWechatPengyouquanButtonClick()
    {

        SingletonSuperMono<ShareManager>.Instance.OnWechatMomentShare(MGPVRShareTitle(), 
            MGPVRShareDetail(), GetShareLinkUrl(), true, MGPVRShareCoverImg());
        ksLogShareEvent(SharePathEnum.MOMENTS);
    }

    /// <summary>
    /// 分享到微博
    /// </summary>
    public void OnWeiBoButtonClick()
    {
        SingletonSuperMono<ShareManager>.Instance.OnSinaShare(MGPVRShareTitle(), 
            MGPVRShareDetail(), GetShareLinkUrl(), true, MGPVRShareCoverImg());
        ksLogShareEvent(SharePathEnum.SINA_WEIBO);
    }

    /// <summary>
    /// 分享到QQ
    /// </summary>
    public void OnQQButtonClick()
    {
        SingletonSuperMono<ShareManager>.Instance.OnQQShare(MGPVRShareTitle(), 
            MGPVRShareDetail(), GetShareLinkUrl(), true, MGPVRShareCoverImg());
        ksLogShareEvent(SharePathEnum.QQ);
    }

    /// <summary>
    /// 分享到QQ空间
    /// </summary>
    public void OnQzoneButtonClick()
    {
        SingletonSuperMono<ShareManager>.Instance.OnQQZoneShare(MGPVRShareTitle(), 
            MGPVRShareDetail(), GetShareLinkUrl(), true, MGPVRShareCoverImg());
        ksLogShareEvent(SharePathEnum.QZONE);
    }

    /// <summary>
    /// 复制URL
    /// </summary>
    public void OnCopyUrlButtonClick()
    {
        // Copying the link goes through OnLinkShare and is confirmed with a localized toast; no
        // ShareClickEvent is sent for it.
        string copyUrl = GetShareLinkUrl();
        SingletonSuperMono<ShareManager>.Instance.OnLinkShare(copyUrl);
        Toast.Instance.ShowToast(LocalizationTextManager.GetInstance().Get("7"), 2);
    }

    public override void Init()
    {
        // The five platform buttons must be assigned or Init throws; only the copy button may be
        // missing, hence the null-conditional.
        WechatFriend_Button.onClick.AddListener(OnWechatFriendButtonClick);
        WechatPengyouquan_Button.onClick.AddListener(OnWechatPengyouquanButtonClick);
        WeiBo_Button.onClick.AddListener(OnWeiBoButtonClick);
        QQ_Button.onClick.AddListener(OnQQButtonClick);
        Qzone_Button.onClick.AddListener(OnQzoneButtonClick);
        CopyUrl_Button?.onClick.AddListener(OnCopyUrlButtonClick);
    }

    /// <summary>
    /// 获取分享的统一请求链接
    /// </summary>
    protected string GetShareLinkUrl()
    {
        IXTALORLogger.LogInfo("GetShareLinkUrl {0}contId={1}&type={2}", shareVideoUrl,
            CurrentVideodata.VideoContontPlayingData.PID,
            (int) MediaPlayerManager.Instance.currentPlayerSource.GetSourceEnum());
        // Example: PID 123 with no current video gives the base address followed by
        // contId=123&mgdbId=&type=N. Concatenating a null mgdbId adds nothing, and N is the
        // integer value of the playing source's enum.
        return shareVideoUrl + "contId=" + CurrentVideodata.VideoContontPlayingData.PID + "&mgdbId=" 
            + VideoSourceAdapter.currentVideo?.mgdbId + "&type=" 
            + (int) MediaPlayerManager.Instance.currentPlayerSource.GetSourceEnum();
    }

    /// <summary>
    /// 刷新信息
    /// </summary>
    public virtual void Refresh()
    {
    }

    private void ksLogShareEvent(SharePathEnum sharePathEnum)
    {
        IXTALORLogger.LogInfo("------share------ BaseShareMenu");
        // programId is null when VideoSourceAdapter has no current video.
        IXTALORStatistics.SendCustomEvent(new ShareClickEvent()
        {
            @params = new ShareClickEvent.EventParams()
            {
                programId = VideoSourceAdapter.currentVideo?.contId,
                SharePathEnum = sharePathEnum
            }
        });
    }

    public override void Release()
    {
        // RemoveListener matches the same method groups added in Init, so these lines must stay in
        // step with it; CopyUrl_Button is again optional.
        WechatFriend_Button.onClick.RemoveListener(OnWechatFriendButtonClick);
        WechatPengyouquan_Button.onClick.RemoveListener(OnWechatPengyouquanButtonClick);
        WeiBo_Button.onClick.RemoveListener(OnWeiBoButtonClick);
        QQ_Button.onClick.RemoveListener(OnQQButtonClick);
        Qzone_Button.onClick.RemoveListener(OnQzoneButtonClick);
        CopyUrl_Button?.onClick.RemoveListener(OnCopyUrlButtonClick);
    }
}

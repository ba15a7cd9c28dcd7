/*
 * Home-page carousel item that decides, each time it is enabled, whether to show the inline
 * HomeCompVideoController preview or its normal detail view. The decision reads the component
 * model of the currently shown group page, found through HomeWindow or, failing that,
 * AllVideoWindow, and checks its compType, compStyle and autoPlay flag along with the item's
 * program type and tip. The model cached by that check also answers the controller's mute query.
 * Errors from the controller and clicks on its surface return here, to NormalShowView and
 * OnItemClick.
 */
using WelvoZa;
using LorroLin;
using UnityEngine;
using UnityEngine.UI;
using IXTALORLogger = LorroLin.MGPLogger;

public class HomeCompVideoItem : CommonMarqueeItem
{
    public HomeCompVideoController compController;

    private ComponentModel mComponentModel;
    private VRButtonSelect vRButtonSelect;
    private HomeWindow homeWindow;
    private AllVideoWindow videoWindow;

    /// <summary>
    /// Fetched from btnPlay on every access rather than cached.
    /// </summary>
    private VRButtonSelect VRButtonSelect
    {
        get
        {
            vRButtonSelect = btnPlay?.GetComponent<VRButtonSelect>();
            return vRButtonSelect;
        }
    }

    /// <summary>
    /// Searches the scene whenever the backing field is null, so each use can cost a
    /// FindObjectOfType call.
    /// </summary>
    private HomeWindow mHomeWindow
    {
        get
        {
            if (homeWindow == null)
            {
                return Object.FindObjectOfType<HomeWindow>();
            }
            return homeWindow;
        }
    }

    private AllVideoWindow mVideoWindow
    {
        get
        {
            if (videoWindow == null)
            {
                return Object.FindObjectOfType<AllVideoWindow>();
            }
            return videoWindow;
        }
    }

    private void Start()
    {
        btnPlay?.onClick.AddListener(OnVideoClick);
    }

    private void OnEnable()
    {
        // The style check must run first because it stores mComponentModel, which IsCanAutoPlay
        // then reads.
        if (IsAutoPlayCompStyle())
        {
            IXTALORLogger.LogInfo(string.Format("<color=red>{0}</color>", "Comp起播页样式符合"));
            if (IsCanAutoPlay(mComponentModel))
            {
                IXTALORLogger.LogInfo(string.Format("<color=red>{0}</color>", "Comp autoPlay"));
                // Autoplay needs all of these: matching style, autoPlay "1", program type TV_PLAY
                // and no tip. Any other combination takes the normal view.
                if (Data != null && Data.programTypeV2 != null && Data.programTypeV2.Equals("TV_PLAY") && Data.tip == null)
                {
                    compController?.SetActive(true);
                    return;
                }
                NormalShowView();
                return;
            }
            NormalShowView();
            return;
        }
        NormalShowView();
    }

    public void SetActive(bool _show)
    {
        gameObject.SetActive(_show);
    }

    public void NormalShowView()
    {
        this.VRButtonSelect.enabled = true;
        // Requires a RawImage on this object; restores click and raycast input for the static
        // view.
        transform.GetComponent<RawImage>().raycastTarget = true;
        compController?.SetActive(false);
        base.ShowDetailView();
    }

    public override void ShowSimpleView()
    {
        gameObject.SetActive(true);
        base.ShowSimpleView();
    }

    /// <summary>
    /// The controller gets the data before activation, because SetActive(true) can fire OnEnable,
    /// which may enable the controller and start its play URL request.
    /// </summary>
    public override void SetData(ContentData data)
    {
        Data = data;
        compController?.SetContentData(this, data);
        gameObject.SetActive(true);
        BindView();
    }

    public void HandleException()
    {
        NormalShowView();
    }

    private bool IsCanAutoPlay(ComponentModel model)
    {
        if (model != null)
        {
            // A missing or non-string "autoPlay" value becomes null through the as cast and yields
            // false; only the exact string "1" enables autoplay.
            string autoPlay = model.extraData["autoPlay"] as string;
            if (!string.IsNullOrEmpty(autoPlay) && autoPlay.Equals("1"))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Returns false only when extraData "mute" is exactly "1"; any other value, or no cached
    /// model, returns true, which the controller maps to volume 0.
    /// </summary>
    public bool IsPlayMute()
    {
        if (mComponentModel != null)
        {
            string mute = mComponentModel.extraData["mute"] as string;
            if (!string.IsNullOrEmpty(mute) && mute.Equals("1"))
            {
                return false;
            }
        }
        return true;
    }

    private bool IsAutoPlayCompStyle()
    {
        GroupCompView compView = null;
        if (mHomeWindow == null)
        {
            if (mVideoWindow != null)
            {
                compView = mVideoWindow.CompView;
            }
            else
            {
                IXTALORLogger.LogError("Comp起播页无法获取AllVideoWindow !");
                return false;
            }
        }
        else
        {
            // On the home window, the page comes from the current marquee, and only a
            // HomePageMarqueeCell yields a GroupCompView.
            MarqueeCellBase marquee = mHomeWindow.marqueeGroup?.GetCurrentMarquee();
            if (marquee)
            {
                compView = (marquee as HomePageMarqueeCell)?.groupCompView;
            }
        }

        if (compView)
        {
            ComponentModel model;
            // The component model is taken from the page at the vertical marquee's current index,
            // so the result follows whichever group is on screen.
            int index = compView.verticalMarqueeGroup.currentIndex;
            compView.paging.GetShowList(index, out model);
            if (model != null)
            {
                string compType = model.compType;
                string compStyle = model.compStyle;
                if (!string.IsNullOrEmpty(compType) && !string.IsNullOrEmpty(compStyle)
                    && compType.Equals("BIG_PLAY_IMG") && compStyle.Equals("BIG_PLAY_IMG-16"))
                {
                    mComponentModel = model;
                    return true;
                }
            }
        }
        else
        {
            IXTALORLogger.LogError("Comp起播页无法获取GroupCompView !");
        }
        return false;
    }

    /// <summary>
    /// Reached from btnPlay, registered in Start and removed in OnDestroy, and from the
    /// controller's OnPointClick.
    /// </summary>
    public void OnVideoClick()
    {
        OnItemClick?.Invoke(this, Data);
    }

    private void OnDestroy()
    {
        btnPlay?.onClick.RemoveListener(OnVideoClick);
    }
}
